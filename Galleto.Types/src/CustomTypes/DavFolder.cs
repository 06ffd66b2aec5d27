/*
 * Plain holders for a remote DAV folder: display name, URL, folder type, credentials, color and
 * provider. It also has a DavFolderConnection, whose four nullable flags cover resource validity,
 * access support, read-only state and report-query support, so each flag can also stay unset.
 */
using System;
using Galleto.Types.Enums;

namespace Galleto.Types.CustomTypes
{
    public class DavFolderConnection
    {
        public bool? IsResourceValid { get; set; }

        public bool? IsAccessSupported { get; set; }

        public bool? IsReadOnly { get; set; }

        public bool? DoesFolderSupportReportQuery { get; set; }
    }

    public class DavFolder
    {
        public string DisplayName { get; set; }

        public Uri FolderURL { get; set; }

        public EnumDavFolderType? FolderType { get; set; }


        public string Username { get; set; }

        public string Password { get; set; }

        public int? Color { get; set; }

        public DavFolderConnection Connection { get; set; }

        public EnumDavProvider? DavProvider { get; set; }
    }
}

/*
 * Holds one remote DAV resource's file name, entity tag, address and UID.
 */
using System;

namespace Galleto.Types.CustomTypes
{
    public class DavItem
    {
        public string Filename { get; set; }

        public string Etag { get; set; }

        public Uri Address { get; set; }

        public string Uid { get; set; }
    }
}

/*
 * Holds one Outlook item's UID, title, last-modified time and raw content.
 */
using System;

namespace Galleto.Types.CustomTypes
{
    public class OutlookItem
    {
        public string Uid { get; set; }

        public string Title { get; set; }

        public DateTime LastModified { get; set; }

        public string Content { get; set; }
    }
}

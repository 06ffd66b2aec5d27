/*
 * Holds the version detail strings of a release; each repeated VersionDetail element becomes one
 * item, and the list is created on first read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galleto.Updater.Types
{
    public class VersionDetailList
    {
        private List<string> items;

        [XmlElement("VersionDetail")]
        public List<string> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<string>();
                }
                return items;
            }

            set { items = value; }
        }
    }
}

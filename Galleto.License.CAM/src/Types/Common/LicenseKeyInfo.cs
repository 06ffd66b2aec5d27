/*
 * Carries a version string and four numeric values that requests send as an object node. Unlike
 * the address types, none of its properties carries the data-node marker.
 */
using System;

namespace Galleto.License.CAM.Types.Common
{
    public class LicenseKeyInfo
    {
        private string version;

        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        /// <summary>
        /// The numeric fields are zero until set.
        /// </summary>
        private int osLang;

        public int OsLang
        {
            get { return osLang; }
            set { osLang = value; }
        }
        private int appLang;

        public int AppLang
        {
            get { return appLang; }
            set { appLang = value; }
        }
        private int osId;

        public int OsId
        {
            get { return osId; }
            set { osId = value; }
        }
        private long osPlat;

        public long OsPlat
        {
            get { return osPlat; }
            set { osPlat = value; }
        }
    }
}

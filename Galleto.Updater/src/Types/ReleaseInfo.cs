/*
 * Holds release data deserialized from the version file: version and revision numbers,
 * per-architecture setup file names and a list of version details.
 */
namespace Galleto.Updater.Types
{
    public class ReleaseInfo
    {
        private VersionDetailList versionDetailList;

        public int Version { get; set; }
        public int Revision { get; set; }
        public string Setupx86FileName { get; set; }
        public string Setupx64FileName { get; set; }
        public VersionDetailList VersionDetailList
        {
            get { return versionDetailList; }
            set { versionDetailList = value; }
        }
    }
}

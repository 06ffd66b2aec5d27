/*
 * Checks the update check against a LocalHttpServer that serves the release XML only at
 * /updates/release.xml. With version 5 revision 3 passed in, release 5.4 is returned fully parsed.
 * With 5.4 passed in, the same release gives null.
 */
using Galleto.Updater.PublicHelpers;
using Xunit;

namespace Galleto.Library.Tests
{
    // Galleto.Updater: the update check reads the release XML from the update folder
    public class UpdateHelperTests
    {
        private const string Release = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ReleaseInfo><Version>5</Version><Revision>4</Revision>"
            + "<Setupx86FileName>setup-x86.exe</Setupx86FileName><Setupx64FileName>setup-x64.exe</Setupx64FileName>"
            + "<VersionDetailList><VersionDetail>Faster sync</VersionDetail><VersionDetail>Fixes</VersionDetail></VersionDetailList></ReleaseInfo>";

        [Fact]
        public void NewerReleaseIsReportedAndTheSameVersionIsNot()
        {
            using (var server = new LocalHttpServer((path, body) => path == "/updates/release.xml" ? Release : "<html/>"))
            {
                // The update folder URL keeps its trailing slash and the file name is passed
                // separately; every other path gets an HTML page instead of the release.
                var release = UpdateHelper.CheckForUpdate(server.Url + "updates/", "release.xml", 5, 3, null, null, null, null);
                Assert.Equal(5, release.Version);
                Assert.Equal(4, release.Revision);
                Assert.Equal("setup-x64.exe", release.Setupx64FileName);
                Assert.Equal(new[] { "Faster sync", "Fixes" }, release.VersionDetailList.Items);

                // An equal version and revision counts as no update, so the result is null.
                Assert.Null(UpdateHelper.CheckForUpdate(server.Url + "updates/", "release.xml", 5, 4, null, null, null, null));
            }
        }
    }
}

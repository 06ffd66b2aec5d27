/*
 * Downloads the version file from the update folder, deserializes it into a ReleaseInfo and
 * returns it only if it is newer than the running build, else null.
 */
using System;
using Galleto.Updater.Types;
using Galleto.Updater.Helpers;

namespace Galleto.Updater.PublicHelpers
{
    public static class UpdateHelper
    {
        public static ReleaseInfo CheckForUpdate(string updateFolderUrl, string updateVersionFileName, int currentVersion, int currentRevision, string proxyAddress, int? proxyPort, string proxyUsername, string proxyPassword)
        {
            var xmlDocument = HttpHelper.GetDataFromUrl(updateFolderUrl + updateVersionFileName, proxyAddress, proxyPort, proxyUsername, proxyPassword);

            // Deserialize the ReleaseInfo
            var content = xmlDocument.InnerXml;
            var releaseInfo = SerializationHelper.Deserialize(content);

            // Version is compared first and revision only breaks ties: against current 3.5, a
            // remote 3.6 or 4.0 returns the release, while 3.5 or 2.9 returns null.
            if (releaseInfo.Version > currentVersion || (releaseInfo.Version == currentVersion && releaseInfo.Revision > currentRevision))
            {
                return releaseInfo;
            }

            return null;
        }
    }
}

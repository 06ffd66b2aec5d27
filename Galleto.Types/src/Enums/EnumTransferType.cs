/*
 * Sync directions for a folder. Zero is OneWaySyncDownloadFromServer, so default(EnumTransferType)
 * means a one-way download.
 */
using System.ComponentModel;

namespace Galleto.Types.Enums
{
    public enum EnumTransferType
    {
        [Description("OneWaySyncDownloadFromServer")]
        OneWaySyncDownloadFromServer = 0,
        [Description("OneWaySyncUploadToServer")]
        OneWaySyncUploadToServer = 1,
        [Description("TwoWaySync")]
        TwoWaySync = 2,
        [Description("Disabled")]
        Disabled = 3
    }
}

/*
 * Entry point for one sync run. It stores the run's settings in the shared SyncSettings singleton,
 * wraps the optional folder in a SyncData, and awaits StartSyncHandler with it.
 */
namespace Galleto.SyncV2
{
    using Galleto.Outlook.Client.Interfaces;
    using Galleto.SyncV2.Handlers;
    using Galleto.SyncV2.Types;
    using Galleto.Types.Entities;
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    public class SyncEngineV2
    {
        public async Task Run(FolderListEntity folderEntity, SyncStatusHandler statusHandler, string userAgent, Galleto.Outlook.Client.Interfaces.IOutlookClient outlookClient, string applicationDataPath, string itemProdId, bool syncLogEnabled)
        {
            // This call must come first. It validates the settings and throws for a missing user
            // agent, product id, data path or Outlook client before any handler runs.
            SyncSettings.SetSyncSettings(userAgent, itemProdId, applicationDataPath, syncLogEnabled, statusHandler, outlookClient);
            SyncData syncData = new SyncData();
            if (folderEntity != null)
            {
                syncData.Folder = new SyncFolderData { DbFolder = folderEntity };
            }
            StartSyncHandler handler = new StartSyncHandler {
                HandlerData = syncData
            };
            await handler.Run();
        }
    }
}

/*
 * Starts the Outlook query for one folder's items, limited by the folder's days in the past and
 * future, then hands the folder data to PrepareFolderItemsHandler.
 */
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Types;
using Galleto.Logger.Abstracts;
using Galleto.Types.Entities;

namespace Galleto.SyncV2.Handlers
{
    class GetFolderLocalItemsHandler : SyncHandler<SyncFolderData>
    {
        protected override void OnProcess()
        {
            // The task is stored in LocalItemsTask without being awaited here, so the query may
            // still be running when the successor starts.
            HandlerData.LocalItemsTask = SyncSettings.Instance.OutlookClient.GetFolderItemsAsync(HandlerData.DbFolder.FolderType.Value, HandlerData.DbFolder.LocalSrc, HandlerData.DbFolder.DaysToSyncInPast.Value, HandlerData.DbFolder.DaysToSyncInFuture.Value);
        }

        protected override void RunSuccessor()
        {
            new PrepareFolderItemsHandler() { HandlerData = HandlerData }.Run().Wait();
        }
    }
}

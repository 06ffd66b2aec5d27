/*
 * Starts the remote item download for a folder without waiting for it and stores the task in
 * RemoteItemsTask. It then runs GetFolderLocalItemsHandler and blocks until that handler finishes.
 */
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;

namespace Galleto.SyncV2.Handlers
{
    internal class GetFolderRemoteItemsHandler : SyncHandler<SyncFolderData>
    {
        protected override void OnProcess()
        {
            // The two calls differ only in the last flag, which is true when the folder has not
            // been synced before.
            if (HandlerData.DbFolder.SyncedBefore == true)
            {
                HandlerData.RemoteItemsTask = HandlerData.HttpClient.GetItemsAsync(HandlerData.DbFolder.FolderType.Value, HandlerData.DbFolder.DaysToSyncInPast.Value, HandlerData.DbFolder.DaysToSyncInFuture.Value, false);
            }
            else
            {
                HandlerData.RemoteItemsTask = HandlerData.HttpClient.GetItemsAsync(HandlerData.DbFolder.FolderType.Value, HandlerData.DbFolder.DaysToSyncInPast.Value, HandlerData.DbFolder.DaysToSyncInFuture.Value, true);
            }
        }

        protected override void RunSuccessor()
        {
            new GetFolderLocalItemsHandler
            {
                HandlerData = HandlerData

            }.Run().Wait();
        }
    }
}

/*
 * Loads the transfer log rows stored for one folder into DbItems and logs their count. It then
 * blocks on GetFolderRemoteItemsHandler with the same folder data.
 */
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Logger.Abstracts;
using Galleto.Database.Modules;

namespace Galleto.SyncV2.Handlers
{
    class GetFolderDBItemsHandler : SyncHandler<SyncFolderData>
    {
        protected override void OnProcess()
        {
            HandlerData.DbItems = new TransferLogModuleOperations().SearchByFolder(HandlerData.DbFolder.Id.Value);
        }

        protected override void OnAfterProcess()
        {
            base.OnAfterProcess();
            SyncLogger.Instance.Log(HandlerData.DbItems.Count + " items retrieved from database", LogLevel.Debug);
        }

        protected override void RunSuccessor()
        {
            // Run().Wait() blocks this thread until the remote-item handler's run completes.
            new GetFolderRemoteItemsHandler() { HandlerData = HandlerData }.Run().Wait();
        }
    }
}

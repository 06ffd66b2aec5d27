/*
 * Removes an item from the DAV server and records what was removed. The item's text is fetched
 * from its remote address, and its UID and title are read from that text. The text is stored in
 * the sync item log before the server and transfer log deletions. The log row is opened before
 * processing and closed with an end date afterwards.
 */
using System.Threading.Tasks;
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Logger.Abstracts;
using Galleto.Types.Entities;
using Galleto.Types.Helpers;

namespace Galleto.SyncV2.Handlers
{
    class DeleteRemoteItemHandler : SyncHandler<SyncItemData>
    {
        protected override void OnBeforeProcess()
        {
            base.OnBeforeProcess();

            HandlerData.SyncItemLog = new SyncItemLogEntity()
            {
                SyncFolderLogId = HandlerData.SyncFolderData.SyncFolderLog.Id,
                DbExists = HandlerData.DBItem != null,
                DbEtag = HandlerData.DBItem?.Etag,
                DbFilename = HandlerData.DBItem?.Filename,
                DbLastModified = HandlerData.DBItem?.LastModified,
                LocalExists = HandlerData.LocalItem != null,
                LocalLastModified = HandlerData.LocalItem?.LastModified,
                RemoteExists = HandlerData.RemoteItem != null,
                RemoteFilename = HandlerData.RemoteItem?.Filename,
                RemoteEtag = HandlerData.RemoteItem?.Etag,
                StartDate = System.DateTime.Now,
                SyncAction = HandlerData.SyncAction
            };

            HandlerData.InsertLog();
        }

        protected override async Task OnProcessAsync()
        {
            await DeleteRemoteItemAsync();
        }

        protected override void OnProcessFinalize()
        {
            HandlerData.SyncItemLog.EndDate = System.DateTime.Now;
            HandlerData.UpdateLog();
        }

        private async Task DeleteRemoteItemAsync()
        {
            string itemContent = await HandlerData.SyncFolderData.HttpClient.GetItemContentAsync(HandlerData.RemoteItem.Address);

            // The Uid comes from the server copy rather than the database row, so it is available
            // even when DBItem is null.
            string uid = ItemContentHelper.GetPropertyValueOfItem(itemContent, "UID:", true);

            HandlerData.SyncItemLog.Title = ItemContentHelper.GetItemTitle(HandlerData.SyncFolderData.DbFolder.FolderType.Value, itemContent);
            HandlerData.SyncItemLog.DeletedItemContent = itemContent;

            // An error-flagged database row stops the deletion after the content is logged; the
            // server item and the row are kept, and the log's Uid stays unset.
            if (HandlerData.DBItem?.ErrorState == true)
            {
                SyncLogger.Instance.ModuleLog("Error state is true. Do not delete!", ModuleId, LogLevel.Debug);
                return;
            }

            // The server copy is deleted using the address and etag from the remote listing, not
            // from the fetched content.
            await HandlerData.SyncFolderData.HttpClient.DeleteItemAsync(HandlerData.RemoteItem.Address, HandlerData.RemoteItem.Etag);

            SyncLogger.Instance.ModuleLog($"Item deleted from server", ModuleId, LogLevel.Debug);

            if (HandlerData.DBItem != null)
            {
                HandlerData.OpTransferLog.Delete(HandlerData.DBItem.Id.Value);

                SyncLogger.Instance.ModuleLog($"Item deleted from database", ModuleId, LogLevel.Debug);
            }

            HandlerData.SyncItemLog.Uid = uid;
        }
    }
}

/*
 * Removes an item from Outlook and records what was removed. Before processing, it opens a sync
 * item log row with the state of the database, local and remote copies. Processing exports the
 * item to FilePathRemote only to read its text, stores the title and full text in the log and
 * deletes the file. It then deletes the item from Outlook and removes its transfer log row.
 * Finalizing stamps the log's end date.
 */
using System.IO;
using System.Threading.Tasks;
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Logger.Abstracts;
using Galleto.Types.Enums;
using Galleto.Types.Entities;
using Galleto.Types.Helpers;

namespace Galleto.SyncV2.Handlers
{
    class DeleteLocalItemHandler : SyncHandler<SyncItemData>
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
            await DeleteLocalItemAsync();
        }

        protected override void OnProcessFinalize()
        {
            HandlerData.SyncItemLog.EndDate = System.DateTime.Now;
            HandlerData.UpdateLog();
        }

        private async Task DeleteLocalItemAsync()
        {
            string content = null;
            EnumDavFolderType folderType = HandlerData.SyncFolderData.DbFolder.FolderType.Value;

            SyncLogger.Instance.ModuleLog($"File path: {this.HandlerData.FilePathRemote}", ModuleId, LogLevel.Debug);

            // The export happens before the error check, so the log keeps the item's content even
            // when the deletion is skipped.
            await SyncSettings.Instance.OutlookClient.ExportItemAsync(HandlerData.LocalItem.Uid, folderType, HandlerData.SyncFolderData.DbFolder.LocalSrc, HandlerData.FilePathRemote);

            SyncLogger.Instance.ModuleLog($"Item exported from outlook", ModuleId, LogLevel.Debug);

            using (StreamReader reader = new StreamReader(HandlerData.FilePathRemote, true))
            {
                content = reader.ReadToEnd();
                reader.Dispose();
            }

            // Only contacts are decoded from quoted-printable, so the logged content holds the
            // decoded values.
            if (folderType == EnumDavFolderType.Contact && ItemContentHelper.QuotedPrintableExists(content))
            {
                content = ItemContentHelper.DecodeQuotedPrintableInVcard(content);
            }
            
            HandlerData.SyncItemLog.Title = ItemContentHelper.GetItemTitle(folderType, content);
            HandlerData.SyncItemLog.DeletedItemContent = content;

            File.Delete(HandlerData.FilePathRemote);

            SyncLogger.Instance.ModuleLog($"File deleted", ModuleId, LogLevel.Debug);

            // A database row flagged in error stops the deletion: the item stays in Outlook, its
            // row stays in the database, and the log row's Uid is never set. Unlike
            // AddRemoteItemHandler, this handler does not clear the flag first.
            if (HandlerData.DBItem?.ErrorState == true)
            {
                SyncLogger.Instance.ModuleLog("Error state is true. Do not delete!", ModuleId, LogLevel.Debug);
                return;
            }

            await SyncSettings.Instance.OutlookClient.DeleteItemAsync(HandlerData.LocalItem.Uid, folderType, HandlerData.SyncFolderData.DbFolder.LocalSrc);

            SyncLogger.Instance.ModuleLog($"Item deleted from outlook", ModuleId, LogLevel.Debug);

            // With no database row, only the Outlook item is removed.
            if (HandlerData.DBItem != null)
            {
                HandlerData.OpTransferLog.Delete(HandlerData.DBItem.Id.Value);

                SyncLogger.Instance.ModuleLog($"Item deleted from database", ModuleId, LogLevel.Debug);
            }

            HandlerData.SyncItemLog.Uid = HandlerData.LocalItem.Uid;
        }
    }
}

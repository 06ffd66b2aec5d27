/*
 * Imports one remote item into Outlook and records the transfer in the database. OnBeforeProcess
 * snapshots the database, local and remote state into a new item log row and clears a stale error
 * flag. OnProcessAsync downloads the item, checks or patches its content by folder type, writes it
 * to FilePathLocal, imports it and deletes the file, then updates or inserts the transfer record.
 * OnProcessFinalize stamps the log end date, also after a failure.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Galleto.Logger;
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;

namespace Galleto.SyncV2.Handlers
{
    internal class AddLocalItemHandler : SyncHandler<SyncItemData>
    {
        protected override void OnBeforeProcess()
        {
            base.OnBeforeProcess();

            // Each Db, Local and Remote field is null or false when the matching item is missing,
            // so the log row can be built for any combination of present items.
            HandlerData.SyncItemLog = new SyncItemLogEntity
            {
                SyncFolderLogId = HandlerData.SyncFolderData.SyncFolderLog.Id,
                DbExists = (HandlerData.DBItem == null) ? false : true,
                DbEtag = (HandlerData.DBItem == null) ? null : HandlerData.DBItem.Etag,
                DbFilename = (HandlerData.DBItem == null) ? null : HandlerData.DBItem.Filename,
                DbLastModified = (HandlerData.DBItem == null) ? null : HandlerData.DBItem.LastModified,
                LocalExists = (HandlerData.LocalItem == null) ? false : true,
                LocalLastModified = (HandlerData.LocalItem == null) ? null : new Nullable<DateTime>(HandlerData.LocalItem.LastModified),
                RemoteExists = (HandlerData.RemoteItem == null) ? false : true,
                RemoteFilename = (HandlerData.RemoteItem == null) ? null : HandlerData.RemoteItem.Filename,
                RemoteEtag = (HandlerData.RemoteItem == null) ? null : HandlerData.RemoteItem.Etag,
                StartDate = DateTime.Now,
                SyncAction = HandlerData.SyncAction
            };

            HandlerData.InsertLog();

            if (HandlerData.DBItem != null)
            {
                // A previous failed attempt leaves ErrorState true. It is reset before this
                // attempt, and Run sets it again if this attempt throws.
                if(HandlerData.DBItem.ErrorState == true)
                {
                    HandlerData.SetErrorState(false, ModuleId);
                }
            }
        }

        protected async override Task OnProcessAsync()
        {
            await AddLocalItemAsync();
        }

        /// <summary>
        /// Runs from the finally block in Run, so the end date is written after success, after an
        /// early return, or after a failure.
        /// </summary>
        protected override void OnProcessFinalize()
        {
            HandlerData.SyncItemLog.EndDate = DateTime.Now;

            HandlerData.UpdateLog();
        }

        private async Task AddLocalItemAsync()
        {
            var folderType = HandlerData.SyncFolderData.DbFolder.FolderType.Value;

            // RemoteItem must be set here. The UID is read before any type check so it is
            // available for both the import and the transfer record.
            var itemContent = await HandlerData.SyncFolderData.HttpClient.GetItemContentAsync(HandlerData.RemoteItem.Address);

            var uid = itemContent.GetPropertyValueOfItem("UID:");

            if (folderType == EnumDavFolderType.Calendar)
            {
                var isCalendarEvent = itemContent.Contains("BEGIN:VEVENT");

                // only event items are stored at a calendar folder
                if ((isCalendarEvent == false))
                {
                    // Returning here is not an error: Run still logs the end and the finalize step
                    // closes the log, but nothing is imported and no transfer record is written.
                    SyncLogger.Instance.ModuleLog("Only calendar items are allowed", ModuleId, LogLevel.Warning);
                    return;
                }
            }
            else if (folderType == EnumDavFolderType.Task)
            {
                var isTaskEvent = itemContent.Contains("BEGIN:VTODO");

                if ((isTaskEvent == false))
                {
                    SyncLogger.Instance.ModuleLog("Only task items are allowed", ModuleId, LogLevel.Warning);
                    return;
                }
            }
            else if (folderType == EnumDavFolderType.Contact)
            {
                // Contact photos lacking a TYPE= parameter get TYPE=JPEG inserted, plus ENCODING=b
                // when no encoding is given. For example, if the value is ENCODING=b, the text
                // PHOTO;ENCODING=b becomes PHOTO;TYPE=JPEG;ENCODING=b. Replace changes every
                // occurrence of the matched text.
                var oldPhotoInfo = itemContent.GetPropertyValueOfItem("PHOTO;", false);

                if ((string.IsNullOrWhiteSpace(oldPhotoInfo) == false) && (oldPhotoInfo.Contains("TYPE=") == false))
                {
                    SyncLogger.Instance.ModuleLog("Photo item is replaced", ModuleId);

                    if (oldPhotoInfo.Contains("ENCODING="))
                    {
                        itemContent = itemContent.Replace(string.Format("PHOTO;{0}", oldPhotoInfo), string.Format("PHOTO;TYPE=JPEG;{0}", oldPhotoInfo));
                    }
                    else
                    {
                        itemContent = itemContent.Replace(string.Format("PHOTO;{0}", oldPhotoInfo), string.Format("PHOTO;TYPE=JPEG;ENCODING=b;{0}", oldPhotoInfo));
                    }
                }
            }

            HandlerData.SyncItemLog.Title = ItemContentHelper.GetItemTitle(folderType, itemContent);

            SyncLogger.Instance.ModuleLog(string.Format("Item content: {0}", itemContent), ModuleId);

            SyncLogger.Instance.ModuleLog(string.Format("File path: {0}", HandlerData.FilePathLocal), ModuleId);

            // The content is written to disk first because the Outlook import takes a file path,
            // and the file is removed once the import returns.
            File.WriteAllText(HandlerData.FilePathLocal, itemContent);

            // The last-modified value returned by the import, not any remote value, is the one
            // stored in the transfer record below.
            var lastModified = await SyncSettings.Instance.OutlookClient.ImportItemAsync(
                HandlerData.FilePathLocal,
                folderType,
                HandlerData.SyncFolderData.DbFolder.LocalSrc,
                uid,
                HandlerData.SyncFolderData.DbFolder.EnableReminderForPastEvents);

            SyncLogger.Instance.ModuleLog("Item imported to Outlook", ModuleId);

            File.Delete(HandlerData.FilePathLocal);

            SyncLogger.Instance.ModuleLog("File deleted", ModuleId);

            // An existing record is updated in place with the new etag. Otherwise a new record
            // keyed by the UID and the remote filename is inserted. Both paths set TransferToLocal
            // and clear ErrorState.
            if (HandlerData.DBItem != null)
            {
                HandlerData.DBItem.Etag = HandlerData.RemoteItem.Etag;
                HandlerData.DBItem.LastModified = lastModified;
                HandlerData.DBItem.TransferToLocal = true;
                HandlerData.DBItem.ErrorState = false;

                HandlerData.OpTransferLog.Update(HandlerData.DBItem);

                SyncLogger.Instance.ModuleLog("Item updated at database", ModuleId);
            }
            else
            {
                HandlerData.OpTransferLog.Insert(new TransferLogEntity
                {
                    Uid = uid,
                    Etag = HandlerData.RemoteItem.Etag,
                    LastModified = lastModified,
                    TransferToLocal = true,
                    FolderListId = HandlerData.SyncFolderData.DbFolder.Id,
                    Filename = HandlerData.RemoteItem.Filename,
                    ErrorState = false
                });

                SyncLogger.Instance.ModuleLog("Item inserted to database", ModuleId);
            }

            HandlerData.SyncItemLog.Uid = uid;
        }
    }
}

/*
 * Pushes one local Outlook item to the DAV server and records the result. Before processing, it
 * writes a sync item log row that describes the database, local and remote copies, and it clears
 * any error flag on the database row. Processing exports the item to the file at FilePathRemote,
 * rewrites that text by folder type, uploads it and deletes the file. It then updates or inserts
 * the transfer log row with the new etag. The log row must exist before processing, because
 * AddRemoteItemAsync sets its Title and Uid.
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
    class AddRemoteItemHandler : SyncHandler<SyncItemData>
    {
        protected override void OnBeforeProcess()
        {
            base.OnBeforeProcess();

            // Snapshot of the three copies before any work is done; the null-conditional reads
            // allow any of DBItem, LocalItem and RemoteItem to be missing.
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

            // Clears a leftover error flag on the database row before the upload is attempted,
            // whereas the delete handlers keep the flag and skip their work.
            if (HandlerData.DBItem?.ErrorState == true)
            {
                this.HandlerData.SetErrorState(false, ModuleId);
            }
        }

        protected override async Task OnProcessAsync()
        {
            await AddRemoteItemAsync();
        }

        protected override void OnProcessFinalize()
        {
            HandlerData.SyncItemLog.EndDate = System.DateTime.Now;
            HandlerData.UpdateLog();
        }

        private async Task AddRemoteItemAsync()
        {
            string content = null;
            string localItemEtag = null;
            // Captured before the export, so the database row stores the local modification time
            // that this upload corresponds to.
            System.DateTime lastModifiedDate = HandlerData.LocalItem.LastModified;
            EnumDavFolderType folderType = HandlerData.SyncFolderData.DbFolder.FolderType.Value;

            SyncLogger.Instance.ModuleLog($"File path: {this.HandlerData.FilePathRemote}", ModuleId, LogLevel.Debug);

            // Only a non-empty remote etag is passed on; otherwise localItemEtag stays null, as it
            // does when there is no remote copy.
            if (HandlerData.RemoteItem != null && !string.IsNullOrEmpty(HandlerData.RemoteItem.Etag))
            {
                localItemEtag = HandlerData.RemoteItem.Etag;
            }

            SyncLogger.Instance.ModuleLog($"Item etag: {localItemEtag}", ModuleId, LogLevel.Debug);

            // FilePathRemote serves as a scratch file: Outlook writes the exported item there, and
            // it is read back, rewritten, uploaded from the same path and then deleted.
            await SyncSettings.Instance.OutlookClient.ExportItemAsync(HandlerData.LocalItem.Uid, folderType, HandlerData.SyncFolderData.DbFolder.LocalSrc, HandlerData.FilePathRemote);

            SyncLogger.Instance.ModuleLog($"Item exported from outlook", ModuleId, LogLevel.Debug);

            using (StreamReader reader = new StreamReader(HandlerData.FilePathRemote, true))
            {
                content = reader.ReadToEnd();
                reader.Dispose();
            }

            // Ensures the item text carries the local Uid and the configured product id before any
            // folder-specific rewrite.
            content = ItemContentHelper.CheckUID(content, HandlerData.LocalItem.Uid, folderType);
            content = ItemContentHelper.CheckPRODID(content, SyncSettings.Instance.ItemProdId, folderType);

            if (folderType == EnumDavFolderType.Calendar || folderType == EnumDavFolderType.Task)
            {
                // The time zone is read from the TZID: value in the item and passed through
                // TimeZoneHelper.GetTimeZoneName. It is then applied to the item and to its start,
                // exclusion, end or due properties that carry parameters.
                string timeZoneId = TimeZoneHelper.GetTimeZoneName(ItemContentHelper.GetPropertyValueOfItem(content, "TZID:", false), false);
                content = ItemContentHelper.CheckTZID(content, timeZoneId);
                content = ItemContentHelper.CheckTZIDofProperty(content, "DTSTART;", timeZoneId);
                content = ItemContentHelper.CheckTZIDofProperty(content, "EXDATE;", timeZoneId);

                if (folderType == EnumDavFolderType.Calendar)
                {
                    content = ItemContentHelper.CheckTZIDofProperty(content, "DTEND;", timeZoneId);

                    // For the DAVICAL provider, the text "METHOD:" plus the value read back is
                    // removed from the content; the surrounding line breaks are left in place.
                    if (HandlerData.SyncFolderData.DbFolder.DavProvider == EnumDavProvider.DAVICAL)
                    {
                        string methodValue = ItemContentHelper.GetPropertyValueOfItem(content, "METHOD:", false);
                        content = content.Replace($"METHOD:{methodValue}", "");
                    }
                }
                else if (folderType == EnumDavFolderType.Task)
                {
                    content = ItemContentHelper.CheckTZIDofProperty(content, "DUE;", timeZoneId);
                }
            }
            else if (folderType == EnumDavFolderType.Contact)
            {
                // Quoted-printable values in the vCard are decoded before the photo parameters are
                // inspected.
                if (ItemContentHelper.QuotedPrintableExists(content))
                {
                    content = ItemContentHelper.DecodeQuotedPrintableInVcard(content);
                }

                string photoProperty = ItemContentHelper.GetPropertyValueOfItem(content, "PHOTO;", false);

                if (!string.IsNullOrWhiteSpace(photoProperty))
                {
                    string correctPhotoProperty = "";

                    // Without a TYPE= parameter, every "ENCODING=" is dropped, so
                    // "ENCODING=BASE64" becomes "BASE64". With one, "ENCODING=BASE64;TYPE=JPEG"
                    // becomes "ENCODING=b;TYPE=JPEG". The "PHOTO;" prefix plus the old parameters
                    // is then replaced in the content.
                    if (!photoProperty.Contains("TYPE="))
                    {
                        correctPhotoProperty = photoProperty.Replace("ENCODING=", string.Empty);
                    }
                    else
                    {
                        correctPhotoProperty = photoProperty.Replace("ENCODING=BASE64", "ENCODING=b");
                    }

                    content = content.Replace($"PHOTO;{photoProperty}", $"PHOTO;{correctPhotoProperty}");
                }
            }

            HandlerData.SyncItemLog.Title = ItemContentHelper.GetItemTitle(folderType, content);
            SyncLogger.Instance.ModuleLog($"Item content: ", ModuleId, LogLevel.Debug);
            SyncLogger.Instance.ModuleLog(content, ModuleId, LogLevel.Debug);

            // The rewritten text overwrites the exported file because the upload is given the
            // path, not the string.
            File.WriteAllText(HandlerData.FilePathRemote, content);

            // RemoteItem is null for a new item, so its address is passed as null, and the create
            // flag is true only for the CreateRemote action. The returned etag becomes the
            // database etag.
            var etag = await HandlerData.SyncFolderData.HttpClient.UploadItemAsync(folderType, HandlerData.FilePathRemote, HandlerData.RemoteItem?.Address, HandlerData.LocalItem.Uid, HandlerData.SyncAction == EnumSyncAction.CreateRemote, localItemEtag);

            SyncLogger.Instance.ModuleLog($"Item uploaded to server", ModuleId, LogLevel.Debug);

            File.Delete(HandlerData.FilePathRemote);

            SyncLogger.Instance.ModuleLog($"File deleted", ModuleId, LogLevel.Debug);

            // An existing transfer log row is updated in place; otherwise a new row is inserted
            // for this folder. For example, Uid "abc def" with an ItemExtension of ".vcf" gives
            // the filename "abc%20def.vcf".
            if (HandlerData.DBItem != null)
            {
                HandlerData.DBItem.Etag = etag;
                HandlerData.DBItem.LastModified = lastModifiedDate;
                HandlerData.DBItem.TransferToLocal = false;
                HandlerData.DBItem.ErrorState = false;
                HandlerData.OpTransferLog.Update(HandlerData.DBItem);

                SyncLogger.Instance.ModuleLog($"Item updated at database", ModuleId, LogLevel.Debug);
            }
            else
            {
                HandlerData.OpTransferLog.Insert(new TransferLogEntity()
                {
                    Uid = HandlerData.LocalItem.Uid,
                    Etag = etag,
                    LastModified = lastModifiedDate,
                    TransferToLocal = false,
                    FolderListId = HandlerData.SyncFolderData.DbFolder.Id,
                    Filename = System.Uri.EscapeDataString(Path.GetFileNameWithoutExtension(HandlerData.LocalItem.Uid) + HandlerData.ItemExtension), // named as the server client names and lists it
                    ErrorState = false
                });

                SyncLogger.Instance.ModuleLog($"Item inserted to database", ModuleId, LogLevel.Debug);
            }

            // The Uid is set only after the upload and database write finish, so a failure before
            // this point leaves it unset in the log row.
            HandlerData.SyncItemLog.Uid = HandlerData.LocalItem.Uid;
        }
    }
}

/*
 * Decides and carries out the sync action for every item of one folder. OnProcess blocks until
 * both item tasks finish, stores their results and, if enabled, throws when either side has lost
 * too many items compared with the database. RunSuccessor then opens one SQLite connection shared
 * by all item handlers. It walks the local items by UID, then the remote items by filename, and
 * sends each item to an item handler or makes a direct database change.
 */
using System;
using System.Data.SQLite;
using System.Threading.Tasks;
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Helpers;
using Galleto.SyncV2.Types;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;

namespace Galleto.SyncV2.Handlers
{
    internal class PrepareFolderItemsHandler : SyncHandler<SyncFolderData>
    {
        /// <summary>
        /// These hold the latest Outlook-side and server-side item handler tasks. ApplySyncAction
        /// waits on both before deciding the next item, so a new handler never starts while an
        /// earlier one is still running.
        /// </summary>
        private Task activeOutlookTask;
        private Task activeServerTask;

        protected override void OnProcess()
        {
            // Both tasks are set by earlier handlers in the chain. Waiting here rethrows their
            // failures as an AggregateException, which Run catches.
            Task.WaitAll(HandlerData.LocalItemsTask, HandlerData.RemoteItemsTask);

            HandlerData.LocalItems = HandlerData.LocalItemsTask.Result;
            HandlerData.RemoteItems = HandlerData.RemoteItemsTask.Result;

            SyncLogger.Instance.Log(HandlerData.RemoteItems.Count + " items retrieved from remote server");
            SyncLogger.Instance.Log(HandlerData.LocalItems.Count + " items retrieved from outlook");

            // The check throws from OnProcess, which skips RunSuccessor, so no item of this folder
            // is synced.
            if (HandlerData.DbFolder.EnableAbnormalityCheck == true)
            {
                CheckAbnormality();
            }
        }

        protected override void RunSuccessor()
        {
            // The connection is shared by both operation objects and by every item handler created
            // in the loops.
            using (var connection = new SQLiteConnection(DbVariables.ConnectionString))
            {
                connection.Open();

                var opTransferLog = new TransferLogModuleOperations(connection);
                var opSyncItemLog = new SyncItemLogModuleOperations(connection);

                for (var i = 0; i < HandlerData.LocalItems.Count; i++)
                {
                    // Progress is reported with a one-based index and the list count, for example
                    // 1 of 40 up to 40 of 40.
                    SyncSettings.Instance.StatusHandler?.Invoke("SyncingToDavServer", HandlerData.DbFolder.LocalSrc, i + 1, HandlerData.LocalItems.Count);
                    var itemData = new SyncItemData
                    {
                        SyncFolderData = HandlerData,
                        OpTransferLog = opTransferLog,
                        OpSyncItemLog = opSyncItemLog,
                        Uid = HandlerData.LocalItems[i].Uid
                    };

                    ApplySyncAction(itemData);
                }

                for (var i = 0; i < HandlerData.RemoteItems.Count; i++)
                {
                    SyncSettings.Instance.StatusHandler?.Invoke("SyncingToOutlook", HandlerData.DbFolder.RemoteDisplayName, i + 1, HandlerData.RemoteItems.Count);
                    var itemData = new SyncItemData
                    {
                        SyncFolderData = HandlerData,
                        OpTransferLog = opTransferLog,
                        OpSyncItemLog = opSyncItemLog,
                        Filename = HandlerData.RemoteItems[i].Filename
                    };

                    // For folders synced before, Uid is left unset and the item carries only its
                    // filename. CreateDb then reads the UID from the item content.
                    if (HandlerData.DbFolder.SyncedBefore != true)
                    {
                        itemData.Uid = HandlerData.RemoteItems[i].Uid;
                    }

                    if (itemData.LocalItem == null)
                    {
                        ApplySyncAction(itemData);
                    }
                }

                // Waits for the last handler on each side, so all item work ends before the using
                // block disposes the connection.
                if (activeOutlookTask != null)
                {
                    activeOutlookTask.Wait();
                }

                if (activeServerTask != null)
                {
                    activeServerTask.Wait();
                }
            }
        }

        private void ApplySyncAction(SyncItemData syncItem)
        {
            string moduleId = null;

            if (activeOutlookTask != null)
            {
                activeOutlookTask.Wait();
            }

            if (activeServerTask != null)
            {
                activeServerTask.Wait();
            }

            syncItem.SyncAction = SyncActionHelper.GetItemSyncAction(syncItem);

            SyncLogger.Instance.Log(string.Format("> Next item > UID: {0} Filename: {1} (DBItem: {2}, LocalItem:{3}, RemoteItem:{4}, SyncAction:{5})", syncItem.Uid, syncItem.Filename, ((syncItem.DBItem == null) ? "\"does not exist\"" : "\"exits\""), ((syncItem.LocalItem == null) ? "\"does not exist\"" : "\"exits\""), ((syncItem.RemoteItem == null) ? "\"does not exist\"" : "\"exits\""), syncItem.SyncAction.ToString()));

            // The module ID tags this item's log lines with its UID, or with its filename when
            // there is no UID. It stays null when both are empty.
            if (!string.IsNullOrEmpty(syncItem.Uid))
            {
                moduleId = string.Format("---UID: {0}", syncItem.Uid);
            }
            else if (!string.IsNullOrEmpty(syncItem.Filename))
            {
                moduleId = string.Format("---Filename: {0}", syncItem.Filename);
            }

            switch (syncItem.SyncAction)
            {
                // IN/OUT ACTIONS
                case EnumSyncAction.CreateLocal:
                // Create and update both go through AddLocalItemHandler. Run is not awaited here;
                // the task is kept so the next call waits for it.
                case EnumSyncAction.UpdateLocal:

                    this.activeOutlookTask = new AddLocalItemHandler
                    {
                        HandlerData = syncItem,
                        ModuleId = moduleId

                    }.Run();

                    break;

                case EnumSyncAction.DeleteLocal:

                    this.activeOutlookTask = new DeleteLocalItemHandler
                    {
                        HandlerData = syncItem,
                        ModuleId = moduleId
                    }.Run();

                    break;

                case EnumSyncAction.CreateRemote:
                case EnumSyncAction.UpdateRemote:

                    this.activeServerTask = new AddRemoteItemHandler
                    {
                        HandlerData = syncItem,
                        ModuleId = moduleId
                    }.Run();

                    break;

                case EnumSyncAction.DeleteRemote:

                    this.activeServerTask = new DeleteRemoteItemHandler
                    {
                        HandlerData = syncItem,
                        ModuleId = moduleId
                    }.Run();

                    break;

                // DB ACTIONS
                case EnumSyncAction.CreateDb:
                    {
                        // When the item has no UID, it is read from the downloaded remote content,
                        // blocking on the request. The record takes its etag and filename from the
                        // remote item and its timestamp from the local one, so both items must
                        // exist. TransferToLocal is left null.
                        var uid = string.Empty;
                        if (string.IsNullOrEmpty(syncItem.Uid))
                        {
                            uid = HandlerData.HttpClient.GetItemContentAsync(syncItem.RemoteItem.Address).Result.GetPropertyValueOfItem("UID:");
                        }
                        else
                        {
                            uid = syncItem.Uid;
                        }

                        syncItem.OpTransferLog.Insert(new TransferLogEntity
                        {
                            Uid = uid,
                            Etag = syncItem.RemoteItem.Etag,
                            LastModified = syncItem.LocalItem.LastModified,
                            TransferToLocal = null,
                            FolderListId = syncItem.SyncFolderData.DbFolder.Id,
                            Filename = syncItem.RemoteItem.Filename,
                            ErrorState = false
                        });

                        SyncLogger.Instance.Log("Item inserted to database");
                    }
                    break;
                case EnumSyncAction.DeleteDb:
                    {
                        // Removes the transfer record by its id, so the database item must exist
                        // and have an id.
                        syncItem.OpTransferLog.Delete(syncItem.DBItem.Id.Value);

                        SyncLogger.Instance.Log("Item deleted from database");
                    }
                    break;

                // NO ACTION
                case EnumSyncAction.NoAction:
                default:
                    break;
            }
        }

        /// <summary>
        /// Compares the database item count with both sides. For example, 80 database items allow
        /// 25 percent, and 80*25/100 = 20, so 55 local items (a loss of 25) throw. A side with more
        /// items than the database gives a negative loss and never throws.
        /// </summary>
        private void CheckAbnormality()
        {
            // Define maximum allowed loss by the item count
            int safetyPercent = GetMaxAllowedLossPercentage(HandlerData.DbItems.Count);

            // Get total loss
            int lossLocal = HandlerData.DbItems.Count - HandlerData.LocalItems.Count;
            int lossRemote = HandlerData.DbItems.Count - HandlerData.RemoteItems.Count;

            // Get max allowed loss
            int maxAllowedLossLocal = (HandlerData.DbItems.Count * safetyPercent) / 100;
            int maxAllowedLossRemote = (HandlerData.DbItems.Count * safetyPercent) / 100;

            if (lossLocal > maxAllowedLossLocal)
            {
                throw new Exception(string.Format("Abnormality detected. Possible Outlook data loss is {0}", lossLocal));
            }

            if (lossRemote > maxAllowedLossRemote)
            {
                throw new Exception(string.Format("Abnormality detected. Possible server data loss is {0}", lossRemote));
            }
        }

        /// <summary>
        /// Smaller folders tolerate a larger relative loss. Below 25 items the limit is 100
        /// percent, and the loss can be at most the database count, so the check never throws.
        /// </summary>
        private int GetMaxAllowedLossPercentage(int itemCount)
        {
            if (itemCount < 25)
            {
                return 100;
            }

            if (itemCount < 50)
            {
                return 50;
            }

            if (itemCount < 100)
            {
                return 25;
            }

            return 10;
        }
    }
}

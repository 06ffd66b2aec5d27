/*
 * Decides, for one item seen in up to three places (the local store, the remote server and the
 * database transfer log), which single sync action to take. GetItemSyncAction reads the folder's
 * TransferType and hands the item to one of three private deciders for download-only, upload-only
 * or two-way folders. Each decider branches on which of LocalItem, RemoteItem and DBItem are
 * present and on the UpdatedAtLocal and UpdatedAtRemote flags, logs the case it matched, and
 * returns one EnumSyncAction. The item reads these lazily from its SyncFolderData lists, so those
 * lists must be loaded first or every item looks absent.
 */
namespace Galleto.SyncV2.Helpers
{
    using Galleto.SyncV2;
    using Galleto.SyncV2.Types;
    using Galleto.Types.Enums;

    internal static class SyncActionHelper
    {
        /// <summary>
        /// Each of the three tests reduces to TransferType equal to the given value. A null
        /// TransferType, or any value other than the three handled, returns NoAction without
        /// logging.
        /// </summary>
        public static EnumSyncAction GetItemSyncAction(SyncItemData syncItem)
        {
            EnumTransferType? transferType = syncItem.SyncFolderData.DbFolder.TransferType;
            EnumTransferType type = EnumTransferType.OneWaySyncDownloadFromServer;
            if (((transferType.GetValueOrDefault() == type) && (transferType != null)) && transferType.HasValue)
            {
                return GetItemSyncAction_DownloadFromServer(syncItem);
            }
            transferType = syncItem.SyncFolderData.DbFolder.TransferType;
            type = EnumTransferType.OneWaySyncUploadToServer;
            if (((transferType.GetValueOrDefault() == type) && (transferType != null)) && transferType.HasValue)
            {
                return GetItemSyncAction_UploadToServer(syncItem);
            }
            transferType = syncItem.SyncFolderData.DbFolder.TransferType;
            type = EnumTransferType.TwoWaySync;
            if (((transferType.GetValueOrDefault() == type) && (transferType != null)) && transferType.HasValue)
            {
                return GetItemSyncAction_TwoWay(syncItem);
            }
            return EnumSyncAction.NoAction;
        }

        /// <summary>
        /// The remote side is the source. Local copies are created or updated from it, and logged
        /// items missing remotely are deleted locally. Only a remote ETag change, seen through
        /// UpdatedAtRemote, triggers UpdateLocal, and local edits are never pushed.
        /// </summary>
        private static EnumSyncAction GetItemSyncAction_DownloadFromServer(SyncItemData syncItem)
        {
            if (syncItem.RemoteItem != null)
            {
                // UpdatedAtRemote is null when DBItem or RemoteItem is missing, and
                // GetValueOrDefault turns that into false. Here both are present, so it is a real
                // ETag comparison. With all three present and equal ETags, no later test matches
                // and the block returns NoAction.
                if (((syncItem.LocalItem != null) && !ReferenceEquals(syncItem.DBItem, null)) && (syncItem.UpdatedAtRemote.GetValueOrDefault() == true))
                {
                    SyncLogger.Instance.Log("remote, local and db exist. remote is updated. update local, update db", LogLevel.Information);
                    return EnumSyncAction.UpdateLocal;
                }
                // Local is gone but the log still knows the item. It is recreated locally only if
                // the remote ETag changed. With an unchanged ETag none of the later tests match,
                // so NoAction results.
                if (ReferenceEquals(syncItem.LocalItem, null) && !ReferenceEquals(syncItem.DBItem, null))
                {
                    bool? updatedAtRemote = syncItem.UpdatedAtRemote;
                    if (((updatedAtRemote.GetValueOrDefault() == true) && (updatedAtRemote != null)) && updatedAtRemote.HasValue)
                    {
                        SyncLogger.Instance.Log("local does not exist. remote and db exist. remote is updated. insert local, update db", LogLevel.Information);
                        return EnumSyncAction.CreateLocal;
                    }
                }
                // The item is present in both stores but unknown to the log, so only the log entry
                // is created and no content is copied.
                if ((syncItem.LocalItem != null) && ReferenceEquals(syncItem.DBItem, null))
                {
                    SyncLogger.Instance.Log("remote and local exist. db does not exist. insert db", LogLevel.Information);
                    return EnumSyncAction.CreateDb;
                }
                if (ReferenceEquals(syncItem.LocalItem, null) && ReferenceEquals(syncItem.DBItem, null))
                {
                    SyncLogger.Instance.Log("remote exists. local and db do not exist. insert local, insert db", LogLevel.Information);
                    return EnumSyncAction.CreateLocal;
                }
                return EnumSyncAction.NoAction;
            }
            // Remote is missing, so a logged item counts as deleted on the server. The local copy
            // is removed, or only the log entry when local is gone too. With no log entry the item
            // is left alone, even when a local copy exists.
            if (!ReferenceEquals(syncItem.DBItem, null))
            {
                if (!ReferenceEquals(syncItem.LocalItem, null))
                {
                    SyncLogger.Instance.Log("remote does not exist. local exists. delete local", LogLevel.Information);
                    return EnumSyncAction.DeleteLocal;
                }
                SyncLogger.Instance.Log("remote and local do not exist. db exists. delete db", LogLevel.Information);
                return EnumSyncAction.DeleteDb;
            }
            return EnumSyncAction.NoAction;
        }

        /// <summary>
        /// The log entry is the baseline. Without it, presence decides what gets created. With it,
        /// a missing side means a deletion, and the change flags decide which direction an update
        /// goes.
        /// </summary>
        private static EnumSyncAction GetItemSyncAction_TwoWay(SyncItemData syncItem)
        {
            if (ReferenceEquals(syncItem.DBItem, null))
            {
                if ((syncItem.LocalItem != null) && (syncItem.RemoteItem != null))
                {
                    SyncLogger.Instance.Log("db does not exist. local and remote exist. insert db", LogLevel.Information);
                    return EnumSyncAction.CreateDb;
                }
                if (ReferenceEquals(syncItem.LocalItem, null) && (syncItem.RemoteItem != null))
                {
                    SyncLogger.Instance.Log("db and local item does not exist, remote item exists. insert db, insert local", LogLevel.Information);
                    return EnumSyncAction.CreateLocal;
                }
                if ((syncItem.LocalItem != null) && ReferenceEquals(syncItem.RemoteItem, null))
                {
                    SyncLogger.Instance.Log("local item exists, db and remote item does not exist. insert db, insert remote", LogLevel.Information);
                    return EnumSyncAction.CreateRemote;
                }
                if (ReferenceEquals(syncItem.LocalItem, null) && ReferenceEquals(syncItem.RemoteItem, null))
                {
                    // All three being missing is only logged, and control falls through to the
                    // final NoAction.
                    SyncLogger.Instance.Log("db, local and remote can not be null at the same time", LogLevel.Information);
                }
            }
            else if ((syncItem.LocalItem != null) && (syncItem.RemoteItem != null))
            {
                // Both sides changed since the log, so the folder's ConflictResolution decides. A
                // null setting is treated like OutlookWins and pushes the local version.
                // ServerWins pulls the remote version. Any other value returns NoAction.
                if ((syncItem.UpdatedAtLocal.GetValueOrDefault() == true) && (syncItem.UpdatedAtRemote.GetValueOrDefault() == true))
                {
                    SyncLogger.Instance.Log("both local and remote are updated", LogLevel.Information);
                    EnumConflictResolution? conflictResolution = syncItem.SyncFolderData.DbFolder.ConflictResolution;
                    EnumConflictResolution local = EnumConflictResolution.OutlookWins;
                    if (!conflictResolution.HasValue || (conflictResolution.GetValueOrDefault() == local))
                    {
                        SyncLogger.Instance.Log("local is dominant. update db, update remote", LogLevel.Information);
                        return EnumSyncAction.UpdateRemote;
                    }
                    conflictResolution = syncItem.SyncFolderData.DbFolder.ConflictResolution;
                    EnumConflictResolution remote = EnumConflictResolution.ServerWins;
                    if (((conflictResolution.GetValueOrDefault() == remote) && (conflictResolution != null)) && conflictResolution.HasValue)
                    {
                        SyncLogger.Instance.Log("remote is dominant. update db, update local", LogLevel.Information);
                        return EnumSyncAction.UpdateLocal;
                    }
                    return EnumSyncAction.NoAction;
                }
                // DBItem, LocalItem and RemoteItem are all present here, so both flags are
                // non-null. If neither changed, control reaches NoAction.
                if ((syncItem.UpdatedAtLocal.GetValueOrDefault() == true) && (syncItem.UpdatedAtLocal != null))
                {
                    SyncLogger.Instance.Log("only local update. update db, update remote", LogLevel.Information);
                    return EnumSyncAction.UpdateRemote;
                }
                if ((syncItem.UpdatedAtRemote.GetValueOrDefault() == true) && (syncItem.UpdatedAtRemote != null))
                {
                    SyncLogger.Instance.Log("only remote update. update db, update local", LogLevel.Information);
                    return EnumSyncAction.UpdateLocal;
                }
            }
            else
            {
                // A logged item missing on one side was deleted there, so the deletion is carried
                // to the side that still has it. When it is missing on both sides, only the log
                // entry is removed.
                if ((syncItem.LocalItem != null) && (syncItem.RemoteItem == null))
                {
                    SyncLogger.Instance.Log("db and local exist, remote does not exist. delete db, delete local", LogLevel.Information);
                    return EnumSyncAction.DeleteLocal;
                }
                if (ReferenceEquals(syncItem.LocalItem, null) && (syncItem.RemoteItem != null))
                {
                    SyncLogger.Instance.Log("local does not exist, db and remote exists. delete db, delete remote", LogLevel.Information);
                    return EnumSyncAction.DeleteRemote;
                }
                if (ReferenceEquals(syncItem.LocalItem, null) && ReferenceEquals(syncItem.RemoteItem, null))
                {
                    SyncLogger.Instance.Log("db exists. local and remote do not exist. delete db", LogLevel.Information);
                    return EnumSyncAction.DeleteDb;
                }
            }
            return EnumSyncAction.NoAction;
        }

        /// <summary>
        /// This mirrors the download decider with local as the source. A local change, seen through
        /// UpdatedAtLocal by LastModified, creates or updates the remote copy, and logged items
        /// missing locally are deleted on the server.
        /// </summary>
        private static EnumSyncAction GetItemSyncAction_UploadToServer(SyncItemData syncItem)
        {
            if (syncItem.LocalItem != null)
            {
                // With all three present and the local LastModified not later than the logged one,
                // no later test matches and NoAction results.
                if (((syncItem.RemoteItem != null) && (syncItem.DBItem != null)) && (syncItem.UpdatedAtLocal.GetValueOrDefault() == true))
                {
                    SyncLogger.Instance.Log("local, remote and db exist. local is updated. update remote, update db", LogLevel.Information);
                    return EnumSyncAction.UpdateRemote;
                }
                // The remote copy is gone while the log entry and local copy remain. It is
                // uploaded again only when the local copy is newer than the log; otherwise
                // NoAction.
                if (ReferenceEquals(syncItem.RemoteItem, null) && !ReferenceEquals(syncItem.DBItem, null))
                {
                    bool? updatedAtLocal = syncItem.UpdatedAtLocal;
                    if (((updatedAtLocal.GetValueOrDefault() == true) && (updatedAtLocal != null)) && updatedAtLocal.HasValue)
                    {
                        SyncLogger.Instance.Log("remote item does not exist. local and db exist. local is updated. insert remote, update db", LogLevel.Information);
                        return EnumSyncAction.CreateRemote;
                    }
                }
                if ((syncItem.RemoteItem != null) && ReferenceEquals(syncItem.DBItem, null))
                {
                    SyncLogger.Instance.Log("local and remote exist. db does not exist. insert db", LogLevel.Information);
                    return EnumSyncAction.CreateDb;
                }
                if (ReferenceEquals(syncItem.RemoteItem, null) && ReferenceEquals(syncItem.DBItem, null))
                {
                    SyncLogger.Instance.Log("local exists. remote and db do not exist. insert remote, insert db", LogLevel.Information);
                    return EnumSyncAction.CreateRemote;
                }
                return EnumSyncAction.NoAction;
            }
            // With no local copy, a logged item is treated as deleted locally. A remote item with
            // no log entry is left untouched.
            if (!ReferenceEquals(syncItem.DBItem, null))
            {
                if (!ReferenceEquals(syncItem.RemoteItem, null))
                {
                    SyncLogger.Instance.Log("local does not exist. remote exists. delete remote", LogLevel.Information);
                    return EnumSyncAction.DeleteRemote;
                }
                SyncLogger.Instance.Log("local and remote do not exist. db exists. delete db", LogLevel.Information);
                return EnumSyncAction.DeleteDb;
            }
            return EnumSyncAction.NoAction;
        }
    }
}

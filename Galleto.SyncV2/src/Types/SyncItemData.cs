/*
 * Represents one item under sync and resolves its three views: the local Outlook item, the remote
 * DAV item and the transfer log entry. It finds them by searching the parent SyncFolderData lists
 * by Uid and Filename. The change flags compare the log entry with each side and feed
 * SyncActionHelper's choice of action. Temp file paths, error state and item log writes are
 * derived or stored per item, and log writes only happen when SyncLogEnabled is on.
 */
namespace Galleto.SyncV2.Types
{
    using Galleto.Database.Modules;
    using Galleto.SyncV2;
    using Galleto.SyncV2.Interfaces;
    using Galleto.Types.CustomTypes;
    using Galleto.Types.Entities;
    using Galleto.Types.Enums;
    using System;
    using System.Linq;

    public class SyncItemData : IHandlerData
    {
        private string filePathLocal;
        private string filePathRemote;
        private OutlookItem localItem;
        private DavItem remoteItem;
        /// <summary>
        /// Backing field of DBItem. Because it is public it can be assigned directly, and DBItem
        /// then skips its lookup.
        /// </summary>
        public TransferLogEntity dBItem;
        private TransferLogModuleOperations opTransferLog;
        private SyncItemLogModuleOperations opSyncItemLog;

        internal SyncFolderData SyncFolderData { get; set; }

        public EnumSyncAction SyncAction { get; set; }

        public string Uid { get; set; }

        public string Filename { get; set; }

        public SyncItemLogEntity SyncItemLog { get; set; }

        /// <summary>
        /// Null when the log entry or the remote item is missing. Otherwise true whenever the two
        /// ETags differ in any way, so any remote change since the last sync counts.
        /// </summary>
        public bool? UpdatedAtRemote
        {
            get
            {
                if ((this.DBItem != null) && (this.RemoteItem != null))
                {
                    if (this.DBItem.Etag != this.RemoteItem.Etag)
                    {
                        return new bool?(true);
                    }
                    return new bool?(false);
                }
                return null;
            }
        }

        /// <summary>
        /// Null when the log entry or the local item is missing. Otherwise true only when the local
        /// LastModified is strictly later than the logged one. A null logged LastModified makes the
        /// lifted comparison false, so the item reads as unchanged.
        /// </summary>
        public bool? UpdatedAtLocal
        {
            get
            {
                if ((this.DBItem != null) && (this.LocalItem != null))
                {
                    DateTime? lastModified = this.DBItem.LastModified;
                    if (this.LocalItem.LastModified > lastModified)
                    {
                        return new bool?(true);
                    }
                    return new bool?(false);
                }
                return null;
            }
        }

        /// <summary>
        /// Reading FolderType.Value throws when the folder type is null. Every type other than
        /// Contact gets .ics.
        /// </summary>
        public string ItemExtension
        {
            get
            {
                if (this.SyncFolderData.DbFolder.FolderType.Value == EnumDavFolderType.Contact)
                {
                    return ".vcf";
                }
                return ".ics";
            }
        }

        /// <summary>
        /// A new GUID-named path under the l subfolder of TempFolderPath is made on first read and
        /// reused afterwards; a contact gets TempFolderPath, l, guid.vcf. FilePathRemote does the
        /// same under r, so the two copies never share a name.
        /// </summary>
        public string FilePathLocal
        {
            get
            {
                if (string.IsNullOrEmpty(this.filePathLocal))
                {
                    object[] args = new object[] { Guid.NewGuid().ToString(), this.ItemExtension };
                    this.filePathLocal = System.IO.Path.Combine(Galleto.SyncV2.SyncSettings.Instance.TempFolderPath, "l", string.Format("{0}{1}", args));
                }
                return this.filePathLocal;
            }
        }

        public string FilePathRemote
        {
            get
            {
                if (string.IsNullOrEmpty(this.filePathRemote))
                {
                    object[] args = new object[] { Guid.NewGuid().ToString(), this.ItemExtension };
                    this.filePathRemote = System.IO.Path.Combine(Galleto.SyncV2.SyncSettings.Instance.TempFolderPath, "r", string.Format("{0}{1}", args));
                }
                return this.filePathRemote;
            }
        }

        /// <summary>
        /// Searches by Uid when it is set, otherwise by the log entry's Uid. A found item is
        /// cached, but a miss leaves the field null and the search runs again on the next read.
        /// With Uid set, a miss never falls back to the log entry's Uid.
        /// </summary>
        public OutlookItem LocalItem
        {
            get
            {
                if ((this.localItem == null) && !string.IsNullOrEmpty(this.Uid))
                {
                    this.localItem = (from s in this.SyncFolderData.LocalItems
                        where s.Uid == this.Uid
                        select s).FirstOrDefault<OutlookItem>();
                }
                else if (((this.localItem == null) && (this.DBItem != null)) && !string.IsNullOrEmpty(this.DBItem.Uid))
                {
                    this.localItem = (from s in this.SyncFolderData.LocalItems
                        where s.Uid == this.DBItem.Uid
                        select s).FirstOrDefault<OutlookItem>();
                }
                return this.localItem;
            }
        }

        /// <summary>
        /// Searches by Filename when it is set, otherwise by the log entry's Filename, otherwise by
        /// Uid. Only the first applicable key is tried on each read, so a Filename that matches
        /// nothing returns null without trying Uid. Misses are not cached.
        /// </summary>
        public DavItem RemoteItem
        {
            get
            {
                if ((this.remoteItem == null) && !string.IsNullOrEmpty(this.Filename))
                {
                    this.remoteItem = (from s in this.SyncFolderData.RemoteItems
                        where s.Filename == this.Filename
                        select s).FirstOrDefault<DavItem>();
                }
                else if (((this.remoteItem == null) && (this.DBItem != null)) && !string.IsNullOrEmpty(this.DBItem.Filename))
                {
                    this.remoteItem = (from s in this.SyncFolderData.RemoteItems
                        where s.Filename == this.DBItem.Filename
                        select s).FirstOrDefault<DavItem>();
                }
                else if ((this.remoteItem == null) && !string.IsNullOrEmpty(this.Uid))
                {
                    this.remoteItem = (from s in this.SyncFolderData.RemoteItems
                        where s.Uid == this.Uid
                        select s).FirstOrDefault<DavItem>();
                }
                return this.remoteItem;
            }
        }

        /// <summary>
        /// Matches by Uid when it is set, otherwise by Filename, and throws when both are empty.
        /// LocalItem and RemoteItem read this property when their own keys are empty, so the
        /// exception can surface from them too. A miss stays null and is searched again on the next
        /// read.
        /// </summary>
        public TransferLogEntity DBItem
        {
            get
            {
                if (this.dBItem == null)
                {
                    if (!string.IsNullOrEmpty(this.Uid))
                    {
                        this.dBItem = (from s in this.SyncFolderData.DbItems
                            where s.Uid == this.Uid
                            select s).FirstOrDefault<TransferLogEntity>();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(this.Filename))
                        {
                            throw new Exception("UID and Filename can not be null");
                        }
                        this.dBItem = (from s in this.SyncFolderData.DbItems
                            where s.Filename == this.Filename
                            select s).FirstOrDefault<TransferLogEntity>();
                    }
                }
                return this.dBItem;
            }
        }

        internal TransferLogModuleOperations OpTransferLog
        {
            get
            {
                if (this.opTransferLog == null)
                {
                    this.opTransferLog = new TransferLogModuleOperations();
                }
                return this.opTransferLog;
            }
            set
            {
                this.opTransferLog = value;
            }
        }

        internal SyncItemLogModuleOperations OpSyncItemLog
        {
            get
            {
                if (this.opSyncItemLog == null)
                {
                    this.opSyncItemLog = new SyncItemLogModuleOperations();
                }
                return this.opSyncItemLog;
            }
            set
            {
                this.opSyncItemLog = value;
            }
        }

        /// <summary>
        /// Skipped when there is no log entry. A null cause overwrites any earlier cause, and the
        /// entry is written through OpTransferLog at once.
        /// </summary>
        internal void SetErrorState(bool state, string moduleId = null, string cause = null)
        {
            if (this.DBItem != null)
            {
                this.DBItem.ErrorState = new bool?(state);
                this.DBItem.ErrorCause = cause;
                this.OpTransferLog.Update(this.DBItem);
                SyncLogger.Instance.ModuleLog("Item error state is set to " + state.ToString(), moduleId, LogLevel.Information);
            }
        }

        /// <summary>
        /// Always marks the item log as failed. An entry without an Id is inserted, otherwise it is
        /// updated. Nothing happens when logging is off or SyncItemLog is null.
        /// </summary>
        internal void SetSyncItemLogErrorState(string cause, string moduleId = null)
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            if (this.SyncItemLog != null)
            {
                this.SyncItemLog.ErrorState = true;
                this.SyncItemLog.ErrorCause = cause;
                if (this.SyncItemLog.Id != null)
                {
                    this.OpSyncItemLog.Update(this.SyncItemLog);
                }
                else
                {
                    this.OpSyncItemLog.Insert(this.SyncItemLog);
                }
                SyncLogger.Instance.ModuleLog("SyncItemLog error state is set to true", moduleId, LogLevel.Information);
            }
        }

        /// <summary>
        /// Neither InsertLog nor UpdateLog checks SyncItemLog for null before handing it to the log
        /// operations.
        /// </summary>
        internal void InsertLog()
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            this.OpSyncItemLog.Insert(this.SyncItemLog);
        }

        public void UpdateLog()
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            this.OpSyncItemLog.Update(this.SyncItemLog);
        }
    }
}

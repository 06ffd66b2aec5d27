/*
 * Holds one folder's sync state, shared by the handlers and by each SyncItemData: the database
 * folder record, the transfer log entries, the remote and local item lists, and the tasks that
 * produce those lists. The list and database-operation properties create an empty list or a
 * default operation object on first read, so they never return null, and their setters can replace
 * them. The DAV client is built once from the folder record and SyncSettings. Error and log
 * methods write the folder record or the sync folder log through the operation objects, and log
 * writes are skipped when SyncLogEnabled is off.
 */
namespace Galleto.SyncV2.Types
{
    using Galleto.Database;
    using Galleto.Database.Modules;
    using Galleto.Dav.Client;
    using Galleto.Dav.Client.Interfaces;
    using Galleto.SyncV2;
    using Galleto.SyncV2.Interfaces;
    using Galleto.Types.CustomTypes;
    using Galleto.Types.Entities;
    using Galleto.Types.Helpers;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    internal class SyncFolderData : IHandlerData
    {
        private List<TransferLogEntity> dbItems;
        private List<DavItem> remoteItems;
        private List<OutlookItem> localItems;
        private IDavClient httpClient;
        private FolderListModuleOperations opFolder;
        private SyncFolderLogModuleOperations opSyncFolderLog;

        public SyncData SyncData { get; set; }

        public SyncFolderLogEntity SyncFolderLog { get; set; }

        public FolderListEntity DbFolder { get; set; }

        /// <summary>
        /// SyncItemData reads this on every DBItem lookup. An unloaded list reads as empty, so
        /// every item then looks unlogged.
        /// </summary>
        public List<TransferLogEntity> DbItems
        {
            get
            {
                if (this.dbItems == null)
                {
                    this.dbItems = new List<TransferLogEntity>();
                }
                return this.dbItems;
            }
            set
            {
                this.dbItems = value;
            }
        }

        public Task<List<DavItem>> RemoteItemsTask { get; set; }

        public List<DavItem> RemoteItems
        {
            get
            {
                if (this.remoteItems == null)
                {
                    this.remoteItems = new List<DavItem>();
                }
                return this.remoteItems;
            }
            set
            {
                this.remoteItems = value;
            }
        }

        public Task<List<OutlookItem>> LocalItemsTask { get; set; }

        public List<OutlookItem> LocalItems
        {
            get
            {
                if (this.localItems == null)
                {
                    this.localItems = new List<OutlookItem>();
                }
                return this.localItems;
            }
            set
            {
                this.localItems = value;
            }
        }

        /// <summary>
        /// Created on first read from DbFolder's type, remote source, user name, decrypted password
        /// and proxy, plus the SyncSettings user agent. DbFolder and SyncSettings must therefore be
        /// set beforehand, and later changes to DbFolder do not rebuild the client.
        /// </summary>
        public IDavClient HttpClient
        {
            get
            {
                if (this.httpClient == null)
                {
                    this.httpClient = Galleto.Dav.Client.HttpDavClientFactory.GetClient(this.DbFolder.FolderType, this.DbFolder.RemoteSrc, this.DbFolder.Username, EncryptionHelper.Decrypt(this.DbFolder.Password), Galleto.SyncV2.SyncSettings.Instance.UserAgent, this.DbFolder.FolderProxy);
                }
                return this.httpClient;
            }
        }

        internal FolderListModuleOperations OpFolder
        {
            get
            {
                if (this.opFolder == null)
                {
                    this.opFolder = new FolderListModuleOperations();
                }
                return this.opFolder;
            }
            set
            {
                this.opFolder = value;
            }
        }

        internal SyncFolderLogModuleOperations OpSyncFolderLog
        {
            get
            {
                if (this.opSyncFolderLog == null)
                {
                    this.opSyncFolderLog = new SyncFolderLogModuleOperations();
                }
                return this.opSyncFolderLog;
            }
            set
            {
                this.opSyncFolderLog = value;
            }
        }

        /// <summary>
        /// Does nothing when DbFolder is null. Otherwise it stores the flag and the cause, where a
        /// null cause clears the previous one, and writes the folder record at once.
        /// </summary>
        public void SetErrorState(bool state, string moduleId = null, string cause = null)
        {
            if (this.DbFolder != null)
            {
                this.DbFolder.ErrorState = new bool?(state);
                this.DbFolder.ErrorCause = cause;
                this.OpFolder.Update(this.DbFolder);
                SyncLogger.Instance.ModuleLog("Folder error state is set to " + state.ToString(), moduleId, LogLevel.Information);
            }
        }

        /// <summary>
        /// Unlike SetErrorState, this always sets the flag to true. An entry without an Id has not
        /// been stored yet, so it is inserted; otherwise it is updated.
        /// </summary>
        public void SetLogErrorState(string cause, string moduleId = null)
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            if (this.SyncFolderLog != null)
            {
                this.SyncFolderLog.ErrorState = new bool?(true);
                this.SyncFolderLog.ErrorCause = cause;
                if (this.SyncFolderLog.Id != null)
                {
                    this.OpSyncFolderLog.Update(this.SyncFolderLog);
                }
                else
                {
                    this.OpSyncFolderLog.Insert(this.SyncFolderLog);
                }
                SyncLogger.Instance.ModuleLog("SyncFolderLog error state is set to true", moduleId, LogLevel.Information);
            }
        }

        /// <summary>
        /// InsertLog and UpdateLog pass SyncFolderLog on without checking it for null, and do
        /// nothing while logging is off.
        /// </summary>
        public void InsertLog()
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            this.OpSyncFolderLog.Insert(this.SyncFolderLog);
        }

        public void UpdateLog()
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            this.OpSyncFolderLog.Update(this.SyncFolderLog);
        }
    }
}

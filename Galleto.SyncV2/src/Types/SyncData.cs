/*
 * Carries a run's state between handlers: the sync log entry and the optional folder.
 * InsertSyncLog writes the log entry only when SyncLogEnabled is set, and creates default database
 * operations when none are passed.
 */
namespace Galleto.SyncV2.Types
{
    using Galleto.Database.Modules;
    using Galleto.SyncV2;
    using Galleto.SyncV2.Interfaces;
    using Galleto.Types.Entities;

    internal class SyncData : IHandlerData
    {
        public SyncLogEntity SyncLog { get; set; }

        public SyncFolderData Folder { get; set; }

        public void InsertSyncLog(SyncLogModuleOperations opSyncLog = null)
        {
            if (!Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled)
            {
                return;
            }
            if (opSyncLog == null)
            {
                opSyncLog = new SyncLogModuleOperations();
            }
            opSyncLog.Insert(this.SyncLog);
        }
    }
}

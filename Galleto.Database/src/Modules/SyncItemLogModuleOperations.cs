/*
 * Sync-item-log front end that adds a lookup and a bulk delete keyed by the parent sync folder log
 * id. Each runs on a per-call or supplied connection through the concrete operations class.
 */
using System.Collections.Generic;

namespace Galleto.Database.Modules
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Database.Interfaces;
    using Database.Operations;
    
    public class SyncItemLogModuleOperations : BaseModuleOperations<SyncItemLogEntity>, IModuleOperations<SyncItemLogEntity>
    {
        public SyncItemLogModuleOperations() : base()
        {
        }
        
        public SyncItemLogModuleOperations(SQLiteConnection outerConnection) : base(outerConnection)
        {
        }
        
        public List<SyncItemLogEntity> SearchBySyncFolderLogId(int syncFolderLogId)
        {
            ResultsList<SyncItemLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                results = (EntityOperation as SyncItemLogEntityOperations).SearchBySyncFolderLogId(syncFolderLogId);
            }

            return results.EntityList;
        }

        public void DeleteSyncFolderLogs(int syncFolderLogId)
        {
            // Only a connection opened here is disposed; with an outer connection, the delete runs
            // on it and the connection stays open.
            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                (EntityOperation as SyncItemLogEntityOperations).DeleteSyncFolderLogs(syncFolderLogId);
            }
        }
    }
}

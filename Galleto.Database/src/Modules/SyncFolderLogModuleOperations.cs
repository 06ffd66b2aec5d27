/*
 * Sync-folder-log front end that adds search and distinct-value queries to the base operations.
 * Each method opens its own connection unless an outer one was given. It then casts
 * EntityOperation to SyncFolderLogEntityOperations to reach queries the interface lacks, and
 * returns the plain list from the results wrapper.
 */
using System;
using System.Collections.Generic;

namespace Galleto.Database.Modules
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Galleto.Types.Enums;
    using Database.Interfaces;
    using Database.Operations;

    public class SyncFolderLogModuleOperations : BaseModuleOperations<SyncFolderLogEntity>, IModuleOperations<SyncFolderLogEntity>
    {
        public SyncFolderLogModuleOperations() : base()
        {
        }
        
        public SyncFolderLogModuleOperations(SQLiteConnection outerConnection) : base(outerConnection)
        {
        }
        
        public List<SyncFolderLogEntity> Search(string outlookFolder, string displayName, EnumDavFolderType? folderType, 
            EnumTransferType? transferType, DateTime? date, string title, bool includesCreate, bool includesUpdate, bool includesDelete, bool includesError)
        {
            ResultsList<SyncFolderLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                // All filters go straight to the operations class, which decides how nulls and the
                // four include flags narrow the search.
                results = (EntityOperation as SyncFolderLogEntityOperations).Search(outlookFolder, displayName, folderType, transferType, date, title, includesCreate, includesUpdate, includesDelete, includesError);
            }

            return results.EntityList;
        }

        public List<SyncFolderLogEntity> ReadDistinctOutlookFolder()
        {
            ResultsList<SyncFolderLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                // The cast is needed because these queries exist only on the concrete class;
                // EntityOperation builds it on the connection assigned just above.
                results = (EntityOperation as SyncFolderLogEntityOperations).ReadDistinctOutlookFolder();
            }

            return results.EntityList;
        }

        public List<SyncFolderLogEntity> ReadDistinctDisplayName()
        {
            ResultsList<SyncFolderLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                results = (EntityOperation as SyncFolderLogEntityOperations).ReadDistinctDisplayName();
            }

            return results.EntityList;
        }

        public List<SyncFolderLogEntity> SearchBySyncLogId(int syncLogId)
        {
            ResultsList<SyncFolderLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                // This follows the same open-run-dispose pattern as the base methods: a connection
                // opened here is closed before the list is returned.
                results = (EntityOperation as SyncFolderLogEntityOperations).SearchBySyncLogId(syncLogId);
            }

            return results.EntityList;
        }
    }
}

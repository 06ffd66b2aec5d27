/*
 * Transfer-log front end that adds lookups by uid, filename and folder id, alone or combined, plus
 * a delete of all entries for a folder. Every method follows the same steps: it takes the supplied
 * connection or opens one, casts EntityOperation to TransferLogEntityOperations and runs the
 * query. It then disposes only a connection it opened and returns the results wrapper's list.
 */
using System.Collections.Generic;

namespace Galleto.Database.Modules
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Database.Interfaces;
    using Database.Operations;



    public class TransferLogModuleOperations : BaseModuleOperations<TransferLogEntity>, IModuleOperations<TransferLogEntity>
    {
        public TransferLogModuleOperations() : base()
        {
        }
        
        public TransferLogModuleOperations(SQLiteConnection outerConnection) : base(outerConnection)
        {
        }

        public List<TransferLogEntity> SearchByUid(string uid)
        {
            ResultsList<TransferLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                // The cast must come after InnerConnection is assigned, because EntityOperation
                // binds the new operations object to whichever connection is active at that
                // moment.
                results = (EntityOperation as TransferLogEntityOperations).SearchByUid(uid);
            }

            return results.EntityList;
        }

        public List<TransferLogEntity> SearchByFilename(string filename)
        {
            ResultsList<TransferLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                results = (EntityOperation as TransferLogEntityOperations).SearchByFilename(filename);
            }

            return results.EntityList;
        }

        public List<TransferLogEntity> SearchByUidAndFolder(string uid, int folderId)
        {
            ResultsList<TransferLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                // Both values are passed through; matching on uid and folder together happens in
                // the operations class.
                results = (EntityOperation as TransferLogEntityOperations).SearchByUidAndFolder(uid, folderId);
            }

            return results.EntityList;
        }

        public List<TransferLogEntity> SearchByFolder(int folderId)
        {
            ResultsList<TransferLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                results = (EntityOperation as TransferLogEntityOperations).SearchByFolder(folderId);
            }

            return results.EntityList;
        }

        public List<TransferLogEntity> SearchByFolderAndFilename(int folderId, string filename)
        {
            ResultsList<TransferLogEntity> results = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                results = (EntityOperation as TransferLogEntityOperations).SearchByFolderAndFilename(folderId, filename);
            }

            return results.EntityList;
        }

        /* DELETE */
        public void DeleteByFolder(int folderId)
        {
            // This runs on the outer connection when one was given, so the caller decides when
            // that connection closes.
            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                (EntityOperation as TransferLogEntityOperations).DeleteByFolder(folderId);
            }
        }
    }
}

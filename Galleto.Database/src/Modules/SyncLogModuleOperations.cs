/*
 * Module front end for sync log records; it adds nothing to the base class's connection handling
 * and entity operations.
 */
namespace Galleto.Database.Modules
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Database.Interfaces;
    using Database.Operations;

    public class SyncLogModuleOperations : BaseModuleOperations<SyncLogEntity>, IModuleOperations<SyncLogEntity>
    {
        public SyncLogModuleOperations() : base()
        {
        }
        
        public SyncLogModuleOperations(SQLiteConnection outerConnection) : base(outerConnection)
        {
        }
    }
}

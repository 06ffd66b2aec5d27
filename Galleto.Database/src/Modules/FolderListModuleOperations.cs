/*
 * Module front end for folder-list records; all insert, update, delete and read behaviour comes
 * from the base class, with an optional shared connection.
 */
namespace Galleto.Database.Modules
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Database.Interfaces;
    using Database.Operations;
    
    public class FolderListModuleOperations : BaseModuleOperations<FolderListEntity>, IModuleOperations<FolderListEntity>
    {
        public FolderListModuleOperations() : base()
        {
        }
        
        public FolderListModuleOperations(SQLiteConnection outerConnection) : base(outerConnection)
        {
        }
    }
}

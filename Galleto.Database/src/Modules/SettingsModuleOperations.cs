/*
 * Settings module front end; it replaces the base Update with a delete-then-insert that runs in
 * one transaction on the active connection.
 */
namespace Galleto.Database.Modules
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Database.Interfaces;
    using Galleto.Database.Operations;
    
    public class SettingsModuleOperations : BaseModuleOperations<SettingsEntity>, IModuleOperations<SettingsEntity>
    {
        public SettingsModuleOperations() : base()
        {
        }
        
        public SettingsModuleOperations(SQLiteConnection outerConnection) : base(outerConnection)
        {
        }

        /* OVERRIDE: - we always have only 1 row in the settings table, so we always replace it on update */
        public new void Update(SettingsEntity entity)
        {
            // Because this uses new rather than override, it runs only when called through a
            // SettingsModuleOperations reference; a base-typed reference gets the base Update.
            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                using (SQLiteTransaction transaction = ActiveConnection.BeginTransaction())
                {
                    (EntityOperation as SettingsEntityOperations).Delete();
                    (EntityOperation as SettingsEntityOperations).Insert(entity);
                    transaction.Commit();
                }
            }
        }
    }
}

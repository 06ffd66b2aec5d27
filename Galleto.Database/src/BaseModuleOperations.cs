/*
 * Gives each entity a front end that manages its connection. Every public call either reuses a
 * connection supplied at construction or opens a fresh one, builds the matching entity operations
 * object on the active connection, runs one operation and disposes only a connection it opened
 * itself. The entity type T picks the concrete operations class. Derived module classes reuse the
 * same open-run-dispose pattern for their extra queries.
 */
using System;
using System.Collections.Generic;

namespace Galleto.Database
{
    using System.Data.SQLite;
    using Galleto.Types.Entities;
    using Galleto.Types.Interfaces;
    using Database.Interfaces;
    using Galleto.Database.Operations;

    public class BaseModuleOperations<T> where T : IEntity
    {
        /// <summary>
        /// Holds the most recent instance built by EntityOperation; each access replaces it.
        /// </summary>
        IEntityOperations<T> entityOperation;
        
        // ctor
        public BaseModuleOperations()
        {
        }

        // ctor
        public BaseModuleOperations(SQLiteConnection outerConnection)
        {
            // With an outer connection the caller owns its lifetime: GetNewConnection returns
            // null, and no method here disposes it.
            this.OuterConnection = outerConnection;
        }
                
        // connection
        protected SQLiteConnection OuterConnection { get; set; }
        protected SQLiteConnection InnerConnection { get; set; }
        /// <summary>
        /// The outer connection wins when set; otherwise this is the connection opened for the
        /// current call.
        /// </summary>
        protected SQLiteConnection ActiveConnection
        {
            get
            {
                if (OuterConnection != null)
                {
                    return OuterConnection;
                }
                else return InnerConnection;
            }
        }

        // IEntityOperation
        protected IEntityOperations<T> EntityOperation
        {
            get
            {
                var type = typeof(T);
                // A new operations object bound to ActiveConnection is built on every access, so
                // InnerConnection must be assigned before EntityOperation is read; an unlisted T
                // throws.
                if (type == typeof(FolderListEntity))
                {
                    entityOperation = new FolderListEntityOperations(ActiveConnection) as IEntityOperations<T>;
                }
                else if (type == typeof(SettingsEntity))
                {
                    entityOperation = new SettingsEntityOperations(ActiveConnection) as IEntityOperations<T>;
                }
                else if (type == typeof(SyncFolderLogEntity))
                {
                    entityOperation = new SyncFolderLogEntityOperations(ActiveConnection) as IEntityOperations<T>;
                }
                else if (type == typeof(SyncItemLogEntity))
                {
                    entityOperation = new SyncItemLogEntityOperations(ActiveConnection) as IEntityOperations<T>;
                }
                else if (type == typeof(SyncLogEntity))
                {
                    entityOperation = new SyncLogEntityOperations(ActiveConnection) as IEntityOperations<T>;
                }
                else if (type == typeof(TransferLogEntity))
                {
                    entityOperation = new TransferLogEntityOperations(ActiveConnection) as IEntityOperations<T>;
                }
                else throw new Exception("Could not find EntityOperation");

                return entityOperation;
            }
        }

        // get new connection
        protected SQLiteConnection GetNewConnection()
        {
            if (OuterConnection == null)
            {
                // A connection is opened from DbVariables.ConnectionString only when no outer
                // connection exists, and the calling method disposes it.
                SQLiteConnection returnConnection = new SQLiteConnection(DbVariables.ConnectionString);
                returnConnection.Open();
                return returnConnection;
            }
            return null;
        }

        // insert entity
        public T Insert(T entity)
        {
            // The assignment order matters: InnerConnection is set first so that EntityOperation
            // binds to it. With an outer connection the value is null, and using skips disposal of
            // a null resource, which leaves the outer connection open.
            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                entity = EntityOperation.Insert(entity);
            }

            return entity;
        }

        // update entity
        public void Update(T entity)
        {
            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                EntityOperation.Update(entity);
            }
        }

        // delete entity
        public void Delete(int id)
        {
            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                EntityOperation.Delete(id);
            }
        }

        // read entity
        public T Read(int id)
        {
            T returnEntity = default(T);

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                returnEntity = EntityOperation.Read(id);
            }

            return returnEntity;
        }

        // read all entities
        public List<T> ReadAll(string orderBy = null)
        {
            ResultsList<T> returnResults = null;

            using (SQLiteConnection newConnection = InnerConnection = GetNewConnection())
            {
                returnResults = EntityOperation.ReadAll(orderBy);
            }

            // The results wrapper from ReadAll is unwrapped to its plain list.
            return returnResults.EntityList;
        }
    }
}

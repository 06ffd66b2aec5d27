/*
 * Brings the SQLite schema in line with an entity type. The table name comes from the type's
 * TableAttribute and the columns from ColumnAttribute on its public properties; then the whole
 * table is created, or any columns the existing table lacks are added. One connection is opened
 * per CheckTableAndColumns call and kept in a field so the private query helpers can share it, and
 * those helpers run only inside that call. Existing columns are never altered or removed; only
 * missing ones are added.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text;
using System.Web;

namespace Galleto.Database
{
    using System.Data.SQLite;
    
    public class DbHelper
    {
        /// <summary>
        /// This field is set only while CheckTableAndColumns runs, and the private helpers depend
        /// on it being open.
        /// </summary>
        private SQLiteConnection connection;
        
        public void CheckTableAndColumns(Type type)
        {
            string tableName = GetTableName(type);

            using (connection = new SQLiteConnection(DbVariables.ConnectionString))
            {
                connection.Open();
                
                if (!TableExists(tableName))
                {
                    CreateTable(tableName, type);
                }
                else
                {
                    CheckTableColumns(tableName, type);
                }
            }
        }

        private string GetTableName(Type type)
        {
            var attributes = type.GetCustomAttributes(typeof(TableAttribute), false) as TableAttribute[];
            if (attributes != null && attributes.Count() > 0)
            {
                return attributes[0].Name;
            }
            else throw new Exception($"Missing TableAttribute for entity: {type.ToString()}");
        }

        private bool TableExists(string tableName)
        {
            bool found = false;
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The table name is bound as a parameter, and any returned row means the table
                // exists.
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name";
                cmd.Parameters.AddWithValue("@name", tableName);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        found = true;
                    }
                }
            }
            return found;
        }

        private bool ColumnExists(string tableName, string columnName)
        {
            bool found = false;
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $"PRAGMA table_info({tableName})";

                using (var reader = cmd.ExecuteReader())
                {
                    int fieldIndex = reader.GetOrdinal("Name");
                    while (reader.Read())
                    {
                        // The comparison is exact and case-sensitive, and the loop stops at the
                        // first match.
                        if (reader.GetString(fieldIndex).Equals(columnName))
                        {
                            found = true;
                            break;
                        }
                    }
                }
            }
            return found;
        }

        /* ADD COLUMN */
        private void AddColumn(string tableName, string columnName, string columnType, string expression)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // Type and expression are appended as given; a null expression interpolates as
                // nothing.
                cmd.CommandText = $"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnType} {expression}";
                cmd.ExecuteNonQuery();
            }
        }

        /* CREATE TABLES IF THEEY ARE NOT FOUND */
        private void CreateTable(string tableName, Type type)
        {
            string sql = $"CREATE TABLE {tableName} (";
            string pkColumn = string.Empty;

            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                var customAttributes = property.GetCustomAttributes(true);
                foreach (var attribute in customAttributes)
                {
                    ColumnAttribute columnAttribute = attribute as ColumnAttribute;
                    if (columnAttribute != null)
                    {
                        if (string.IsNullOrEmpty(columnAttribute.Name))
                        {
                            throw new Exception($"field name must be set ({tableName}/{property.Name})");
                        }
                        if (string.IsNullOrEmpty(columnAttribute.DbType))
                        {
                            throw new Exception($"field type must be set ({tableName}/{property.Name})");
                        }
                        // Each column adds a fragment ending in ", ", and primary-key columns get
                        // NOT NULL. For example, an INTEGER primary key id and a TEXT name give
                        // "CREATE TABLE t (id INTEGER NOT NULL , name TEXT  , PRIMARY KEY(id))".
                        sql += $"{columnAttribute.Name} {columnAttribute.DbType} {(columnAttribute.IsPrimaryKey ? "NOT NULL" : "")} {columnAttribute.Expression}, ";

                        if (columnAttribute.IsPrimaryKey)
                        {
                            // If several properties are marked as primary key, each gets NOT NULL,
                            // but only the last one seen ends up in PRIMARY KEY.
                            pkColumn = columnAttribute.Name;
                        }
                    }
                }
            }

            /* Do we have primary key? */
            if (!string.IsNullOrEmpty(pkColumn))
            {
                sql += $"PRIMARY KEY({pkColumn})";
            }
            else
            {
                // Without a key clause, the trailing ", " left by the last column is trimmed
                // before the closing parenthesis.
                sql = sql.TrimEnd(' ', ',');
            }

            sql += ")";

            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        private void CheckTableColumns(string tableName, Type type)
        {
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                foreach (Attribute attribute in property.GetCustomAttributes(true))
                {
                    ColumnAttribute columnAttribute = attribute as ColumnAttribute;
                    if (columnAttribute != null)
                    {
                        if (string.IsNullOrEmpty(columnAttribute.Name))
                        {
                            throw new Exception($"field name must be set ({tableName}/{property.Name})");
                        }
                        if (string.IsNullOrEmpty(columnAttribute.DbType))
                        {
                            throw new Exception($"field type must be set ({tableName}/{property.Name})");
                        }

                        if (!ColumnExists(tableName, columnAttribute.Name))
                        {
                            AddColumn(tableName, columnAttribute.Name, columnAttribute.DbType, columnAttribute.Expression);
                        }
                    }
                }
            }
        }
    }
}

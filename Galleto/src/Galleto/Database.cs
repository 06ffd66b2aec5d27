/*
 * Wraps one shared SQLite connection with string-built helpers for reads, counts, inserts,
 * updates, deletes and raw statements. It also holds schema upgrades that add missing columns to
 * the settings table. Every helper goes through the Connection property, which opens the
 * connection if it is not open, so callers need no setup. After CloseConnecion, the next helper
 * call reopens it. Callers pass SQL fragments, including any WHERE clause, and these are
 * concatenated verbatim into the statement.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Galleto
{
    public static class Database
    {
        /// <summary>
        /// Created once from the connection string when the class is first used; it is opened
        /// lazily by Connection.
        /// </summary>
        static SQLiteConnection connection = new SQLiteConnection(GlobalVariable.ConString);

        private static SQLiteConnection Connection
        {
            get
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                return connection;
            }
        }

        /// <summary>
        /// Copies every row into a DataTable and returns a reader over that copy, so the SQLite
        /// reader is disposed before the caller reads. For example, table "settings", column "*"
        /// and condition "WHERE id=1" give SELECT * FROM settings WHERE id=1.
        /// </summary>
        public static IDataReader getData(String table, String column, String condition)
        {
            SQLiteDataReader reader = null;
            SQLiteCommand myCommand = new SQLiteCommand("SELECT " + column + " FROM " + table + " " + condition + "", Connection);
            reader = myCommand.ExecuteReader();
            DataTable dataTable = new DataTable();
            dataTable.Load(reader);
            reader.Dispose();
            return dataTable.CreateDataReader();
        }

        public static int dataCount(String table, String condition)
        {
            int result = Convert.ToInt32(new SQLiteCommand("SELECT COUNT(*) FROM " + table + " " + condition + "", Connection) { CommandType = CommandType.Text }.ExecuteScalar());
            return result;
        }

        public static void insertData(String table, String columns, String values)
        {
            SQLiteCommand myCommand = new SQLiteCommand("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")", Connection);
            myCommand.ExecuteNonQuery();
        }

        public static void updateData(String table, String columns, String condition)
        {
            SQLiteCommand myCommand = new SQLiteCommand("UPDATE " + table + " SET " + columns + " " + condition + "", Connection);
            myCommand.ExecuteNonQuery();
        }

        public static void execute(String query)
        {
            SQLiteCommand myCommand = new SQLiteCommand(query, Connection);
            myCommand.ExecuteNonQuery();
        }

        public static void deleteData(String table, String condition)
        {
            SQLiteCommand myCommand = new SQLiteCommand("DELETE FROM " + table + " " + condition + "", Connection);
            myCommand.ExecuteNonQuery();
        }

        public static void CloseConnecion()
        {
            Connection.Close();
        }

        public static bool ColumnExists(String tableName, String columnName)
        {
            // Fetches the whole Columns schema of the open connection and filters it in memory by
            // column and table name.
            DataTable dtTable = Connection.GetSchema("Columns");

            if (dtTable.Select(String.Format("COLUMN_NAME='{0}' AND TABLE_NAME='{1}'", columnName, tableName)).Length != 0)
                return true;
            else
                return false;
        }

        private static void AddColumn(String tableName, String columnName, String columnType, String defaultValue = null)
        {
            // With no default, the last placeholder formats as empty, giving for example ALTER
            // TABLE settings ADD COLUMN proxy_port INTEGER with a trailing space.
            var sql = string.Format("ALTER TABLE {0} ADD COLUMN {1} {2} {3}", tableName, columnName, columnType, defaultValue);
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Columns are added only when absent, so repeated calls change nothing once the columns
        /// exist.
        /// </summary>
        public static void ApplyChangesV5_2()
        {
            if (!Database.ColumnExists("settings", "decode_quoted_printable"))
                AddColumn("settings", "decode_quoted_printable", "INTEGER", "DEFAULT 0");
        }

        public static void ApplyChangesV5_3()
        {
            if (!Database.ColumnExists("settings", "proxy_address"))
                AddColumn("settings", "proxy_address", "VARCHAR");

            if (!Database.ColumnExists("settings", "proxy_port"))
                AddColumn("settings", "proxy_port", "INTEGER");

            if (!Database.ColumnExists("settings", "proxy_username"))
                AddColumn("settings", "proxy_username", "VARCHAR");

            if (!Database.ColumnExists("settings", "proxy_password"))
                AddColumn("settings", "proxy_password", "VARCHAR");
        }
    }
}

/*
 * Persists application settings as a single row in a SQLite table, using the connection passed to
 * the base class. Insert binds every settings field as a named parameter, Update replaces the row
 * by deleting all rows and inserting again, and Read returns the first row found. Insert, ReadAll
 * and MapReaderToEntity share the same column names, so renaming a column means changing all
 * three. ReadAll keeps its result in the public ResultsList property and replaces it on every
 * call.
 */
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using Galleto.Database.Interfaces;
using Galleto.Types.Entities;
using Galleto.Types.Enums;

namespace Galleto.Database.Operations
{
    public class SettingsEntityOperations : BaseEntityOperations<SettingsEntity>, IEntityOperations<SettingsEntity>
    {
        public SettingsEntityOperations(SQLiteConnection connection) : base(connection)
        {

        }

        /// <summary>
        /// Holds the list built by the latest ReadAll, so it reflects only that call's rows.
        /// </summary>
        public ResultsList<SettingsEntity> ResultsList { get; set; }

        /// <summary>
        /// Writes one row from all entity fields and returns the same instance unchanged, because a
        /// settings row has no id to read back. Insert does not clear the table itself; Update
        /// deletes first so that only its row remains.
        /// </summary>
        public SettingsEntity Insert(SettingsEntity entity)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The table name comes from the base class and is formatted into the text, while
                // every value is bound through a parameter named after its column.
                cmd.CommandText = string.Format(@"INSERT INTO {0} 
                    (enable_debug, lang, sync_time, is_tray_icon, check_startup_update, proxy_enabled, use_system_proxy, use_custom_proxy, proxy_address, proxy_port, proxy_username, proxy_password, mapi_profile, sync_log_clean_interval, sync_log_enabled, certificate_validation_disabled, ssl3_enabled, tls10_enabled, tls11_enabled, tls12_enabled, connectivity_check_url) 
                    VALUES (@enable_debug, @lang, @sync_time, @is_tray_icon, @check_startup_update, @proxy_enabled, @use_system_proxy, @use_custom_proxy, @proxy_address, @proxy_port, @proxy_username, @proxy_password, @mapi_profile, @sync_log_clean_interval, @sync_log_enabled, @certificate_validation_disabled, @ssl3_enabled, @tls10_enabled, @tls11_enabled, @tls12_enabled, @connectivity_check_url)", TableName);

                cmd.Parameters.AddWithValue("@enable_debug", GetBoolValue(entity.EnableDebug));
                cmd.Parameters.AddWithValue("@lang", GetEnumValue(entity.Lang));
                cmd.Parameters.AddWithValue("@sync_time", GetStringValue(entity.SyncTime));
                cmd.Parameters.AddWithValue("@is_tray_icon", GetBoolValue(entity.IsTrayIcon));
                cmd.Parameters.AddWithValue("@check_startup_update", GetBoolValue(entity.EnableUpdateCheck));
                cmd.Parameters.AddWithValue("@proxy_enabled", GetBoolValue(entity.EnableProxy));
                cmd.Parameters.AddWithValue("@use_system_proxy", GetBoolValue(entity.UseSystemProxy));
                cmd.Parameters.AddWithValue("@use_custom_proxy", GetBoolValue(entity.UseCustomProxy));
                cmd.Parameters.AddWithValue("@proxy_address", GetStringValue(entity.ProxyAddress));
                // Port and clean interval are integers bound directly; text, flags and the
                // language enum go through the base conversion helpers.
                cmd.Parameters.AddWithValue("@proxy_port", entity.ProxyPort);
                cmd.Parameters.AddWithValue("@proxy_username", GetStringValue(entity.ProxyUsername));
                cmd.Parameters.AddWithValue("@proxy_password", GetStringValue(entity.ProxyPassword));
                cmd.Parameters.AddWithValue("@mapi_profile", GetStringValue(entity.MapiProfile));
                cmd.Parameters.AddWithValue("@sync_log_clean_interval", entity.SyncHistoryCleanInterval);
                cmd.Parameters.AddWithValue("@sync_log_enabled", GetBoolValue(entity.EnableSyncHistory));
                cmd.Parameters.AddWithValue("@certificate_validation_disabled", GetBoolValue(entity.DisableCertificateValidation));
                cmd.Parameters.AddWithValue("@ssl3_enabled", GetBoolValue(entity.EnableSSL3));
                cmd.Parameters.AddWithValue("@tls10_enabled", GetBoolValue(entity.EnableTLS10));
                cmd.Parameters.AddWithValue("@tls11_enabled", GetBoolValue(entity.EnableTLS11));
                cmd.Parameters.AddWithValue("@tls12_enabled", GetBoolValue(entity.EnableTLS12));
                cmd.Parameters.AddWithValue("@connectivity_check_url", GetStringValue(entity.ConnectivityCheckUrl));
                cmd.ExecuteNonQuery();
            }
            return entity;
        }

        /* settings has only 1 row, so update replaces it */
        public void Update(SettingsEntity entity)
        {
            // Delete must run before Insert. In the reverse order, the new row would be deleted as
            // well and the table left empty.
            Delete();
            Insert(entity);
        }

        /* settings has no id, so the single row is read */
        public SettingsEntity Read(int id)
        {
            // Stays null when the table has no rows.
            SettingsEntity entity = null;
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The id argument is ignored, and LIMIT 1 means the loop below runs at most once.
                cmd.CommandText = string.Format(@"SELECT * FROM {0} LIMIT 1", TableName);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        entity = MapReaderToEntity(reader);
                    }
                }
            }
            return entity;
        }

        public ResultsList<SettingsEntity> ReadAll(string orderBy)
        {

            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // orderBy is appended directly after the table name, so it must carry the ORDER BY
                // keywords itself, as in "ORDER BY lang". A null or rejected value formats as
                // nothing, and the rows come back unordered.
                cmd.CommandText = string.Format(@"SELECT * FROM {0} {1}", TableName, SafeOrderBy(orderBy));
                // Count runs its own query before this reader opens. Its result sizes the new
                // list, which replaces the previous ResultsList here.
                ResultsList = new ResultsList<SettingsEntity>(Count());
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ResultsList.Add(MapReaderToEntity(reader));
                    }
                }
            }
            return ResultsList;
        }

        /// <summary>
        /// Passes orderBy through only when it consists of word characters, whitespace, commas and
        /// dots. "ORDER BY lang DESC" passes unchanged, while "lang; DROP" contains a semicolon,
        /// fails the pattern and becomes an empty string. Null and empty input are returned as
        /// given.
        /// </summary>
        private static string SafeOrderBy(string orderBy)
        {
            if (string.IsNullOrEmpty(orderBy) || Regex.IsMatch(orderBy, @"^[\w\s,.]*$"))
            {
                return orderBy;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds an entity from the reader's current row by column name, or returns null when the
        /// reader is null. It does not advance the reader, so callers call Read first.
        /// </summary>
        public override SettingsEntity MapReaderToEntity(SQLiteDataReader reader)
        {
            SettingsEntity entity = null;

            if (reader != null)
            {
                entity = new SettingsEntity();
                entity.EnableDebug = GetBoolReaderValue(reader, "enable_debug");
                entity.Lang = GetEnumReaderValue<EnumLanguage>(reader, "lang");
                entity.SyncTime = GetStringReaderValue(reader, "sync_time");
                entity.IsTrayIcon = GetBoolReaderValue(reader, "is_tray_icon");
                entity.EnableUpdateCheck = GetBoolReaderValue(reader, "check_startup_update");
                entity.EnableProxy = GetBoolReaderValue(reader, "proxy_enabled");
                entity.UseSystemProxy = GetBoolReaderValue(reader, "use_system_proxy");
                entity.UseCustomProxy = GetBoolReaderValue(reader, "use_custom_proxy");
                entity.ProxyAddress = GetStringReaderValue(reader, "proxy_address");
                entity.ProxyPort = GetIntReaderValue(reader, "proxy_port");
                entity.ProxyUsername = GetStringReaderValue(reader, "proxy_username");
                entity.ProxyPassword = GetStringReaderValue(reader, "proxy_password");
                entity.MapiProfile = GetStringReaderValue(reader, "mapi_profile");
                entity.SyncHistoryCleanInterval = GetIntReaderValue(reader, "sync_log_clean_interval");
                entity.EnableSyncHistory = GetBoolReaderValue(reader, "sync_log_enabled");
                entity.DisableCertificateValidation = GetBoolReaderValue(reader, "certificate_validation_disabled");
                entity.EnableSSL3 = GetBoolReaderValue(reader, "ssl3_enabled");
                entity.EnableTLS10 = GetBoolReaderValue(reader, "tls10_enabled");
                entity.EnableTLS11 = GetBoolReaderValue(reader, "tls11_enabled");
                entity.EnableTLS12 = GetBoolReaderValue(reader, "tls12_enabled");
                entity.ConnectivityCheckUrl = GetStringReaderValue(reader, "connectivity_check_url");
            }

            return entity;
        }

        /// <summary>
        /// Removes every row in the table, not just one; Update relies on this to keep a single
        /// settings row.
        /// </summary>
        public void Delete()
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"DELETE FROM {0}", TableName);
                cmd.ExecuteNonQuery();
            }
        }
    }
}

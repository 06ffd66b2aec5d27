/*
 * Persists sync item log rows in SQLite, each recording one item's sync action, whether its
 * database, local and remote copies existed, their timestamps, file names and etags, and any
 * error. Insert and Update bind the same eighteen columns through the base class value converters.
 * Read, ReadAll and SearchBySyncFolderLogId all turn reader rows into entities through
 * MapReaderToEntity, so the column names there must stay in step with the INSERT and UPDATE lists.
 * ReadAll and SearchBySyncFolderLogId store their result in the shared ResultsList property,
 * replacing whatever an earlier call left there. Rows belong to a parent sync folder log through
 * sync_folder_log_id, which DeleteSyncFolderLogs and SearchBySyncFolderLogId filter on.
 */
using Galleto.Types.Entities;
using System.Data;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace Galleto.Database.Operations
{
    /// <summary>
    /// Every command is created on the connection passed to the constructor, so all calls share
    /// that connection and whatever transaction is open on it.
    /// </summary>
    public class SyncItemLogEntityOperations : BaseEntityOperations<SyncItemLogEntity>, Interfaces.IEntityOperations<SyncItemLogEntity>
    {
        public SyncItemLogEntityOperations(SQLiteConnection connection) : base(connection)
        {

        }

        /// <summary>
        /// Holds the list built by the most recent ReadAll or SearchBySyncFolderLogId call; each
        /// call replaces it, so a caller that needs an earlier result must keep its own reference.
        /// </summary>
        public ResultsList<SyncItemLogEntity> ResultsList { get; set; }

        public SyncItemLogEntity Insert(SyncItemLogEntity entity)
        {

            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                // The id column is left out so the database assigns it; TableName fills only the
                // table name, and every value goes in as a named parameter.
                command.CommandText = string.Format("INSERT INTO {0} \r\n                    (sync_folder_log_id, uid, title, sync_action, deleted_item_content, db_exists, local_exists, remote_exists, db_last_modified, db_filename, db_etag, local_last_modified, remote_filename, remote_etag, start_date, end_date, error_state, error_cause) \r\n                    VALUES (@sync_folder_log_id, @uid, @title, @sync_action, @deleted_item_content, @db_exists, @local_exists, @remote_exists, @db_last_modified, @db_filename, @db_etag, @local_last_modified, @remote_filename, @remote_etag, @start_date, @end_date, @error_state, @error_cause)", TableName);
                command.Parameters.AddWithValue("@sync_folder_log_id", entity.SyncFolderLogId);
                command.Parameters.AddWithValue("@uid", GetStringValue(entity.Uid));
                command.Parameters.AddWithValue("@title", GetStringValue(entity.Title));
                // The enum is written through GetEnumValue and read back through
                // GetEnumReaderValue<EnumSyncAction> in MapReaderToEntity, so the two must agree
                // on the stored form.
                command.Parameters.AddWithValue("@sync_action", GetEnumValue(entity.SyncAction));
                command.Parameters.AddWithValue("@deleted_item_content", GetStringValue(entity.DeletedItemContent));
                command.Parameters.AddWithValue("@db_exists", GetBoolValue(entity.DbExists));
                command.Parameters.AddWithValue("@local_exists", GetBoolValue(entity.LocalExists));
                command.Parameters.AddWithValue("@remote_exists", GetBoolValue(entity.RemoteExists));
                command.Parameters.AddWithValue("@db_last_modified", GetDateTimeValue(entity.DbLastModified));
                command.Parameters.AddWithValue("@db_filename", GetStringValue(entity.DbFilename));
                command.Parameters.AddWithValue("@db_etag", GetStringValue(entity.DbEtag));
                command.Parameters.AddWithValue("@local_last_modified", GetDateTimeValue(entity.LocalLastModified));
                command.Parameters.AddWithValue("@remote_filename", GetStringValue(entity.RemoteFilename));
                command.Parameters.AddWithValue("@remote_etag", GetStringValue(entity.RemoteEtag));
                command.Parameters.AddWithValue("@start_date", GetDateTimeValue(entity.StartDate));
                command.Parameters.AddWithValue("@end_date", GetDateTimeValue(entity.EndDate));
                command.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                command.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                command.ExecuteNonQuery();
            }
            // The new id is fetched after the command is disposed and written onto the caller's
            // entity, which is then returned, so Insert both changes and returns the same object.
            entity.Id = GetLastInsertRowId();
            return entity;
        }

        public void Update(SyncItemLogEntity entity)
        {
            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                // Every column except id is overwritten from the entity, so fields left unset on
                // it replace stored values; an id matching no row changes nothing, and the
                // affected-row count from ExecuteNonQuery is ignored.
                command.CommandText = string.Format("UPDATE {0} \r\n                    SET sync_folder_log_id=@sync_folder_log_id, uid=@uid, title=@title, sync_action=@sync_action, deleted_item_content=@deleted_item_content, db_exists=@db_exists, local_exists=@local_exists, remote_exists=@remote_exists, db_last_modified=@db_last_modified, db_filename=@db_filename, db_etag=@db_etag, local_last_modified=@local_last_modified, remote_filename=@remote_filename, remote_etag=@remote_etag, start_date=@start_date, end_date=@end_date, error_state=@error_state, error_cause=@error_cause WHERE id=@id", TableName);
                command.Parameters.AddWithValue("@id", entity.Id);
                command.Parameters.AddWithValue("@sync_folder_log_id", entity.SyncFolderLogId);
                command.Parameters.AddWithValue("@uid", GetStringValue(entity.Uid));
                command.Parameters.AddWithValue("@title", GetStringValue(entity.Title));
                command.Parameters.AddWithValue("@sync_action", GetEnumValue(entity.SyncAction));
                command.Parameters.AddWithValue("@deleted_item_content", GetStringValue(entity.DeletedItemContent));
                command.Parameters.AddWithValue("@db_exists", GetBoolValue(entity.DbExists));
                command.Parameters.AddWithValue("@local_exists", GetBoolValue(entity.LocalExists));
                command.Parameters.AddWithValue("@remote_exists", GetBoolValue(entity.RemoteExists));
                command.Parameters.AddWithValue("@db_last_modified", GetDateTimeValue(entity.DbLastModified));
                command.Parameters.AddWithValue("@db_filename", GetStringValue(entity.DbFilename));
                command.Parameters.AddWithValue("@db_etag", GetStringValue(entity.DbEtag));
                command.Parameters.AddWithValue("@local_last_modified", GetDateTimeValue(entity.LocalLastModified));
                command.Parameters.AddWithValue("@remote_filename", GetStringValue(entity.RemoteFilename));
                command.Parameters.AddWithValue("@remote_etag", GetStringValue(entity.RemoteEtag));
                command.Parameters.AddWithValue("@start_date", GetDateTimeValue(entity.StartDate));
                command.Parameters.AddWithValue("@end_date", GetDateTimeValue(entity.EndDate));
                command.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                command.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                command.ExecuteNonQuery();
            }
        }

        public SyncItemLogEntity Read(int id)
        {
            SyncItemLogEntity entity = null;
            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("SELECT * FROM {0} WHERE id = @id", TableName);
                command.Parameters.AddWithValue("@id", id);

                // If several rows matched, the last one would win; with no match the loop never
                // runs and null is returned.
                using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    entity = MapReaderToEntity(reader);
                }
            }
            return entity;
        }

        public ResultsList<SyncItemLogEntity> ReadAll(string orderBy)
        {
            // Only word characters, whitespace, commas and dots pass, so "ORDER BY start_date
            // DESC, id" is kept while anything holding another character, such as ';' or a quote,
            // is replaced by an empty clause; a null value skips the check.
            if (orderBy != null && !Regex.IsMatch(orderBy, @"^[\w\s,\.]*$"))
            {
                orderBy = string.Empty;
            }

            using (SQLiteCommand command = Connection.CreateCommand())
            {

                command.CommandType = CommandType.Text;
                // orderBy is appended verbatim after the table name, so it must carry the whole
                // clause including ORDER BY; a null or emptied value leaves a plain SELECT with
                // rows in no guaranteed order.
                command.CommandText = string.Format("SELECT * FROM {0} {1}", TableName, orderBy);

                // Count(null, null) runs as a separate query with no condition before the SELECT
                // executes; its result goes to the ResultsList constructor, and the list is then
                // filled from the reader.
                ResultsList = new ResultsList<SyncItemLogEntity>(Count(null, null));

                using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    ResultsList.Add(MapReaderToEntity(reader));
                }
            }
            return ResultsList;
        }

        public override SyncItemLogEntity MapReaderToEntity(System.Data.SQLite.SQLiteDataReader reader)
        {
            SyncItemLogEntity entity = null;
            // A null reader yields null instead of an exception; otherwise each column is read by
            // name from the current row, so the reader must already be positioned by Read().
            if(reader!=null)
            {
                entity = new SyncItemLogEntity()
                {
                    Id = GetIntReaderValue(reader, "id"),
                    SyncFolderLogId = GetIntReaderValue(reader, "sync_folder_log_id"),
                    Uid = GetStringReaderValue(reader, "uid"),
                    Title = GetStringReaderValue(reader, "title"),
                    SyncAction = GetEnumReaderValue<Types.Enums.EnumSyncAction>(reader, "sync_action"),
                    DeletedItemContent = GetStringReaderValue(reader, "deleted_item_content"),
                    DbExists = GetBoolReaderValue(reader, "db_exists"),
                    LocalExists = GetBoolReaderValue(reader, "local_exists"),
                    RemoteExists = GetBoolReaderValue(reader, "remote_exists"),
                    DbLastModified = GetDateTimeReaderValue(reader, "db_last_modified"),
                    DbFilename = GetStringReaderValue(reader, "db_filename"),
                    DbEtag = GetStringReaderValue(reader, "db_etag"),
                    LocalLastModified = GetDateTimeReaderValue(reader, "local_last_modified"),
                    RemoteFilename = GetStringReaderValue(reader, "remote_filename"),
                    RemoteEtag = GetStringReaderValue(reader, "remote_etag"),
                    StartDate = GetDateTimeReaderValue(reader, "start_date"),
                    EndDate = GetDateTimeReaderValue(reader, "end_date"),
                    ErrorState = GetBoolReaderValue(reader, "error_state"),
                    ErrorCause = GetStringReaderValue(reader, "error_cause"),
                };
            }
            return entity;
        }

        /// <summary>
        /// Delete the sync item logs for the given sync folder log.
        /// </summary>
        /// <param name="syncFolderLogId">Sync folder log id</param>
        internal void DeleteSyncFolderLogs(int syncFolderLogId)
        {
            // Removes every item log belonging to the given folder log in one statement; zero
            // matching rows is not treated as an error here.
            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("DELETE FROM {0} WHERE sync_folder_log_id = @sync_folder_log_id", TableName);
                command.Parameters.AddWithValue("@sync_folder_log_id", syncFolderLogId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Search by sync folder log id
        /// </summary>
        /// <param name="syncFolderLogId">Sync folder log id</param>
        internal ResultsList<SyncItemLogEntity> SearchBySyncFolderLogId(int syncFolderLogId)
        {
            using (SQLiteCommand command = Connection.CreateCommand())
            {
                // The same condition text and the command's parameter collection are passed to
                // Count, so the count and the SELECT filter on the same @sync_folder_log_id value.
                string condition = "sync_folder_log_id=@sync_folder_log_id";
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("SELECT * FROM {0} WHERE {1}", TableName, condition);
                command.Parameters.AddWithValue("@sync_folder_log_id", syncFolderLogId);
                ResultsList = new ResultsList<SyncItemLogEntity>(Count(condition, command.Parameters));

                using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    ResultsList.Add(MapReaderToEntity(reader));
                }
            }
            return ResultsList;
        }
    }
}

/*
 * Stores transfer log rows in SQLite, each with a numeric id plus uid, etag, timestamp, flags,
 * folder id, filename and error text. Insert writes a row and copies the generated row id back
 * into the entity, and Update and Read address rows by that id. Each search method uses a fixed
 * WHERE text with named parameters, both for its SELECT and for the row count that sizes the
 * result list. Every method that returns a list also replaces the public ResultsList property with
 * it.
 */
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using Galleto.Database.Interfaces;
using Galleto.Types.Entities;

namespace Galleto.Database.Operations
{
    public class TransferLogEntityOperations : BaseEntityOperations<TransferLogEntity>, IEntityOperations<TransferLogEntity>
    {
        public TransferLogEntityOperations(SQLiteConnection connection) : base(connection)
        {

        }

        /// <summary>
        /// ReadAll and each search method replace this, so it holds only the latest list.
        /// </summary>
        public ResultsList<TransferLogEntity> ResultsList { get; set; }

        /// <summary>
        /// Writes one row, then sets entity.Id from the last inserted row id, so the caller's
        /// instance comes back carrying its new key.
        /// </summary>
        public TransferLogEntity Insert(TransferLogEntity entity)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The id column is not written here; the value read back after the insert becomes
                // the entity's id.
                cmd.CommandText = string.Format(@"INSERT INTO {0} 
                    (uid, etag, last_modified, transfer_to_local, folder_list_id, filename, error_state, error_cause) 
                    VALUES (@uid, @etag, @last_modified, @transfer_to_local, @folder_list_id, @filename, @error_state, @error_cause)", TableName);

                cmd.Parameters.AddWithValue("@uid", GetStringValue(entity.Uid));
                cmd.Parameters.AddWithValue("@etag", GetStringValue(entity.Etag));
                cmd.Parameters.AddWithValue("@last_modified", GetDateTimeValue(entity.LastModified));
                cmd.Parameters.AddWithValue("@transfer_to_local", GetBoolValue(entity.TransferToLocal));
                cmd.Parameters.AddWithValue("@folder_list_id", entity.FolderListId);
                cmd.Parameters.AddWithValue("@filename", GetStringValue(entity.Filename));
                cmd.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                cmd.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                cmd.ExecuteNonQuery();
            }
            // This must follow ExecuteNonQuery on the same connection. Read earlier, or after
            // another insert, it would give a different row's id.
            entity.Id = GetLastInsertRowId();
            return entity;
        }

        /// <summary>
        /// Overwrites every column of the row whose id equals entity.Id. If the id matches no row,
        /// the statement changes nothing and no error is raised here.
        /// </summary>
        public void Update(TransferLogEntity entity)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"UPDATE {0} 
                    SET uid=@uid, etag=@etag, last_modified=@last_modified, transfer_to_local=@transfer_to_local, folder_list_id=@folder_list_id, filename=@filename, error_state=@error_state, error_cause=@error_cause WHERE id=@id", TableName);

                // SQLite binds parameters by name, so adding @id first does not depend on its
                // position in the text.
                cmd.Parameters.AddWithValue("@id", entity.Id);
                cmd.Parameters.AddWithValue("@uid", GetStringValue(entity.Uid));
                cmd.Parameters.AddWithValue("@etag", GetStringValue(entity.Etag));
                cmd.Parameters.AddWithValue("@last_modified", GetDateTimeValue(entity.LastModified));
                cmd.Parameters.AddWithValue("@transfer_to_local", GetBoolValue(entity.TransferToLocal));
                cmd.Parameters.AddWithValue("@folder_list_id", entity.FolderListId);
                cmd.Parameters.AddWithValue("@filename", GetStringValue(entity.Filename));
                cmd.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                cmd.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the mapped row for this id, or null when none matches; if several matched, the
        /// last one read would be returned.
        /// </summary>
        public TransferLogEntity Read(int id)
        {
            TransferLogEntity entity = null;
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE id = @id", TableName);
                cmd.Parameters.AddWithValue("@id", id);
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

        /// <summary>
        /// Uses the same scheme as the settings ReadAll. The filtered orderBy is appended after the
        /// table name, so it must start with ORDER BY, and a rejected or null clause yields
        /// unordered rows.
        /// </summary>
        public ResultsList<TransferLogEntity> ReadAll(string orderBy)
        {

            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} {1}", TableName, SafeOrderBy(orderBy));
                // Count() is taken before the reader runs, and its result sizes the list that
                // replaces ResultsList.
                ResultsList = new ResultsList<TransferLogEntity>(Count());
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
        /// Keeps orderBy only when every character is a word character, whitespace, comma or dot.
        /// "ORDER BY last_modified DESC" passes, while anything containing a quote, semicolon or
        /// parenthesis becomes an empty string.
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
        /// Maps the current reader row, including its id, to a new entity, or returns null for a
        /// null reader. The column names must match those used by Insert and Update.
        /// </summary>
        public override TransferLogEntity MapReaderToEntity(SQLiteDataReader reader)
        {
            TransferLogEntity entity = null;

            if (reader != null)
            {
                entity = new TransferLogEntity();
                entity.Id = GetIntReaderValue(reader, "id");
                entity.Uid = GetStringReaderValue(reader, "uid");
                entity.Etag = GetStringReaderValue(reader, "etag");
                entity.LastModified = GetDateTimeReaderValue(reader, "last_modified");
                entity.TransferToLocal = GetBoolReaderValue(reader, "transfer_to_local");
                entity.FolderListId = GetIntReaderValue(reader, "folder_list_id");
                entity.Filename = GetStringReaderValue(reader, "filename");
                entity.ErrorState = GetBoolReaderValue(reader, "error_state");
                entity.ErrorCause = GetStringReaderValue(reader, "error_cause");
            }

            return entity;
        }

        /// <summary>
        /// Deletes all log rows whose folder_list_id equals folderId; matching no rows is not an
        /// error.
        /// </summary>
        public void DeleteByFolder(int folderId)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"DELETE FROM {0} WHERE folder_list_id = @folder_list_id", TableName);
                cmd.Parameters.AddWithValue("@folder_list_id", folderId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns all rows with the given uid. The where text is held in a variable so that the
        /// SELECT and the Count call filter the same way.
        /// </summary>
        public ResultsList<TransferLogEntity> SearchByUid(string uid)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                string where = "uid=@uid";
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1}", TableName, where);
                // The parameter must be added before Count is called, because Count receives this
                // same parameter collection to bind @uid.
                cmd.Parameters.AddWithValue("@uid", GetStringValue(uid));
                ResultsList = new ResultsList<TransferLogEntity>(Count(where, cmd.Parameters));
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
        /// Returns rows whose filename equals the argument exactly, using one WHERE text for both
        /// the count and the select.
        /// </summary>
        public ResultsList<TransferLogEntity> SearchByFilename(string filename)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                string where = "filename=@filename";
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1}", TableName, where);
                cmd.Parameters.AddWithValue("@filename", GetStringValue(filename));
                ResultsList = new ResultsList<TransferLogEntity>(Count(where, cmd.Parameters));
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

        public ResultsList<TransferLogEntity> SearchByUidAndFolder(string uid, int folderId)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                string where = "uid=@uid AND folder_list_id=@folder_list_id";
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1}", TableName, where);
                cmd.Parameters.AddWithValue("@uid", GetStringValue(uid));
                cmd.Parameters.AddWithValue("@folder_list_id", folderId);
                // Both parameters are already in the collection here, so the count uses the same
                // filter as the rows the reader returns.
                ResultsList = new ResultsList<TransferLogEntity>(Count(where, cmd.Parameters));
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
        /// Returns every log row for one folder; an unknown folder id yields an empty list, not
        /// null.
        /// </summary>
        public ResultsList<TransferLogEntity> SearchByFolder(int folderId)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                string where = "folder_list_id=@folder_list_id";
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1}", TableName, where);
                cmd.Parameters.AddWithValue("@folder_list_id", folderId);
                ResultsList = new ResultsList<TransferLogEntity>(Count(where, cmd.Parameters));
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
        /// Looks up a filename within one folder, binding folderId and the converted filename
        /// before the count and the query run.
        /// </summary>
        public ResultsList<TransferLogEntity> SearchByFolderAndFilename(int folderId, string filename)
        {
            using (SQLiteCommand cmd = Connection.CreateCommand())
            {
                string where = "folder_list_id=@folder_list_id AND filename=@filename";
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1}", TableName, where);
                cmd.Parameters.AddWithValue("@folder_list_id", folderId);
                cmd.Parameters.AddWithValue("@filename", GetStringValue(filename));
                ResultsList = new ResultsList<TransferLogEntity>(Count(where, cmd.Parameters));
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

    }
}

/*
 * Stores and loads sync folder settings in a SQLite table. Insert and Update bind each entity
 * property to a column parameter through base-class converters. Read and ReadAll run SELECTs and
 * turn each row back into an entity through MapReaderToEntity. Every command runs on the
 * connection given to the constructor and uses the TableName supplied by the base class. ReadAll
 * also keeps its result in the ResultsList property, so that property holds whatever the latest
 * ReadAll returned. Insert writes the row id SQLite generated back into the entity it was given.
 */
using System.Data.SQLite;
using System.Text.RegularExpressions;
using Galleto.Database.Interfaces;
using Galleto.Database.Sql;
using Galleto.Types;
using Galleto.Types.Entities;
using Galleto.Types.Enums;

namespace Galleto.Database.Operations
{
    /// <summary>
    /// 同期対象Folderリスト操作クラス
    /// </summary>
    internal class FolderListEntityOperations : BaseEntityOperations<FolderListEntity>, IEntityOperations<FolderListEntity>
    {
        /// <summary>
        /// The connection is handed to the base class and reached through base.Connection. Each
        /// method creates and disposes its own command on it.
        /// </summary>
        public FolderListEntityOperations(SQLiteConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// ReadAll replaces this list on every call, so a caller holding an earlier reference keeps
        /// the old list while the property moves on.
        /// </summary>
        public ResultsList<FolderListEntity> ResultsList
        {
            get;
            set;
        }

        /// <summary>
        /// 同期対象Folderを追加する。
        /// </summary>
        /// <param name="entity">同期対象フォルダ エンティティ（FolderListEntity）</param>
        public FolderListEntity Insert(FolderListEntity entity)
        {
            // Every column except id is listed, so SQLite assigns id. A new column needs an entry
            // in the column list, in VALUES and as a bound parameter here, plus the same in Update
            // and a read in MapReaderToEntity, or it will not round-trip.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // Only TableName is formatted into the SQL text, because a table name cannot be a
                // parameter. Every value travels as an @ parameter.
                cmd.CommandText = string.Format(@"INSERT INTO {0} 
                    (local_src, remote_src, username, password, folder_type, transfer_type, ctag, error_state, error_cause, remote_displayname, dominant_side, enable_event_reminder, use_system_proxy, use_custom_proxy, proxy_address, proxy_port, proxy_username, proxy_password, synced_before, enable_abnormality_check, days_to_sync_in_past, days_to_sync_in_future, dav_provider) 
                    VALUES (@local_src, @remote_src, @username, @password, @folder_type, @transfer_type, @ctag, @error_state, @error_cause, @remote_displayname, @dominant_side, @enable_event_reminder, @use_system_proxy, @use_custom_proxy, @proxy_address, @proxy_port, @proxy_username, @proxy_password, @synced_before, @enable_abnormality_check, @days_to_sync_in_past, @days_to_sync_in_future, @dav_provider)",
                    TableName);

                // パラメータ設定
                cmd.Parameters.AddWithValue("@local_src", GetStringValue(entity.LocalSrc));
                // Uri, enum and bool values pass through base converters. MapReaderToEntity
                // reverses them with the matching Get...ReaderValue helper, so each write
                // converter and its read helper must stay paired.
                cmd.Parameters.AddWithValue("@remote_src", GetUriValue(entity.RemoteSrc));
                cmd.Parameters.AddWithValue("@username", GetStringValue(entity.Username));
                cmd.Parameters.AddWithValue("@password", GetStringValue(entity.Password));
                cmd.Parameters.AddWithValue("@folder_type", GetEnumValue(entity.FolderType));
                cmd.Parameters.AddWithValue("@transfer_type", GetEnumValue(entity.TransferType));
                cmd.Parameters.AddWithValue("@ctag", GetStringValue(entity.Ctag));
                cmd.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                cmd.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                cmd.Parameters.AddWithValue("@remote_displayname", GetStringValue(entity.RemoteDisplayName));
                // The ConflictResolution property is stored in a column named dominant_side.
                // Search in the log operations filters and reads by that column name.
                cmd.Parameters.AddWithValue("@dominant_side", GetEnumValue(entity.ConflictResolution));
                // EnableReminderForPastEvents maps to the column enable_event_reminder, so the
                // names here and in MapReaderToEntity must be kept in step by hand.
                cmd.Parameters.AddWithValue("@enable_event_reminder", GetBoolValue(entity.EnableReminderForPastEvents));
                cmd.Parameters.AddWithValue("@use_system_proxy", GetBoolValue(entity.UseSystemProxy));
                cmd.Parameters.AddWithValue("@use_custom_proxy", GetBoolValue(entity.UseCustomProxy));
                cmd.Parameters.AddWithValue("@proxy_address", GetStringValue(entity.ProxyAddress));
                // ProxyPort is bound as the raw int without a converter. The two day-range ints
                // below are bound the same way.
                cmd.Parameters.AddWithValue("@proxy_port", entity.ProxyPort);
                cmd.Parameters.AddWithValue("@proxy_username", GetStringValue(entity.ProxyUsername));
                cmd.Parameters.AddWithValue("@proxy_password", GetStringValue(entity.ProxyPassword));
                cmd.Parameters.AddWithValue("@synced_before", GetBoolValue(entity.SyncedBefore));
                cmd.Parameters.AddWithValue("@enable_abnormality_check", GetBoolValue(entity.EnableAbnormalityCheck));
                cmd.Parameters.AddWithValue("@days_to_sync_in_past", entity.DaysToSyncInPast);
                cmd.Parameters.AddWithValue("@days_to_sync_in_future", entity.DaysToSyncInFuture);
                cmd.Parameters.AddWithValue("@dav_provider", GetEnumValue(entity.DavProvider));
                // The affected-row count is ignored. The new row id is read after the command is
                // disposed, so no other insert may run on this connection in between, or
                // GetLastInsertRowId would return that row's id.
                cmd.ExecuteNonQuery();
            }

            // エンティティのIDに登録されたレコードIDを設定
            entity.Id = base.GetLastInsertRowId();

            // 戻り値はシンク対象先フォルダ設定
            return entity;
        }

        /// <summary>
        /// 同期対象Folderを更新する。
        /// </summary>
        /// <param name="entity">同期対象フォルダ エンティティ（FolderListEntity）</param>
        public void Update(FolderListEntity entity)
        {
            // Overwrites every column of the row whose id equals entity.Id, so the entity should
            // be fully populated, for example from Read, or unset properties replace stored
            // values. An Id with no row changes nothing and raises no error, because the
            // ExecuteNonQuery result is not checked.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // The SET list mirrors Insert's columns one for one, with id moved into the WHERE
                // clause.
                cmd.CommandText = string.Format(@"UPDATE {0} 
                    SET local_src=@local_src, remote_src=@remote_src, username=@username, password=@password, folder_type=@folder_type, transfer_type=@transfer_type
, ctag=@ctag, error_state=@error_state, error_cause=@error_cause, remote_displayname=@remote_displayname, dominant_side=@dominant_side
, enable_event_reminder=@enable_event_reminder, use_system_proxy=@use_system_proxy, use_custom_proxy=@use_custom_proxy
, proxy_address=@proxy_address, proxy_port=@proxy_port, proxy_username=@proxy_username, proxy_password=@proxy_password, synced_before=@synced_before
, enable_abnormality_check=@enable_abnormality_check, days_to_sync_in_past=@days_to_sync_in_past, days_to_sync_in_future=@days_to_sync_in_future, dav_provider=@dav_provider 
WHERE id=@id",
                    TableName);

                // パラメータ設定
                cmd.Parameters.AddWithValue("@id", entity.Id);
                cmd.Parameters.AddWithValue("@local_src", GetStringValue(entity.LocalSrc));
                cmd.Parameters.AddWithValue("@remote_src", GetUriValue(entity.RemoteSrc));
                cmd.Parameters.AddWithValue("@username", GetStringValue(entity.Username));
                cmd.Parameters.AddWithValue("@password", GetStringValue(entity.Password));
                cmd.Parameters.AddWithValue("@folder_type", GetEnumValue(entity.FolderType));
                cmd.Parameters.AddWithValue("@transfer_type", GetEnumValue(entity.TransferType));
                cmd.Parameters.AddWithValue("@ctag", GetStringValue(entity.Ctag));
                cmd.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                cmd.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                cmd.Parameters.AddWithValue("@remote_displayname", GetStringValue(entity.RemoteDisplayName));
                cmd.Parameters.AddWithValue("@dominant_side", GetEnumValue(entity.ConflictResolution));
                cmd.Parameters.AddWithValue("@enable_event_reminder", GetBoolValue(entity.EnableReminderForPastEvents));
                cmd.Parameters.AddWithValue("@use_system_proxy", GetBoolValue(entity.UseSystemProxy));
                cmd.Parameters.AddWithValue("@use_custom_proxy", GetBoolValue(entity.UseCustomProxy));
                cmd.Parameters.AddWithValue("@proxy_address", GetStringValue(entity.ProxyAddress));
                cmd.Parameters.AddWithValue("@proxy_port", entity.ProxyPort);
                cmd.Parameters.AddWithValue("@proxy_username", GetStringValue(entity.ProxyUsername));
                cmd.Parameters.AddWithValue("@proxy_password", GetStringValue(entity.ProxyPassword));
                cmd.Parameters.AddWithValue("@synced_before", GetBoolValue(entity.SyncedBefore));
                cmd.Parameters.AddWithValue("@enable_abnormality_check", GetBoolValue(entity.EnableAbnormalityCheck));
                cmd.Parameters.AddWithValue("@days_to_sync_in_past", entity.DaysToSyncInPast);
                cmd.Parameters.AddWithValue("@days_to_sync_in_future", entity.DaysToSyncInFuture);
                cmd.Parameters.AddWithValue("@dav_provider", GetEnumValue(entity.DavProvider));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 同期対象フォルダー情報を取得する。
        /// </summary>
        /// <param name="id">レコードID</param>
        /// <returns>同期対象フォルダエンティティ（FolderListEntity）</returns>
        public FolderListEntity Read(int id)
        {
            // Stays null when no row has the given id, which is how callers learn the record is
            // absent.
            FolderListEntity entity = null;

            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE id = @id",
                    TableName);

                // パラメータ設定
                cmd.Parameters.AddWithValue("@id", id);

                // Each row overwrites entity, so if several rows matched, the last one read would
                // be returned.
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    entity = MapReaderToEntity(sdr);
                }
            }

            return entity;
        }

        /// <summary>
        /// 同期対象フォルダーリストを取得する。
        /// </summary>
        /// <returns>同期対象フォルダのリスト</returns>
        public ResultsList<FolderListEntity> ReadAll(string orderBy)
        {
            // Only letters, digits, underscore, whitespace, commas and dots pass. "ORDER BY
            // local_src DESC, id" is kept, while "id; DELETE" or "id --" is replaced by an empty
            // string and the rows come back unsorted. The text is appended straight after the
            // table name, so the caller must include the ORDER BY keywords itself.
            if (orderBy != null && !Regex.IsMatch(orderBy, @"^[\w\s,\.]*$"))
            {
                orderBy = string.Empty;
            }

            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // A null orderBy passes the check above, and string.Format renders a null argument
                // as an empty string, giving a plain SELECT of all rows.
                cmd.CommandText = string.Format(@"SELECT * FROM {0} {1}",
                    TableName, orderBy);

                // Count(null, null) runs as a separate query before the reader opens, and its
                // result is given to the ResultsList constructor. The list is then filled one
                // entity per row read.
                this.ResultsList = new ResultsList<FolderListEntity>(Count(null, null));
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    this.ResultsList.Add(MapReaderToEntity(sdr));
                }
            }

            return this.ResultsList;
        }

        /// <summary>
        /// SQLiteDataReaderからエンティティへマッピングする。
        /// </summary>
        /// <param name="reader">SQLiteDataReader</param>
        /// <returns>同期対象フォルダエンティティ（FolderListEntity）</returns>
        public override FolderListEntity MapReaderToEntity(SQLiteDataReader reader)
        {
            // Reads the current row by column name, so table column order does not matter. Read
            // and ReadAll call it only after sdr.Read() returned true. A null reader yields a null
            // entity instead of an exception.
            FolderListEntity entity = null;
            if (reader != null)
            {
                entity = new FolderListEntity();
                entity.Id = GetIntReaderValue(reader, "id");
                entity.LocalSrc = GetStringReaderValue(reader, "local_src");
                entity.RemoteSrc = GetUriReaderValue(reader, "remote_src");
                entity.Username = GetStringReaderValue(reader, "username");
                entity.Password = GetStringReaderValue(reader, "password");
                // The enum type given for each column must be the same enum bound for it in Insert
                // and Update, or stored values come back as the wrong members.
                entity.FolderType = GetEnumReaderValue<EnumDavFolderType>(reader, "folder_type");
                entity.TransferType = GetEnumReaderValue<EnumTransferType>(reader, "transfer_type");
                entity.Ctag = GetStringReaderValue(reader, "ctag");
                entity.ErrorState = GetBoolReaderValue(reader, "error_state");
                entity.ErrorCause = GetStringReaderValue(reader, "error_cause");
                entity.RemoteDisplayName = GetStringReaderValue(reader, "remote_displayname");
                entity.ConflictResolution = GetEnumReaderValue<EnumConflictResolution>(reader, "dominant_side");
                entity.EnableReminderForPastEvents = GetBoolReaderValue(reader, "enable_event_reminder");
                entity.UseSystemProxy = GetBoolReaderValue(reader, "use_system_proxy");
                entity.UseCustomProxy = GetBoolReaderValue(reader, "use_custom_proxy");
                entity.ProxyAddress = GetStringReaderValue(reader, "proxy_address");
                entity.ProxyPort = GetIntReaderValue(reader, "proxy_port");
                entity.ProxyUsername = GetStringReaderValue(reader, "proxy_username");
                entity.ProxyPassword = GetStringReaderValue(reader, "proxy_password");
                entity.SyncedBefore = GetBoolReaderValue(reader, "synced_before");
                entity.EnableAbnormalityCheck = GetBoolReaderValue(reader, "enable_abnormality_check");
                entity.DaysToSyncInPast = GetIntReaderValue(reader, "days_to_sync_in_past");
                entity.DaysToSyncInFuture = GetIntReaderValue(reader, "days_to_sync_in_future");
                entity.DavProvider = GetEnumReaderValue<EnumDavProvider>(reader, "dav_provider");
            }
            return entity;
        }
    }
}

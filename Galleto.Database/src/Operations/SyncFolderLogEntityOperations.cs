/*
 * Stores per-folder synchronization log records in SQLite and queries them for display. Insert,
 * Update, Read, ReadAll and MapReaderToEntity bind parameters through base-class converters and
 * map rows back by column name. Search builds a WHERE clause from optional filters, joins each
 * folder log to its parent sync_log row and to its item logs, and adds six per-action item counts.
 * SearchBySyncLogId filters by parent, and two methods list distinct folder names. Every
 * list-returning method replaces the shared ResultsList property before filling it, so the
 * property reflects the most recent call.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using Galleto.Database.Interfaces;
using Galleto.Database.Sql;
using Galleto.Types;
using Galleto.Types.Entities;
using Galleto.Types.Enums;

namespace Galleto.Database.Operations
{
    /// <summary>
    /// Each record points to a sync_log row through sync_log_id. Search inner-joins on that link,
    /// and SearchBySyncLogId filters by it.
    /// </summary>
    internal class SyncFolderLogEntityOperations : BaseEntityOperations<SyncFolderLogEntity>, IEntityOperations<SyncFolderLogEntity>
    {
        public SyncFolderLogEntityOperations(SQLiteConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Shared by ReadAll, Search, SearchBySyncLogId and both ReadDistinct methods. Each of them
        /// assigns a new list here, so results from one call are not kept across the next.
        /// </summary>
        public ResultsList<SyncFolderLogEntity> ResultsList
        {
            get;
            set;
        }

        /// <summary>
        /// シンク結果を追加する。
        /// </summary>
        /// <param name="entity">同期ログ エンティティ（SyncFolderLogEntity）</param>
        /// <returns>シンク結果 エンティティ（SyncFolderLogEntity）</returns>
        public SyncFolderLogEntity Insert(SyncFolderLogEntity entity)
        {
            // sync_log_id is bound as a raw int. Search uses an inner join to sync_log, so a
            // record whose sync_log_id matches no sync_log row never appears in Search results.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // Holds a snapshot of the folder settings taken at sync time, plus start and end
                // dates. It has no password or proxy columns.
                cmd.CommandText = string.Format(@"INSERT INTO {0} 
                    (sync_log_id, local_src, remote_src, remote_displayname, username, folder_type, transfer_type, dominant_side, start_date, end_date, error_state, error_cause, enable_event_reminder, enable_abnormality_check, days_to_sync_in_past, days_to_sync_in_future) 
                    VALUES (@sync_log_id, @local_src, @remote_src, @remote_displayname, @username, @folder_type, @transfer_type, @dominant_side, @start_date, @end_date, @error_state, @error_cause, @enable_event_reminder, @enable_abnormality_check, @days_to_sync_in_past, @days_to_sync_in_future)",
                    TableName);

                // パラメータ設定
                cmd.Parameters.AddWithValue("@sync_log_id", entity.SyncLogId);
                cmd.Parameters.AddWithValue("@local_src", GetStringValue(entity.LocalSrc));
                cmd.Parameters.AddWithValue("@remote_src", GetUriValue(entity.RemoteSrc));
                cmd.Parameters.AddWithValue("@remote_displayname", GetStringValue(entity.RemoteDisplayName));
                cmd.Parameters.AddWithValue("@username", GetStringValue(entity.Username));
                cmd.Parameters.AddWithValue("@folder_type", GetEnumValue(entity.FolderType));
                cmd.Parameters.AddWithValue("@transfer_type", GetEnumValue(entity.TransferType));
                cmd.Parameters.AddWithValue("@dominant_side", GetEnumValue(entity.ConflictResolution));
                // Search compares start_date as text against strings of the form yyyy-MM-dd
                // HH:mm:ss, so its date filter finds rows only if GetDateTimeValue stores values
                // in a form that sorts the same way.
                cmd.Parameters.AddWithValue("@start_date", GetDateTimeValue(entity.StartDate));
                cmd.Parameters.AddWithValue("@end_date", GetDateTimeValue(entity.EndDate));
                cmd.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                cmd.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                cmd.Parameters.AddWithValue("@enable_event_reminder", GetBoolValue(entity.EnableReminderForPastEvents));
                cmd.Parameters.AddWithValue("@enable_abnormality_check", GetBoolValue(entity.EnableAbnormalityCheck));
                cmd.Parameters.AddWithValue("@days_to_sync_in_past", entity.DaysToSyncInPast);
                cmd.Parameters.AddWithValue("@days_to_sync_in_future", entity.DaysToSyncInFuture);
                // The row id is read just after this insert, so no other insert may run on the
                // connection in between.
                cmd.ExecuteNonQuery();
            }

            // エンティティのIDに登録されたレコードIDを設定
            entity.Id = base.GetLastInsertRowId();

            // 戻り値はシンク結果
            return entity;
        }

        /// <summary>
        /// シンク結果を更新する。
        /// </summary>
        /// <param name="entity">シンク結果 エンティティ（SyncFolderLogEntity）</param>
        public void Update(SyncFolderLogEntity entity)
        {
            // Rewrites every column of the row with entity.Id, including sync_log_id and both
            // dates. A partially filled entity overwrites stored values, and a missing id changes
            // nothing without an error.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"UPDATE {0} 
                    SET sync_log_id=@sync_log_id, local_src=@local_src, remote_src=@remote_src, remote_displayname=@remote_displayname, username=@username
, folder_type=@folder_type, transfer_type=@transfer_type, dominant_side=@dominant_side, start_date=@start_date, end_date=@end_date
, error_state=@error_state, error_cause=@error_cause, enable_event_reminder=@enable_event_reminder, enable_abnormality_check=@enable_abnormality_check
, days_to_sync_in_past=@days_to_sync_in_past, days_to_sync_in_future=@days_to_sync_in_future 
WHERE id=@id",
                    TableName);

                // パラメータ設定
                cmd.Parameters.AddWithValue("@id", entity.Id);
                cmd.Parameters.AddWithValue("@sync_log_id", entity.SyncLogId);
                cmd.Parameters.AddWithValue("@local_src", GetStringValue(entity.LocalSrc));
                cmd.Parameters.AddWithValue("@remote_src", GetUriValue(entity.RemoteSrc));
                cmd.Parameters.AddWithValue("@remote_displayname", GetStringValue(entity.RemoteDisplayName));
                cmd.Parameters.AddWithValue("@username", GetStringValue(entity.Username));
                cmd.Parameters.AddWithValue("@folder_type", GetEnumValue(entity.FolderType));
                cmd.Parameters.AddWithValue("@transfer_type", GetEnumValue(entity.TransferType));
                cmd.Parameters.AddWithValue("@dominant_side", GetEnumValue(entity.ConflictResolution));
                cmd.Parameters.AddWithValue("@start_date", GetDateTimeValue(entity.StartDate));
                cmd.Parameters.AddWithValue("@end_date", GetDateTimeValue(entity.EndDate));
                cmd.Parameters.AddWithValue("@error_state", GetBoolValue(entity.ErrorState));
                cmd.Parameters.AddWithValue("@error_cause", GetStringValue(entity.ErrorCause));
                cmd.Parameters.AddWithValue("@enable_event_reminder", GetBoolValue(entity.EnableReminderForPastEvents));
                cmd.Parameters.AddWithValue("@enable_abnormality_check", GetBoolValue(entity.EnableAbnormalityCheck));
                cmd.Parameters.AddWithValue("@days_to_sync_in_past", entity.DaysToSyncInPast);
                cmd.Parameters.AddWithValue("@days_to_sync_in_future", entity.DaysToSyncInFuture);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 同期結果を取得する。
        /// </summary>
        /// <param name="id">レコードID</param>
        /// <returns>同期結果（SyncFolderLogEntity）</returns>
        public SyncFolderLogEntity Read(int id)
        {
            // Remains null when no row has the given id.
            SyncFolderLogEntity entity = null;

            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE id = @id",
                    TableName);

                // パラメータ設定
                cmd.Parameters.AddWithValue("@id", id);

                // If several rows matched, the last row read would win.
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    entity = MapReaderToEntity(sdr);
                }
            }

            return entity;
        }

        /// <summary>
        /// 全件取得する
        /// </summary>
        /// <returns>同期ログリスト</returns>
        public ResultsList<SyncFolderLogEntity> ReadAll(string orderBy)
        {
            // The same whitelist as the folder list operations: word characters, whitespace,
            // commas and dots. Anything else empties orderBy, and the caller must supply the ORDER
            // BY keywords.
            if (orderBy != null && !Regex.IsMatch(orderBy, @"^[\w\s,\.]*$"))
            {
                orderBy = string.Empty;
            }

            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} {1}",
                    TableName, orderBy);

                // The list is sized from a separate Count(null, null) query run before the reader
                // opens.
                this.ResultsList = new ResultsList<SyncFolderLogEntity>(Count(null, null));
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
        /// <returns>同期ログエンティティ（SyncFolderLogEntity）</returns>
        public override SyncFolderLogEntity MapReaderToEntity(SQLiteDataReader reader)
        {
            // Search also uses this method on rows that carry f.* plus six extra count columns.
            // This method reads only the table's own columns, and Search reads the counts
            // afterwards.
            SyncFolderLogEntity entity = null;
            if (reader != null)
            {
                entity = new SyncFolderLogEntity();
                entity.Id = GetIntReaderValue(reader, "id");
                entity.SyncLogId = GetIntReaderValue(reader, "sync_log_id");
                entity.LocalSrc = GetStringReaderValue(reader, "local_src");
                entity.RemoteSrc = GetUriReaderValue(reader, "remote_src");
                entity.RemoteDisplayName = GetStringReaderValue(reader, "remote_displayname");
                entity.Username = GetStringReaderValue(reader, "username");
                entity.FolderType = GetEnumReaderValue<EnumDavFolderType>(reader, "folder_type");
                entity.TransferType = GetEnumReaderValue<EnumTransferType>(reader, "transfer_type");
                entity.ConflictResolution = GetEnumReaderValue<EnumConflictResolution>(reader, "dominant_side");
                entity.StartDate = GetDateTimeReaderValue(reader, "start_date");
                entity.EndDate = GetDateTimeReaderValue(reader, "end_date");
                entity.ErrorState = GetBoolReaderValue(reader, "error_state");
                entity.ErrorCause = GetStringReaderValue(reader, "error_cause");
                entity.EnableReminderForPastEvents = GetBoolReaderValue(reader, "enable_event_reminder");
                entity.EnableAbnormalityCheck = GetBoolReaderValue(reader, "enable_abnormality_check");
                entity.DaysToSyncInPast = GetIntReaderValue(reader, "days_to_sync_in_past");
                entity.DaysToSyncInFuture = GetIntReaderValue(reader, "days_to_sync_in_future");
            }
            return entity;
        }

        /// <summary>
        /// シンク結果のレコード数とシンク結果リストを取得する。
        /// </summary>
        /// <param name="localSrc">ローカルのフォルダ名</param>
        /// <param name="displayName">リモート側のフォルダ名</param>
        /// <param name="folderType">フォルダタイプ</param>
        /// <param name="transferType">転送タイプ</param>
        /// <param name="date">同期期日</param>
        /// <param name="title">タイトル</param>
        internal ResultsList<SyncFolderLogEntity> Search(string localSrc, string displayName, EnumDavFolderType? folderType, EnumTransferType? transferType, DateTime? date, string title, bool includesCreate, bool includesUpdate, bool includesDelete, bool includesError)
        {
            // Filters are applied only when given. Each condition is appended to the WHERE text,
            // and its value goes in as a parameter on the same command.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                // The always-true " 1=1 " lets every filter start with " AND ". With no filter
                // set, it leaves the query unrestricted.
                string whereClause = " 1=1 ";
                // Only the calendar day of date is used. A value at 15:30 becomes the bounds
                // yyyy-MM-dd 00:00:00 and yyyy-MM-dd 23:59:59 for that day, and BETWEEN includes
                // both ends.
                if (date != null)
                {
                    whereClause = whereClause + " AND s.start_date BETWEEN @start_date1 AND @start_date2";
                    cmd.Parameters.AddWithValue("@start_date1", date.Value.ToString("yyyy-MM-dd 00:00:00"));
                    cmd.Parameters.AddWithValue("@start_date2", date.Value.ToString("yyyy-MM-dd 23:59:59"));
                }
                // Null, empty or whitespace-only strings mean "no filter". A given value must
                // match local_src exactly.
                if (!string.IsNullOrWhiteSpace(localSrc))
                {
                    whereClause = whereClause + " AND f.local_src=@local_src";
                    cmd.Parameters.AddWithValue("@local_src", GetStringValue(localSrc));
                }
                if (!string.IsNullOrWhiteSpace(displayName))
                {
                    whereClause = whereClause + " AND f.remote_displayname=@remote_displayname";
                    cmd.Parameters.AddWithValue("@remote_displayname", GetStringValue(displayName));
                }
                // folderType is nullable, so null skips the filter. Its value goes through the
                // same GetEnumValue used on insert, so the comparison matches the stored form.
                if (folderType != null)
                {
                    whereClause = whereClause + " AND f.folder_type=@folder_type";
                    cmd.Parameters.AddWithValue("@folder_type", GetEnumValue(folderType));
                }
                if (transferType != null)
                {
                    whereClause = whereClause + " AND f.transfer_type=@transfer_type";
                    cmd.Parameters.AddWithValue("@transfer_type", GetEnumValue(transferType));
                }
                // The title is wrapped in % for a substring match on any joined item title. A % or
                // _ typed inside the title also acts as a LIKE wildcard.
                if (!string.IsNullOrWhiteSpace(title))
                {
                    whereClause = whereClause + " AND i.title LIKE @title";
                    cmd.Parameters.AddWithValue("@title", string.Concat("%",GetStringValue(title), "%"));
                }
                // Each include flag adds its own ANDed subquery covering both the local and remote
                // variant of one action. With create and update both checked, only folder logs
                // that have at least one create item and at least one update item remain. With no
                // flag set, no action filter applies.
                if (includesCreate)
                {
                    whereClause = whereClause + string.Format(@" AND (select count(*) from SYNC_ITEM_LOG ii where ii.sync_folder_log_id = f.ID AND ii.sync_action in ({0},{1})) > 0",EnumSyncAction.CreateLocal.GetHashCode(),EnumSyncAction.CreateRemote.GetHashCode());
                }
                if (includesUpdate)
                {
                    whereClause = whereClause + string.Format(@" AND (select count(*) from SYNC_ITEM_LOG ii where ii.sync_folder_log_id = f.ID AND ii.sync_action in ({0},{1})) > 0", EnumSyncAction.UpdateLocal.GetHashCode(), EnumSyncAction.UpdateRemote.GetHashCode()); 
                }
                if (includesDelete)
                {
                    whereClause = whereClause + string.Format(@" AND (select count(*) from SYNC_ITEM_LOG ii where ii.sync_folder_log_id = f.ID AND ii.sync_action in ({0},{1})) > 0", EnumSyncAction.DeleteLocal.GetHashCode(), EnumSyncAction.DeleteRemote.GetHashCode());
                }
                // Keeps a joined row when its item log is in error or its folder log is in error.
                // The check runs per joined item row before grouping, so one failing item is
                // enough to keep the folder log.
                if (includesError)
                {
                    whereClause = whereClause + @" AND (i.id in (Select id from SYNC_ITEM_LOG where error_state = 1) OR f.id in (Select id from SYNC_FOLDER_LOG where error_state = 1))";
                }
                cmd.CommandType = System.Data.CommandType.Text;
                // The LEFT JOIN keeps folder logs that have no items, and it fans out one row per
                // item. GROUP BY s.ID, f.ID collapses these back to one row per folder log, so
                // title and error filters act as "any item matches". Rows come back newest
                // sync_log id first. The format arguments are ordered to match the aliases, with
                // DeleteLocal first and UpdateRemote sixth, so reordering either breaks the
                // counts.
                cmd.CommandText = string.Format(@"SELECT f.*
                                                ,(select count(*) from sync_item_log ii where ii.sync_folder_log_id = f.ID AND ii.sync_action = {0}) deleted_local_item_count
                                                ,(select count(*) from sync_item_log ii where ii.sync_folder_log_id = f.ID AND ii.sync_action = {1}) deleted_remote_item_count
                                                ,(select count(*) from sync_item_log ii where ii.sync_folder_log_id = f.ID AND ii.sync_action = {2}) created_local_item_count
                                                ,(select count(*) from sync_item_log ii where ii.sync_folder_log_id = f.ID AND ii.sync_action = {3}) updated_local_item_count
                                                ,(select count(*) from sync_item_log ii where ii.sync_folder_log_id = f.ID AND ii.sync_action = {4}) created_remote_item_count
                                                ,(select count(*) from sync_item_log ii where ii.sync_folder_log_id = f.ID AND ii.sync_action = {5}) updated_remote_item_count 
                                                FROM sync_log s
                                                JOIN sync_folder_log f ON f.sync_log_id = s.id 
                                                LEFT JOIN sync_item_log i ON i.sync_folder_log_id = f.id  
                                                WHERE {6}  
                                                GROUP BY s.ID, f.ID
                                                ORDER BY s.ID DESC",
                    EnumSyncAction.DeleteLocal.GetHashCode(), EnumSyncAction.DeleteRemote.GetHashCode(), EnumSyncAction.CreateLocal.GetHashCode(), EnumSyncAction.UpdateLocal.GetHashCode(), EnumSyncAction.CreateRemote.GetHashCode(), EnumSyncAction.UpdateRemote.GetHashCode(), whereClause);
                
                // Created with 0 here instead of a Count result, because the filtered total is not
                // known before reading.
                this.ResultsList = new ResultsList<SyncFolderLogEntity>(0);
                SyncFolderLogEntity entity;

                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    // Maps the f.* columns first, then copies the six correlated counts from the
                    // same row into the entity's item-count properties.
                    entity = MapReaderToEntity(sdr);
                    entity.ItemCountDeletedOnLocal = GetIntReaderValue(sdr, "deleted_local_item_count");
                    entity.ItemCountDeletedOnRemote = GetIntReaderValue(sdr, "deleted_remote_item_count");
                    entity.ItemCountCreatedOnLocal = GetIntReaderValue(sdr, "created_local_item_count");
                    entity.ItemCountUpdatedOnLocal = GetIntReaderValue(sdr, "updated_local_item_count");
                    entity.ItemCountCreatedOnRemote = GetIntReaderValue(sdr, "created_remote_item_count");
                    entity.ItemCountUpdatedOnRemote = GetIntReaderValue(sdr, "updated_remote_item_count");
                    this.ResultsList.Add(entity);
                }
            }
 
            return this.ResultsList;
        }

        /// <summary>
        /// Returns every folder log belonging to one sync_log row. It runs a plain table query with
        /// no joins or counts, so the item-count properties are left as MapReaderToEntity sets
        /// them.
        /// </summary>
        internal ResultsList<SyncFolderLogEntity> SearchBySyncLogId(int syncLogId)
        {
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                // The same whereClause string and cmd.Parameters are handed to Count below, so the
                // size matches this filter. The parameter therefore has to be added before Count
                // is called.
                string whereClause = "sync_log_id=@sync_log_id";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1}",
                    TableName, whereClause);

                cmd.Parameters.AddWithValue("@sync_log_id", syncLogId);

                this.ResultsList = new ResultsList<SyncFolderLogEntity>(Count(whereClause, cmd.Parameters));
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    this.ResultsList.Add(MapReaderToEntity(sdr));
                }
            }

            return this.ResultsList;
        }

        /// <summary>
        /// ローカルフォルダ(Outlook)の一意なリストを取得する。
        /// </summary>
        /// <returns>ローカルのフォルダ名のみを取得したリスト</returns>
        internal ResultsList<SyncFolderLogEntity> ReadDistinctOutlookFolder()
        {
            // Produces one row per distinct local_src value, and SQL DISTINCT collapses all NULLs
            // into one row. Each row goes through MapReaderToEntity, so callers read the value
            // from LocalSrc.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT DISTINCT(local_src) FROM {0}",
                    TableName);

                // The list is constructed with the table's Count(null, null) result, which can
                // exceed the number of distinct values returned.
                this.ResultsList = new ResultsList<SyncFolderLogEntity>(Count(null, null));
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    this.ResultsList.Add(MapReaderToEntity(sdr));
                }
            }

            return this.ResultsList;
        }

        /// <summary>
        /// リモート側のフォルダ表示名の一意なリストを取得する。
        /// </summary>
        /// <returns>リモート側のフォルダ表示名のみを取得したリスト</returns>
        internal ResultsList<SyncFolderLogEntity> ReadDistinctDisplayName()
        {
            // The same as ReadDistinctOutlookFolder, but for remote_displayname. Callers read each
            // distinct value from RemoteDisplayName.
            using (SQLiteCommand cmd = base.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT DISTINCT(remote_displayname) FROM {0}",
                    TableName);

                this.ResultsList = new ResultsList<SyncFolderLogEntity>(Count(null, null));
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                while (sdr.Read())
                {
                    this.ResultsList.Add(MapReaderToEntity(sdr));
                }
            }

            return this.ResultsList;
        }
    }
}

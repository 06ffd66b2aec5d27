/*
 * Maps a sync_item_log row, the trace of one item handled during a folder sync, linked to its
 * folder record by SyncFolderLogId. It stores the action taken and, for the database, local and
 * remote sides, whether the item existed there plus its last-modified time, filename or etag.
 * Duration and Existance are computed from these columns and are not stored.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Text;
using Galleto.Types.Enums;
using Galleto.Types.Interfaces;

namespace Galleto.Types.Entities
{
    [DebuggerDisplay("Id={Id}, SyncFolderLogId={SyncFolderLogId}, Uid={Uid}, ErrorState={ErrorState}")]
    [Table(Name = "sync_item_log")]
    public class SyncItemLogEntity : IEntity
    {
        [Column(Name = "id", IsPrimaryKey = true, DbType = "INTEGER")]
        public int? Id { get; set; }

        [Column(Name = "sync_folder_log_id", DbType = "INTEGER")]
        public int? SyncFolderLogId { get; set; }

        [Column(Name = "uid", DbType = "TEXT")]
        public string Uid { get; set; }

        [Column(Name = "title", DbType = "TEXT")]
        public string Title { get; set; }

        [Column(Name = "sync_action", DbType = "INTEGER")]
        public EnumSyncAction? SyncAction { get; set; } //create, delete, update

        /// <summary>
        /// Stored as TEXT, so it holds whatever content string the caller supplies for a deleted
        /// item.
        /// </summary>
        [Column(Name = "deleted_item_content", DbType = "TEXT")]
        public string DeletedItemContent { get; set; }

        /// <summary>
        /// These three presence flags, for the database, local and remote sides, feed the Existance
        /// summary below.
        /// </summary>
        [Column(Name = "db_exists", DbType = "INTEGER")]
        public bool? DbExists { get; set; }

        [Column(Name = "local_exists", DbType = "INTEGER")]
        public bool? LocalExists { get; set; }

        [Column(Name = "remote_exists", DbType = "INTEGER")]
        public bool? RemoteExists { get; set; }

        [Column(Name = "db_last_modified", DbType = "TEXT")]
        public DateTime? DbLastModified { get; set; }

        [Column(Name = "db_filename", DbType = "TEXT")]
        public string DbFilename { get; set; }

        [Column(Name = "db_etag", DbType = "TEXT")]
        public string DbEtag { get; set; }

        [Column(Name = "local_last_modified", DbType = "TEXT")]
        public DateTime? LocalLastModified { get; set; }

        [Column(Name = "remote_filename", DbType = "TEXT")]
        public string RemoteFilename { get; set; }

        [Column(Name = "remote_etag", DbType = "TEXT")]
        public string RemoteEtag { get; set; }

        [Column(Name = "start_date", DbType = "TEXT")]
        public DateTime? StartDate { get; set; }


        [Column(Name = "end_date", DbType = "TEXT")]
        public DateTime? EndDate { get; set; }

        [Column(Name = "error_state", DbType = "INTEGER")]
        public bool? ErrorState { get; set; }

        [Column(Name = "error_cause", DbType = "TEXT")]
        public string ErrorCause { get; set; }

        /// <summary>
        /// Returns seconds as a double, unlike the TimeSpan text on the folder and run logs. For
        /// example, dates 2.5 seconds apart give 2.5, and a missing date gives null.
        /// </summary>
        public double? Duration
        {
            get
            {
                if (StartDate.HasValue && EndDate.HasValue)
                    return (EndDate.Value - StartDate.Value).TotalSeconds;

                return null;
            }
        }

        /// <summary>
        /// Always builds a three-part summary in the order DB, Local, Remote. For example, DbExists
        /// true, LocalExists null and RemoteExists false give "DB+ Local- Remote-".
        /// </summary>
        public string Existance
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Only true counts as present, so null prints the same minus sign as false.
                if (DbExists == true)
                    sb.Append("DB+ ");
                else
                    sb.Append("DB- ");

                if (LocalExists == true)
                    sb.Append("Local+ ");
                else
                    sb.Append("Local- ");

                if (RemoteExists == true)
                    sb.Append("Remote+");
                else
                    sb.Append("Remote-");

                return sb.ToString();
            }
        }
    }
}

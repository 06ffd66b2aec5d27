/*
 * Maps a sync_folder_log row, the record of one folder's sync within a sync run, linked to that
 * run by SyncLogId. It copies the folder's settings at sync time, such as sources, type,
 * direction, conflict rule and date window, next to start and end times and an error state.
 * Duration, ListSyncItemLog and the six item counters have no Column attribute. They are not
 * stored in the table, so they must be computed or filled in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Galleto.Types.Enums;
using Galleto.Types.Interfaces;

namespace Galleto.Types.Entities
{
    [DebuggerDisplay("Id={Id}, SyncLogId={SyncLogId}, LocalSrc={LocalSrc}, RemoteDisplayName={RemoteDisplayName}, ErrorState={ErrorState}")]
    [Table(Name = "sync_folder_log")]
    public class SyncFolderLogEntity : IEntity
    {
        [Column(Name = "id", IsPrimaryKey = true, DbType = "INTEGER")]
        public int? Id { get; set; }

        /// <summary>
        /// Holds the Id of the owning SyncLogEntity row, which ties this folder record to one sync
        /// run.
        /// </summary>
        [Column(Name = "sync_log_id", DbType = "INTEGER")]
        public int? SyncLogId { get; set; }

        [Column(Name = "local_src", DbType = "TEXT")]
        public string LocalSrc { get; set; }

        [Column(Name = "remote_src", DbType = "TEXT")]
        public Uri RemoteSrc { get; set; }

        [Column(Name = "remote_displayname", DbType = "TEXT")]
        public string RemoteDisplayName { get; set; }

        [Column(Name = "username", DbType = "TEXT")]
        public string Username { get; set; }

        [Column(Name = "folder_type", DbType = "INTEGER")]
        public EnumDavFolderType? FolderType { get; set; }

        [Column(Name = "transfer_type", DbType = "INTEGER")]
        public EnumTransferType? TransferType { get; set; }

        [Column(Name = "dominant_side", DbType = "INTEGER")]
        public EnumConflictResolution? ConflictResolution { get; set; }

        /// <summary>
        /// Dates go into TEXT columns, so they are stored as text.
        /// </summary>
        [Column(Name = "start_date", DbType = "TEXT")]
        public DateTime? StartDate { get; set; }


        [Column(Name = "end_date", DbType = "TEXT")]
        public DateTime? EndDate { get; set; }

        [Column(Name = "error_state", DbType = "INTEGER")]
        public bool? ErrorState { get; set; }

        [Column(Name = "error_cause", DbType = "TEXT")]
        public string ErrorCause { get; set; }

        [Column(Name = "enable_event_reminder", DbType = "INTEGER")]
        public bool? EnableReminderForPastEvents { get; set; }

        [Column(Name = "enable_abnormality_check", DbType = "INTEGER")]
        public bool? EnableAbnormalityCheck { get; set; }

        [Column(Name = "days_to_sync_in_past", DbType = "INTEGER", Expression = "DEFAULT 60")]
        public int? DaysToSyncInPast { get; set; }

        [Column(Name = "days_to_sync_in_future", DbType = "INTEGER", Expression = "DEFAULT 120")]
        public int? DaysToSyncInFuture { get; set; }

        /// <summary>
        /// Gives the elapsed time as TimeSpan text only when both dates are set. For example, a
        /// start of 10:00:00 and an end of 10:01:30 give "00:01:30". A start after the end gives a
        /// negative span, and a missing date gives null.
        /// </summary>
        public string Duration
        {
            get
            {
                if (StartDate.HasValue && EndDate.HasValue)
                    return (EndDate.Value - StartDate.Value).ToString();

                return null;
            }
        }

        /// <summary>
        /// Collection of item transfer details
        /// </summary>
        public List<SyncItemLogEntity> ListSyncItemLog { get; set; }

        /// <summary>
        /// These counters have no column; whoever builds the log must set the created, updated and
        /// deleted counts for each side.
        /// </summary>
        public int? ItemCountCreatedOnLocal { get; set; }
        public int? ItemCountCreatedOnRemote { get; set; }

        public int? ItemCountUpdatedOnLocal { get; set; }
        public int? ItemCountUpdatedOnRemote { get; set; }

        public int? ItemCountDeletedOnLocal { get; set; }
        public int? ItemCountDeletedOnRemote { get; set; }
    }
}

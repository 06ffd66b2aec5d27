/*
 * Maps a sync_log row for one whole sync run with its start and end times. Duration gives the
 * elapsed span as TimeSpan text, or null when either date is missing. ListSyncFolderLog has no
 * column and holds the run's folder records in memory.
 */
using Galleto.Types.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace Galleto.Types.Entities
{
    [Table(Name = "sync_log")]
    public class SyncLogEntity : IEntity
    {
        [Column(Name = "id", IsPrimaryKey = true, DbType = "INTEGER")]
        public int? Id { get; set; }

        [Column(Name = "start_date", DbType = "TEXT")]
        public DateTime? StartDate { get; set; }

        [Column(Name = "end_date", DbType = "TEXT")]
        public DateTime? EndDate { get; set; }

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
        /// Collection of synced folders
        /// </summary>
        public List<SyncFolderLogEntity> ListSyncFolderLog { get; set; }
    }
}

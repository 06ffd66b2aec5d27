/*
 * Maps a transfer_log row recording one item transfer, tied to a folder_list row through
 * FolderListId. It keeps the item's UID, etag, last-modified time and filename, whether the
 * transfer went to the local side, and an error flag and cause.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Galleto.Types.Interfaces;

namespace Galleto.Types.Entities
{
    [DebuggerDisplay("Id={Id}, Uid={Uid}, FolderListId={FolderListId}, ErrorState={ErrorState}")]
    [Table(Name = "transfer_log")]
    public class TransferLogEntity : IEntity
    {
        [Column(Name = "id", IsPrimaryKey = true, DbType = "INTEGER")]
        public int? Id { get; set; }

        [Column(Name = "uid", DbType = "TEXT")]
        public string Uid { get; set; }

        [Column(Name = "etag", DbType = "TEXT")]
        public string Etag { get; set; }


        [Column(Name = "last_modified", DbType = "TEXT")]
        public DateTime? LastModified { get; set; }

        /// <summary>
        /// True means a transfer toward the local side. Null leaves the direction unset.
        /// </summary>
        [Column(Name = "transfer_to_local", DbType = "INTEGER")]
        public bool? TransferToLocal { get; set; }

        [Column(Name = "folder_list_id", DbType = "INTEGER")]
        public int? FolderListId { get; set; }

        [Column(Name = "filename", DbType = "TEXT")]
        public string Filename { get; set; }

        [Column(Name = "error_state", DbType = "INTEGER")]
        public bool? ErrorState { get; set; }

        [Column(Name = "error_cause", DbType = "TEXT")]
        public string ErrorCause { get; set; }
    }
}

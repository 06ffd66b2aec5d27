/*
 * Maps one folder_list row through LINQ to SQL column attributes, pairing a local source with a
 * remote DAV address. Besides connection details, it keeps sync state (ctag, error flag and cause)
 * and per-folder options such as transfer direction, conflict winner and the date window. Every
 * mapped property is nullable, so an empty column reads as null rather than false or zero.
 * FolderProxy has no column; it builds an IWebProxy from the stored proxy columns on each read, so
 * a change to those columns shows on the next read with no cached object in between.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Net;
using Galleto.Types.Enums;
using Galleto.Types.Interfaces;

namespace Galleto.Types.Entities
{
    [DebuggerDisplay("Id={Id}, LocalSrc={LocalSrc}, RemoteDisplayName={RemoteDisplayName}, ErrorState={ErrorState}")]
    [Table(Name = "folder_list")]
    public class FolderListEntity : IEntity
    {
        [Column(Name = "id", IsPrimaryKey = true, DbType = "INTEGER")]
        public int? Id { get; set; }

        [Column(Name = "local_src", DbType = "TEXT")]
        public string LocalSrc { get; set; }

        [Column(Name = "remote_src", DbType = "TEXT")]
        public Uri RemoteSrc { get; set; }

        [Column(Name = "username", DbType = "TEXT")]
        public string Username { get; set; }

        [Column(Name = "password", DbType = "TEXT")]
        public string Password { get; set; }

        [Column(Name = "folder_type", DbType = "INTEGER")]
        public EnumDavFolderType? FolderType { get; set; }


        [Column(Name = "transfer_type", DbType = "INTEGER")]
        public EnumTransferType? TransferType { get; set; }


        [Column(Name = "ctag", DbType = "TEXT")]
        public string Ctag { get; set; }

        [Column(Name = "error_state", DbType = "INTEGER")]
        public bool? ErrorState { get; set; }

        [Column(Name = "error_cause", DbType = "TEXT")]
        public string ErrorCause { get; set; }

        [Column(Name = "remote_displayname", DbType = "TEXT")]
        public string RemoteDisplayName { get; set; }

        /// <summary>
        /// The column is named dominant_side but maps to ConflictResolution. Its DEFAULT 1 is the
        /// OutlookWins value of EnumConflictResolution.
        /// </summary>
        [Column(Name = "dominant_side", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public EnumConflictResolution? ConflictResolution { get; set; }

        [Column(Name = "enable_event_reminder", DbType = "INTEGER")]
        public bool? EnableReminderForPastEvents { get; set; }

        [Column(Name = "use_system_proxy", DbType = "INTEGER")]
        public bool? UseSystemProxy { get; set; }

        [Column(Name = "use_custom_proxy", DbType = "INTEGER")]
        public bool? UseCustomProxy { get; set; }

        [Column(Name = "proxy_address", DbType = "TEXT")]
        public string ProxyAddress { get; set; }

        [Column(Name = "proxy_port", DbType = "INTEGER")]
        public int? ProxyPort { get; set; }

        [Column(Name = "proxy_username", DbType = "TEXT")]
        public string ProxyUsername { get; set; }

        [Column(Name = "proxy_password", DbType = "TEXT")]
        public string ProxyPassword { get; set; }

        [Column(Name = "synced_before", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public bool? SyncedBefore { get; set; }

        [Column(Name = "enable_abnormality_check", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public bool? EnableAbnormalityCheck { get; set; }

        /// <summary>
        /// The declared defaults give a window of 60 days back and, on the next column, 120 days
        /// ahead.
        /// </summary>
        [Column(Name = "days_to_sync_in_past", DbType = "INTEGER", Expression = "DEFAULT 60")]
        public int? DaysToSyncInPast { get; set; }

        [Column(Name = "days_to_sync_in_future", DbType = "INTEGER", Expression = "DEFAULT 120")]
        public int? DaysToSyncInFuture { get; set; }

        /// <summary>
        /// DEFAULT 0 is EnumDavProvider.Unknown.
        /// </summary>
        [Column(Name = "dav_provider", DbType = "INTEGER", Expression = "DEFAULT 0")]
        public EnumDavProvider? DavProvider { get; set; }


        /// <summary>
        /// The system proxy wins: if UseSystemProxy is true, the custom settings are ignored even
        /// when UseCustomProxy is also true. A null flag counts as false because of the == true
        /// tests.
        /// </summary>
        public IWebProxy FolderProxy
        {
            get
            {
                if (UseSystemProxy == true)
                    return WebRequest.GetSystemWebProxy();

                if (UseCustomProxy == true)
                {
                    // With ProxyPort 8080 the proxy uses ProxyAddress as the host on port 8080.
                    // With a null port, the address string alone is handed to WebProxy and must
                    // carry any port itself.
                    var server = ProxyPort != null ? new WebProxy(ProxyAddress, ProxyPort.Value) : new WebProxy(ProxyAddress);
                    // Requests to local addresses bypass the custom proxy and go direct.
                    server.BypassProxyOnLocal = true;

                    // Credentials are attached when either value is non-empty, so a username with
                    // an empty password still sends a NetworkCredential.
                    if (!string.IsNullOrEmpty(ProxyUsername) || !string.IsNullOrEmpty(ProxyPassword))
                        server.Credentials = new NetworkCredential(ProxyUsername, ProxyPassword);

                    return server;
                }

                // Neither flag is true, so the caller gets no proxy at all.
                return null;
            }
        }
    }
}

/*
 * Maps the settings table of application-wide options through LINQ to SQL column attributes. It
 * covers debug mode, language, sync time, tray and update-check behaviour, a global proxy, the
 * MAPI profile, sync history retention, certificate validation, SSL/TLS protocol switches and the
 * connectivity check address. Every property is nullable, so a column left empty reads as null
 * rather than false or zero. Some columns declare DEFAULT values in their Expression, which give
 * their starting values.
 */
using System;
using System.Data.Linq.Mapping;
using Galleto.Types.Enums;
using Galleto.Types.Interfaces;

namespace Galleto.Types.Entities
{
    [Table(Name = "settings")]
    public class SettingsEntity : IEntity
    {
        [Column(Name = "enable_debug", DbType = "INTEGER")]
        public bool? EnableDebug { get; set; }

        [Column(Name = "lang", DbType = "TEXT")]
        public EnumLanguage? Lang { get; set; }

        /// <summary>
        /// Kept as free text, not as a time or interval type, so whoever reads it does the parsing.
        /// </summary>
        [Column(Name = "sync_time", DbType = "TEXT")]
        public string SyncTime { get; set; }

        [Column(Name = "is_tray_icon", DbType = "INTEGER")]
        public bool? IsTrayIcon { get; set; }

        [Column(Name = "check_startup_update", DbType = "INTEGER")]
        public bool? EnableUpdateCheck { get; set; }


        /// <summary>
        /// Still mapped to proxy_enabled but marked obsolete, so using it raises a compiler
        /// warning. The proxy choice is expressed by the two flags that follow.
        /// </summary>
        [Column(Name = "proxy_enabled", DbType = "INTEGER")]
        [Obsolete]
        public bool? EnableProxy { get; set; }

        /// <summary>
        /// These proxy columns mirror the per-folder ones in FolderListEntity but apply
        /// application-wide.
        /// </summary>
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


        [Column(Name = "mapi_profile", DbType = "TEXT")]
        public string MapiProfile { get; set; }


        /// <summary>
        /// Defaults to 7. The column says sync_log while the property says SyncHistory; both name
        /// this one setting.
        /// </summary>
        [Column(Name = "sync_log_clean_interval", DbType = "INTEGER", Expression = "DEFAULT 7")]
        public int? SyncHistoryCleanInterval { get; set; }

        [Column(Name = "sync_log_enabled", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public bool? EnableSyncHistory { get; set; }

        /// <summary>
        /// Defaults to 0, so certificate validation stays on unless this is set.
        /// </summary>
        [Column(Name = "certificate_validation_disabled", DbType = "INTEGER", Expression = "DEFAULT 0")]
        public bool? DisableCertificateValidation { get; set; }

        /// <summary>
        /// SSL 3.0 defaults off, while TLS 1.0, 1.1 and 1.2 below default on.
        /// </summary>
        [Column(Name = "ssl3_enabled", DbType = "INTEGER", Expression = "DEFAULT 0")]
        public bool? EnableSSL3 { get; set; }

        [Column(Name = "tls10_enabled", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public bool? EnableTLS10 { get; set; }

        [Column(Name = "tls11_enabled", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public bool? EnableTLS11 { get; set; }

        [Column(Name = "tls12_enabled", DbType = "INTEGER", Expression = "DEFAULT 1")]
        public bool? EnableTLS12 { get; set; }

        /// <summary>
        /// Internet connectivity check
        /// </summary>
        [Column(Name = "connectivity_check_url", DbType = "TEXT", Expression = "DEFAULT 'https://www.google.com'")]
        public string ConnectivityCheckUrl { get; set; }
    }
}

/*
 * Holds process-wide settings for a sync run in a static singleton that SetSyncSettings replaces
 * on every call. Other types read it through Instance, which stays null until the first call.
 */
namespace Galleto.SyncV2
{
    using Galleto.Outlook.Client.Interfaces;
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;

    internal class SyncSettings
    {
        private static SyncSettings instance;

        private SyncSettings()
        {
        }

        public static SyncSettings Instance =>
            instance;

        internal string UserAgent { get; private set; }

        internal string ItemProdId { get; private set; }

        internal string ApplicationDataPath { get; private set; }

        internal bool SyncLogEnabled { get; private set; }

        internal string TempFolderPath { get; private set; }

        internal Galleto.SyncStatusHandler StatusHandler { get; private set; }

        public Galleto.Outlook.Client.Interfaces.IOutlookClient OutlookClient { get; private set; }

        /// <summary>
        /// The fresh instance is published before the checks, so when a check throws, Instance
        /// already holds the new values and TempFolderPath stays null. Null or empty strings and a
        /// null Outlook client are rejected. The status handler and the log flag are taken as
        /// given.
        /// </summary>
        public static void SetSyncSettings(string userAgent, string itemProdId, string applicationDataPath, bool syncLogEnabled, Galleto.SyncStatusHandler statusHandler, Galleto.Outlook.Client.Interfaces.IOutlookClient outlookClient)
        {
            Galleto.SyncV2.SyncSettings.instance = new Galleto.SyncV2.SyncSettings();
            Galleto.SyncV2.SyncSettings.Instance.UserAgent = userAgent;
            Galleto.SyncV2.SyncSettings.Instance.ItemProdId = itemProdId;
            Galleto.SyncV2.SyncSettings.Instance.ApplicationDataPath = applicationDataPath;
            Galleto.SyncV2.SyncSettings.Instance.SyncLogEnabled = syncLogEnabled;
            Galleto.SyncV2.SyncSettings.Instance.StatusHandler = statusHandler;
            Galleto.SyncV2.SyncSettings.Instance.OutlookClient = outlookClient;
            if (string.IsNullOrEmpty(userAgent))
            {
                throw new Exception("UserAgent is not set");
            }
            if (string.IsNullOrEmpty(itemProdId))
            {
                throw new Exception("ItemProdId is not set");
            }
            if (string.IsNullOrEmpty(applicationDataPath))
            {
                throw new Exception("ApplicationDataPath is not set");
            }
            if (outlookClient == null)
            {
                throw new Exception("OutlookClient is not set");
            }
            // The temp root is ApplicationDataPath with a tmp segment appended through
            // Path.Combine; for a data path of appdata it becomes appdata followed by tmp. Item
            // temp file paths are built under it.
            Galleto.SyncV2.SyncSettings.Instance.TempFolderPath = Path.Combine(Galleto.SyncV2.SyncSettings.Instance.ApplicationDataPath, "tmp");
        }
    }
}

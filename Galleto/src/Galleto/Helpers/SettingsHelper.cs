/*
 * Keeps one settings row in a static cache that is loaded on the first read of Settings. That read
 * takes the first stored row, and if the store is empty it inserts a default row and reads again.
 * ClearSettings empties the cache so the next read reloads from storage. CustomProxy is built on
 * Settings.
 */
using System.Linq;
using Galleto.Database.Modules;
using Galleto.Types.Entities;
using Galleto.Types.Enums;

namespace Galleto.Helpers
{
    public static class SettingsHelper
    {
        #region properties

        /// <summary>
        /// Null means not loaded yet, or cleared by ClearSettings.
        /// </summary>
        private static SettingsEntity settings;
        public static SettingsEntity Settings
        {
            get
            {
                if (settings == null)
                {
                    // When several rows exist, only the first one returned is used.
                    settings = new SettingsModuleOperations().ReadAll().FirstOrDefault();
                    if (settings == null)
                    {
                        InsertDefaultSettings();
                        // If this read still finds no row, settings stays null and null is
                        // returned. The next access then inserts defaults again.
                        settings = new SettingsModuleOperations().ReadAll().FirstOrDefault();
                    }
                }
                return settings;
            }
        }

        /// <summary>
        /// The settings when they ask for a custom proxy, else a row without proxy values
        /// </summary>
        public static SettingsEntity CustomProxy
        {
            // The fallback is a new instance on each call, so changes made to it are never kept.
            get { return Settings.UseCustomProxy == true ? Settings : new SettingsEntity(); }
        }

        #endregion

        //constructor
        static SettingsHelper()
        {

        }

        private static void InsertDefaultSettings()
        {
            // Called only from the Settings getter, when the store has no settings row.
            new SettingsModuleOperations().Insert(new SettingsEntity
            {
                EnableDebug = false,
                EnableUpdateCheck = true,
                Lang = EnumLanguage.English,
                SyncTime = GlobalVariable.DefaultSyncTime,
                IsTrayIcon = true,
                SyncHistoryCleanInterval = 7,
                EnableSyncHistory = true,
                EnableTLS10 = true,
                EnableTLS11 = true,
                EnableTLS12 = true,
                ConnectivityCheckUrl = GlobalVariable.ConnectivityCheckUrl
            });
        }

        /// <summary>
        /// The cache is not reloaded here. The next Settings read queries storage again.
        /// </summary>
        public static void ClearSettings()
        {
            settings = null;
        }

    }
}

using System;
using System.Data;
using Galleto.Enums;

namespace Galleto.Helpers
{
    public static class SettingsHelper
    {
        #region properties

        private static SettingsEntity settings;
        public static SettingsEntity Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = new SettingsEntity();
                    DataTableReader dtr = (DataTableReader)Database.getData("[settings]","*");
                    dtr.Read();
                    if (!dtr.HasRows)
                    {
                        InsertDefaultSettings();
                        dtr = (DataTableReader)Database.getData("[settings]","*");
                        dtr.Read();

                    }
                    settings.Lang = dtr["lang"].ToString();
                    settings.SyncTime = dtr["sync_time"].ToString();
                    if (!string.IsNullOrEmpty(dtr["enable_debug"].ToString()))
                    {
                        settings.EnableDebug = Convert.ToInt32(dtr["enable_debug"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtr["is_tray_icon"].ToString()))
                    {
                        settings.IsTrayIcon = Convert.ToInt32(dtr["is_tray_icon"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtr["enable_event_reminder"].ToString()))
                    {
                        settings.EnableEventReminder = Convert.ToInt32(dtr["enable_event_reminder"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtr["check_startup_update"].ToString()))
                    {
                        settings.CheckStartupUpdate = Convert.ToInt32(dtr["check_startup_update"].ToString());
                    }
                    if (Database.ColumnExists("settings", "decode_quoted_printable"))
                    {
                        if (!string.IsNullOrEmpty(dtr["decode_quoted_printable"].ToString()))
                        {
                            settings.DecodeQuotedPrintable = Convert.ToInt32(dtr["decode_quoted_printable"].ToString());
                        }
                    }
                    if (Database.ColumnExists("settings", "proxy_port"))
                    {
                        if (!string.IsNullOrEmpty(dtr["proxy_port"].ToString()))
                        {
                            settings.ProxyPort = Convert.ToInt32(dtr["proxy_port"].ToString());
                        }
                    }
                    if (Database.ColumnExists("settings", "proxy_address"))
                    {
                        settings.ProxyAddress = dtr["proxy_address"].ToString();
                    }
                    if (Database.ColumnExists("settings", "proxy_username"))
                    {
                        settings.ProxyUsername = dtr["proxy_username"].ToString();
                    }
                    if (Database.ColumnExists("settings", "proxy_password"))
                    {
                        settings.ProxyPassword = dtr["proxy_password"].ToString();
                    }
                }
                return settings;
            }
        }

        #endregion

        //constructor
        static SettingsHelper()
        {

        }

        private static void InsertDefaultSettings()
        {
            Database.insertData("[settings]", "[enable_debug],[check_startup_update],[lang],[sync_time],[is_tray_icon],[enable_event_reminder],[decode_quoted_printable]", 0 + ",1,'" + EnumLanguage.English + "','" + GlobalVariable.DefaultSyncTime + "',1,0,1" );
        }

        public static void ClearSettings()
        {
            settings = null;
        }

    }

    public class SettingsEntity
    {
        public int? EnableDebug { get; set; }
        public string Lang { get; set; }
        public string SyncTime { get; set; }
        public int? IsTrayIcon { get; set; }
        public int? EnableEventReminder { get; set; }
        public int? CheckStartupUpdate { get; set; }
        public int? DecodeQuotedPrintable { get; set; }

        public string ProxyAddress { get; set; }
        public int? ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }

    }
}

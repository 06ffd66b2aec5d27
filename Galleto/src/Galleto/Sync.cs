/*
 * Runs a sync pass in the background: Start checks state and license, then StartSync takes a
 * mutex, loads settings, syncs and writes the log.
 */
using Independentsoft.Webdav;
using Independentsoft.Webdav.Caldav;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Galleto.Helpers;
using Galleto.License;
using Galleto.Properties;
using Galleto.Updater.Helpers;
using System;
using System.Threading;
using System.Windows.Forms;
using Independentsoft.Webdav.Schedule;

namespace Galleto
{
    partial class Sync
    {
        private static Action bu;

        public static void Start()
        {
            if (!GlobalVariable.SyncStarted)
            {
                main.fMain.CheckLicense();
                // Lock is read only after CheckLicense returns; if it is set, nothing is queued.
                if (!GlobalVariable.Lock)
                    ThreadHelper.RunMethodInBackgroundWorker(() => { StartSync(); }, null);
            }
        }

        private static void StartSync()
        {
            try
            {
                // With a zero timeout, if another pass holds the mutex, this returns at once
                // without syncing.
                if (syncMutex.WaitOne(0, false))
                {
                    log = "";
                    main.fMain.SyncStarted();
                    // Only a stored value of exactly 1 enables each flag; any other number reads
                    // as off.
                    enableEventReminder = SettingsHelper.Settings.EnableEventReminder == 1 ? true : false;
                    quotedPrintableEncodingEnabled = SettingsHelper.Settings.DecodeQuotedPrintable == 1 ? true : false;
                    disallowProperties = Helper.DisallowProperties();

                    Helper.PrepareLocalSession();

                    SyncToLocal();

                    LoggingHelper.WriteSyncLog(log);
                    syncMutex.ReleaseMutex();
                    main.fMain.SyncStopped();
                }
            }
            catch (Exception e)
            {
                // The form is told that sync stopped before the exception is rethrown to the
                // worker.
                syncMutex.ReleaseMutex();

                main.fMain.SyncStopped();
                throw;
            }
        }
    }
}

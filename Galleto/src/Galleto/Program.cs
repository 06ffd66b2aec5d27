/*
 * Starts the application: it prepares the data folder, both loggers and the database connection
 * string, then lets only one instance run. It shows the startup form and runs the main form only
 * when that form returns OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galleto.Database;
using Galleto.Forms;
using Galleto.Helpers;
using Galleto.Types.Enums;

namespace Galleto
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Created first because the lock file below is placed in this folder.
            Directory.CreateDirectory(GlobalVariable.ApplicationDataPath);
            AppLogger.Instance.Initialize(EnumLogType.App.ToString(), GlobalVariable.LogPath);
            SyncLogger.Instance.Initialize(EnumLogType.Sync.ToString(), GlobalVariable.LogPath);
            DbVariables.ConnectionString = GlobalVariable.ConString;

            // One instance at a time: the running one holds a lock on this file (a lock that Mono also keeps between processes)
            using (var instanceLock = new FileStream(Path.Combine(GlobalVariable.ApplicationDataPath, "galleto.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    // Locks the first byte of the lock file, and Lock throws IOException while
                    // another process holds it. The using block keeps the stream, and so the lock,
                    // open until Application.Run returns.
                    instanceLock.Lock(0, 1);
                }
                catch (IOException)
                {
                    MessageBox.Show(LanguageHelper.GetText("AnotherInstanceRunning"), GlobalVariable.ShortProductName);
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                using (var startup = new frmStartupNew())
                {
                    // Any result other than OK ends the program without opening the main form.
                    if (startup.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }

                Application.Run(main.MainForm = new frmMain());
            }
        }
    }
}

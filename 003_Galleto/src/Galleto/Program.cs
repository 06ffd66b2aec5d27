using System;
using System.IO;
using System.Threading;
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
            using (var mutex = new Mutex(true, GlobalVariable.ProductName.Replace(" ", "_"), out bool createdNew))
            {
                if (!createdNew)
                {
                    MessageBox.Show(LanguageHelper.GetText("AnotherInstanceRunning"), GlobalVariable.ShortProductName);
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Directory.CreateDirectory(GlobalVariable.ApplicationDataPath);
                AppLogger.Instance.Initialize(EnumLogType.App.ToString(), GlobalVariable.LogPath);
                SyncLogger.Instance.Initialize(EnumLogType.Sync.ToString(), GlobalVariable.LogPath);
                DbVariables.ConnectionString = GlobalVariable.ConString;

                using (var startup = new frmStartupNew())
                {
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

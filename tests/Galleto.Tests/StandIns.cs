using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galleto.Forms.PopupForms;

namespace Galleto.Tests
{
    /// <summary>
    /// Runs the program's code against the stand-ins of stubs/: a temporary data folder and registry with
    /// the Outlook stand-in registered, the licence server (always refuses) and the update server.
    /// The addresses are given the way stubs/start.sh gives them, before the program reads them.
    /// </summary>
    public static class StandIns
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "galleto-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Repo = FindRepo();
        private static Process updateServer;
        private static readonly Process licenceServer;

        static StandIns()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("GALLETO_OUTLOOK_STORE", Path.Combine(Root, "outlook"));
            Environment.SetEnvironmentVariable("GALLETO_CAM_SECRET", "test-secret");
            Environment.SetEnvironmentVariable("GALLETO_CAM_LOGIN", "galleto");
            Run("sh", Path.Combine(Repo, "stubs", "outlook", "register.sh") + " x64").WaitForExit();

            string url;
            licenceServer = Start("licence-server/licence_server.py --port 0 --secret test-secret", out url);
            Environment.SetEnvironmentVariable("GALLETO_CAM_HOST", url);
            int port = StartUpdateServer("5.3");
            Environment.SetEnvironmentVariable("GALLETO_UPDATE_URL", $"http://127.0.0.1:{port}/updates/");
            Environment.SetEnvironmentVariable("GALLETO_CONNECTIVITY_URL", $"http://127.0.0.1:{port}/");

            StartProgram();
        }

        /// <summary>
        /// Ends the licence and update servers
        /// </summary>
        public static void Stop()
        {
            licenceServer.Kill();
            updateServer.Kill();
        }

        /// <summary>
        /// Kept apart so that the program's classes are first touched (and read the addresses) after they are set
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void StartProgram()
        {
            // a fresh data folder (test.runsettings points the application data folder at a folder of the tests)
            if (Directory.Exists(GlobalVariable.ApplicationDataPath))
            {
                Directory.Delete(GlobalVariable.ApplicationDataPath, true);
            }

            // as Program.Main does before the startup screen
            Directory.CreateDirectory(GlobalVariable.ApplicationDataPath);
            AppLogger.Instance.Initialize("App", GlobalVariable.LogPath);
            SyncLogger.Instance.Initialize("Sync", GlobalVariable.LogPath);
            Database.DbVariables.ConnectionString = GlobalVariable.ConString;
        }

        /// <summary>
        /// (Re)starts the update server announcing the given version, on the same port as before
        /// </summary>
        public static int StartUpdateServer(string version)
        {
            var port = updateServer == null ? "0" : new Uri(Environment.GetEnvironmentVariable("GALLETO_UPDATE_URL")).Port.ToString();
            if (updateServer != null)
            {
                updateServer.Kill();
                updateServer.WaitForExit();
            }

            string url;
            updateServer = Start($"update-server/update_server.py --port {port} --version {version}", out url);
            return new Uri(url).Port;
        }

        /// <summary>
        /// Runs a job of a form on this thread with the message loop turning, and answers the first message
        /// box (or the given form) it shows by closing it; returns the text of the message box
        /// </summary>
        public static string CloseDialogOf(Func<Task> job, Type formToClose = null)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            string text = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType() == (formToClose ?? typeof(frmDialogBox)));
                if (form != null)
                {
                    text = form.Controls.Find("lblMessage", true).FirstOrDefault()?.Text ?? form.Text;
                    form.BeginInvoke(new Action(form.Close));
                }
            };
            timer.Start();
            try
            {
                var task = job();
                var until = DateTime.Now.AddSeconds(60);
                while (!task.IsCompleted && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                task.GetAwaiter().GetResult();
            }
            finally
            {
                timer.Dispose();
            }
            return text;
        }

        private static Process Start(string script, out string url)
        {
            var process = Run("python3", "-u " + Path.Combine(Repo, "stubs", script), true);
            url = process.StandardOutput.ReadLine().Replace("listening on ", "").Trim();
            return process;
        }

        private static Process Run(string file, string arguments, bool readOutput = false)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = readOutput });
        }

        private static string FindRepo()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Galleto.slnx")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }
    }

    /// <summary>
    /// Ends the stand-ins when the tests are done (the test host ends without running ProcessExit)
    /// </summary>
    public class StandInsEnd : IDisposable
    {
        public void Dispose()
        {
            StandIns.Stop();
        }
    }
}

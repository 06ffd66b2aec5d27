using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.Dav.Tests;
using Galleto.Forms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using Galleto.Types.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galleto.Forms.Tests
{
    // the test classes share the program; its temporary folder goes when they are done
    [CollectionDefinition("Screens")]
    public class ScreensCollection : ICollectionFixture<ScreensCollection>, IDisposable
    {
        public void Dispose()
        {
            Directory.Delete(Screens.Root, true);
        }
    }

    /// <summary>
    /// The program as Program.Main and the startup screen leave it for the main window (data folder,
    /// loggers, database tables, Outlook logon, main window), in a temporary folder with the Outlook
    /// store stand-in; and the means to drive a screen on the one thread that runs the windows: its
    /// private members, and a message loop that answers the dialogs it opens.
    /// </summary>
    public static class Screens
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "galleto-forms-" + Guid.NewGuid().ToString("N"));
        private static Control windows;

        static Screens()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("GALLETO_OUTLOOK_STORE", Path.Combine(Root, "outlook"));
            Environment.SetEnvironmentVariable("GALLETO_CAM_HOST", "http://127.0.0.1:9/");
            Ready();
        }

        // Mono sets up GlobalVariable when it compiles a method naming it: this one is compiled after
        // the data folder is given above
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Ready()
        {
            Directory.CreateDirectory(GlobalVariable.ApplicationDataPath);
            AppLogger.Instance.Initialize("App", GlobalVariable.LogPath);
            SyncLogger.Instance.Initialize("Sync", GlobalVariable.LogPath);
            DbVariables.ConnectionString = GlobalVariable.ConString;
            foreach (var type in typeof(IEntity).Assembly.GetTypes().Where(t => t.IsClass && t.IsPublic && typeof(IEntity).IsAssignableFrom(t)))
                new DbHelper().CheckTableAndColumns(type);
            OutlookClientHelper.Instance.OutlookClient.Logon(SettingsHelper.Settings.MapiProfile);
        }

        /// <summary>
        /// Runs a test on the thread of the windows
        /// </summary>
        public static void OnUi(Action test)
        {
            if (windows == null)
            {
                var ready = new ManualResetEventSlim();
                var thread = new Thread(() =>
                {
                    windows = new Control();
                    windows.CreateControl();
                    main.MainForm = new frmMain();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.Wait();
            }
            Exception error = null;
            windows.Invoke(new MethodInvoker(() =>
            {
                try { test(); }
                catch (Exception e) { error = e; }
            }));
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
        }

        public static object Call(object form, string method, params object[] arguments)
        {
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
        }

        /// <summary>
        /// True while the screen shows its processing picture
        /// </summary>
        public static bool Busy(Form form)
        {
            return form is Galleto.Forms.BaseForms.GalletoForm
                && ((PictureBox)typeof(Galleto.Forms.BaseForms.GalletoForm).GetProperty("ProcessingGif", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Visible;
        }

        /// <summary>
        /// Clicks a cell of a grid through the form's CellClick handler
        /// </summary>
        public static void Click(Form form, string handler, DataGridView grid, string column, int row)
        {
            Call(form, handler, grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
        }

        /// <summary>
        /// Runs a job with the message loop turning until done() holds. A window the job opens is given
        /// to onForm; when onForm does not take it, a message box is answered Yes (its text is returned)
        /// and any other window (a file or folder dialog) is closed.
        /// </summary>
        public static List<string> Drive(Action job, Func<bool> done, Func<Form, bool> onForm = null)
        {
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var messages = new List<string>();
            var seen = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && seen.Add(f)).ToList())
                {
                    if (onForm != null && onForm(form))
                        continue;
                    if (form is frmDialogBox)
                    {
                        messages.Add(form.Controls.Find("lblMessage", true)[0].Text);
                        form.DialogResult = DialogResult.Yes;
                    }
                    else
                        form.Close();
                }
            };
            timer.Start();
            try
            {
                job();
                var until = DateTime.Now.AddSeconds(60);
                while (!done() && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(done(), "the screen did not finish its job: " + string.Join(" / ", messages));
                return messages;
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Shows a screen and lets it load
        /// </summary>
        public static T Open<T>(T form) where T : Form
        {
            Drive(form.Show, () => form.Visible && !Busy(form));
            return form;
        }

        public static FolderListEntity Connection(Uri url, EnumDavFolderType type, string outlookFolder, EnumTransferType transfer = EnumTransferType.TwoWaySync)
        {
            return new FolderListModuleOperations().Insert(new FolderListEntity
            {
                LocalSrc = outlookFolder, RemoteSrc = url, RemoteDisplayName = type + " " + Guid.NewGuid().ToString("N").Substring(0, 6),
                Username = RadicaleFixture.User, Password = EncryptionHelper.Encrypt(RadicaleFixture.Password), FolderType = type, TransferType = transfer,
                ConflictResolution = EnumConflictResolution.OutlookWins, DaysToSyncInPast = 30, DaysToSyncInFuture = 30, ErrorState = false
            });
        }

        /// <summary>
        /// An event tomorrow, a task or a contact, as a file
        /// </summary>
        public static string ItemFile(EnumDavFolderType type, string uid)
        {
            string at = DateTime.UtcNow.AddDays(1).ToString("yyyyMMdd'T'HHmmss'Z'");
            string text = type == EnumDavFolderType.Contact
                ? $"BEGIN:VCARD\r\nVERSION:3.0\r\nUID:{uid}\r\nFN:Ann {uid}\r\nN:{uid};Ann;;;\r\nEND:VCARD\r\n"
                : $"BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Test//EN\r\nBEGIN:VEVENT\r\nUID:{uid}\r\nSUMMARY:Meeting {uid}\r\nDTSTART:{at}\r\nDTEND:{at}\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            string file = Path.Combine(Root, uid + (type == EnumDavFolderType.Contact ? ".vcf" : ".ics"));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Makes a task list on the server
        /// </summary>
        public static void MakeTaskList(RadicaleFixture server, string name)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(server.Root, "/" + RadicaleFixture.User + "/" + name + "/"));
            request.Method = "MKCALENDAR";
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(RadicaleFixture.User + ":" + RadicaleFixture.Password));
            byte[] body = Encoding.UTF8.GetBytes("<C:mkcalendar xmlns:D=\"DAV:\" xmlns:C=\"urn:ietf:params:xml:ns:caldav\"><D:set><D:prop><D:displayname>Todo</D:displayname>"
                + "<C:supported-calendar-component-set><C:comp name=\"VTODO\"/></C:supported-calendar-component-set></D:prop></D:set></C:mkcalendar>");
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            request.GetResponse().Close();
        }
    }
}

/*
 * Tests that drive the program's forms the way its startup runs them: each test reaches non-public
 * check and handler methods through reflection and reads their results' Pass and Message
 * properties by name. Async checks are awaited and their Result is pulled out by reflection.
 * Message boxes and dialogs are answered by StandIns.CloseDialogOf, which keeps the message loop
 * turning on the test thread. The assembly attribute runs the tests one at a time because they
 * share one data folder, registry, settings and server set. Most tests first run the database
 * check so that the tables exist.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Galleto.Database.Modules;
using Galleto.Forms;
using Galleto.Helpers;
using Galleto.Types.Enums;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galleto.Tests
{
    /// <summary>
    /// xUnit makes one StandInsEnd for this class and disposes it after the last test, which ends
    /// the servers.
    /// </summary>
    public class ProgramTests : IClassFixture<StandInsEnd>
    {
        /// <summary>
        /// Reading a static field of StandIns runs its static constructor, so the environment
        /// variables are set and the data folder is reset before any program class is touched.
        /// </summary>
        public ProgramTests()
        {
            // the stand-ins and their addresses come first, as in stubs/start.sh
            Assert.NotNull(StandIns.Repo);
        }

        private static T Call<T>(object form, string method, params object[] arguments)
        {
            // Only non-public instance methods are found, so the named method must be neither
            // public nor overloaded; an async method's Task<X> casts to Task.
            return (T)form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
        }

        /// <summary>
        /// Awaits an async check and returns its result
        /// </summary>
        private static async Task<object> ResultOf(Task task)
        {
            await task.ConfigureAwait(false);
            // The task's generic argument is not known here, so Result is read by reflection;
            // after the await the task is complete and this does not block.
            return task.GetType().GetProperty("Result").GetValue(task);
        }

        /// <summary>
        /// Runs an async check on a pool thread, as the startup screen runs its checks, and returns its result
        /// </summary>
        private static async Task<object> Check(object form, string method)
        {
            // Task.Run yields the Task the check returned, and that task is started on a pool
            // thread; ConfigureAwait(false) keeps continuations off the test thread, which may
            // carry a WindowsFormsSynchronizationContext from CloseDialogOf.
            var task = (Task)await Task.Run(() => Call<object>(form, method)).ConfigureAwait(false);
            return await ResultOf(task).ConfigureAwait(false);
        }

        /// <summary>
        /// Reading the property by name lets any result type with a bool Pass be checked.
        /// </summary>
        private static bool Pass(object checkResult)
        {
            return (bool)checkResult.GetType().GetProperty("Pass").GetValue(checkResult);
        }

        private static string Message(object checkResult)
        {
            return (string)checkResult.GetType().GetProperty("Message").GetValue(checkResult);
        }

        [Fact]
        public void StartupChecksOnFreshDataFolder()
        {
            using (var startup = new frmStartupNew())
            {
                // The synchronous database check creates data.sqlite and leaves settings with a
                // SyncTime.
                Assert.True(Pass(Call<object>(startup, "CheckDatabase")));
                Assert.True(File.Exists(Path.Combine(GlobalVariable.ApplicationDataPath, "data.sqlite")));
                Assert.NotNull(SettingsHelper.Settings.SyncTime);

                // Blocking on Result is possible only because Check never resumes on this thread.
                Assert.True(Pass(Check(startup, "CheckInternetConnection").Result));
                Assert.True(Pass(Call<object>(startup, "CheckOutlook")));
                Assert.True(Pass(Call<object>(startup, "CheckOutlookProfile")));
                // autostart is set as a Run entry of the user (Mono has no Startup folder); the test takes it away again
                Assert.True(Pass(Call<object>(startup, "CheckAutoStart")));
                // The Run entry is removed again so the registry is left without it for later
                // runs.
                Assert.True(OSHelper.CheckStartupRegistry(GlobalVariable.ProductName, RegistryHive.CurrentUser));
                OSHelper.DeleteStartupRegistry(GlobalVariable.ProductName, RegistryHive.CurrentUser);

                // the licence server refuses: the licence dialog opens once, then the check fails; the check runs on
                // this thread, so the dialog's modal loop and the timer that closes it share one UI thread
                object licence = null;
                var shown = StandIns.CloseDialogOf(async () => licence = await ResultOf(Call<Task>(startup, "CheckLicense")), typeof(frmLicense));
                // A non-null value shows the licence dialog appeared and was closed.
                Assert.NotNull(shown);
                Assert.False(Pass(licence));
                Assert.Equal("License not found", Message(licence));
                // The refused check left no local licence file behind.
                Assert.Null(LicenseHelper.GetLocalLicenseFile());
            }
        }

        /// <summary>
        /// The startup screen's database check, which makes the tables before any other job
        /// </summary>
        private static void CheckDatabase()
        {
            // An assertion failure here stops the calling test before it touches any table.
            Assert.True(Pass(Call<object>(new frmStartupNew(), "CheckDatabase")));
        }

        [Fact]
        public void LicenceDialogKeyAndTrialAreRefused()
        {
            CheckDatabase();
            using (var license = new frmLicense())
            {
                Assert.Equal("Invalid license key", StandIns.CloseDialogOf(() => Call<Task>(license, "RegisterLicenseKey", "ABCD-EFGH-1234")));

                ((RadioButton)license.Controls.Find("radioTrial", true)[0]).Checked = true;
                // The trial registration reads these eight fields; only the email field gets an
                // address, and every other field gets "Ada1".
                foreach (var field in new[] { "txtUserFirstName", "txtUserLastName", "txtUserEmailAddress", "txtUserPassword", "txtUserPhone", "txtUserAddress", "txtUserCity", "txtUserPostalCode" })
                {
                    license.Controls.Find(field, true)[0].Text = field == "txtUserEmailAddress" ? "ada@example.org" : "Ada1";
                }
                // The server refuses the trial, so the dialog reports an expired trial and no
                // licence file is written.
                Assert.Equal("Trial Period Expired", StandIns.CloseDialogOf(() => Call<Task>(license, "SaveUser")));
                Assert.Null(LicenseHelper.GetLocalLicenseFile());
            }
        }

        [Fact]
        public void NoSyncStartsWhileTheLicenceIsRefused()
        {
            CheckDatabase();
            main.MainForm = new frmMain();
            // Lock is cleared first so the later assertion shows that StartSync itself set it.
            GlobalVariable.Lock = false;

            StandIns.CloseDialogOf(() => SyncHelper.StartSync());

            Assert.True(GlobalVariable.Lock);
            Assert.False(GlobalVariable.SyncStarted);
            // An empty sync log means no sync ran.
            Assert.Empty(new SyncLogModuleOperations().ReadAll());
        }

        [Fact]
        public void MainWindowShowsTheSavedLanguage()
        {
            CheckDatabase();
            var settings = SettingsHelper.Settings;
            // The settings and the loaded language are cleared after saving so that the next reads
            // come from the database and the lang files.
            void SaveLanguage(EnumLanguage language)
            {
                settings.Lang = language;
                new SettingsModuleOperations().Update(settings);
                SettingsHelper.ClearSettings();
                LanguageHelper.ClearLoadedLanguage();
            }
            try
            {
                // lang/ beside galleto.exe, where the program looks: the test host runs from elsewhere
                typeof(LanguageHelper).GetField("languageFilePath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang"));
                SaveLanguage(EnumLanguage.German);
                using (var mainForm = new frmMain())
                {
                    mainForm.TranslateControlNames();
                    Assert.Equal("Einstellungen", ((ToolStripMenuItem)typeof(frmMain).GetField("mnuSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm)).Text);
                }
            }
            finally
            {
                // English is restored even on failure so that later tests see English text.
                SaveLanguage(EnumLanguage.English);
            }
        }

        [Fact]
        public void UpdateCheckReportsOnlyANewerRelease()
        {
            CheckDatabase();
            using (var mainForm = new frmMain())
            {
                // The update server is restarted on the same port, announcing 5.4, which the
                // assertions expect to be reported as newer.
                StandIns.StartUpdateServer("5.4");
                // CheckForUpdate is synchronous, so the message box's modal loop runs inside the
                // call and the timer closes it there; a completed task is returned only to fit
                // CloseDialogOf.
                var text = StandIns.CloseDialogOf(() => { Call<object>(mainForm, "CheckForUpdate", true); return Task.CompletedTask; });
                Assert.Contains("new version", text);
                Assert.Contains("V5.4", text);

                // Announcing 5.3 is expected to report no update.
                StandIns.StartUpdateServer("5.3");
                Assert.Equal("GalleTo is up to date", StandIns.CloseDialogOf(() => { Call<object>(mainForm, "CheckForUpdate", true); return Task.CompletedTask; }));
            }
        }
    }
}

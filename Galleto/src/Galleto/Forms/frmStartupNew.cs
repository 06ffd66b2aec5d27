/*
 * Runs the startup checks one by one on a background task and shows a marker beside each check's
 * label. Each Check method catches its own exceptions and returns a CheckResult instead of
 * throwing. LoadApp keeps each result in a field and hands it to SetResultLabel, which switches to
 * the UI thread to draw a green pass, a yellow pass with a note, or a red failure. When the five
 * gating checks pass, the form closes with OK. Otherwise the Recheck and Settings links appear.
 * Clicking a failed result link reads its stored field to open the matching dialog, and Recheck
 * hides every marker and runs LoadApp again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Helpers;
using Galleto.Types;
using Galleto.Types.Entities;
using Galleto.Types.Interfaces;
using System.Reflection;
using Galleto.Outlook.Client.Helpers;
using Microsoft.Win32;

namespace Galleto.Forms
{
    public partial class frmStartupNew : GalletoForm
    {
        /// <summary>
        /// The results of the latest run. Each field is null until LoadApp first assigns it, which
        /// is why the link handlers test for null. A recheck overwrites them all.
        /// </summary>
        private CheckResult databaseCheckResult;
        private CheckResult internetConnectionCheckResult;
        private CheckResult licenseCheckResult;
        private CheckResult outlookCheckResult;
        private CheckResult outlookProfileCheckResult;
        private CheckResult autostartCheckResult;

        /// <summary>
        /// GDI call that returns a handle to a rectangle region with elliptical corners. The last
        /// two arguments set the width and height of the corner ellipse.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect, // x-coordinate of upper-left corner
            int nTopRect, // y-coordinate of upper-left corner
            int nRightRect, // x-coordinate of lower-right corner
            int nBottomRect, // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEllipse // height of ellipse
        );

        public frmStartupNew()
        {
            InitializeComponent();

            // Clips the borderless window to rounded corners with a 20 by 20 pixel curve. It has
            // to run after InitializeComponent, because Width and Height come from the ClientSize
            // set there.
            try
            {
                this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 20, 20));
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Without gdi32 (Mono) the window keeps its square corners.
            }
        }

        /// <summary>
        /// Replaces the designer's English captions with localized text. linkSettings is given the
        /// "Settings" text here, while the designer set it to "Recheck".
        /// </summary>
        public override void TranslateControlNames()
        {
            // Translate this form
            base.TranslateControlNames();

            // Translate the controls
            lblDatabaseCheck.Text = LanguageHelper.GetText("DatabaseCheck");
            lblInternetCheck.Text = LanguageHelper.GetText("InternetCheck");
            lblLicenseCheck.Text = LanguageHelper.GetText("LicenseCheck");
            lblOutlookCheck.Text = LanguageHelper.GetText("OutlookCheck");
            lblOutlookProfileCheck.Text = LanguageHelper.GetText("OutlookProfileCheck");
            lblAutostartCheck.Text = LanguageHelper.GetText("AutostartCheck");

            linkRecheck.Text = LanguageHelper.GetText("Recheck");
            linkSettings.Text = LanguageHelper.GetText("Settings");
        }

        // Control form window load event
        protected override void OnLoad(System.EventArgs e)
        {
            // The base class load logic runs before any check starts.
            base.OnLoad(e);

            // This flag is process-wide. It turns off the Windows Forms exception for touching a
            // control from a thread other than its creator. The task started by LoadApp sets
            // DialogResult and calls Close directly, not through Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;

            // Starts the checks without blocking the load, so the window appears first and the
            // results fill in one at a time.
            LoadApp();
        }

        #region "Events"

        /// <summary>
        /// Returns right after queuing the task, so the caller never waits for the checks or sees
        /// their exceptions. The checks run strictly in sequence, and each await resumes on a pool
        /// thread. Each Thread.Sleep blocks that pool thread for 300 ms. There are seven of them,
        /// so a run takes at least 2.1 seconds plus the time of the checks themselves.
        /// </summary>
        private void LoadApp()
        {
            Task.Run(async () =>
            {
                Thread.Sleep(300);

                // Check database
                databaseCheckResult = CheckDatabase();
                SetResultLabel(lblDatabaseCheckResult, databaseCheckResult);

                Thread.Sleep(300);

                // Check internet connection
                internetConnectionCheckResult = await CheckInternetConnection();
                SetResultLabel(linkInternetConnectionCheckResult, internetConnectionCheckResult);

                Thread.Sleep(300);

                // Check license
                licenseCheckResult = await CheckLicense();
                SetResultLabel(linkLicenseCheckResult, licenseCheckResult);

                Thread.Sleep(300);

                // Check Outlook
                outlookCheckResult = CheckOutlook();
                SetResultLabel(lblOutlookCheckResult, outlookCheckResult);

                Thread.Sleep(300);

                // Check outlook profile and MAPI connection
                outlookProfileCheckResult = CheckOutlookProfile();
                SetResultLabel(linkOutlookProfileCheckResult, outlookProfileCheckResult);

                Thread.Sleep(300);

                // Set autostart
                autostartCheckResult = CheckAutoStart();
                SetResultLabel(lblAutostartCheckResult, autostartCheckResult);

                Thread.Sleep(300);

                // The autostart result is left out, so a failed autostart still lets the form
                // close with OK. Any other failure keeps the window open.
                if (databaseCheckResult.Pass && internetConnectionCheckResult.Pass && licenseCheckResult.Pass &&
                    outlookCheckResult.Pass && outlookProfileCheckResult.Pass)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    // The links are shown through Invoke so the UI thread changes their
                    // visibility. The task waits until that is done.
                    Invoke(new MethodInvoker(() =>
                    {
                        linkRecheck.Visible = true;
                        linkSettings.Visible = true;
                    }));
                }
            });
        }

        /// <summary>
        /// The three steps share one try block. If the table check throws, ClearSettings and
        /// ProxyCheck are skipped, and the result fails with the exception's text.
        /// </summary>
        private CheckResult CheckDatabase()
        {
            var checkResult = new CheckResult {Pass = true, Message = String.Empty};

            try
            {
                DatabaseTablesAndColumnsCheck();
                // Runs before ProxyCheck, which reads SettingsHelper.Settings.
                SettingsHelper.ClearSettings();
                ProxyCheck();
            }
            catch (Exception ex)
            {
                checkResult.Pass = false;
                checkResult.Message = ex.Message;
                AppLogger.Instance.LogException(ex);
            }

            return checkResult;
        }

        /// <summary>
        /// An unreachable network gives Pass false with an empty Message, so SetResultLabel shows
        /// the localized "Click" text with no tooltip. An exception instead puts its message on the
        /// label.
        /// </summary>
        private async Task<CheckResult> CheckInternetConnection()
        {
            var checkResult = new CheckResult { Pass = true, Message = String.Empty };

            try
            {
                var internetAvailable = await WebHelper.Instance.InternetConnectionAvailable();
                if (!internetAvailable)
                {
                    checkResult.Pass = false;
                }
            }
            catch (Exception ex)
            {
                checkResult.Pass = false;
                checkResult.Message = ex.Message;
                AppLogger.Instance.LogException(ex);
            }

            return checkResult;
        }

        /// <summary>
        /// Checks internet access again on its own instead of using the earlier internet result.
        /// When online, the licence is validated remotely. When offline, the check passes only if a
        /// local licence file is found.
        /// </summary>
        private async Task<CheckResult> CheckLicense()
        {
            var checkResult = new CheckResult { Pass = true, Message = String.Empty };

            try
            {
                var internetAvailable = await WebHelper.Instance.InternetConnectionAvailable();
                if (internetAvailable)
                {
                    var licenseCheckResult = await LicenseHelper.CheckLicense();
                    if (licenseCheckResult.Valid == false)
                    {
                        // An invalid licence opens the licence dialog modally, and the licence is
                        // validated exactly once more after the dialog closes.
                        var frm = new frmLicense();
                        frm.ShowDialog();

                        licenseCheckResult = await LicenseHelper.CheckLicense();
                    }

                    if (licenseCheckResult.Valid == true)
                    {
                        // A valid trial still passes but carries a message, which SetResultLabel
                        // turns into a yellow marker instead of a green one.
                        if (licenseCheckResult.IsTrial)
                        {
                            checkResult.Message = LanguageHelper.GetText("ContinueTrying");
                        }
                    }
                    else
                    {
                        checkResult.Pass = false;
                        // A failed check picks its text by whether the licence is a trial:
                        // "TrialExpired" for a trial, "LicenseNotFound" otherwise.
                        if (licenseCheckResult.IsTrial)
                        {
                            checkResult.Message = LanguageHelper.GetText("TrialExpired");
                        }
                        else
                        {
                            checkResult.Message = LanguageHelper.GetText("LicenseNotFound");
                        }
                    }
                }
                else
                {
                    // When offline with a local licence file, the result passes with no message,
                    // even though the licence itself was not validated.
                    if (LicenseHelper.GetLocalLicenseFile() == null)
                    {
                        checkResult.Pass = false;
                    }
                }
            }
            catch (Exception ex)
            {
                checkResult.Pass = false;
                checkResult.Message = ex.Message;
                AppLogger.Instance.LogException(ex);
            }

            return checkResult;
        }

        /// <summary>
        /// The check treats the mail client as installed when the CurVer subkey under
        /// Outlook.Application exists in HKEY_CLASSES_ROOT. The value stored in that key is never
        /// read.
        /// </summary>
        private CheckResult CheckOutlook()
        {
            var checkResult = new CheckResult { Pass = true, Message = String.Empty };

            try
            {
                // Check outlook
                var outlookRegistryKey = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer");
                if (outlookRegistryKey == null)
                {
                    checkResult.Pass = false;
                    checkResult.Message = LanguageHelper.GetText("OutlookNotFound");
                }
            }
            catch (Exception ex)
            {
                checkResult.Pass = false;
                checkResult.Message = ex.Message;
                AppLogger.Instance.LogException(ex);
            }

            return checkResult;
        }

        /// <summary>
        /// An existing logged-on session is logged off and a new session is created, so every run,
        /// rechecks included, logs on again with the currently configured MAPI profile.
        /// </summary>
        private CheckResult CheckOutlookProfile()
        {
            var checkResult = new CheckResult { Pass = true, Message = String.Empty };

            try
            {
                //Check outlook profile
                if (OutlookClientHelper.Instance.OutlookClient.OutlookSession.LoggedOn)
                {
                    OutlookClientHelper.Instance.OutlookClient.Logoff();
                    OutlookClientHelper.Instance.OutlookClient.CreateOutlookSession();
                }
                OutlookClientHelper.Instance.OutlookClient.Logon(SettingsHelper.Settings.MapiProfile);
            }
            catch (COMException ex)
            {
                checkResult.Pass = false;
                // A COM failure whose message contains CO_E_WRONGOSFORAPP gets the localized
                // bitness message. Any other COM failure fails with an empty Message, so the label
                // shows only the "Click" text.
                if (ex.Message.Contains("CO_E_WRONGOSFORAPP"))
                {
                    checkResult.Message = LanguageHelper.GetText("WrongBitnessInstall");
                }
                AppLogger.Instance.LogException(ex);
            }
            catch (Exception ex)
            {
                checkResult.Pass = false;
                checkResult.Message = LanguageHelper.GetText("CouldNotConnectToOutlook");
                AppLogger.Instance.LogException(ex);

                // Any non-COM failure tries to register Redemption. A null or empty return means
                // either success or that no bitness was detected, and both add the restart
                // message. Otherwise the registration error text is added.
                var redemptionRegisterResult = RegisterRedemption();

                if (string.IsNullOrEmpty(redemptionRegisterResult))
                {
                    checkResult.Message += " " + LanguageHelper.GetText("RestartApplicationMessage");
                }
                else
                {
                    checkResult.Message += " " + redemptionRegisterResult;
                }
            }

            return checkResult;
        }

        /// <summary>
        /// A missing permission does not fail this check. A SecurityException or
        /// UnauthorizedAccessException only leads to a "RunAsAdmin" message or a fallback, so Pass
        /// stays true and the marker turns yellow. Only other exceptions set Pass false.
        /// </summary>
        private CheckResult CheckAutoStart()
        {
            var checkResult = new CheckResult { Pass = true, Message = String.Empty };

            try
            {
                try
                {
                    // The machine-wide startup entry is removed first. A SecurityException here
                    // only records the message, and the per-user setup below still runs.
                    OSHelper.DeleteStartupRegistry(GlobalVariable.ProductName, RegistryHive.LocalMachine);
                }
                catch (SecurityException)
                {
                    checkResult.Message = LanguageHelper.GetText("RunAsAdmin");
                }

                // Set galleto autostart
                if (!OSHelper.CheckStartupShortcut(GlobalVariable.ProductName) && !OSHelper.CheckStartupRegistry(GlobalVariable.ProductName, RegistryHive.CurrentUser))
                {
                    // The startup shortcut to galleto.exe in the application folder is tried
                    // first. Only UnauthorizedAccessException falls back to the current-user Run
                    // registry entry, and any other error fails the check. Nothing is created when
                    // a shortcut or a current-user entry already exists.
                    try
                    {
                        OSHelper.SetStartupShortcut(GlobalVariable.ProductName, Path.Combine(Application.StartupPath, "galleto.exe"));
                    }
                    catch (UnauthorizedAccessException)
                    {
                        try
                        {
                            OSHelper.SetStartupRegistry(GlobalVariable.ProductName, RegistryHive.CurrentUser);
                        }
                        catch (SecurityException)
                        {
                            // This overwrites the message from the machine-wide delete. Both cases
                            // produce the same text.
                            checkResult.Message = LanguageHelper.GetText("RunAsAdmin");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                checkResult.Pass = false;
                checkResult.Message = ex.Message;
                AppLogger.Instance.LogException(ex);
            }

            return checkResult;
        }

        /// <summary>
        /// Invoke runs the update on the UI thread and blocks the background task until the label
        /// is drawn, so the markers appear in check order. The control can be a Label or a
        /// LinkLabel, and LinkColor and underline style are set only for links.
        /// </summary>
        private void SetResultLabel(Control control, CheckResult result)
        {
            Invoke(new MethodInvoker(() =>
            {
                if (result.Pass)
                {
                    control.Text = LanguageHelper.GetText("Pass");
                    control.ForeColor = Color.Green;
                    if (control is LinkLabel)
                    {
                        (control as LinkLabel).LinkColor = Color.Green;
                    }
                    // A passing result with a message becomes a yellow warning. The full message
                    // goes into the tooltip, and the label shows at most 20 characters. For
                    // example, a 25-character message shows its first 20 characters followed by
                    // "...", which is 23 characters.
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        control.ForeColor = Color.Yellow;
                        if (control is LinkLabel)
                        {
                            (control as LinkLabel).LinkColor = Color.Yellow;
                        }
                        toolTip.SetToolTip(control, result.Message);
                        // This 20-character cut-off is the same rule the failure branch applies.
                        if (result.Message.Length > 20)
                        {
                            control.Text = result.Message.Substring(0, 20) + "...";
                        }
                        else
                        {
                            control.Text = result.Message;
                        }
                    }

                    if (control is LinkLabel)
                    {
                        (control as LinkLabel).LinkBehavior = LinkBehavior.NeverUnderline;
                    }
                }
                else
                {
                    // A failure shows the localized "Click" text in red, underlined on link labels
                    // to suggest it can be clicked. The database, mail client and autostart
                    // markers are plain labels and have no click handler.
                    control.Text = LanguageHelper.GetText("Click");
                    control.ForeColor = Color.Red;
                    if (control is LinkLabel)
                    {
                        (control as LinkLabel).LinkColor = Color.Red;
                        (control as LinkLabel).LinkBehavior = LinkBehavior.AlwaysUnderline;
                    }
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        toolTip.SetToolTip(control, result.Message);
                        if (result.Message.Length > 20)
                        {
                            control.Text = result.Message.Substring(0, 20) + "...";
                        }
                        else
                        {
                            control.Text = result.Message;
                        }
                    }
                }

                // The marker stays hidden from a recheck until its new result arrives.
                control.Visible = true;
            }));
        }

        /// <summary>
        /// Loads the Galleto.Types assembly by name. For every class that implements IEntity and
        /// is not flagged IsNotPublic, DbHelper checks its table and columns. The first exception
        /// ends the loop and fails the database check.
        /// </summary>
        private void DatabaseTablesAndColumnsCheck()
        {
            var dbHelper = new DbHelper();
            foreach (var type in Assembly.Load("Galleto.Types").GetTypes())
            {
                if (type.IsClass && !type.IsNotPublic && (type.GetInterfaces()).Contains(typeof(IEntity)))
                {
                    dbHelper.CheckTableAndColumns(type);
                }
            }
        }

        /// <summary>
        /// Fills in proxy settings for folder lists whose two proxy flags are both null. Once
        /// saved, those records are skipped on later runs, so each record is filled in only once.
        /// With the global proxy switched on, the record copies the global address, port, username
        /// and password and is marked as a custom proxy. Otherwise it is marked as using the system
        /// proxy.
        /// </summary>
        private void ProxyCheck()
        {
            var folderListModule = new FolderListModuleOperations();

            var folderLists = folderListModule.ReadAll();
            foreach (var folderList in folderLists)
            {
                if (!folderList.UseSystemProxy.HasValue && !folderList.UseCustomProxy.HasValue)
                {
                    if (SettingsHelper.Settings.EnableProxy == true)
                    {
                        folderList.UseSystemProxy = false;
                        folderList.UseCustomProxy = true;
                        folderList.ProxyAddress = SettingsHelper.Settings.ProxyAddress;
                        folderList.ProxyPort = SettingsHelper.Settings.ProxyPort;
                        folderList.ProxyUsername = SettingsHelper.Settings.ProxyUsername;
                        folderList.ProxyPassword = SettingsHelper.Settings.ProxyPassword;
                    }
                    else
                    {
                        folderList.UseSystemProxy = true;
                        folderList.UseCustomProxy = false;
                    }

                    folderListModule.Update(folderList);
                }
            }
        }

        /// <summary>
        /// Returns null when registration succeeds or when the bitness cannot be determined, in
        /// which case nothing is registered. On an exception it returns the exception's message
        /// after logging it.
        /// </summary>
        private string RegisterRedemption()
        {
            string message = null;

            // Check outlook bitness
            var outlookBitness = OutlookHelper.GetOutlookBitness();

            if (outlookBitness != null)
            {
                try
                {
                    // Registration is called twice with the same bitness and path. The second call
                    // passes false as an extra argument.
                    OutlookHelper.RegisterRedemption(outlookBitness, Application.StartupPath);

                    OutlookHelper.RegisterRedemption(outlookBitness, Application.StartupPath, false);
                }
                catch (Exception ex)
                {
                    message = ex.Message;

                    AppLogger.Instance.Log("Redemption registration error", LogLevel.Error);
                    AppLogger.Instance.LogException(ex);
                }
            }

            return message;
        }

        /// <summary>
        /// Hides every marker and both links before restarting the checks, so the results of the
        /// old run do not stay on screen while the new run proceeds.
        /// </summary>
        private void linkRecheck_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                lblDatabaseCheckResult.Visible = false;
                linkInternetConnectionCheckResult.Visible = false;
                linkLicenseCheckResult.Visible = false;
                lblOutlookCheckResult.Visible = false;
                linkOutlookProfileCheckResult.Visible = false;
                lblAutostartCheckResult.Visible = false;
                linkRecheck.Visible = false;
                linkSettings.Visible = false;

                LoadApp();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Exits the whole application, not just this form, so nothing after the startup window
        /// runs.
        /// </summary>
        private void pbxClose_Click(object sender, EventArgs e)
        {
            try
            {
                Application.Exit();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Opens the proxy settings page only when the last internet check failed. A passing or not
        /// yet finished check makes the click do nothing.
        /// </summary>
        private void linkInternetConnectionCheckResult_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (internetConnectionCheckResult != null && !internetConnectionCheckResult.Pass)
                {
                    var frm = new frmSettingsNew(SettingType.Proxy);
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Opens the licence dialog only when the last licence check failed.
        /// </summary>
        private void linkLicenseCheckResult_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (licenseCheckResult != null && !licenseCheckResult.Pass)
                {
                    var frm = new frmLicense();
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Opens the mail client settings page only when the last profile check failed.
        /// </summary>
        private void linkOutlookProfileCheckResult_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (outlookProfileCheckResult != null && !outlookProfileCheckResult.Pass)
                {
                    var frm = new frmSettingsNew(SettingType.Outlook);
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Always opens the general settings dialog, whatever the results. Nothing is rechecked
        /// afterwards until Recheck is clicked.
        /// </summary>
        private void linkSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                var frm = new frmSettingsNew();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        #endregion

        /// <summary>
        /// An empty Message means a plain pass or a plain "Click". A non-empty one replaces the
        /// label text and becomes its tooltip.
        /// </summary>
        private class CheckResult
        {
            public bool Pass { get; set; }
            public string Message { get; set; }
        }
    }
}

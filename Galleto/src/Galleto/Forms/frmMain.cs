/*
 * Runs the application's main window: on load it applies settings for the tray icon, connection
 * security, the auto-sync timer and the update check, then routes menu clicks to modal dialogs or
 * to windows embedded over the home panel. The program calls CheckLicense, SyncStarted, SyncEnded
 * and StatusHandler to keep GlobalVariable flags and the status bar in step with a sync, and
 * SetStatus makes those calls work from any thread. Embedded windows are shown one at a time
 * because ShowInMain closes any others first. Closing the window while the tray icon is visible
 * only hides it; the exit items remove the icon and end the application.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Updater.PublicHelpers;

namespace Galleto.Forms
{
    /// <summary>
    /// The main window: menu (rMain), home panel, sync status bar, tray icon and the auto-sync timer
    /// </summary>
    public partial class frmMain : GalletoForm
    {
        public frmMain()
        {
            InitializeComponent();
        }

        public override string FormName
        {
            get { return GlobalVariable.ProductName + " " + GlobalVariable.ProductVersionRevision; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Width and Height are the outer size of the window, borders included, not its client
            // area.
            GlobalVariable.ClientWidth = Width;
            GlobalVariable.ClientHeight = Height;
            // A NotifyIcon without an icon is not drawn, so the system icon stands in when the
            // form has none.
            notifyIcon.Icon = Icon ?? SystemIcons.Application;
            // This visibility also decides in frmMain_FormClosing whether closing hides the window
            // or ends it.
            notifyIcon.Visible = SettingsHelper.Settings.IsTrayIcon == true;
            SetStatus(LanguageHelper.GetText("Idle"));
            // Set before the update check below, so its web request already uses these security
            // settings.
            WebHelper.Instance.ConfigureServicePointManager(SettingsHelper.Settings.DisableCertificateValidation, SettingsHelper.Settings.EnableSSL3,
                SettingsHelper.Settings.EnableTLS10, SettingsHelper.Settings.EnableTLS11, SettingsHelper.Settings.EnableTLS12);

            int syncTime;
            // SyncTime is stored as text and used directly as the timer interval in milliseconds:
            // "60000" starts a sync every minute; text that is not a number, zero or a negative
            // value leaves auto-sync off.
            if (int.TryParse(SettingsHelper.Settings.SyncTime, out syncTime) && syncTime > 0)
            {
                tmrSync.Interval = syncTime;
                tmrSync.Start();
            }

            if (SettingsHelper.Settings.EnableUpdateCheck == true)
            {
                // Runs synchronously during load, so the window waits for the check; with
                // userAsked false, failures are only logged.
                CheckForUpdate(false);
            }
        }

        public override void TranslateControlNames()
        {
            base.TranslateControlNames();

            mnuHome.Text = LanguageHelper.GetText("Home");
            mnuConnections.Text = LanguageHelper.GetText("Connections");
            mnuNewConnection.Text = LanguageHelper.GetText("NewConnection");
            mnuSyncNow.Text = LanguageHelper.GetText("SyncNow");
            mnuSyncHistory.Text = LanguageHelper.GetText("SyncHistory");
            mnuTools.Text = LanguageHelper.GetText("Tools");
            mnuBackup.Text = LanguageHelper.GetText("Backup");
            mnuSettings.Text = LanguageHelper.GetText("Settings");
            mnuLogs.Text = LanguageHelper.GetText("Logs");
            mnuErrors.Text = LanguageHelper.GetText("Errors");
            mnuHelp.Text = LanguageHelper.GetText("Help");
            mnuLicense.Text = LanguageHelper.GetText("License");
            mnuUpdate.Text = LanguageHelper.GetText("Update");
            mnuAbout.Text = LanguageHelper.GetText("About");
            mnuExit.Text = LanguageHelper.GetText("Exit");
            mnuTrayOpen.Text = LanguageHelper.GetText("Open");
            mnuTrayExit.Text = LanguageHelper.GetText("Exit");
            lblHome.Text = LanguageHelper.GetText("GalletoIsRunningMessage");
            notifyIcon.Text = GlobalVariable.ShortProductName + " " + LanguageHelper.GetText("Running");
        }

        #region members the program calls

        /// <summary>
        /// Checks the licence; a sync runs only while GlobalVariable.Lock is false
        /// </summary>
        public async Task CheckLicense()
        {
            try
            {
                var result = await LicenseHelper.CheckLicense();
                // A null or false Valid locks syncing, as does any exception below.
                GlobalVariable.Lock = result.Valid != true;
            }
            catch (Exception ex)
            {
                ex.LogException();
                GlobalVariable.Lock = true;
            }
        }

        public void SyncStarted()
        {
            GlobalVariable.SyncStarted = true;
            SetStatus(LanguageHelper.GetText("Syncing"));
        }

        public void SyncEnded()
        {
            GlobalVariable.SyncStarted = false;
            SetStatus(LanguageHelper.GetText("Idle"));
        }

        /// <summary>
        /// Shows the sync engine's progress in the status bar
        /// </summary>
        public void StatusHandler(string syncingMessage, string folderName, int itemOrder, int totalItemCount)
        {
            // For itemOrder 3 and totalItemCount 10 in folder "Calendar", the bar reads the
            // translated "Status" prefix, then the translated syncingMessage, then ": Calendar
            // (3/10)".
            SetStatus(string.Format("{0}: {1} ({2}/{3})", LanguageHelper.GetText(syncingMessage), folderName, itemOrder, totalItemCount));
        }

        #endregion

        private void SetStatus(string text)
        {
            // Progress can be reported from a thread other than the UI thread; BeginInvoke queues
            // the same call on the UI thread without waiting, where it takes the direct path.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => SetStatus(text)));
                return;
            }

            ssSyncStatus.Text = LanguageHelper.GetText("Status") + ": " + text;
        }

        /// <summary>
        /// Shows a window inside the main window in place of the home panel
        /// </summary>
        private void ShowInMain(Form form)
        {
            // Order matters: closing the old forms fires their FormClosed handlers, which show the
            // home panel, and the next line hides it again.
            CloseEmbeddedForms();
            pnlHome.Visible = false;
            // A top-level Form cannot be added to Controls, so it is turned into a child control
            // first.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            form.FormClosed += (s, e) => pnlHome.Visible = true;
            Controls.Add(form);
            form.BringToFront();
            form.Show();
        }

        /// <summary>
        /// Closes the windows shown inside the main window, which brings the home panel back
        /// </summary>
        private void CloseEmbeddedForms()
        {
            // Iterates a copy, so the loop stays valid even if closing a form removes it from
            // Controls.
            foreach (var embedded in Controls.OfType<Form>().ToList())
            {
                embedded.Close();
            }
        }

        private void ShowDialogForm(Form form)
        {
            // ShowDialog does not dispose the form when it closes, so the using block does.
            using (form)
            {
                form.ShowDialog(this);
            }
        }

        private void CheckForUpdate(bool userAsked)
        {
            try
            {
                var proxy = SettingsHelper.CustomProxy;
                var release = UpdateHelper.CheckForUpdate(GlobalVariable.UpdateFolderUrl, GlobalVariable.UpdateVersionFileName, GlobalVariable.ProductVersion, GlobalVariable.ProductRevision,
                    proxy.ProxyAddress, proxy.ProxyPort, proxy.ProxyUsername, proxy.ProxyPassword);

                // A null release means no newer version was found.
                if (release != null)
                {
                    // A release with Version 2 and Revision 5 is shown as "V2.5".
                    var message = string.Format(LanguageHelper.GetText("NewVersionAvaliableMessage"), string.Format("V{0}.{1}", release.Version, release.Revision));
                    if (UIHelper.ShowDialogMessageBox(message, MessageType.Information, MessageBoxMode.YesNo).FormDialogResult == DialogResult.Yes)
                    {
                        // the browser's own failure, not the update check's
                        try
                        {
                            System.Diagnostics.Process.Start(GlobalVariable.WebSiteDownloadPageUrl);
                        }
                        catch (Exception startError)
                        {
                            startError.ShowExceptionMessage();
                        }
                    }
                }
                else if (userAsked)
                {
                    UIHelper.ShowDialogMessageBox("UpToDateMessage");
                }
            }
            catch (Exception ex)
            {
                // A check the user asked for reports the failure; the automatic check at load only
                // logs it.
                if (userAsked)
                {
                    ex.ShowExceptionMessage(LanguageHelper.GetText("NoInternetConnectionMessage"));
                }
                else
                {
                    ex.LogException();
                }
            }
        }

        #region menu

        /// <summary>
        /// Closing the embedded forms brings the home panel back through their FormClosed handlers.
        /// </summary>
        private void mnuHome_Click(object sender, EventArgs e) { CloseEmbeddedForms(); }

        private void mnuConnections_Click(object sender, EventArgs e) { ShowDialogForm(new frmConnections()); }

        private void mnuNewConnection_Click(object sender, EventArgs e) { ShowDialogForm(new frmNewConnection()); }

        /// <summary>
        /// An async void handler must catch its own exceptions, since nothing awaits it; a manual
        /// sync shows them to the user.
        /// </summary>
        private async void mnuSyncNow_Click(object sender, EventArgs e)
        {
            try
            {
                await SyncHelper.StartSync();
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private void mnuSyncHistory_Click(object sender, EventArgs e) { ShowDialogForm(new frmSyncHistory()); }

        private void mnuBackup_Click(object sender, EventArgs e) { ShowDialogForm(new frmBackupNew()); }

        private void mnuSettings_Click(object sender, EventArgs e) { ShowDialogForm(new frmSettingsNew()); }

        private void mnuLogs_Click(object sender, EventArgs e)
        {
            // The flag is set before frmLog is built, so the same form can show either the sync
            // log or the error list.
            GlobalVariable.IsSyncLogForm = true;
            ShowInMain(new frmLog());
        }

        private void mnuErrors_Click(object sender, EventArgs e)
        {
            GlobalVariable.IsSyncLogForm = false;
            ShowInMain(new frmLog());
        }

        private void mnuLicense_Click(object sender, EventArgs e) { ShowDialogForm(new frmLicense()); }

        private void mnuUpdate_Click(object sender, EventArgs e) { CheckForUpdate(true); }

        private void mnuAbout_Click(object sender, EventArgs e) { ShowInMain(new frmAbout()); }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Hiding first removes the icon from the notification area at once; Application.Exit
            // closes forms with CloseReason.ApplicationExitCall, which frmMain_FormClosing lets
            // through.
            notifyIcon.Visible = false;
            Application.Exit();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // with the tray icon the window hides and the program keeps running
            if (notifyIcon.Visible && e.CloseReason == CloseReason.UserClosing)
            {
                // Only a close by the user is cancelled; closes for other reasons, such as a
                // system shutdown, go ahead.
                e.Cancel = true;
                Hide();
            }
        }

        private void mnuTrayOpen_Click(object sender, EventArgs e)
        {
            // Also the tray icon's double-click handler; setting WindowState brings a minimized
            // window back before Activate gives it focus.
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// Ticks keep coming at each interval whether or not the last sync has finished; errors are
        /// only logged, as nobody asked for this sync.
        /// </summary>
        private async void tmrSync_Tick(object sender, EventArgs e)
        {
            try
            {
                await SyncHelper.StartSync();
            }
            catch (Exception ex)
            {
                ex.LogException();
            }
        }

        #endregion
    }
}

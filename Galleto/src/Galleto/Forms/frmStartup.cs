/*
 * Runs the borderless splash and licensing form shown at startup. OnLoad fills the version,
 * support and machine-key labels and the proxy fields, moves the overlay controls onto the splash
 * picture, and hands LoadApp to ThreadHelper. LoadApp walks a fixed list of checks, posting a
 * translated status before each one, and stops at the first StartupCheckFailedException; the
 * license check comes last. Depending on the license result, the form either sets DialogResult.OK
 * and closes, or reveals buttons leading to three overlapping panels for a license key, user
 * registration and proxy settings. The registration panel's Tag records whether SaveUser should
 * redeem a reseller key or create a trial.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using Galleto.Helpers;
using Galleto.Enums;
using Galleto.Exceptions;

namespace Galleto.Forms
{
    /// <summary>
    /// The form ends with DialogResult.OK when a license is accepted. That happens through the
    /// startup check, a redeemed key, a created trial, or a local license file found while offline;
    /// pbxClose calls Application.Exit instead.
    /// </summary>
    public class frmStartup : Form
    {
        #region Constructors
        /// <summary>
        /// Only builds the controls; no check runs until OnLoad.
        /// </summary>
        public frmStartup()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Overrides Of Form

        /// <summary>
        /// All steps share one try, so a failure before the ThreadHelper call means LoadApp never
        /// starts and only the exception dialog appears. The numbered WriteErrorLog entries between
        /// steps leave a trail in the error log showing which step was reached.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {

            try
            {
                LoggingHelper.WriteErrorLog(null, "11");
                base.OnLoad(e);
                LoggingHelper.WriteErrorLog(null, "12");
                // Turning the cross-thread check off lets LoadApp and its helpers assign
                // lblStatus.Text directly even when they run on a thread other than the one that
                // created the form. The button changes in StartupLicenseCheck go through Invoke
                // regardless.
                CheckForIllegalCrossThreadCalls = false;
                LoggingHelper.WriteErrorLog(null, "13");
                lblVersion.Text = GlobalVariable.ProductVersionRevision;

                lblSupport.Text = GlobalVariable.SupportEmailAddress;

                // The client code shown is MachineKeyHelper.CryptedMachineKey as returned.
                lblClientCode.Text = License.CAM.PublicHelpers.MachineKeyHelper.CryptedMachineKey;
                LoggingHelper.WriteErrorLog(null, "14");
                txtProxyAddress.Text = SettingsHelper.Settings.ProxyAddress;
                // The port is turned into text here; btnSaveSettings_Click parses it back and
                // stores null when the text is not an integer.
                txtProxyPort.Text = SettingsHelper.Settings.ProxyPort.ToString();
                txtProxyUsername.Text = SettingsHelper.Settings.ProxyUsername;
                txtProxyPassword.Text = SettingsHelper.Settings.ProxyPassword;
                LoggingHelper.WriteErrorLog(null, "15");
                // Runs before LoadApp is handed over, so lblStatus already sits on the picture
                // when the first status text is written.
                SetPositions();
                LoggingHelper.WriteErrorLog(null, "16");
                // LoadApp is passed to ThreadHelper.RunMethodInBackgroundWorker rather than called
                // directly, which is why its UI updates depend on the cross-thread setting above
                // and on Invoke.
                ThreadHelper.RunMethodInBackgroundWorker(() =>
                {
                    LoadApp();
                });
            }
            catch (Exception exception)
            {
                LoggingHelper.WriteErrorLog(null, "17");
                ExceptionHelper.ShowExceptionMessage(exception);
            }
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// A label with a transparent background paints its parent's background. On the form, the
        /// Controls.Add order puts lblStatus, added last, below pbxMain in z-order. Making each
        /// overlay a child of pbxMain places it on top of the splash image. Each Location stays
        /// relative to the new parent, and because pbxMain is docked to fill from (0,0), lblStatus
        /// at (293,360) on the form lands at (293,360) inside the picture.
        /// </summary>
        private void SetPositions()
        {
            Point pt = this.PointToScreen(lblStatus.Location);
            Point pt2 = this.PointToScreen(pbxClose.Location);
            Point pt3 = this.PointToScreen(lblVersion.Location);
            Point pt4 = this.PointToScreen(lblClientCode.Location);
            Point pt5 = this.PointToScreen(lblSupport.Location);

            pt = pbxMain.PointToScreen(pt);
            lblStatus.Parent = pbxMain;

            pt3 = pbxMain.PointToScreen(pt3);
            lblVersion.Parent = pbxMain;

            pt2 = pbxMain.PointToScreen(pt2);
            pbxClose.Parent = pbxMain;

            pt4 = pbxMain.PointToScreen(pt4);
            lblClientCode.Parent = pbxMain;

            pt5 = pbxMain.PointToScreen(pt5);
            lblSupport.Parent = pbxMain;
        }

        /// <summary>
        /// Steps run in a fixed order, each preceded by a translated status and a 500 ms pause, so
        /// a full pass spends at least 3.5 seconds in sleeps alone. Only
        /// StartupCheckFailedException is caught here. It ends the sequence with its message in
        /// red, and because StartupLicenseCheck is then never reached, no license buttons appear
        /// and pbxClose is the only way out. Other exceptions are not handled in this method.
        /// </summary>
        private void LoadApp()
        {
            LoggingHelper.WriteErrorLog(null, "18");
            try
            {
                lblStatus.Text = LanguageHelper.GetText("ConnectingToDB");
                Thread.Sleep(500);
                CheckDatabase();
                LocalTranslate();

                lblStatus.Text = LanguageHelper.GetText("CheckingAutoStart");
                Thread.Sleep(500);
                AutoStartCheck();

                lblStatus.Text = LanguageHelper.GetText("CheckingOutlook");
                Thread.Sleep(500);
                // CheckOutlook throws StartupCheckFailedException when its registry key is
                // missing, so in that case CheckOutlookProfile and every later step are skipped.
                CheckOutlook();

                lblStatus.Text = LanguageHelper.GetText("ConnectingToOutlook");
                Thread.Sleep(500);
                CheckOutlookProfile();

                lblStatus.Text = LanguageHelper.GetText("LoadingTimezones");
                Thread.Sleep(500);
                TimeZoneData.LoadTimeZone();

                lblStatus.Text = LanguageHelper.GetText("CheckingLogPath");
                Thread.Sleep(500);
                LoggingHelper.DeleteOldLogFiles();

                lblStatus.Text = LanguageHelper.GetText("CheckingLicense");
                Thread.Sleep(500);
                StartupLicenseCheck();
            }
            catch (StartupCheckFailedException sx)
            {
                // The status label is reused for the failure text and stays visible in red, unlike
                // the license paths, which blank and hide it.
                lblStatus.Text = sx.Message;
                lblStatus.ForeColor = Color.Red;
            }
        }
        /// <summary>
        /// First removes any startup registry entry under LocalMachine, then makes sure a per-user
        /// start entry exists. A shortcut is created only when neither a startup shortcut nor a
        /// CurrentUser registry value is found. If creating the shortcut raises
        /// UnauthorizedAccessException, a CurrentUser registry value is tried instead. A
        /// SecurityException at either registry write only shows the RunAsAdmin message, and the
        /// method carries on. Exceptions from the two Check calls are not caught here.
        /// </summary>
        private static void AutoStartCheck()
        {
            try
            {
                OSHelper.DeleteStartupRegistry(GlobalVariable.ProductName, RegistryHive.LocalMachine);
            }
            catch (System.Security.SecurityException)
            {
                MessageBox.Show(LanguageHelper.GetText("RunAsAdmin"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            bool shortcutCheck = OSHelper.CheckStartupShortcut(GlobalVariable.ProductName);
            bool registryCheck = OSHelper.CheckStartupRegistry(GlobalVariable.ProductName,
                                                               RegistryHive.CurrentUser);

            // Example: shortcut missing but CurrentUser registry value present gives registryCheck
            // true, so nothing is written and the registry entry is kept as it is.
            if (!shortcutCheck && !registryCheck)
            {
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
                    catch (System.Security.SecurityException)
                    {
                        MessageBox.Show(LanguageHelper.GetText("RunAsAdmin"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Runs first in LoadApp; an exception from Database.CloseConnecion is not a
        /// StartupCheckFailedException, so LoadApp does not catch it.
        /// </summary>
        private void CheckDatabase()
        {
            Database.CloseConnecion();
        }

        /// <summary>
        /// If a session is logged on, it is torn down first: Logoff, then ReleaseComObject when the
        /// object is a COM wrapper, then GC.Collect. After that, Helper.PrepareLocalSession sets up
        /// a session. Any failure, including one from PrepareLocalSession, is shown with the
        /// CouldNotConnectToOutlook text and swallowed, so startup goes on to the time zone step.
        /// </summary>
        private void CheckOutlookProfile()
        {
            try
            {
                if (GlobalVariable.LocalSession.LoggedOn)
                {
                    GlobalVariable.LocalSession.Logoff();

                    if (Marshal.IsComObject(GlobalVariable.LocalSession))
                        Marshal.ReleaseComObject(GlobalVariable.LocalSession);

                    GC.Collect();
                }

                Helper.PrepareLocalSession();
            }
            catch (Exception x)
            {
                ExceptionHelper.ShowExceptionMessage(x, LanguageHelper.GetText("CouldNotConnectToOutlook"));
            }
        }

        /// <summary>
        /// Looks for the Outlook.Application\CurVer key under HKEY_CLASSES_ROOT and only tests the
        /// result for null. A missing key raises StartupCheckFailedException with the
        /// OutlookNotFound text, which LoadApp shows in red.
        /// </summary>
        private void CheckOutlook()
        {
            var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer");
            if (key == null)
                throw new StartupCheckFailedException(LanguageHelper.GetText("OutlookNotFound"));
        }
        /// <summary>
        /// Online with a valid non-trial license, the form closes with OK. Online with a valid
        /// trial, the buttons appear and the demo button is relabelled ContinueTrying. Online and
        /// invalid, the buttons appear, and for an expired trial the demo button is relabelled
        /// TrialExpired and disabled. Offline, the form closes with OK whenever GetLocalLicenseFile
        /// returns non-null, and otherwise the buttons appear. The connectivity test uses the proxy
        /// values held in SettingsHelper.Settings at that moment.
        /// </summary>
        private void StartupLicenseCheck()
        {
            if (WebHelper.InternetConnectionAvailable(SettingsHelper.Settings.ProxyAddress, SettingsHelper.Settings.ProxyPort, SettingsHelper.Settings.ProxyUsername, SettingsHelper.Settings.ProxyPassword))
            {
                LicenseCheckResult pz = LicenseHelper.CheckLicense();
                
                if (pz.Valid == true)
                {
                    if (!pz.IsTrial)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        // The label is blanked and hidden first because the buttons share its row
                        // at the bottom of the form (buttons at y 362, label at y 360 with height
                        // 23).
                        lblStatus.Text = "";
                        lblStatus.Visible = false;

                        // Each property change is marshalled separately through Invoke, since this
                        // method is reached from LoadApp.
                        this.Invoke(new Action(() => btnEnterLicenseKey.Visible = true));
                        this.Invoke(new Action(() => btnTryItDemo.Visible = true));
                        this.Invoke(new Action(() => btnTryItDemo.Text = LanguageHelper.GetText("ContinueTrying")));
                        this.Invoke(new Action(() => btnBuyNow.Visible = true));
                        this.Invoke(new Action(() => btnSettings.Visible = true));
                        return;
                    }
                }
                else
                {
                    lblStatus.Text = "";
                    lblStatus.Visible = false;

                    this.Invoke(new Action(() => btnEnterLicenseKey.Visible = true));
                    this.Invoke(new Action(() => btnTryItDemo.Visible = true));
                    this.Invoke(new Action(() => btnBuyNow.Visible = true));
                    this.Invoke(new Action(() => btnSettings.Visible = true));

                    if (pz.IsTrial)
                    {
                        this.Invoke(new Action(() => btnTryItDemo.Text = LanguageHelper.GetText("TrialExpired")));
                        this.Invoke(new Action(() => btnTryItDemo.Enabled = false));
                    }
                }
            }
            else
            {
                // Offline, only the presence of a local license file is tested; its trial state is
                // not consulted.
                LicenseInfo li = LicenseHelper.GetLocalLicenseFile();

                if (li != null)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    lblStatus.Text = "";
                    lblStatus.Visible = false;

                    this.Invoke(new Action(() => btnEnterLicenseKey.Visible = true));
                    this.Invoke(new Action(() => btnTryItDemo.Visible = true));
                    this.Invoke(new Action(() => btnBuyNow.Visible = true));
                    this.Invoke(new Action(() => btnSettings.Visible = true));
                }
            }
        }
        /// <summary>
        /// Only linkCamRegisteration gets a translated caption; every other control keeps the text
        /// set in InitializeComponent.
        /// </summary>
        private void LocalTranslate()
        {
            linkCamRegisteration.Text = LanguageHelper.GetText("AlreadyHaveCamAccount");
        }
        /// <summary>
        /// Called from both radio handlers. One click raises CheckedChanged on the button that
        /// became checked and on the one that became unchecked, so this can run twice. It reads the
        /// current Checked values rather than the sender, so both calls give the same result. With
        /// neither button checked, nothing changes.
        /// </summary>
        private void ToggleUserType()
        {
            if (radioUserCorporate.Checked)
            {
                txtUserFirstName.Text = string.Empty;
                txtUserFirstName.Enabled = false;
                txtUserLastName.Text = string.Empty;
                txtUserLastName.Enabled = false;
                txtUserCompanyName.Enabled = true;
            }
            else if (radioUserIndividual.Checked)
            {
                txtUserFirstName.Enabled = true;
                txtUserLastName.Enabled = true;
                txtUserCompanyName.Text = string.Empty;
                txtUserCompanyName.Enabled = false;
            }
        }

        /// <summary>
        /// A valid key without stored user info switches to the registration panel tagged Reseller,
        /// so SaveUser later sends this same key from txtLicenseKey with the user data. A valid key
        /// with user info shows the activation message and closes with OK. An invalid key shows the
        /// service's message and leaves the form as it was.
        /// </summary>
        private void CheckLicenseKey(string licenseKey)
        {
            LicenseCheckResult response = LicenseHelper.CheckLicenseKey(licenseKey);

            if (response.Valid == true)
            {
                if (response.UserInfoExists == false)
                {
                    // Controls.Find with searchAllChildren false searches only pnlUserInfo's
                    // direct children by Name, which yields the cmbUserCountry field; indexing [0]
                    // throws if no such child exists. A dictionary bound through BindingSource
                    // yields KeyValuePair items, hence Value for display and Key as the selected
                    // value.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        ((pnlUserInfo.Controls.Find("cmbUserCountry", false)[0] as ComboBox).DataSource = new BindingSource(LicenseHelper.GetCamCountries(), null));
                        (pnlUserInfo.Controls.Find("cmbUserCountry", false)[0] as ComboBox).DisplayMember = "Value";
                        (pnlUserInfo.Controls.Find("cmbUserCountry", false)[0] as ComboBox).ValueMember = "Key";
                        pnlUserInfo.Tag = EnumLicenseType.Reseller;
                        pnlUserInfo.Visible = true;
                        pnlLicenseKey.Visible = false;
                        pnlSettings.Visible = false;
                    }));
                    // Shown after the Invoke returns, so the registration fields are already
                    // visible behind the message box.
                    MessageBox.Show(LanguageHelper.GetText("UserInfoNotExists"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(LanguageHelper.GetText("LicenseKeyActivated"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show(response.Message, LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Disables the demo button and the panel while the license service is called, and picks
        /// the call from pnlUserInfo.Tag. Both controls are re-enabled only if DialogResult has not
        /// become OK. A null Tag skips both calls and just re-enables them. A null country or state
        /// selection is sent as an empty string.
        /// </summary>
        private void SaveUser()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                btnTryItDemo.Enabled = false;
                pnlUserInfo.Enabled = false;
            }));
            if (pnlUserInfo.Tag != null)
            {
                LicenseMethodResult response = null;
                if ((EnumLicenseType)pnlUserInfo.Tag == EnumLicenseType.Reseller)
                {
                    // The reseller call passes the key still in txtLicenseKey along with the user
                    // fields; the trial call below has no key argument.
                    response = LicenseHelper.GetLicenseForCustomer(txtLicenseKey.Text,
                                                                   txtUserEmailAddress.Text,
                                                                   txtUserFirstName.Text,
                                                                   txtUserLastName.Text,
                                                                   txtUserPassword.Text,
                                                                   txtUserPhone.Text,
                                                                   txtUserAddress.Text,
                                                                   txtUserPostalCode.Text,
                                                                   cmbUserCountry.SelectedValue != null ? (string)cmbUserCountry.SelectedValue : "",
                                                                   cmbUserState.SelectedValue != null ? (string)cmbUserState.SelectedValue : "",
                                                                   txtUserCity.Text,
                                                                   txtUserCompanyName.Text);

                    if (response.Success == true)
                    {
                        MessageBox.Show(LanguageHelper.GetText("LicenseKeyActivated"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(response.Message, LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if ((EnumLicenseType)pnlUserInfo.Tag == EnumLicenseType.Trial)
                {
                    response = LicenseHelper.CreateTrial(txtUserEmailAddress.Text,
                                                                   txtUserFirstName.Text,
                                                                   txtUserLastName.Text,
                                                                   txtUserPassword.Text,
                                                                   txtUserPhone.Text,
                                                                   txtUserAddress.Text,
                                                                   txtUserPostalCode.Text,
                                                                   cmbUserCountry.SelectedValue != null ? (string)cmbUserCountry.SelectedValue : "",
                                                                   cmbUserState.SelectedValue != null ? (string)cmbUserState.SelectedValue : "",
                                                                   txtUserCity.Text,
                                                                   txtUserCompanyName.Text);
                    
                    if (response.Success == true)
                    {
                        // Unlike the reseller branch, success shows the service's own message
                        // rather than the LicenseKeyActivated text.
                        MessageBox.Show(response.Message, LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(response.Message, LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            // DialogResult is OK only after a successful call in either branch; after a failure or
            // an unrecognised Tag, the controls are restored so the user can correct the fields
            // and resubmit.
            if (this.DialogResult != DialogResult.OK)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btnTryItDemo.Enabled = true;
                    pnlUserInfo.Enabled = true;
                }));
            }
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Checks the license again first, so a license that became valid since startup closes the
        /// form with OK. Otherwise the registration panel is shown, tagged Trial, with the country
        /// list loaded. Both the ContinueTrying and TrialExpired captions set by
        /// StartupLicenseCheck lead here, although the expired case disables the button.
        /// </summary>
        private void btnTryItDemo_Click(object sender, EventArgs e)
        {

            try
            {
                LicenseCheckResult response = LicenseHelper.CheckLicense();

                if (response.Valid == true)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    pnlLicenseKey.Visible = false;
                    pnlSettings.Visible = false;
                    pnlUserInfo.Visible = true;
                    pnlUserInfo.Tag = EnumLicenseType.Trial;
                    cmbUserCountry.DataSource = new BindingSource(LicenseHelper.GetCamCountries(), null);
                    cmbUserCountry.DisplayMember = "Value";
                    cmbUserCountry.ValueMember = "Key";
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }
        }// btnTryItDemo_Click()

        /// <summary>
        /// Hides the other two panels because all three overlap in the lower right of the form.
        /// </summary>
        private void btnEnterLicenseKey_Click(object sender, EventArgs e)
        {

            try
            {
                pnlSettings.Visible = false;
                pnlUserInfo.Visible = false;
                pnlLicenseKey.Visible = true;
                txtLicenseKey.Focus();
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// btnEnterLicenseKey_Click()

        /// <summary>
        /// Same panel switching as the license key button, with the proxy settings panel shown and
        /// the proxy address focused.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {

            try
            {
                pnlSettings.Visible = true;
                pnlUserInfo.Visible = false;
                pnlLicenseKey.Visible = false;
                txtProxyAddress.Focus();
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// btnSettings_Click()



        /// <summary>
        /// Ends the whole application rather than closing only this form, so the caller never sees
        /// DialogResult.OK from this path.
        /// </summary>
        private void pbxClose_Click(object sender, EventArgs e)
        {

            try
            {
                Application.Exit();
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// pbxClose_Click()

        /// <summary>
        /// Any exception from starting the process for LicenseHelper.CamBuyPage is shown in a
        /// dialog instead of propagating.
        /// </summary>
        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(LicenseHelper.CamBuyPage);
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// btnBuyNow_Click()

        /// <summary>
        /// The inner catch shows any error first; the outer finally then re-enables the panel and
        /// button whatever CheckLicenseKey did, including when it has closed the form.
        /// </summary>
        private void btnProductKeyNow_Click(object sender, EventArgs e)
        {

            try
            {
                try
                {
                    pnlLicenseKey.Enabled = false;
                    btnEnterLicenseKey.Enabled = false;
                    CheckLicenseKey(txtLicenseKey.Text);
                }
                catch (Exception exception)
                {
                    ExceptionHelper.ShowExceptionMessage(exception);
                }
            }
            finally
            {
                pnlLicenseKey.Enabled = true;
                btnEnterLicenseKey.Enabled = true;
            }

        }// btnProductKeyNow_Click()



        /// <summary>
        /// Checks run in order and stop at the first failure with a warning: email, then names or
        /// company depending on which radio button is checked, then password. SaveUser is called
        /// only when every check passes. Phone, address, city, postal code, country and state are
        /// not required.
        /// </summary>
        private void btnUserSave_Click(object sender, EventArgs e)
        {

            try
            {
                bool isValid = Regex.IsMatch(txtUserEmailAddress.Text,
                                             @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z");


                if (string.IsNullOrWhiteSpace(txtUserEmailAddress.Text) || !isValid)
                {
                    MessageBox.Show(LanguageHelper.GetText("InvalidEmailAddress"),
                                    LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (radioUserIndividual.Checked)
                {
                    if (string.IsNullOrWhiteSpace(txtUserFirstName.Text))
                    {
                        MessageBox.Show(LanguageHelper.GetText("FirstNameRequired"),
                                        LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (string.IsNullOrWhiteSpace(txtUserLastName.Text))
                    {
                        MessageBox.Show(LanguageHelper.GetText("LastNameRequired"),
                                        LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (radioUserCorporate.Checked)
                {
                    if (string.IsNullOrWhiteSpace(txtUserCompanyName.Text))
                    {
                        MessageBox.Show(LanguageHelper.GetText("CompanyNameRequired"),
                                        LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (string.IsNullOrWhiteSpace(txtUserPassword.Text))
                {
                    MessageBox.Show(LanguageHelper.GetText("PasswordRequired"),
                                    LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SaveUser();
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// btnUserSave_Click()

        /// <summary>
        /// Every text value has its single quotes doubled before being wrapped in quotes, so O'Neil
        /// is written as 'O''Neil'. The port is written as a bare number when int.TryParse succeeds
        /// ("8080" gives 8080) and as null otherwise ("abc" or empty). The whole form is disabled
        /// during the write and re-enabled in finally, even on failure.
        /// </summary>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {

            try
            {
                Enabled = false;

                int proxyPort;
                Database.updateData("[settings]", @"[proxy_address]='" + txtProxyAddress.Text.Replace("'", "''") + "'" +
                                                  ",[proxy_port]=" + (int.TryParse(txtProxyPort.Text, out proxyPort) ? proxyPort.ToString() : "null") + 
                                                  ",[proxy_username]='" + txtProxyUsername.Text.Replace("'", "''") + @"'" +
                                                  ",[proxy_password]='" + txtProxyPassword.Text.Replace("'", "''") + @"'");

                // Reached only when updateData returned without throwing.
                SettingsHelper.ClearSettings();

                MessageBox.Show(LanguageHelper.GetText("SettingsUpdated"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }
            finally
            {
                Enabled = true;
            }

        }// btnSaveSettings_Click()



        /// <summary>
        /// Loads the state list for the chosen country key; a null or blank key leaves the current
        /// state list untouched. The state combo is rebound even when GetCamStates returns null,
        /// but its display and value members are set only for a non-null dictionary.
        /// </summary>
        private void cmbUserCountry_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                if ((sender as ComboBox).SelectedValue != null)
                {
                    string s = ((sender as ComboBox).SelectedValue) as string;
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        Dictionary<string, string> states = LicenseHelper.GetCamStates(s);
                        cmbUserState.DataSource = new BindingSource(states, null);
                        if (states != null)
                        {
                            cmbUserState.DisplayMember = "Value";
                            cmbUserState.ValueMember = "Key";
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// cmbUserCountry_SelectedIndexChanged()

        /// <summary>
        /// Either radio button's change runs the same ToggleUserType, which works from both
        /// buttons' current state.
        /// </summary>
        private void radioUserIndividual_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                ToggleUserType();
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// radioUserIndividual_CheckedChanged()

        private void radioUserCorporate_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                ToggleUserType();
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// radioUserCorporate_CheckedChanged()

        /// <summary>
        /// Both link handlers open LicenseHelper.CamHostname; this link's caption is the one
        /// LocalTranslate replaces.
        /// </summary>
        private void linkCamRegisteration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            try
            {
                Process.Start(LicenseHelper.CamHostname);
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// linkCamRegisteration_LinkClicked()

        private void linkCam_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            try
            {
                Process.Start(LicenseHelper.CamHostname);
            }
            catch (Exception exception)
            {
                ExceptionHelper.ShowExceptionMessage(exception);
            }

        }// linkCam_LinkClicked()

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds components that Dispose releases when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all controls, sets their properties and wires their events. The four action
        /// buttons and the three panels all start hidden. radioUserIndividual starts checked with
        /// txtUserCompanyName disabled, matching ToggleUserType's individual case. The form has no
        /// border, so pbxClose is its close control, and txtLicenseKey accepts at most 36
        /// characters.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStartup));
            this.btnTryItDemo = new System.Windows.Forms.Button();
            this.btnEnterLicenseKey = new System.Windows.Forms.Button();
            this.pbxMain = new System.Windows.Forms.PictureBox();
            this.pbxClose = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnBuyNow = new System.Windows.Forms.Button();
            this.lblClientCode = new System.Windows.Forms.Label();
            this.pnlLicenseKey = new System.Windows.Forms.Panel();
            this.linkCam = new System.Windows.Forms.LinkLabel();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.btnProductKeyNow = new System.Windows.Forms.Button();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.radioUserCorporate = new System.Windows.Forms.RadioButton();
            this.radioUserIndividual = new System.Windows.Forms.RadioButton();
            this.pnlUserInfo = new System.Windows.Forms.Panel();
            this.linkCamRegisteration = new System.Windows.Forms.LinkLabel();
            this.cmbUserState = new System.Windows.Forms.ComboBox();
            this.btnUserSave = new System.Windows.Forms.Button();
            this.txtUserCompanyName = new System.Windows.Forms.TextBox();
            this.lblUserCompanyName = new System.Windows.Forms.Label();
            this.txtUserCity = new System.Windows.Forms.TextBox();
            this.lblUserCity = new System.Windows.Forms.Label();
            this.lblUserState = new System.Windows.Forms.Label();
            this.cmbUserCountry = new System.Windows.Forms.ComboBox();
            this.lblUserCountry = new System.Windows.Forms.Label();
            this.txtUserPostalCode = new System.Windows.Forms.TextBox();
            this.lblUserPostalCode = new System.Windows.Forms.Label();
            this.txtUserAddress = new System.Windows.Forms.TextBox();
            this.lblUserAddress = new System.Windows.Forms.Label();
            this.txtUserPhone = new System.Windows.Forms.TextBox();
            this.lblUserPhone = new System.Windows.Forms.Label();
            this.txtUserPassword = new System.Windows.Forms.TextBox();
            this.lblUserPassword = new System.Windows.Forms.Label();
            this.txtUserLastName = new System.Windows.Forms.TextBox();
            this.lblUserLastName = new System.Windows.Forms.Label();
            this.txtUserFirstName = new System.Windows.Forms.TextBox();
            this.lblUserFirstName = new System.Windows.Forms.Label();
            this.txtUserEmailAddress = new System.Windows.Forms.TextBox();
            this.lblUserEmailAddress = new System.Windows.Forms.Label();
            this.lblSupport = new System.Windows.Forms.Label();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.lblProxyPassword = new System.Windows.Forms.Label();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.txtProxyUsername = new System.Windows.Forms.TextBox();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.lblProxyUsername = new System.Windows.Forms.Label();
            this.btnSettings = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxClose)).BeginInit();
            this.pnlLicenseKey.SuspendLayout();
            this.pnlUserInfo.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTryItDemo
            // 
            this.btnTryItDemo.BackColor = System.Drawing.Color.White;
            this.btnTryItDemo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnTryItDemo.Location = new System.Drawing.Point(404, 362);
            this.btnTryItDemo.Name = "btnTryItDemo";
            this.btnTryItDemo.Size = new System.Drawing.Size(117, 23);
            this.btnTryItDemo.TabIndex = 21;
            this.btnTryItDemo.TabStop = false;
            this.btnTryItDemo.Text = "Try 30 Days For Free";
            this.btnTryItDemo.UseVisualStyleBackColor = false;
            this.btnTryItDemo.Visible = false;
            this.btnTryItDemo.Click += new System.EventHandler(this.btnTryItDemo_Click);
            // 
            // btnEnterLicenseKey
            // 
            this.btnEnterLicenseKey.BackColor = System.Drawing.Color.White;
            this.btnEnterLicenseKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEnterLicenseKey.Location = new System.Drawing.Point(527, 362);
            this.btnEnterLicenseKey.Name = "btnEnterLicenseKey";
            this.btnEnterLicenseKey.Size = new System.Drawing.Size(104, 23);
            this.btnEnterLicenseKey.TabIndex = 24;
            this.btnEnterLicenseKey.TabStop = false;
            this.btnEnterLicenseKey.Text = "Enter License Key";
            this.btnEnterLicenseKey.UseVisualStyleBackColor = false;
            this.btnEnterLicenseKey.Visible = false;
            this.btnEnterLicenseKey.Click += new System.EventHandler(this.btnEnterLicenseKey_Click);
            // 
            // pbxMain
            // 
            this.pbxMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxMain.Image = global::Galleto.Properties.Resources.splashScreen;
            this.pbxMain.Location = new System.Drawing.Point(0, 0);
            this.pbxMain.Name = "pbxMain";
            this.pbxMain.Size = new System.Drawing.Size(728, 400);
            this.pbxMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxMain.TabIndex = 30;
            this.pbxMain.TabStop = false;
            // 
            // pbxClose
            // 
            this.pbxClose.BackColor = System.Drawing.Color.Transparent;
            this.pbxClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbxClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxClose.Image = ((System.Drawing.Image)(resources.GetObject("pbxClose.Image")));
            this.pbxClose.Location = new System.Drawing.Point(696, 10);
            this.pbxClose.Name = "pbxClose";
            this.pbxClose.Size = new System.Drawing.Size(24, 24);
            this.pbxClose.TabIndex = 32;
            this.pbxClose.TabStop = false;
            this.pbxClose.Click += new System.EventHandler(this.pbxClose_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(293, 360);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(418, 23);
            this.lblStatus.TabIndex = 33;
            this.lblStatus.Text = "Starting...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.ForeColor = System.Drawing.Color.White;
            this.lblVersion.Location = new System.Drawing.Point(12, 51);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(42, 13);
            this.lblVersion.TabIndex = 34;
            this.lblVersion.Text = "Version";
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.BackColor = System.Drawing.Color.White;
            this.btnBuyNow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBuyNow.Location = new System.Drawing.Point(328, 362);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size(70, 23);
            this.btnBuyNow.TabIndex = 35;
            this.btnBuyNow.TabStop = false;
            this.btnBuyNow.Text = "Buy Now";
            this.btnBuyNow.UseVisualStyleBackColor = false;
            this.btnBuyNow.Visible = false;
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // lblClientCode
            // 
            this.lblClientCode.AutoSize = true;
            this.lblClientCode.BackColor = System.Drawing.Color.Transparent;
            this.lblClientCode.ForeColor = System.Drawing.Color.White;
            this.lblClientCode.Location = new System.Drawing.Point(12, 31);
            this.lblClientCode.Name = "lblClientCode";
            this.lblClientCode.Size = new System.Drawing.Size(61, 13);
            this.lblClientCode.TabIndex = 36;
            this.lblClientCode.Text = "Client Code";
            // 
            // pnlLicenseKey
            // 
            this.pnlLicenseKey.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlLicenseKey.Controls.Add(this.linkCam);
            this.pnlLicenseKey.Controls.Add(this.txtLicenseKey);
            this.pnlLicenseKey.Controls.Add(this.btnProductKeyNow);
            this.pnlLicenseKey.Controls.Add(this.lblLicenseKey);
            this.pnlLicenseKey.Location = new System.Drawing.Point(435, 235);
            this.pnlLicenseKey.Name = "pnlLicenseKey";
            this.pnlLicenseKey.Size = new System.Drawing.Size(257, 122);
            this.pnlLicenseKey.TabIndex = 37;
            this.pnlLicenseKey.Visible = false;
            // 
            // linkCam
            // 
            this.linkCam.AutoSize = true;
            this.linkCam.Location = new System.Drawing.Point(5, 55);
            this.linkCam.Name = "linkCam";
            this.linkCam.Size = new System.Drawing.Size(224, 13);
            this.linkCam.TabIndex = 29;
            this.linkCam.TabStop = true;
            this.linkCam.Text = "If you already have a license key, please click";
            this.linkCam.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCam_LinkClicked);
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(8, 24);
            this.txtLicenseKey.MaxLength = 36;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(236, 20);
            this.txtLicenseKey.TabIndex = 40;
            this.txtLicenseKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnProductKeyNow
            // 
            this.btnProductKeyNow.BackColor = System.Drawing.Color.Gainsboro;
            this.btnProductKeyNow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnProductKeyNow.BackgroundImage")));
            this.btnProductKeyNow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnProductKeyNow.FlatAppearance.BorderSize = 0;
            this.btnProductKeyNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gainsboro;
            this.btnProductKeyNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.btnProductKeyNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProductKeyNow.Font = new System.Drawing.Font("Microsoft Tai Le", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.btnProductKeyNow.ForeColor = System.Drawing.Color.White;
            this.btnProductKeyNow.Location = new System.Drawing.Point(88, 76);
            this.btnProductKeyNow.Name = "btnProductKeyNow";
            this.btnProductKeyNow.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnProductKeyNow.Size = new System.Drawing.Size(156, 40);
            this.btnProductKeyNow.TabIndex = 30;
            this.btnProductKeyNow.TabStop = false;
            this.btnProductKeyNow.Text = "Register Now";
            this.btnProductKeyNow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnProductKeyNow.UseVisualStyleBackColor = false;
            this.btnProductKeyNow.Click += new System.EventHandler(this.btnProductKeyNow_Click);
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.Location = new System.Drawing.Point(5, 8);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(65, 13);
            this.lblLicenseKey.TabIndex = 26;
            this.lblLicenseKey.Text = "License Key";
            // 
            // radioUserCorporate
            // 
            this.radioUserCorporate.AutoSize = true;
            this.radioUserCorporate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioUserCorporate.Location = new System.Drawing.Point(87, 32);
            this.radioUserCorporate.Name = "radioUserCorporate";
            this.radioUserCorporate.Size = new System.Drawing.Size(70, 17);
            this.radioUserCorporate.TabIndex = 1;
            this.radioUserCorporate.Text = "Corporate";
            this.radioUserCorporate.UseVisualStyleBackColor = true;
            this.radioUserCorporate.CheckedChanged += new System.EventHandler(this.radioUserCorporate_CheckedChanged);
            // 
            // radioUserIndividual
            // 
            this.radioUserIndividual.AutoSize = true;
            this.radioUserIndividual.Checked = true;
            this.radioUserIndividual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioUserIndividual.Location = new System.Drawing.Point(17, 32);
            this.radioUserIndividual.Name = "radioUserIndividual";
            this.radioUserIndividual.Size = new System.Drawing.Size(69, 17);
            this.radioUserIndividual.TabIndex = 0;
            this.radioUserIndividual.TabStop = true;
            this.radioUserIndividual.Text = "Individual";
            this.radioUserIndividual.UseVisualStyleBackColor = true;
            this.radioUserIndividual.CheckedChanged += new System.EventHandler(this.radioUserIndividual_CheckedChanged);
            // 
            // pnlUserInfo
            // 
            this.pnlUserInfo.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlUserInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlUserInfo.Controls.Add(this.linkCamRegisteration);
            this.pnlUserInfo.Controls.Add(this.radioUserCorporate);
            this.pnlUserInfo.Controls.Add(this.cmbUserState);
            this.pnlUserInfo.Controls.Add(this.radioUserIndividual);
            this.pnlUserInfo.Controls.Add(this.btnUserSave);
            this.pnlUserInfo.Controls.Add(this.txtUserCompanyName);
            this.pnlUserInfo.Controls.Add(this.lblUserCompanyName);
            this.pnlUserInfo.Controls.Add(this.txtUserCity);
            this.pnlUserInfo.Controls.Add(this.lblUserCity);
            this.pnlUserInfo.Controls.Add(this.lblUserState);
            this.pnlUserInfo.Controls.Add(this.cmbUserCountry);
            this.pnlUserInfo.Controls.Add(this.lblUserCountry);
            this.pnlUserInfo.Controls.Add(this.txtUserPostalCode);
            this.pnlUserInfo.Controls.Add(this.lblUserPostalCode);
            this.pnlUserInfo.Controls.Add(this.txtUserAddress);
            this.pnlUserInfo.Controls.Add(this.lblUserAddress);
            this.pnlUserInfo.Controls.Add(this.txtUserPhone);
            this.pnlUserInfo.Controls.Add(this.lblUserPhone);
            this.pnlUserInfo.Controls.Add(this.txtUserPassword);
            this.pnlUserInfo.Controls.Add(this.lblUserPassword);
            this.pnlUserInfo.Controls.Add(this.txtUserLastName);
            this.pnlUserInfo.Controls.Add(this.lblUserLastName);
            this.pnlUserInfo.Controls.Add(this.txtUserFirstName);
            this.pnlUserInfo.Controls.Add(this.lblUserFirstName);
            this.pnlUserInfo.Controls.Add(this.txtUserEmailAddress);
            this.pnlUserInfo.Controls.Add(this.lblUserEmailAddress);
            this.pnlUserInfo.Location = new System.Drawing.Point(221, 9);
            this.pnlUserInfo.Name = "pnlUserInfo";
            this.pnlUserInfo.Size = new System.Drawing.Size(471, 348);
            this.pnlUserInfo.TabIndex = 39;
            this.pnlUserInfo.Visible = false;
            // 
            // linkCamRegisteration
            // 
            this.linkCamRegisteration.AutoSize = true;
            this.linkCamRegisteration.Location = new System.Drawing.Point(14, 317);
            this.linkCamRegisteration.Name = "linkCamRegisteration";
            this.linkCamRegisteration.Size = new System.Drawing.Size(236, 13);
            this.linkCamRegisteration.TabIndex = 28;
            this.linkCamRegisteration.TabStop = true;
            this.linkCamRegisteration.Text = "If you already have a CAM account, please click";
            this.linkCamRegisteration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCamRegisteration_LinkClicked);
            // 
            // cmbUserState
            // 
            this.cmbUserState.BackColor = System.Drawing.Color.White;
            this.cmbUserState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbUserState.ForeColor = System.Drawing.Color.Black;
            this.cmbUserState.FormattingEnabled = true;
            this.cmbUserState.Location = new System.Drawing.Point(258, 175);
            this.cmbUserState.Name = "cmbUserState";
            this.cmbUserState.Size = new System.Drawing.Size(200, 21);
            this.cmbUserState.TabIndex = 21;
            // 
            // btnUserSave
            // 
            this.btnUserSave.BackColor = System.Drawing.Color.Gainsboro;
            this.btnUserSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUserSave.BackgroundImage")));
            this.btnUserSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnUserSave.FlatAppearance.BorderSize = 0;
            this.btnUserSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gainsboro;
            this.btnUserSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.btnUserSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserSave.Font = new System.Drawing.Font("Microsoft Tai Le", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.btnUserSave.ForeColor = System.Drawing.Color.White;
            this.btnUserSave.Location = new System.Drawing.Point(302, 303);
            this.btnUserSave.Name = "btnUserSave";
            this.btnUserSave.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnUserSave.Size = new System.Drawing.Size(156, 40);
            this.btnUserSave.TabIndex = 26;
            this.btnUserSave.TabStop = false;
            this.btnUserSave.Text = "Save";
            this.btnUserSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUserSave.UseVisualStyleBackColor = false;
            this.btnUserSave.Click += new System.EventHandler(this.btnUserSave_Click);
            // 
            // txtUserCompanyName
            // 
            this.txtUserCompanyName.Enabled = false;
            this.txtUserCompanyName.Location = new System.Drawing.Point(17, 130);
            this.txtUserCompanyName.Name = "txtUserCompanyName";
            this.txtUserCompanyName.Size = new System.Drawing.Size(200, 20);
            this.txtUserCompanyName.TabIndex = 9;
            // 
            // lblUserCompanyName
            // 
            this.lblUserCompanyName.AutoSize = true;
            this.lblUserCompanyName.Location = new System.Drawing.Point(14, 114);
            this.lblUserCompanyName.Name = "lblUserCompanyName";
            this.lblUserCompanyName.Size = new System.Drawing.Size(82, 13);
            this.lblUserCompanyName.TabIndex = 8;
            this.lblUserCompanyName.Text = "Company Name";
            // 
            // txtUserCity
            // 
            this.txtUserCity.Location = new System.Drawing.Point(258, 227);
            this.txtUserCity.Name = "txtUserCity";
            this.txtUserCity.Size = new System.Drawing.Size(200, 20);
            this.txtUserCity.TabIndex = 23;
            // 
            // lblUserCity
            // 
            this.lblUserCity.AutoSize = true;
            this.lblUserCity.Location = new System.Drawing.Point(255, 211);
            this.lblUserCity.Name = "lblUserCity";
            this.lblUserCity.Size = new System.Drawing.Size(24, 13);
            this.lblUserCity.TabIndex = 22;
            this.lblUserCity.Text = "City";
            // 
            // lblUserState
            // 
            this.lblUserState.AutoSize = true;
            this.lblUserState.Location = new System.Drawing.Point(255, 162);
            this.lblUserState.Name = "lblUserState";
            this.lblUserState.Size = new System.Drawing.Size(32, 13);
            this.lblUserState.TabIndex = 20;
            this.lblUserState.Text = "State";
            // 
            // cmbUserCountry
            // 
            this.cmbUserCountry.BackColor = System.Drawing.Color.White;
            this.cmbUserCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserCountry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbUserCountry.ForeColor = System.Drawing.Color.Black;
            this.cmbUserCountry.FormattingEnabled = true;
            this.cmbUserCountry.Location = new System.Drawing.Point(258, 132);
            this.cmbUserCountry.Name = "cmbUserCountry";
            this.cmbUserCountry.Size = new System.Drawing.Size(200, 21);
            this.cmbUserCountry.TabIndex = 19;
            this.cmbUserCountry.SelectedIndexChanged += new System.EventHandler(this.cmbUserCountry_SelectedIndexChanged);
            // 
            // lblUserCountry
            // 
            this.lblUserCountry.AutoSize = true;
            this.lblUserCountry.Location = new System.Drawing.Point(255, 114);
            this.lblUserCountry.Name = "lblUserCountry";
            this.lblUserCountry.Size = new System.Drawing.Size(43, 13);
            this.lblUserCountry.TabIndex = 18;
            this.lblUserCountry.Text = "Country";
            // 
            // txtUserPostalCode
            // 
            this.txtUserPostalCode.Location = new System.Drawing.Point(258, 277);
            this.txtUserPostalCode.Name = "txtUserPostalCode";
            this.txtUserPostalCode.Size = new System.Drawing.Size(200, 20);
            this.txtUserPostalCode.TabIndex = 25;
            // 
            // lblUserPostalCode
            // 
            this.lblUserPostalCode.AutoSize = true;
            this.lblUserPostalCode.Location = new System.Drawing.Point(255, 261);
            this.lblUserPostalCode.Name = "lblUserPostalCode";
            this.lblUserPostalCode.Size = new System.Drawing.Size(64, 13);
            this.lblUserPostalCode.TabIndex = 24;
            this.lblUserPostalCode.Text = "Postal Code";
            // 
            // txtUserAddress
            // 
            this.txtUserAddress.Location = new System.Drawing.Point(258, 32);
            this.txtUserAddress.Multiline = true;
            this.txtUserAddress.Name = "txtUserAddress";
            this.txtUserAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUserAddress.Size = new System.Drawing.Size(200, 69);
            this.txtUserAddress.TabIndex = 17;
            // 
            // lblUserAddress
            // 
            this.lblUserAddress.AutoSize = true;
            this.lblUserAddress.Location = new System.Drawing.Point(255, 16);
            this.lblUserAddress.Name = "lblUserAddress";
            this.lblUserAddress.Size = new System.Drawing.Size(45, 13);
            this.lblUserAddress.TabIndex = 16;
            this.lblUserAddress.Text = "Address";
            // 
            // txtUserPhone
            // 
            this.txtUserPhone.Location = new System.Drawing.Point(17, 277);
            this.txtUserPhone.Name = "txtUserPhone";
            this.txtUserPhone.Size = new System.Drawing.Size(200, 20);
            this.txtUserPhone.TabIndex = 15;
            // 
            // lblUserPhone
            // 
            this.lblUserPhone.AutoSize = true;
            this.lblUserPhone.Location = new System.Drawing.Point(14, 261);
            this.lblUserPhone.Name = "lblUserPhone";
            this.lblUserPhone.Size = new System.Drawing.Size(38, 13);
            this.lblUserPhone.TabIndex = 14;
            this.lblUserPhone.Text = "Phone";
            // 
            // txtUserPassword
            // 
            this.txtUserPassword.Location = new System.Drawing.Point(17, 226);
            this.txtUserPassword.Name = "txtUserPassword";
            this.txtUserPassword.Size = new System.Drawing.Size(201, 20);
            this.txtUserPassword.TabIndex = 13;
            this.txtUserPassword.UseSystemPasswordChar = true;
            // 
            // lblUserPassword
            // 
            this.lblUserPassword.AutoSize = true;
            this.lblUserPassword.Location = new System.Drawing.Point(14, 211);
            this.lblUserPassword.Name = "lblUserPassword";
            this.lblUserPassword.Size = new System.Drawing.Size(53, 13);
            this.lblUserPassword.TabIndex = 12;
            this.lblUserPassword.Text = "Password";
            // 
            // txtUserLastName
            // 
            this.txtUserLastName.Location = new System.Drawing.Point(122, 81);
            this.txtUserLastName.Name = "txtUserLastName";
            this.txtUserLastName.Size = new System.Drawing.Size(95, 20);
            this.txtUserLastName.TabIndex = 7;
            // 
            // lblUserLastName
            // 
            this.lblUserLastName.AutoSize = true;
            this.lblUserLastName.Location = new System.Drawing.Point(119, 65);
            this.lblUserLastName.Name = "lblUserLastName";
            this.lblUserLastName.Size = new System.Drawing.Size(58, 13);
            this.lblUserLastName.TabIndex = 6;
            this.lblUserLastName.Text = "Last Name";
            // 
            // txtUserFirstName
            // 
            this.txtUserFirstName.Location = new System.Drawing.Point(17, 81);
            this.txtUserFirstName.Name = "txtUserFirstName";
            this.txtUserFirstName.Size = new System.Drawing.Size(95, 20);
            this.txtUserFirstName.TabIndex = 5;
            // 
            // lblUserFirstName
            // 
            this.lblUserFirstName.AutoSize = true;
            this.lblUserFirstName.Location = new System.Drawing.Point(14, 65);
            this.lblUserFirstName.Name = "lblUserFirstName";
            this.lblUserFirstName.Size = new System.Drawing.Size(57, 13);
            this.lblUserFirstName.TabIndex = 4;
            this.lblUserFirstName.Text = "First Name";
            // 
            // txtUserEmailAddress
            // 
            this.txtUserEmailAddress.Location = new System.Drawing.Point(17, 178);
            this.txtUserEmailAddress.Name = "txtUserEmailAddress";
            this.txtUserEmailAddress.Size = new System.Drawing.Size(200, 20);
            this.txtUserEmailAddress.TabIndex = 11;
            // 
            // lblUserEmailAddress
            // 
            this.lblUserEmailAddress.AutoSize = true;
            this.lblUserEmailAddress.Location = new System.Drawing.Point(14, 162);
            this.lblUserEmailAddress.Name = "lblUserEmailAddress";
            this.lblUserEmailAddress.Size = new System.Drawing.Size(73, 13);
            this.lblUserEmailAddress.TabIndex = 10;
            this.lblUserEmailAddress.Text = "Email Address";
            // 
            // lblSupport
            // 
            this.lblSupport.AutoSize = true;
            this.lblSupport.BackColor = System.Drawing.Color.Transparent;
            this.lblSupport.ForeColor = System.Drawing.Color.White;
            this.lblSupport.Location = new System.Drawing.Point(12, 11);
            this.lblSupport.Name = "lblSupport";
            this.lblSupport.Size = new System.Drawing.Size(44, 13);
            this.lblSupport.TabIndex = 40;
            this.lblSupport.Text = "Support";
            // 
            // pnlSettings
            // 
            this.pnlSettings.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlSettings.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlSettings.Controls.Add(this.btnSaveSettings);
            this.pnlSettings.Controls.Add(this.lblProxyAddress);
            this.pnlSettings.Controls.Add(this.txtProxyPassword);
            this.pnlSettings.Controls.Add(this.txtProxyAddress);
            this.pnlSettings.Controls.Add(this.lblProxyPassword);
            this.pnlSettings.Controls.Add(this.lblProxyPort);
            this.pnlSettings.Controls.Add(this.txtProxyUsername);
            this.pnlSettings.Controls.Add(this.txtProxyPort);
            this.pnlSettings.Controls.Add(this.lblProxyUsername);
            this.pnlSettings.Location = new System.Drawing.Point(372, 194);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(320, 163);
            this.pnlSettings.TabIndex = 41;
            this.pnlSettings.Visible = false;
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSaveSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveSettings.BackgroundImage")));
            this.btnSaveSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSaveSettings.FlatAppearance.BorderSize = 0;
            this.btnSaveSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gainsboro;
            this.btnSaveSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.btnSaveSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSettings.Font = new System.Drawing.Font("Microsoft Tai Le", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.btnSaveSettings.ForeColor = System.Drawing.Color.White;
            this.btnSaveSettings.Location = new System.Drawing.Point(152, 118);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnSaveSettings.Size = new System.Drawing.Size(156, 40);
            this.btnSaveSettings.TabIndex = 29;
            this.btnSaveSettings.TabStop = false;
            this.btnSaveSettings.Text = "Save";
            this.btnSaveSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveSettings.UseVisualStyleBackColor = false;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // lblProxyAddress
            // 
            this.lblProxyAddress.AutoSize = true;
            this.lblProxyAddress.Location = new System.Drawing.Point(15, 16);
            this.lblProxyAddress.Name = "lblProxyAddress";
            this.lblProxyAddress.Size = new System.Drawing.Size(74, 13);
            this.lblProxyAddress.TabIndex = 93;
            this.lblProxyAddress.Text = "Proxy Address";
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Location = new System.Drawing.Point(104, 92);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            this.txtProxyPassword.Size = new System.Drawing.Size(103, 20);
            this.txtProxyPassword.TabIndex = 100;
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Location = new System.Drawing.Point(104, 14);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(204, 20);
            this.txtProxyAddress.TabIndex = 94;
            // 
            // lblProxyPassword
            // 
            this.lblProxyPassword.AutoSize = true;
            this.lblProxyPassword.Location = new System.Drawing.Point(15, 95);
            this.lblProxyPassword.Name = "lblProxyPassword";
            this.lblProxyPassword.Size = new System.Drawing.Size(82, 13);
            this.lblProxyPassword.TabIndex = 99;
            this.lblProxyPassword.Text = "Proxy Password";
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new System.Drawing.Point(15, 43);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(55, 13);
            this.lblProxyPort.TabIndex = 95;
            this.lblProxyPort.Text = "Proxy Port";
            // 
            // txtProxyUsername
            // 
            this.txtProxyUsername.Location = new System.Drawing.Point(104, 66);
            this.txtProxyUsername.Name = "txtProxyUsername";
            this.txtProxyUsername.Size = new System.Drawing.Size(103, 20);
            this.txtProxyUsername.TabIndex = 98;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Location = new System.Drawing.Point(104, 40);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(49, 20);
            this.txtProxyPort.TabIndex = 96;
            // 
            // lblProxyUsername
            // 
            this.lblProxyUsername.AutoSize = true;
            this.lblProxyUsername.Location = new System.Drawing.Point(15, 69);
            this.lblProxyUsername.Name = "lblProxyUsername";
            this.lblProxyUsername.Size = new System.Drawing.Size(84, 13);
            this.lblProxyUsername.TabIndex = 97;
            this.lblProxyUsername.Text = "Proxy Username";
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.White;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSettings.Location = new System.Drawing.Point(637, 362);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(55, 23);
            this.btnSettings.TabIndex = 41;
            this.btnSettings.TabStop = false;
            this.btnSettings.Text = "Proxy";
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Visible = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // frmStartup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(728, 400);
            this.Controls.Add(this.pnlSettings);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.lblSupport);
            this.Controls.Add(this.pnlUserInfo);
            this.Controls.Add(this.pnlLicenseKey);
            this.Controls.Add(this.lblClientCode);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnEnterLicenseKey);
            this.Controls.Add(this.btnTryItDemo);
            this.Controls.Add(this.pbxClose);
            this.Controls.Add(this.pbxMain);
            this.Controls.Add(this.lblStatus);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmStartup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pbxMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxClose)).EndInit();
            this.pnlLicenseKey.ResumeLayout(false);
            this.pnlLicenseKey.PerformLayout();
            this.pnlUserInfo.ResumeLayout(false);
            this.pnlUserInfo.PerformLayout();
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.Button btnTryItDemo;
        public System.Windows.Forms.Button btnEnterLicenseKey;
        private System.Windows.Forms.PictureBox pbxMain;
        private System.Windows.Forms.PictureBox pbxClose;
        /// <summary>
        /// Written by LoadApp before each step, reused for a failure message, and hidden once the
        /// license buttons appear.
        /// </summary>
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblVersion;
        public System.Windows.Forms.Button btnBuyNow;
        private System.Windows.Forms.Label lblClientCode;
        public System.Windows.Forms.Button btnProductKeyNow;
        public System.Windows.Forms.Label lblLicenseKey;
        /// <summary>
        /// Read by btnProductKeyNow_Click and again by SaveUser's reseller branch after the user
        /// fills in the registration panel.
        /// </summary>
        public System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.RadioButton radioUserCorporate;
        private System.Windows.Forms.RadioButton radioUserIndividual;
        /// <summary>
        /// Its Tag holds EnumLicenseType.Reseller or Trial, set by CheckLicenseKey or
        /// btnTryItDemo_Click and read by SaveUser to choose the service call.
        /// </summary>
        private System.Windows.Forms.Panel pnlUserInfo;
        private System.Windows.Forms.Panel pnlLicenseKey;
        private System.Windows.Forms.TextBox txtUserCompanyName;
        private System.Windows.Forms.Label lblUserCompanyName;
        private System.Windows.Forms.TextBox txtUserCity;
        private System.Windows.Forms.Label lblUserCity;
        private System.Windows.Forms.Label lblUserState;
        /// <summary>
        /// Bound to the country dictionary; changing its selection reloads cmbUserState through
        /// cmbUserCountry_SelectedIndexChanged.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbUserCountry;
        public System.Windows.Forms.Label lblUserCountry;
        private System.Windows.Forms.TextBox txtUserPostalCode;
        private System.Windows.Forms.Label lblUserPostalCode;
        private System.Windows.Forms.TextBox txtUserAddress;
        private System.Windows.Forms.Label lblUserAddress;
        private System.Windows.Forms.TextBox txtUserPhone;
        private System.Windows.Forms.Label lblUserPhone;
        private System.Windows.Forms.TextBox txtUserPassword;
        private System.Windows.Forms.Label lblUserPassword;
        private System.Windows.Forms.TextBox txtUserLastName;
        private System.Windows.Forms.Label lblUserLastName;
        private System.Windows.Forms.TextBox txtUserFirstName;
        private System.Windows.Forms.Label lblUserFirstName;
        private System.Windows.Forms.TextBox txtUserEmailAddress;
        private System.Windows.Forms.Label lblUserEmailAddress;
        public System.Windows.Forms.Button btnUserSave;
        public System.Windows.Forms.ComboBox cmbUserState;
        private System.Windows.Forms.LinkLabel linkCamRegisteration;
        private System.Windows.Forms.LinkLabel linkCam;
        private System.Windows.Forms.Label lblSupport;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.Label lblProxyAddress;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.Label lblProxyPassword;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.TextBox txtProxyUsername;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.Label lblProxyUsername;
        public System.Windows.Forms.Button btnSettings;
        public System.Windows.Forms.Button btnSaveSettings;

        #endregion

    }// class

}// namespace

/*
 * Loads the stored settings from SettingsHelper.Settings into the controls, lets the user switch
 * between five panels with radio buttons, and writes every field back in one SettingsEntity when
 * Save is clicked. OnLoad first checks a radio button, whose CheckedChanged handler shows and
 * places that panel, and only then fills the controls. Save compares the form with the cached
 * settings, persists the entity, then clears the cached settings and loaded language so the next
 * reads return the saved values. It then reapplies the SSL/TLS options, retranslates this form and
 * the main form, and reloads the controls. The two Test links check the unsaved proxy and profile
 * values without storing them.
 */
using Galleto.Database.Modules;
using Galleto.Helpers;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Galleto.Forms
{
    public partial class frmSettingsNew : GalletoForm
    {
        public override string FormName => LanguageHelper.GetText("Settings");

        /// <summary>
        /// A null value means the General panel. OnLoad only acts on Proxy and Outlook, so passing
        /// Sync or SSL/TLS also opens General.
        /// </summary>
        private SettingType? defaultTab = null;
        /// <summary>
        /// The point (0, 42) matches panelGeneral's designer location, just below the separator
        /// line at Y 37. The other panels are stacked lower in the designer (Y 120, 221, 471, 632),
        /// so each tab handler moves its panel up to this point.
        /// </summary>
        Point visiblePanelLocation = new Point(0, 42);

        public frmSettingsNew()
        {
            // The radio buttons exist only after InitializeComponent, so they can be registered in
            // TabRadioList only after this call. They are added in the order General, Sync, Proxy,
            // SSL/TLS, Outlook.
            InitializeComponent();
            TabRadioList.Add(this.radioGeneral);
            TabRadioList.Add(this.radioSync);
            TabRadioList.Add(this.radioProxy);
            TabRadioList.Add(this.radioSSLTLS);
            TabRadioList.Add(this.radioOutlook);
        }
        public frmSettingsNew(SettingType defaultTab)
            : this()
        {
            this.defaultTab = defaultTab;
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // base.OnLoad runs first, then a tab is checked, which raises that tab's
                // CheckedChanged handler and shows its panel. LoadControls runs last. An exception
                // anywhere in this sequence is shown to the user, and the form stays open with
                // whatever was filled so far.
                base.OnLoad(e);
                if (defaultTab == SettingType.Proxy) { radioProxy.Checked = true; }
                else if (defaultTab == SettingType.Outlook) { radioOutlook.Checked = true; }
                else { radioGeneral.Checked = true; }

                LoadControls();
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        public override void TranslateControlNames()
        {
            // The labels are AutoSize, so their widths change with the language. This is why the
            // tab handlers place the input controls relative to each label's current width.
            base.TranslateControlNames();
            radioGeneral.Text = LanguageHelper.GetText("General");
            radioSync.Text = LanguageHelper.GetText("Sync");
            radioProxy.Text = LanguageHelper.GetText("Proxy");
            lblLanguage.Text = LanguageHelper.GetText("Language");
            cboxEnableUpdateCheck.Text = LanguageHelper.GetText("EnableUpdateCheck");
            lblSyncInterval.Text = LanguageHelper.GetText("SyncInterval");
            lblMins.Text = LanguageHelper.GetText("Minutes");
            cboxEnableSyncHistory.Text = LanguageHelper.GetText("EnableSyncHistory");
            lblSyncHistoryCleanInterval.Text = LanguageHelper.GetText("SyncHistoryCleanInterval");
            lblDays.Text = LanguageHelper.GetText("Days");
            lblConnectivityUrl.Text = LanguageHelper.GetText("ConnectivityCheckUrl");
            cboxSystemProxy.Text = LanguageHelper.GetText("SystemProxyEnabled");
            cboxCustomProxy.Text = LanguageHelper.GetText("ProxyEnabled");
            lblProxyAddress.Text = LanguageHelper.GetText("ProxyAddress");
            lblProxyPort.Text = LanguageHelper.GetText("ProxyPort");
            lblProxyUsername.Text = LanguageHelper.GetText("ProxyUsername");
            lblProxyPassword.Text = LanguageHelper.GetText("ProxyPassword");
            lblMapiProfile.Text = LanguageHelper.GetText("MapiProfile");
            btnSave.Text = LanguageHelper.GetText("Save");
            linkTestProxyConnection.Text = LanguageHelper.GetText("TestConnection");
            linkTestMapiConnection.Text = LanguageHelper.GetText("TestConnection");
            // The three legacy options get the translated "NotRecommended" text joined with " - ",
            // for example "<DisableCertValidation> - <NotRecommended>".
            cboxDisableCertValidation.Text = string.Format("{0} - {1}", LanguageHelper.GetText("DisableCertValidation"), LanguageHelper.GetText("NotRecommended"));
            cboxEnableSSL3.Text = string.Format("{0} - {1}", LanguageHelper.GetText("EnableSSL3"), LanguageHelper.GetText("NotRecommended"));
            cboxEnableTLS10.Text = string.Format("{0} - {1}", LanguageHelper.GetText("EnableTLS10"), LanguageHelper.GetText("NotRecommended"));
            cboxEnableTLS11.Text = LanguageHelper.GetText("EnableTLS11");
            cboxEnableTLS12.Text = LanguageHelper.GetText("EnableTLS12");
            linkSSLInfo.Text = LanguageHelper.GetText("ClickToLearnMore");
        }

        /// <summary>
        /// This runs at load and again after a save, so it must read SettingsHelper.Settings fresh
        /// each time. Each nullable flag changes its checkbox only when it has a value, so unset
        /// flags keep the current checked state, which is the designer default (unchecked) on first
        /// load.
        /// </summary>
        private void LoadControls()
        {
            FillLanguages();
            FillMapiProfiles();
            FillSyncHistoryCleanInterval();
            SetSyncInterval();
            if (SettingsHelper.Settings.EnableSyncHistory.HasValue) { cboxEnableSyncHistory.Checked = SettingsHelper.Settings.EnableSyncHistory.Value; }
            if (SettingsHelper.Settings.EnableUpdateCheck.HasValue) { cboxEnableUpdateCheck.Checked = SettingsHelper.Settings.EnableUpdateCheck.Value; }
            if (SettingsHelper.Settings.DisableCertificateValidation.HasValue) { cboxDisableCertValidation.Checked = SettingsHelper.Settings.DisableCertificateValidation.Value; }
            if (SettingsHelper.Settings.EnableSSL3.HasValue) { cboxEnableSSL3.Checked = SettingsHelper.Settings.EnableSSL3.Value; }
            if (SettingsHelper.Settings.EnableTLS10.HasValue) { cboxEnableTLS10.Checked = SettingsHelper.Settings.EnableTLS10.Value; }
            if (SettingsHelper.Settings.EnableTLS11.HasValue) { cboxEnableTLS11.Checked = SettingsHelper.Settings.EnableTLS11.Value; }
            if (SettingsHelper.Settings.EnableTLS12.HasValue) { cboxEnableTLS12.Checked = SettingsHelper.Settings.EnableTLS12.Value; }
            // The system proxy is set before the custom proxy, and each CheckedChanged handler
            // unchecks the other box. If both are stored as true, the custom proxy wins: checking
            // system unchecks custom, then checking custom unchecks system.
            if (SettingsHelper.Settings.UseSystemProxy.HasValue) { cboxSystemProxy.Checked = SettingsHelper.Settings.UseSystemProxy.Value; }
            // The chained assignment sets both the checkbox and the enabled state of the details
            // panel. It also raises cboxCustomProxy_CheckedChanged, which sets the same enabled
            // state again.
            if (SettingsHelper.Settings.UseCustomProxy.HasValue) { panelProxyDetails.Enabled = cboxCustomProxy.Checked = SettingsHelper.Settings.UseCustomProxy.Value; }

            txtConnectivityCheckUrl.Text = SettingsHelper.Settings.ConnectivityCheckUrl;
            txtProxyAddress.Text = SettingsHelper.Settings.ProxyAddress;
            txtProxyPort.Text = SettingsHelper.Settings.ProxyPort.ToString();
            txtProxyUsername.Text = SettingsHelper.Settings.ProxyUsername;
            txtProxyPassword.Text = SettingsHelper.Settings.ProxyPassword;
        }
        
        /// <summary>
        /// Falls back to English when no language is stored. The enum value is passed as an int,
        /// and btnSave_Click later reads cmbLanguage.SelectedValue back as an int.
        /// </summary>
        private void FillLanguages()
        {
            Galleto.Types.Enums.EnumLanguage lang = Galleto.Types.Enums.EnumLanguage.English;
            if (SettingsHelper.Settings.Lang.HasValue) { lang = SettingsHelper.Settings.Lang.Value; }

            UIHelper.PopulateEnumComboboxItems(cmbLanguage, typeof(Galleto.Types.Enums.EnumLanguage), (int)lang, false, false, null);
        }
        /// <summary>
        /// Each profile name is used as both key and display text. A duplicate name makes
        /// Dictionary.Add throw; the exception is only logged, leaving the combo unbound. With a
        /// null or empty list, no DataSource is set, SelectedItem stays null, and Save stores
        /// MapiProfile as null.
        /// </summary>
        private void FillMapiProfiles()
        {
            try
            {
                List<string> mapiProfileList = OutlookClientHelper.Instance.OutlookClient.GetMapiProfiles();
                Dictionary<string, string> mapiProfileAndDisplay = new Dictionary<string, string>();

                if (mapiProfileList != null && mapiProfileList.Count > 0)
                {
                    for (int i = 0; i < mapiProfileList.Count; i++)
                    {
                        mapiProfileAndDisplay.Add(mapiProfileList[i], mapiProfileList[i]);
                    }

                    // A BindingSource over a Dictionary lists KeyValuePair<string, string> items.
                    // This is why DisplayMember is "Value" and ValueMember is "Key", and why other
                    // methods cast SelectedItem to KeyValuePair.
                    cmbMapiProfiles.DataSource = new BindingSource(mapiProfileAndDisplay, null);

                    cmbMapiProfiles.DisplayMember = "Value";
                    cmbMapiProfiles.ValueMember = "Key";

                    // When no profile has been saved, the combo selects the Outlook session's
                    // default profile name instead.
                    if (string.IsNullOrWhiteSpace(SettingsHelper.Settings.MapiProfile))
                    {
                        cmbMapiProfiles.SelectedValue = OutlookClientHelper.Instance.OutlookClient.OutlookSession.Profiles.DefaultProfileName;
                    }
                    else
                    {
                        cmbMapiProfiles.SelectedValue = SettingsHelper.Settings.MapiProfile;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.LogException();
            }
        }
        private void SetSyncInterval()
        {
            // SyncTime is stored as a milliseconds string. For example, "600000" becomes 10
            // minutes, and "90000" becomes 1.5, which is below the designer Minimum of 10 and is
            // raised to 10. Only the lower bound is handled here. NumericUpDown rejects a value
            // above its Maximum of 60 with an exception, which OnLoad's catch then shows.
            decimal syncInterval = (decimal)TimeSpan.FromMilliseconds(double.Parse(SettingsHelper.Settings.SyncTime)).TotalMinutes;

            if (syncInterval < numSyncInterval.Minimum)
                numSyncInterval.Value = numSyncInterval.Minimum;
            else
                numSyncInterval.Value = syncInterval;
        }
        private void FillSyncHistoryCleanInterval()
        {
            // The stored number of days is assigned unchanged. The designer limits this control to
            // 1 through 30 days.
            numSyncHistoryCleanInterval.Value = Convert.ToDecimal(SettingsHelper.Settings.SyncHistoryCleanInterval);
        }
        private void CheckOutlookConnection()
        {
            // Called with the Outlook tab, neither validation block applies, so this check always
            // returns true. The logon uses the profile name (the key) of the selected item. A
            // failure shows an error message and is also logged.
            if (ValidateSettingsFields(SettingType.Outlook))
            {
                try
                {
                    OutlookClientHelper.Instance.OutlookClient.Logon(((KeyValuePair<string, string>)cmbMapiProfiles.SelectedItem).Key);
                    UIHelper.ShowDialogMessageBox("ConnectionSuccessful", MessageType.Information, MessageBoxMode.Information);
                }
                catch (Exception ex)
                {
                    UIHelper.ShowDialogMessageBox("CouldNotConnectToOutlookProfile", MessageType.Error, MessageBoxMode.Information);
                    ex.LogException();
                }
            }
        }
        /// <summary>
        /// A null tab runs every check. Proxy and Sync run only their own group, and any other tab
        /// runs none and returns true. There is no early return, so every invalid field gets marked
        /// at once. A single space shows the ErrorProvider icon, and an empty string clears it, so
        /// a field fixed by the user loses its icon on the next validation.
        /// </summary>
        private bool ValidateSettingsFields(SettingType? tab)
        {
            bool flgValidated = true;
            if (!tab.HasValue || tab == SettingType.Proxy)
            {
                if (string.IsNullOrWhiteSpace(txtConnectivityCheckUrl.Text))
                {
                    errorProvider.SetError(txtConnectivityCheckUrl, " ");
                    flgValidated = false;
                }
                else
                {
                    errorProvider.SetError(txtConnectivityCheckUrl, "");
                }

                // The proxy address is required only while the custom proxy is checked.
                if (cboxCustomProxy.Checked && string.IsNullOrWhiteSpace(txtProxyAddress.Text))
                {
                    errorProvider.SetError(txtProxyAddress, " ");
                    flgValidated = false;
                }
                else
                {
                    errorProvider.SetError(txtProxyAddress, "");
                }
            }

            if (!tab.HasValue || tab == SettingType.Sync)
            {
                // The typed Text is checked rather than Value, because a NumericUpDown keeps its
                // last Value even when the user clears the box.
                if (string.IsNullOrWhiteSpace(numSyncInterval.Text))
                {
                    errorProvider.SetError(numSyncInterval, " ");
                    flgValidated = false;
                }
                else
                {
                    errorProvider.SetError(numSyncInterval, "");
                }

                if (string.IsNullOrWhiteSpace(numSyncHistoryCleanInterval.Text))
                {
                    errorProvider.SetError(numSyncHistoryCleanInterval, " ");
                    flgValidated = false;
                }
                else
                {
                    errorProvider.SetError(numSyncHistoryCleanInterval, "");
                }
            }

            return flgValidated;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateSettingsFields(null))
                {
                    //Sync setting changed
                    bool isResetLoggerNeeded = false;
                    bool isResetNeeded = false;

                    int proxyPort;
                    // Minutes are converted back to the stored milliseconds format, for example 15
                    // becomes "900000". The comparison is a string comparison, so it matches only
                    // if the stored text has the same format.
                    string syncTime = TimeSpan.FromMinutes((double)numSyncInterval.Value).TotalMilliseconds.ToString();
                    if (SettingsHelper.Settings.SyncTime != syncTime) { isResetLoggerNeeded = true; }
                    if (cmbMapiProfiles.SelectedItem != null)
                    {
                        // Without a selected profile there is no comparison, so a missing profile
                        // never asks for a restart.
                        if (SettingsHelper.Settings.MapiProfile != ((KeyValuePair<string, string>)cmbMapiProfiles.SelectedItem).Key) { isResetNeeded = true; }
                    }

                    SettingsModuleOperations settings = new SettingsModuleOperations();
                    // The fields of the form are taken from it, including tabs that were never opened.
                    // ProxyPort becomes null when the text is not an int, for example "" or "80a".
                    // The language is rebuilt from the combo's int value.
                    SettingsEntity entity = new SettingsEntity
                    {
                        Lang = Galleto.Types.Helpers.EnumHelper.ParseEnum<EnumLanguage>((int)cmbLanguage.SelectedValue),
                        SyncTime = syncTime,
                        MapiProfile = cmbMapiProfiles.SelectedItem == null ? null : ((KeyValuePair<string, string>)cmbMapiProfiles.SelectedItem).Key,
                        EnableUpdateCheck = cboxEnableUpdateCheck.Checked,
                        ConnectivityCheckUrl = txtConnectivityCheckUrl.Text,
                        UseSystemProxy = cboxSystemProxy.Checked,
                        UseCustomProxy = cboxCustomProxy.Checked,
                        ProxyAddress = txtProxyAddress.Text,
                        ProxyPort = int.TryParse(txtProxyPort.Text, out proxyPort) ? proxyPort : (int?)null,
                        ProxyUsername = txtProxyUsername.Text,
                        ProxyPassword = txtProxyPassword.Text,
                        SyncHistoryCleanInterval = (int)numSyncHistoryCleanInterval.Value,
                        EnableSyncHistory = cboxEnableSyncHistory.Checked,
                        DisableCertificateValidation = cboxDisableCertValidation.Checked,
                        EnableSSL3 = cboxEnableSSL3.Checked,
                        EnableTLS10 = cboxEnableTLS10.Checked,
                        EnableTLS11 = cboxEnableTLS11.Checked,
                        EnableTLS12 = cboxEnableTLS12.Checked,
                        // fields this form does not show keep their stored values
                        EnableDebug = SettingsHelper.Settings.EnableDebug,
                        IsTrayIcon = SettingsHelper.Settings.IsTrayIcon,
                        EnableProxy = SettingsHelper.Settings.EnableProxy
                    };

                    settings.Update(entity);

                    // Clearing the cached settings and language makes the reads below use the
                    // newly saved values. The ServicePointManager call must come after this line
                    // for the new SSL/TLS options to take effect right away.
                    SettingsHelper.ClearSettings();
                    LanguageHelper.ClearLoadedLanguage();

                    WebHelper.Instance.ConfigureServicePointManager(SettingsHelper.Settings.DisableCertificateValidation, SettingsHelper.Settings.EnableSSL3,
                        SettingsHelper.Settings.EnableTLS10, SettingsHelper.Settings.EnableTLS11, SettingsHelper.Settings.EnableTLS12);

                    // The main form is retranslated only when it exists, followed by this form, so
                    // the new language shows without reopening either window.
                    if (main.MainForm != null)
                    {
                        main.MainForm.TranslateControlNames();
                    }
                    TranslateControlNames();

                    // The controls are reloaded from the freshly read settings so the form shows
                    // what was actually stored.
                    LoadControls();
                    OrderTabRadioButtons();

                    // A change to the sync interval or the MAPI profile adds a request to restart
                    // the application to the confirmation message.
                    if (isResetNeeded || isResetLoggerNeeded)
                        UIHelper.ShowDialogMessageBox(LanguageHelper.GetText("SettingsUpdated") + ". " + LanguageHelper.GetText("RestartApplicationMessage"), MessageType.Information, MessageBoxMode.Information);
                    else
                        UIHelper.ShowDialogMessageBox("SettingsUpdated", MessageType.Information, MessageBoxMode.Information);
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }
        /// <summary>
        /// CheckedChanged fires both when a radio button is checked and when it is unchecked, so
        /// each tab handler acts only when its own button is checked. Checking one tab therefore
        /// never hides the panel of the tab just selected.
        /// </summary>
        private void radioGeneral_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioGeneral.Checked)
                {
                    panelGeneral.Visible = true;
                    panelSync.Visible = false;
                    panelProxy.Visible = false;
                    panelSSLTLS.Visible = false;
                    panelOutlook.Visible = false;

                    panelGeneral.Location = visiblePanelLocation;
                    // Places the combo 5 pixels right of its label. For example, with the label at
                    // X 15 and width 59, the combo goes to X 79.
                    cmbLanguage.Location = new Point(lblLanguage.Location.X + lblLanguage.Width + 5, cmbLanguage.Location.Y);
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        private void radioSync_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioSync.Checked)
                {
                    panelGeneral.Visible = false;
                    panelSync.Visible = true;
                    panelProxy.Visible = false;
                    panelSSLTLS.Visible = false;
                    panelOutlook.Visible = false;

                    panelSync.Location = visiblePanelLocation;
                    // Each input follows its label, and each unit label follows its input. For
                    // example, with the label at X 15 and width 73, the input goes to X 93; with
                    // width 51, "Minutes" goes to X 149.
                    numSyncInterval.Location = new Point(lblSyncInterval.Location.X + lblSyncInterval.Width + 5, numSyncInterval.Location.Y);
                    lblMins.Location = new Point(numSyncInterval.Location.X + numSyncInterval.Width + 5, lblMins.Location.Y);
                    numSyncHistoryCleanInterval.Location = new Point(lblSyncHistoryCleanInterval.Location.X + lblSyncHistoryCleanInterval.Width + 5, numSyncHistoryCleanInterval.Location.Y);
                    lblDays.Location = new Point(numSyncHistoryCleanInterval.Location.X + numSyncHistoryCleanInterval.Width + 5, lblDays.Location.Y);
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        private void radioProxy_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioProxy.Checked)
                {
                    panelGeneral.Visible = false;
                    panelSync.Visible = false;
                    panelProxy.Visible = true;
                    panelSSLTLS.Visible = false;
                    panelOutlook.Visible = false;

                    panelProxy.Location = visiblePanelLocation;
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        private void radioSSLTLS_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioSSLTLS.Checked)
                {
                    panelGeneral.Visible = false;
                    panelSync.Visible = false;
                    panelProxy.Visible = false;
                    panelSSLTLS.Visible = true;
                    panelOutlook.Visible = false;

                    panelSSLTLS.Location = visiblePanelLocation;
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        private void radioOutlook_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioOutlook.Checked)
                {
                    panelGeneral.Visible = false;
                    panelSync.Visible = false;
                    panelProxy.Visible = false;
                    panelSSLTLS.Visible = false;
                    panelOutlook.Visible = true;

                    panelOutlook.Location = visiblePanelLocation;
                    // With the label at X 15 and width 73 and the combo 202 wide, the combo goes
                    // to X 93 and the Test link to X 300.
                    cmbMapiProfiles.Location = new Point(lblMapiProfile.Location.X + lblMapiProfile.Width + 5, cmbMapiProfiles.Location.Y);
                    linkTestMapiConnection.Location = new Point(cmbMapiProfiles.Location.X + cmbMapiProfiles.Width + 5, linkTestMapiConnection.Location.Y);
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        /// <summary>
        /// This handler is async void, but the awaited call sits inside the try, so its exceptions
        /// still reach the catch. The test uses the unsaved values on the form. When the custom
        /// proxy is unchecked, a null proxy is passed.
        /// </summary>
        private async void linkTestProxyConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                WebProxy v_Proxy = null;
                if (ValidateSettingsFields(SettingType.Proxy))
                {
                    int customProxyPort;
                    if (cboxCustomProxy.Checked)
                    {
                        int? port = null;
                        // A port that is not an int is dropped, and the WebProxy constructor that
                        // takes only the address is used instead.
                        if (Int32.TryParse(txtProxyPort.Text, out customProxyPort)) { port = customProxyPort; }

                        v_Proxy = port.HasValue ? new WebProxy(txtProxyAddress.Text, port.Value) : new WebProxy(txtProxyAddress.Text);
                        v_Proxy.BypassProxyOnLocal = true;

                        // Credentials are attached when either the username or the password is
                        // filled in.
                        if (!string.IsNullOrEmpty(txtProxyUsername.Text) || !string.IsNullOrEmpty(txtProxyPassword.Text))
                        {
                            v_Proxy.Credentials = new NetworkCredential(txtProxyUsername.Text, txtProxyPassword.Text);
                        }
                    }

                    bool v_TestResult = await WebHelper.Instance.InternetConnectionAvailable(v_Proxy, txtConnectivityCheckUrl.Text);

                    if (v_TestResult) { UIHelper.ShowDialogMessageBox("ConnectionSuccessful", MessageType.Information, MessageBoxMode.Information); }
                    else { UIHelper.ShowDialogMessageBox("ConnectionFailed", MessageType.Error, MessageBoxMode.Information); }
                }
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        private void linkTestMapiConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                CheckOutlookConnection();
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }

        private void cboxSystemProxy_CheckedChanged(object sender, EventArgs e)
        {
            // The two proxy boxes exclude each other. Checking one unchecks the other, whose
            // handler then runs with Checked false and changes nothing further, except disabling
            // the custom proxy details. Both boxes may be left unchecked.
            if (cboxSystemProxy.Checked) { cboxCustomProxy.Checked = false; }
        }
        private void cboxCustomProxy_CheckedChanged(object sender, EventArgs e)
        {
            if (cboxCustomProxy.Checked) { cboxSystemProxy.Checked = false; }
            // The details panel follows the custom box in both directions, so unchecking it
            // disables the address, port and credential fields.
            panelProxyDetails.Enabled = cboxCustomProxy.Checked;
        }

        private void linkSSLInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // GlobalVariable.SSlInfo is passed to the shell, which opens it with its
                // associated program. A failure is shown as an error message.
                System.Diagnostics.Process.Start(GlobalVariable.SSlInfo);
            }
            catch (Exception ex) { ex.ShowExceptionMessage(); }
        }
    }
}

/*
 * Settings screen that loads stored application settings into controls spread over General, Proxy
 * and Sync tabs, writes them back as one update to the settings table, and then re-translates both
 * this form and the main form. OnLoad translates the labels before FillForm, so the sync interval
 * list is built with translated unit names. The interval map in times is shared between
 * FillAutoSyncTime, which builds it, and btnSave_Click, which reads the selected key. Cancel and
 * the Home breadcrumb both show the main form's home panel and close this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galleto.Helpers;
using System.Collections.Generic;

namespace Galleto.Forms
{
    public class frmSettings : Form
    {
        private System.ComponentModel.IContainer components;
        public ComboBox cbLanguage;
        public Label lblLanguage;
        public Button btnSave;
        public Label lblSyncTime;
        public ComboBox cbSyncTime;
        private CheckBox chkEnableDebug;
        private CheckBox chkEnableEventReminder;
        private CheckBox chkCheckStartupUpdate;
        public Button btnCancel;
        private MenuStrip menuStrip1;
        private Label lblPathDel1;
        private Label lblPath2;
        private Label lblPath1;
        private PictureBox pbxFornBg;
        public Button btnClearDbLog;
        private CheckBox chkDecodeQuotedPrintables;
        private Label lblProxyAddress;
        private TextBox txtProxyAddress;
        private Label lblProxyPort;
        private TextBox txtProxyUsername;
        private Label lblProxyUsername;
        private TextBox txtProxyPassword;
        private Label lblProxyPassword;
        private TextBox txtProxyPort;
        private TabControl tabControl1;
        private TabPage tabGeneralSettings;
        private TabPage tabProxySettings;
        private TabPage tabSyncSettings;

        public frmSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps sync intervals in milliseconds, stored as strings (for example "300000"), to their
        /// translated display text. FillAutoSyncTime rebuilds it on every call.
        /// </summary>
        Dictionary<string, string> times;

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and nests each control in its tab. The captions and the sync list set
        /// here are replaced at load by LocalTranslate and FillAutoSyncTime.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            cbLanguage = new ComboBox();
            lblLanguage = new Label();
            btnSave = new Button();
            lblSyncTime = new Label();
            cbSyncTime = new ComboBox();
            chkEnableDebug = new CheckBox();
            chkEnableEventReminder = new CheckBox();
            chkCheckStartupUpdate = new CheckBox();
            btnCancel = new Button();
            menuStrip1 = new MenuStrip();
            lblPathDel1 = new Label();
            lblPath2 = new Label();
            lblPath1 = new Label();
            pbxFornBg = new PictureBox();
            btnClearDbLog = new Button();
            chkDecodeQuotedPrintables = new CheckBox();
            lblProxyAddress = new Label();
            txtProxyAddress = new TextBox();
            lblProxyPort = new Label();
            txtProxyUsername = new TextBox();
            lblProxyUsername = new Label();
            txtProxyPassword = new TextBox();
            lblProxyPassword = new Label();
            txtProxyPort = new TextBox();
            tabControl1 = new TabControl();
            tabGeneralSettings = new TabPage();
            tabProxySettings = new TabPage();
            tabSyncSettings = new TabPage();
            ((System.ComponentModel.ISupportInitialize)(pbxFornBg)).BeginInit();
            tabControl1.SuspendLayout();
            tabGeneralSettings.SuspendLayout();
            tabProxySettings.SuspendLayout();
            tabSyncSettings.SuspendLayout();
            SuspendLayout();
            // 
            // cbLanguage
            // 
            cbLanguage.BackColor = Color.LightGray;
            cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLanguage.FlatStyle = FlatStyle.Flat;
            cbLanguage.ForeColor = Color.Black;
            cbLanguage.FormattingEnabled = true;
            cbLanguage.Location = new Point(103, 25);
            cbLanguage.Name = "cbLanguage";
            cbLanguage.Size = new Size(162, 21);
            cbLanguage.TabIndex = 18;
            // 
            // lblLanguage
            // 
            lblLanguage.AutoSize = true;
            lblLanguage.Location = new Point(15, 28);
            lblLanguage.Name = "lblLanguage";
            lblLanguage.Size = new Size(55, 13);
            lblLanguage.TabIndex = 19;
            lblLanguage.Text = "Language";
            // 
            // btnSave
            // 
            btnSave.FlatStyle = FlatStyle.Flat;
            btnSave.Image = Properties.Resources.save;
            btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            btnSave.Location = new Point(104, 327);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(117, 23);
            btnSave.TabIndex = 20;
            btnSave.TabStop = false;
            btnSave.Text = "Save";
            btnSave.TextAlign = ContentAlignment.MiddleRight;
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += new EventHandler(btnSave_Click);
            // 
            // lblSyncTime
            // 
            lblSyncTime.AutoSize = true;
            lblSyncTime.Location = new Point(15, 28);
            lblSyncTime.Name = "lblSyncTime";
            lblSyncTime.Size = new Size(82, 13);
            lblSyncTime.TabIndex = 22;
            lblSyncTime.Text = "Auto Sync Time";
            // 
            // cbSyncTime
            // 
            cbSyncTime.BackColor = Color.LightGray;
            cbSyncTime.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSyncTime.FlatStyle = FlatStyle.Flat;
            cbSyncTime.ForeColor = Color.Black;
            cbSyncTime.FormattingEnabled = true;
            cbSyncTime.Items.AddRange(new object[] {
                "5 Second",
                "10 Second",
                "15 Second",
                "30 Second",
                "45 Second",
                "1 Minute",
                "5 Minute",
                "10 Minute",
                "15 Minute",
                "30 Minute",
                "45 Minute",
                "60 Minute"});
            cbSyncTime.Location = new Point(103, 25);
            cbSyncTime.Name = "cbSyncTime";
            cbSyncTime.Size = new Size(100, 21);
            cbSyncTime.TabIndex = 21;
            // 
            // chkEnableDebug
            // 
            chkEnableDebug.AutoSize = true;
            chkEnableDebug.Location = new Point(18, 55);
            chkEnableDebug.Name = "chkEnableDebug";
            chkEnableDebug.Size = new Size(92, 17);
            chkEnableDebug.TabIndex = 24;
            chkEnableDebug.Text = "Enable debug";
            chkEnableDebug.UseVisualStyleBackColor = true;
            // 
            // chkEnableEventReminder
            // 
            chkEnableEventReminder.AutoSize = true;
            chkEnableEventReminder.Location = new Point(18, 55);
            chkEnableEventReminder.Name = "chkEnableEventReminder";
            chkEnableEventReminder.Size = new Size(249, 17);
            chkEnableEventReminder.TabIndex = 24;
            chkEnableEventReminder.Text = "Enable Import reminders from events in the past";
            chkEnableEventReminder.UseVisualStyleBackColor = true;
            // 
            // chkCheckStartupUpdate
            // 
            chkCheckStartupUpdate.AutoSize = true;
            chkCheckStartupUpdate.Location = new Point(18, 78);
            chkCheckStartupUpdate.Name = "chkCheckStartupUpdate";
            chkCheckStartupUpdate.Size = new Size(163, 17);
            chkCheckStartupUpdate.TabIndex = 25;
            chkCheckStartupUpdate.Text = "Check for updates on startup";
            chkCheckStartupUpdate.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Image = ((Image)(resources.GetObject("btnCancel.Image")));
            btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            btnCancel.Location = new Point(233, 327);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(117, 23);
            btnCancel.TabIndex = 43;
            btnCancel.TabStop = false;
            btnCancel.Text = "Cancel";
            btnCancel.TextAlign = ContentAlignment.MiddleRight;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // menuStrip1
            // 
            menuStrip1.AutoSize = false;
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(808, 24);
            menuStrip1.TabIndex = 47;
            menuStrip1.Visible = false;
            // 
            // lblPathDel1
            // 
            lblPathDel1.AutoSize = true;
            lblPathDel1.BackColor = Color.Transparent;
            lblPathDel1.Font = new Font("Microsoft Tai Le", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            lblPathDel1.ForeColor = Color.LightGray;
            lblPathDel1.Location = new Point(142, 27);
            lblPathDel1.Name = "lblPathDel1";
            lblPathDel1.Size = new Size(15, 22);
            lblPathDel1.TabIndex = 50;
            lblPathDel1.Text = "/";
            // 
            // lblPath2
            // 
            lblPath2.AutoSize = true;
            lblPath2.BackColor = Color.Transparent;
            lblPath2.Font = new Font("Microsoft Tai Le", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            lblPath2.ForeColor = Color.LightGray;
            lblPath2.Location = new Point(157, 27);
            lblPath2.Name = "lblPath2";
            lblPath2.Size = new Size(79, 22);
            lblPath2.TabIndex = 48;
            lblPath2.Text = "Settings";
            // 
            // lblPath1
            // 
            lblPath1.AutoSize = true;
            lblPath1.BackColor = Color.Transparent;
            lblPath1.Font = new Font("Microsoft Tai Le", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            lblPath1.ForeColor = Color.SkyBlue;
            lblPath1.Location = new Point(80, 27);
            lblPath1.Name = "lblPath1";
            lblPath1.Size = new Size(61, 22);
            lblPath1.TabIndex = 49;
            lblPath1.Text = "Home";
            lblPath1.Click += new EventHandler(lblPath1_Click);
            // 
            // pbxFornBg
            // 
            pbxFornBg.Image = ((Image)(resources.GetObject("pbxFornBg.Image")));
            pbxFornBg.Location = new Point(50, 48);
            pbxFornBg.Name = "pbxFornBg";
            pbxFornBg.Size = new Size(654, 393);
            pbxFornBg.SizeMode = PictureBoxSizeMode.StretchImage;
            pbxFornBg.TabIndex = 82;
            pbxFornBg.TabStop = false;
            // 
            // btnClearDbLog
            // 
            btnClearDbLog.FlatStyle = FlatStyle.Flat;
            btnClearDbLog.Image = ((Image)(resources.GetObject("btnClearDbLog.Image")));
            btnClearDbLog.ImageAlign = ContentAlignment.MiddleLeft;
            btnClearDbLog.Location = new Point(362, 327);
            btnClearDbLog.Name = "btnClearDbLog";
            btnClearDbLog.Size = new Size(180, 23);
            btnClearDbLog.TabIndex = 83;
            btnClearDbLog.TabStop = false;
            btnClearDbLog.Text = "Clear Item History";
            btnClearDbLog.TextAlign = ContentAlignment.MiddleRight;
            btnClearDbLog.UseVisualStyleBackColor = true;
            btnClearDbLog.Click += new EventHandler(btnClearDbLog_Click);
            // 
            // chkDecodeQuotedPrintables
            // 
            chkDecodeQuotedPrintables.AutoSize = true;
            chkDecodeQuotedPrintables.Location = new Point(18, 78);
            chkDecodeQuotedPrintables.Name = "chkDecodeQuotedPrintables";
            chkDecodeQuotedPrintables.Size = new Size(208, 17);
            chkDecodeQuotedPrintables.TabIndex = 84;
            chkDecodeQuotedPrintables.Text = "Decode special characters in contacts";
            chkDecodeQuotedPrintables.UseVisualStyleBackColor = true;
            // 
            // lblProxyAddress
            // 
            lblProxyAddress.AutoSize = true;
            lblProxyAddress.Location = new Point(16, 19);
            lblProxyAddress.Name = "lblProxyAddress";
            lblProxyAddress.Size = new Size(45, 13);
            lblProxyAddress.TabIndex = 85;
            lblProxyAddress.Text = "Address";
            // 
            // txtProxyAddress
            // 
            txtProxyAddress.Location = new Point(93, 17);
            txtProxyAddress.Name = "txtProxyAddress";
            txtProxyAddress.Size = new Size(204, 20);
            txtProxyAddress.TabIndex = 86;
            // 
            // lblProxyPort
            // 
            lblProxyPort.AutoSize = true;
            lblProxyPort.Location = new Point(16, 46);
            lblProxyPort.Name = "lblProxyPort";
            lblProxyPort.Size = new Size(26, 13);
            lblProxyPort.TabIndex = 87;
            lblProxyPort.Text = "Port";
            // 
            // txtProxyUsername
            // 
            txtProxyUsername.Location = new Point(93, 69);
            txtProxyUsername.Name = "txtProxyUsername";
            txtProxyUsername.Size = new Size(103, 20);
            txtProxyUsername.TabIndex = 90;
            // 
            // lblProxyUsername
            // 
            lblProxyUsername.AutoSize = true;
            lblProxyUsername.Location = new Point(16, 72);
            lblProxyUsername.Name = "lblProxyUsername";
            lblProxyUsername.Size = new Size(55, 13);
            lblProxyUsername.TabIndex = 89;
            lblProxyUsername.Text = "Username";
            // 
            // txtProxyPassword
            // 
            txtProxyPassword.Location = new Point(93, 95);
            txtProxyPassword.Name = "txtProxyPassword";
            txtProxyPassword.PasswordChar = '*';
            txtProxyPassword.Size = new Size(103, 20);
            txtProxyPassword.TabIndex = 92;
            // 
            // lblProxyPassword
            // 
            lblProxyPassword.AutoSize = true;
            lblProxyPassword.Location = new Point(16, 98);
            lblProxyPassword.Name = "lblProxyPassword";
            lblProxyPassword.Size = new Size(53, 13);
            lblProxyPassword.TabIndex = 91;
            lblProxyPassword.Text = "Password";
            // 
            // txtProxyPort
            // 
            txtProxyPort.Location = new Point(93, 43);
            txtProxyPort.Name = "txtProxyPort";
            txtProxyPort.Size = new Size(49, 20);
            txtProxyPort.TabIndex = 88;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabGeneralSettings);
            tabControl1.Controls.Add(tabProxySettings);
            tabControl1.Controls.Add(tabSyncSettings);
            tabControl1.Location = new Point(104, 81);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(438, 219);
            tabControl1.TabIndex = 93;
            // 
            // tabGeneralSettings
            // 
            tabGeneralSettings.Controls.Add(lblLanguage);
            tabGeneralSettings.Controls.Add(cbLanguage);
            tabGeneralSettings.Controls.Add(chkEnableDebug);
            tabGeneralSettings.Controls.Add(chkCheckStartupUpdate);
            tabGeneralSettings.Location = new Point(4, 22);
            tabGeneralSettings.Name = "tabGeneralSettings";
            tabGeneralSettings.Padding = new Padding(3);
            tabGeneralSettings.Size = new Size(430, 193);
            tabGeneralSettings.TabIndex = 0;
            tabGeneralSettings.Text = "General";
            tabGeneralSettings.UseVisualStyleBackColor = true;
            // 
            // tabProxySettings
            // 
            tabProxySettings.Controls.Add(lblProxyAddress);
            tabProxySettings.Controls.Add(txtProxyPassword);
            tabProxySettings.Controls.Add(txtProxyAddress);
            tabProxySettings.Controls.Add(lblProxyPassword);
            tabProxySettings.Controls.Add(lblProxyPort);
            tabProxySettings.Controls.Add(txtProxyUsername);
            tabProxySettings.Controls.Add(txtProxyPort);
            tabProxySettings.Controls.Add(lblProxyUsername);
            tabProxySettings.Location = new Point(4, 22);
            tabProxySettings.Name = "tabProxySettings";
            tabProxySettings.Padding = new Padding(3);
            tabProxySettings.Size = new Size(430, 193);
            tabProxySettings.TabIndex = 1;
            tabProxySettings.Text = "Proxy";
            tabProxySettings.UseVisualStyleBackColor = true;
            // 
            // tabSyncSettings
            // 
            tabSyncSettings.Controls.Add(lblSyncTime);
            tabSyncSettings.Controls.Add(chkDecodeQuotedPrintables);
            tabSyncSettings.Controls.Add(cbSyncTime);
            tabSyncSettings.Controls.Add(chkEnableEventReminder);
            tabSyncSettings.Location = new Point(4, 22);
            tabSyncSettings.Name = "tabSyncSettings";
            tabSyncSettings.Padding = new Padding(3);
            tabSyncSettings.Size = new Size(430, 214);
            tabSyncSettings.TabIndex = 2;
            tabSyncSettings.Text = "Sync";
            tabSyncSettings.UseVisualStyleBackColor = true;
            // 
            // frmSettings
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(808, 471);
            Controls.Add(tabControl1);
            Controls.Add(btnClearDbLog);
            Controls.Add(lblPathDel1);
            Controls.Add(lblPath2);
            Controls.Add(lblPath1);
            Controls.Add(btnCancel);
            Controls.Add(btnSave);
            Controls.Add(pbxFornBg);
            Controls.Add(menuStrip1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "frmSettings";
            StartPosition = FormStartPosition.CenterScreen;
            WindowState = FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(pbxFornBg)).EndInit();
            tabControl1.ResumeLayout(false);
            tabGeneralSettings.ResumeLayout(false);
            tabGeneralSettings.PerformLayout();
            tabProxySettings.ResumeLayout(false);
            tabProxySettings.PerformLayout();
            tabSyncSettings.ResumeLayout(false);
            tabSyncSettings.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Every step runs in one try, so a failure, such as an unknown stored sync key, is shown
        /// in a message and the remaining steps are skipped.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                // Runs before FillForm, so the combo boxes are filled after the captions are
                // already translated.
                LocalTranslate();
                Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2, null, null);
                ControlBox = false;
                WindowState = FormWindowState.Maximized;
                this.BringToFront();
                FillForm();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Fetches each caption by key, so it can run again after a save to pick up a newly chosen
        /// language.
        /// </summary>
        private void LocalTranslate()
        {
            Text = LanguageHelper.GetText("Settings");
            lblPath1.Text = LanguageHelper.GetText("Home");
            lblPath2.Text = LanguageHelper.GetText("Settings");

            tabSyncSettings.Text = LanguageHelper.GetText("Sync");
            tabGeneralSettings.Text = LanguageHelper.GetText("General");
            tabProxySettings.Text = LanguageHelper.GetText("Proxy");
            btnClearDbLog.Text = LanguageHelper.GetText("ClearItemHistory");
            lblLanguage.Text = LanguageHelper.GetText("Language");
            btnSave.Text = LanguageHelper.GetText("Save");
            btnCancel.Text = LanguageHelper.GetText("Cancel");
            lblSyncTime.Text = LanguageHelper.GetText("AutoSyncTime");
            chkEnableDebug.Text = LanguageHelper.GetText("EnableDebug");
            chkEnableEventReminder.Text = LanguageHelper.GetText("EnableEventReminder");
            chkCheckStartupUpdate.Text = LanguageHelper.GetText("CheckStartupUpdate");
            chkDecodeQuotedPrintables.Text = LanguageHelper.GetText("DecodeQuotedPrintables");

            lblProxyAddress.Text = LanguageHelper.GetText("Address");
            lblProxyPort.Text = LanguageHelper.GetText("Port");
            lblProxyUsername.Text = LanguageHelper.GetText("Username");
            lblProxyPassword.Text = LanguageHelper.GetText("Password");
        }

        /// <summary>
        /// Binds the language list by its Name value and shows its Description, then selects the
        /// stored language code. Each stored 0/1 flag checks its box only when it equals 1; any
        /// other value leaves the box unchecked.
        /// </summary>
        private void FillForm()
        {
            cbLanguage.DataSource = LanguageHelper.GetLanguageList();
            cbLanguage.DisplayMember = "Description";
            cbLanguage.ValueMember = "Name";

            cbLanguage.SelectedValue = SettingsHelper.Settings.Lang;
            FillAutoSyncTime(SettingsHelper.Settings.SyncTime);

            if (SettingsHelper.Settings.EnableDebug == 1)
            {
                chkEnableDebug.Checked = true;
            }
            if (SettingsHelper.Settings.EnableEventReminder == 1)
            {
                chkEnableEventReminder.Checked = true;
            }
            if (SettingsHelper.Settings.CheckStartupUpdate == 1)
            {
                chkCheckStartupUpdate.Checked = true;
            }
            if (SettingsHelper.Settings.DecodeQuotedPrintable == 1)
            {
                chkDecodeQuotedPrintables.Checked = true;
            }

            txtProxyAddress.Text = SettingsHelper.Settings.ProxyAddress;
            txtProxyPort.Text = SettingsHelper.Settings.ProxyPort.ToString();
            txtProxyUsername.Text = SettingsHelper.Settings.ProxyUsername;
            txtProxyPassword.Text = SettingsHelper.Settings.ProxyPassword;
        }

        /// <summary>
        /// Binds the millisecond keys as values and the translated text as display. When selected
        /// is given, setting Text picks the item whose display matches. For example, "60000" gives
        /// "1 Minute" when the unit is translated as "Minute". A key that is not in the map makes
        /// the indexer throw.
        /// </summary>
        private void FillAutoSyncTime(string selected = null)
        {
            times = new Dictionary<string, string>();
            times.Add("5000", "5 " + LanguageHelper.GetText("Second"));
            times.Add("10000", "10 " + LanguageHelper.GetText("Second"));
            times.Add("15000", "15 " + LanguageHelper.GetText("Second"));
            times.Add("30000", "30 " + LanguageHelper.GetText("Second"));
            times.Add("45000", "45 " + LanguageHelper.GetText("Second"));
            times.Add("60000", "1 " + LanguageHelper.GetText("Minute"));
            times.Add("300000", "5 " + LanguageHelper.GetText("Minute"));
            times.Add("600000", "10 " + LanguageHelper.GetText("Minute"));
            times.Add("900000", "15 " + LanguageHelper.GetText("Minute"));
            times.Add("1800000", "30 " + LanguageHelper.GetText("Minute"));
            times.Add("2700000", "45 " + LanguageHelper.GetText("Minute"));
            times.Add("3600000", "1 " + LanguageHelper.GetText("Hour"));

            cbSyncTime.DataSource = new BindingSource(times, null);
            cbSyncTime.DisplayMember = "Value";
            cbSyncTime.ValueMember = "Key";

            if (selected != null)
            {
                cbSyncTime.Text = times[selected].ToString();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal. For example,
        /// O'Neil becomes O''Neil. Null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The whole form is disabled while saving and re-enabled on both the success path and the
        /// error path.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Enabled = false;
                bool shouldRestart = false;

                int EnableDebug = 0;
                int EnableEventReminder = 0;
                int CheckStartupUpdate = 0;
                int DecodeQuotedPrintables = 0;

                if (chkEnableDebug.Checked)
                {
                    EnableDebug = 1;
                }
                if (chkEnableEventReminder.Checked)
                {
                    EnableEventReminder = 1;
                }
                if (chkCheckStartupUpdate.Checked)
                {
                    CheckStartupUpdate = 1;
                }
                if (chkDecodeQuotedPrintables.Checked)
                {
                    DecodeQuotedPrintables = 1;
                }

                // Compares the stored interval key with the newly selected one. Only a change of
                // interval adds the restart notice to the message.
                if (SettingsHelper.Settings.SyncTime != ((KeyValuePair<string, string>)cbSyncTime.SelectedItem).Key)
                {
                    shouldRestart = true;
                }

                int proxyPort;
                // A port that does not parse as an integer is written as the SQL keyword null
                // rather than as a quoted value. For example, "8080" gives 8080 and "abc" gives
                // null.
                string proxyPortValue = int.TryParse(txtProxyPort.Text, out proxyPort) ? proxyPort.ToString() : "null";

                // Builds one SET list: flags are written as bare 0/1, the port as a number or
                // null, and every text value is passed through EscapeSql and quoted.
                Database.updateData(
                    "[settings]",
                    "[enable_debug]=" + EnableDebug + ",[lang]='" + EscapeSql(Convert.ToString(cbLanguage.SelectedValue))
                    + "',[sync_time]='" + EscapeSql(((KeyValuePair<string, string>)cbSyncTime.SelectedItem).Key)
                    + "',[enable_event_reminder]=" + EnableEventReminder
                    + ",[check_startup_update]=" + CheckStartupUpdate
                    + ",[decode_quoted_printable]=" + DecodeQuotedPrintables
                    + ",[proxy_address]='" + EscapeSql(txtProxyAddress.Text)
                    + "',[proxy_port]=" + proxyPortValue
                    + ",[proxy_username]='" + EscapeSql(txtProxyUsername.Text)
                    + "',[proxy_password]='" + EscapeSql(txtProxyPassword.Text) + "'");

                // Clearing runs after the update and before retranslation, so the main form and
                // this form are translated again only after the settings and the loaded language
                // have been cleared.
                SettingsHelper.ClearSettings();
                LanguageHelper.ClearLoadedLanguage();
                main.fMain.Translation();
                LocalTranslate();
                // Re-run because the breadcrumb labels have just received new texts.
                Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2, null, null);

                if (shouldRestart)
                {
                    MessageBox.Show(LanguageHelper.GetText("SettingsUpdated") + ". " + LanguageHelper.GetText("RestartApplicationMessage"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(LanguageHelper.GetText("SettingsUpdated"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
                Enabled = true;
            }
        }

        /// <summary>
        /// Shows the main form's home panel before closing this form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Deletes every row of transfer_log. The button is disabled during the call and re-enabled
        /// whether the delete succeeds or fails.
        /// </summary>
        private void btnClearDbLog_Click(object sender, EventArgs e)
        {
            try
            {
                btnClearDbLog.Enabled = false;
                Database.execute("DELETE FROM transfer_log");
                btnClearDbLog.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
                btnClearDbLog.Enabled = true;
            }
        }

        /// <summary>
        /// Same behavior as Cancel: the Home breadcrumb shows the main form's home panel and closes
        /// this form.
        /// </summary>
        private void lblPath1_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}

namespace Galleto.Forms
{
    partial class frmSettingsNew
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettingsNew));
            this.btnSave = new System.Windows.Forms.Button();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.cboxEnableUpdateCheck = new System.Windows.Forms.CheckBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblSyncInterval = new System.Windows.Forms.Label();
            this.panelProxyDetails = new System.Windows.Forms.Panel();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.txtProxyUsername = new System.Windows.Forms.TextBox();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.lblProxyPassword = new System.Windows.Forms.Label();
            this.lblProxyUsername = new System.Windows.Forms.Label();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.lblMapiProfile = new System.Windows.Forms.Label();
            this.cmbMapiProfiles = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.radioGeneral = new System.Windows.Forms.RadioButton();
            this.radioSync = new System.Windows.Forms.RadioButton();
            this.radioProxy = new System.Windows.Forms.RadioButton();
            this.radioOutlook = new System.Windows.Forms.RadioButton();
            this.panelGeneral = new System.Windows.Forms.Panel();
            this.panelSync = new System.Windows.Forms.Panel();
            this.numSyncHistoryCleanInterval = new System.Windows.Forms.NumericUpDown();
            this.cboxEnableSyncHistory = new System.Windows.Forms.CheckBox();
            this.lblMins = new System.Windows.Forms.Label();
            this.numSyncInterval = new System.Windows.Forms.NumericUpDown();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblSyncHistoryCleanInterval = new System.Windows.Forms.Label();
            this.panelProxy = new System.Windows.Forms.Panel();
            this.txtConnectivityCheckUrl = new System.Windows.Forms.TextBox();
            this.lblConnectivityUrl = new System.Windows.Forms.Label();
            this.cboxSystemProxy = new System.Windows.Forms.CheckBox();
            this.linkTestProxyConnection = new System.Windows.Forms.LinkLabel();
            this.cboxCustomProxy = new System.Windows.Forms.CheckBox();
            this.panelOutlook = new System.Windows.Forms.Panel();
            this.linkTestMapiConnection = new System.Windows.Forms.LinkLabel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblSyncLogRecyclePeriod = new System.Windows.Forms.Label();
            this.lblSyncLogRecycleInterval = new System.Windows.Forms.Label();
            this.cmbSyncLogRecyclePeriod = new System.Windows.Forms.ComboBox();
            this.radioSSLTLS = new System.Windows.Forms.RadioButton();
            this.panelSSLTLS = new System.Windows.Forms.Panel();
            this.linkSSLInfo = new System.Windows.Forms.LinkLabel();
            this.cboxEnableTLS12 = new System.Windows.Forms.CheckBox();
            this.cboxEnableTLS11 = new System.Windows.Forms.CheckBox();
            this.cboxEnableTLS10 = new System.Windows.Forms.CheckBox();
            this.cboxEnableSSL3 = new System.Windows.Forms.CheckBox();
            this.cboxDisableCertValidation = new System.Windows.Forms.CheckBox();
            this.panelProxyDetails.SuspendLayout();
            this.panelGeneral.SuspendLayout();
            this.panelSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSyncHistoryCleanInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSyncInterval)).BeginInit();
            this.panelProxy.SuspendLayout();
            this.panelOutlook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelSSLTLS.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(730, 40);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(61, 22);
            this.btnSave.TabIndex = 27;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.BackColor = System.Drawing.Color.LightGray;
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbLanguage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbLanguage.Location = new System.Drawing.Point(140, 38);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(202, 21);
            this.cmbLanguage.TabIndex = 6;
            // 
            // cboxEnableUpdateCheck
            // 
            this.cboxEnableUpdateCheck.AutoSize = true;
            this.cboxEnableUpdateCheck.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxEnableUpdateCheck.Location = new System.Drawing.Point(15, 15);
            this.cboxEnableUpdateCheck.Name = "cboxEnableUpdateCheck";
            this.cboxEnableUpdateCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxEnableUpdateCheck.Size = new System.Drawing.Size(136, 17);
            this.cboxEnableUpdateCheck.TabIndex = 8;
            this.cboxEnableUpdateCheck.Text = "Enable Update Check";
            this.cboxEnableUpdateCheck.UseVisualStyleBackColor = true;
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguage.ForeColor = System.Drawing.Color.Black;
            this.lblLanguage.Location = new System.Drawing.Point(15, 41);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(59, 13);
            this.lblLanguage.TabIndex = 5;
            this.lblLanguage.Text = "Language";
            // 
            // lblSyncInterval
            // 
            this.lblSyncInterval.AutoSize = true;
            this.lblSyncInterval.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncInterval.ForeColor = System.Drawing.Color.Black;
            this.lblSyncInterval.Location = new System.Drawing.Point(15, 41);
            this.lblSyncInterval.Name = "lblSyncInterval";
            this.lblSyncInterval.Size = new System.Drawing.Size(73, 13);
            this.lblSyncInterval.TabIndex = 9;
            this.lblSyncInterval.Text = "Sync Interval";
            // 
            // panelProxyDetails
            // 
            this.panelProxyDetails.Controls.Add(this.txtProxyAddress);
            this.panelProxyDetails.Controls.Add(this.txtProxyPort);
            this.panelProxyDetails.Controls.Add(this.txtProxyUsername);
            this.panelProxyDetails.Controls.Add(this.txtProxyPassword);
            this.panelProxyDetails.Controls.Add(this.lblProxyAddress);
            this.panelProxyDetails.Controls.Add(this.lblProxyPassword);
            this.panelProxyDetails.Controls.Add(this.lblProxyUsername);
            this.panelProxyDetails.Controls.Add(this.lblProxyPort);
            this.panelProxyDetails.Enabled = false;
            this.panelProxyDetails.Location = new System.Drawing.Point(1, 100);
            this.panelProxyDetails.Name = "panelProxyDetails";
            this.panelProxyDetails.Size = new System.Drawing.Size(562, 115);
            this.panelProxyDetails.TabIndex = 36;
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyAddress.Location = new System.Drawing.Point(147, 1);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(312, 22);
            this.txtProxyAddress.TabIndex = 18;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyPort.Location = new System.Drawing.Point(147, 29);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(51, 22);
            this.txtProxyPort.TabIndex = 20;
            // 
            // txtProxyUsername
            // 
            this.txtProxyUsername.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyUsername.Location = new System.Drawing.Point(147, 57);
            this.txtProxyUsername.Name = "txtProxyUsername";
            this.txtProxyUsername.Size = new System.Drawing.Size(153, 22);
            this.txtProxyUsername.TabIndex = 22;
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProxyPassword.Location = new System.Drawing.Point(147, 85);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.Size = new System.Drawing.Size(153, 22);
            this.txtProxyPassword.TabIndex = 24;
            // 
            // lblProxyAddress
            // 
            this.lblProxyAddress.AutoSize = true;
            this.lblProxyAddress.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProxyAddress.ForeColor = System.Drawing.Color.Black;
            this.lblProxyAddress.Location = new System.Drawing.Point(15, 4);
            this.lblProxyAddress.Name = "lblProxyAddress";
            this.lblProxyAddress.Size = new System.Drawing.Size(82, 13);
            this.lblProxyAddress.TabIndex = 17;
            this.lblProxyAddress.Text = "Proxy Address";
            // 
            // lblProxyPassword
            // 
            this.lblProxyPassword.AutoSize = true;
            this.lblProxyPassword.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProxyPassword.ForeColor = System.Drawing.Color.Black;
            this.lblProxyPassword.Location = new System.Drawing.Point(15, 88);
            this.lblProxyPassword.Name = "lblProxyPassword";
            this.lblProxyPassword.Size = new System.Drawing.Size(90, 13);
            this.lblProxyPassword.TabIndex = 23;
            this.lblProxyPassword.Text = "Proxy Password";
            // 
            // lblProxyUsername
            // 
            this.lblProxyUsername.AutoSize = true;
            this.lblProxyUsername.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProxyUsername.ForeColor = System.Drawing.Color.Black;
            this.lblProxyUsername.Location = new System.Drawing.Point(15, 60);
            this.lblProxyUsername.Name = "lblProxyUsername";
            this.lblProxyUsername.Size = new System.Drawing.Size(92, 13);
            this.lblProxyUsername.TabIndex = 21;
            this.lblProxyUsername.Text = "Proxy Username";
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProxyPort.ForeColor = System.Drawing.Color.Black;
            this.lblProxyPort.Location = new System.Drawing.Point(15, 32);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(62, 13);
            this.lblProxyPort.TabIndex = 19;
            this.lblProxyPort.Text = "Proxy Port";
            // 
            // lblMapiProfile
            // 
            this.lblMapiProfile.AutoSize = true;
            this.lblMapiProfile.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMapiProfile.ForeColor = System.Drawing.Color.Black;
            this.lblMapiProfile.Location = new System.Drawing.Point(15, 15);
            this.lblMapiProfile.Name = "lblMapiProfile";
            this.lblMapiProfile.Size = new System.Drawing.Size(73, 13);
            this.lblMapiProfile.TabIndex = 25;
            this.lblMapiProfile.Text = "MAPI Profile";
            // 
            // cmbMapiProfiles
            // 
            this.cmbMapiProfiles.BackColor = System.Drawing.Color.LightGray;
            this.cmbMapiProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMapiProfiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbMapiProfiles.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMapiProfiles.Location = new System.Drawing.Point(130, 12);
            this.cmbMapiProfiles.Name = "cmbMapiProfiles";
            this.cmbMapiProfiles.Size = new System.Drawing.Size(202, 21);
            this.cmbMapiProfiles.TabIndex = 26;
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label9.Location = new System.Drawing.Point(12, 37);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(780, 2);
            this.label9.TabIndex = 41;
            this.label9.Text = "label9";
            // 
            // radioGeneral
            // 
            this.radioGeneral.AutoSize = true;
            this.radioGeneral.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioGeneral.ForeColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.radioGeneral.Location = new System.Drawing.Point(12, 12);
            this.radioGeneral.Name = "radioGeneral";
            this.radioGeneral.Size = new System.Drawing.Size(82, 25);
            this.radioGeneral.TabIndex = 1;
            this.radioGeneral.Text = "General";
            this.radioGeneral.UseVisualStyleBackColor = true;
            this.radioGeneral.CheckedChanged += new System.EventHandler(this.radioGeneral_CheckedChanged);
            // 
            // radioSync
            // 
            this.radioSync.AutoSize = true;
            this.radioSync.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioSync.ForeColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.radioSync.Location = new System.Drawing.Point(106, 12);
            this.radioSync.Name = "radioSync";
            this.radioSync.Size = new System.Drawing.Size(61, 25);
            this.radioSync.TabIndex = 2;
            this.radioSync.Text = "Sync";
            this.radioSync.UseVisualStyleBackColor = true;
            this.radioSync.CheckedChanged += new System.EventHandler(this.radioSync_CheckedChanged);
            // 
            // radioProxy
            // 
            this.radioProxy.AutoSize = true;
            this.radioProxy.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioProxy.ForeColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.radioProxy.Location = new System.Drawing.Point(173, 12);
            this.radioProxy.Name = "radioProxy";
            this.radioProxy.Size = new System.Drawing.Size(67, 25);
            this.radioProxy.TabIndex = 3;
            this.radioProxy.Text = "Proxy";
            this.radioProxy.UseVisualStyleBackColor = true;
            this.radioProxy.CheckedChanged += new System.EventHandler(this.radioProxy_CheckedChanged);
            // 
            // radioOutlook
            // 
            this.radioOutlook.AutoSize = true;
            this.radioOutlook.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioOutlook.ForeColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.radioOutlook.Location = new System.Drawing.Point(337, 12);
            this.radioOutlook.Name = "radioOutlook";
            this.radioOutlook.Size = new System.Drawing.Size(84, 25);
            this.radioOutlook.TabIndex = 4;
            this.radioOutlook.Text = "Outlook";
            this.radioOutlook.UseVisualStyleBackColor = true;
            this.radioOutlook.CheckedChanged += new System.EventHandler(this.radioOutlook_CheckedChanged);
            // 
            // panelGeneral
            // 
            this.panelGeneral.Controls.Add(this.cboxEnableUpdateCheck);
            this.panelGeneral.Controls.Add(this.lblLanguage);
            this.panelGeneral.Controls.Add(this.cmbLanguage);
            this.panelGeneral.Location = new System.Drawing.Point(0, 42);
            this.panelGeneral.Name = "panelGeneral";
            this.panelGeneral.Size = new System.Drawing.Size(615, 72);
            this.panelGeneral.TabIndex = 43;
            // 
            // panelSync
            // 
            this.panelSync.Controls.Add(this.numSyncHistoryCleanInterval);
            this.panelSync.Controls.Add(this.cboxEnableSyncHistory);
            this.panelSync.Controls.Add(this.lblMins);
            this.panelSync.Controls.Add(this.numSyncInterval);
            this.panelSync.Controls.Add(this.lblDays);
            this.panelSync.Controls.Add(this.lblSyncHistoryCleanInterval);
            this.panelSync.Controls.Add(this.lblSyncInterval);
            this.panelSync.Location = new System.Drawing.Point(0, 120);
            this.panelSync.Name = "panelSync";
            this.panelSync.Size = new System.Drawing.Size(615, 95);
            this.panelSync.TabIndex = 44;
            this.panelSync.Visible = false;
            // 
            // numSyncHistoryCleanInterval
            // 
            this.numSyncHistoryCleanInterval.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.numSyncHistoryCleanInterval.Location = new System.Drawing.Point(175, 63);
            this.numSyncHistoryCleanInterval.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.numSyncHistoryCleanInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSyncHistoryCleanInterval.Name = "numSyncHistoryCleanInterval";
            this.numSyncHistoryCleanInterval.Size = new System.Drawing.Size(51, 22);
            this.numSyncHistoryCleanInterval.TabIndex = 21;
            this.numSyncHistoryCleanInterval.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // cboxEnableSyncHistory
            // 
            this.cboxEnableSyncHistory.AutoSize = true;
            this.cboxEnableSyncHistory.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxEnableSyncHistory.Location = new System.Drawing.Point(15, 15);
            this.cboxEnableSyncHistory.Name = "cboxEnableSyncHistory";
            this.cboxEnableSyncHistory.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxEnableSyncHistory.Size = new System.Drawing.Size(128, 17);
            this.cboxEnableSyncHistory.TabIndex = 20;
            this.cboxEnableSyncHistory.Text = "Enable Sync History";
            this.cboxEnableSyncHistory.UseVisualStyleBackColor = true;
            // 
            // lblMins
            // 
            this.lblMins.AutoSize = true;
            this.lblMins.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMins.ForeColor = System.Drawing.Color.Black;
            this.lblMins.Location = new System.Drawing.Point(232, 42);
            this.lblMins.Name = "lblMins";
            this.lblMins.Size = new System.Drawing.Size(32, 13);
            this.lblMins.TabIndex = 19;
            this.lblMins.Text = "Mins";
            // 
            // numSyncInterval
            // 
            this.numSyncInterval.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.numSyncInterval.Location = new System.Drawing.Point(175, 38);
            this.numSyncInterval.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numSyncInterval.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numSyncInterval.Name = "numSyncInterval";
            this.numSyncInterval.Size = new System.Drawing.Size(51, 22);
            this.numSyncInterval.TabIndex = 18;
            this.numSyncInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDays.ForeColor = System.Drawing.Color.Black;
            this.lblDays.Location = new System.Drawing.Point(232, 67);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(31, 13);
            this.lblDays.TabIndex = 17;
            this.lblDays.Text = "Days";
            // 
            // lblSyncHistoryCleanInterval
            // 
            this.lblSyncHistoryCleanInterval.AutoSize = true;
            this.lblSyncHistoryCleanInterval.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncHistoryCleanInterval.ForeColor = System.Drawing.Color.Black;
            this.lblSyncHistoryCleanInterval.Location = new System.Drawing.Point(15, 66);
            this.lblSyncHistoryCleanInterval.Name = "lblSyncHistoryCleanInterval";
            this.lblSyncHistoryCleanInterval.Size = new System.Drawing.Size(145, 13);
            this.lblSyncHistoryCleanInterval.TabIndex = 15;
            this.lblSyncHistoryCleanInterval.Text = "Sync History Clean Interval";
            // 
            // panelProxy
            // 
            this.panelProxy.Controls.Add(this.txtConnectivityCheckUrl);
            this.panelProxy.Controls.Add(this.lblConnectivityUrl);
            this.panelProxy.Controls.Add(this.cboxSystemProxy);
            this.panelProxy.Controls.Add(this.linkTestProxyConnection);
            this.panelProxy.Controls.Add(this.cboxCustomProxy);
            this.panelProxy.Controls.Add(this.panelProxyDetails);
            this.panelProxy.Location = new System.Drawing.Point(0, 221);
            this.panelProxy.Name = "panelProxy";
            this.panelProxy.Size = new System.Drawing.Size(615, 244);
            this.panelProxy.TabIndex = 44;
            this.panelProxy.Visible = false;
            // 
            // txtConnectivityCheckUrl
            // 
            this.txtConnectivityCheckUrl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConnectivityCheckUrl.Location = new System.Drawing.Point(148, 16);
            this.txtConnectivityCheckUrl.Name = "txtConnectivityCheckUrl";
            this.txtConnectivityCheckUrl.Size = new System.Drawing.Size(312, 22);
            this.txtConnectivityCheckUrl.TabIndex = 40;
            // 
            // lblConnectivityUrl
            // 
            this.lblConnectivityUrl.AutoSize = true;
            this.lblConnectivityUrl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnectivityUrl.ForeColor = System.Drawing.Color.Black;
            this.lblConnectivityUrl.Location = new System.Drawing.Point(16, 19);
            this.lblConnectivityUrl.Name = "lblConnectivityUrl";
            this.lblConnectivityUrl.Size = new System.Drawing.Size(90, 13);
            this.lblConnectivityUrl.TabIndex = 39;
            this.lblConnectivityUrl.Text = "Connectivity Url";
            // 
            // cboxSystemProxy
            // 
            this.cboxSystemProxy.AutoSize = true;
            this.cboxSystemProxy.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxSystemProxy.Location = new System.Drawing.Point(15, 46);
            this.cboxSystemProxy.Name = "cboxSystemProxy";
            this.cboxSystemProxy.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxSystemProxy.Size = new System.Drawing.Size(115, 17);
            this.cboxSystemProxy.TabIndex = 38;
            this.cboxSystemProxy.Text = "System Proxy - IE";
            this.cboxSystemProxy.UseVisualStyleBackColor = true;
            this.cboxSystemProxy.CheckedChanged += new System.EventHandler(this.cboxSystemProxy_CheckedChanged);
            // 
            // linkTestProxyConnection
            // 
            this.linkTestProxyConnection.ActiveLinkColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.linkTestProxyConnection.AutoSize = true;
            this.linkTestProxyConnection.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkTestProxyConnection.LinkColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.linkTestProxyConnection.Location = new System.Drawing.Point(146, 218);
            this.linkTestProxyConnection.Name = "linkTestProxyConnection";
            this.linkTestProxyConnection.Size = new System.Drawing.Size(27, 13);
            this.linkTestProxyConnection.TabIndex = 37;
            this.linkTestProxyConnection.TabStop = true;
            this.linkTestProxyConnection.Text = "Test";
            this.linkTestProxyConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTestProxyConnection_LinkClicked);
            // 
            // cboxCustomProxy
            // 
            this.cboxCustomProxy.AutoSize = true;
            this.cboxCustomProxy.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxCustomProxy.Location = new System.Drawing.Point(15, 74);
            this.cboxCustomProxy.Name = "cboxCustomProxy";
            this.cboxCustomProxy.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxCustomProxy.Size = new System.Drawing.Size(99, 17);
            this.cboxCustomProxy.TabIndex = 16;
            this.cboxCustomProxy.Text = "Custom Proxy";
            this.cboxCustomProxy.UseVisualStyleBackColor = true;
            this.cboxCustomProxy.CheckedChanged += new System.EventHandler(this.cboxCustomProxy_CheckedChanged);
            // 
            // panelOutlook
            // 
            this.panelOutlook.Controls.Add(this.linkTestMapiConnection);
            this.panelOutlook.Controls.Add(this.lblMapiProfile);
            this.panelOutlook.Controls.Add(this.cmbMapiProfiles);
            this.panelOutlook.Location = new System.Drawing.Point(1, 632);
            this.panelOutlook.Name = "panelOutlook";
            this.panelOutlook.Size = new System.Drawing.Size(615, 47);
            this.panelOutlook.TabIndex = 44;
            this.panelOutlook.Visible = false;
            // 
            // linkTestMapiConnection
            // 
            this.linkTestMapiConnection.ActiveLinkColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.linkTestMapiConnection.AutoSize = true;
            this.linkTestMapiConnection.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkTestMapiConnection.LinkColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.linkTestMapiConnection.Location = new System.Drawing.Point(338, 15);
            this.linkTestMapiConnection.Name = "linkTestMapiConnection";
            this.linkTestMapiConnection.Size = new System.Drawing.Size(27, 13);
            this.linkTestMapiConnection.TabIndex = 38;
            this.linkTestMapiConnection.TabStop = true;
            this.linkTestMapiConnection.Text = "Test";
            this.linkTestMapiConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTestMapiConnection_LinkClicked);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // lblSyncLogRecyclePeriod
            // 
            this.lblSyncLogRecyclePeriod.AutoSize = true;
            this.lblSyncLogRecyclePeriod.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncLogRecyclePeriod.ForeColor = System.Drawing.Color.Black;
            this.lblSyncLogRecyclePeriod.Location = new System.Drawing.Point(8, 39);
            this.lblSyncLogRecyclePeriod.Name = "lblSyncLogRecyclePeriod";
            this.lblSyncLogRecyclePeriod.Size = new System.Drawing.Size(120, 15);
            this.lblSyncLogRecyclePeriod.TabIndex = 15;
            this.lblSyncLogRecyclePeriod.Text = "Log Recycle Interval";
            // 
            // lblSyncLogRecycleInterval
            // 
            this.lblSyncLogRecycleInterval.AutoSize = true;
            this.lblSyncLogRecycleInterval.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncLogRecycleInterval.ForeColor = System.Drawing.Color.Black;
            this.lblSyncLogRecycleInterval.Location = new System.Drawing.Point(8, 39);
            this.lblSyncLogRecycleInterval.Name = "lblSyncLogRecycleInterval";
            this.lblSyncLogRecycleInterval.Size = new System.Drawing.Size(107, 15);
            this.lblSyncLogRecycleInterval.TabIndex = 15;
            this.lblSyncLogRecycleInterval.Text = "Log Clean Interval";
            // 
            // cmbSyncLogRecyclePeriod
            // 
            this.cmbSyncLogRecyclePeriod.BackColor = System.Drawing.Color.LightGray;
            this.cmbSyncLogRecyclePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSyncLogRecyclePeriod.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbSyncLogRecyclePeriod.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbSyncLogRecyclePeriod.Location = new System.Drawing.Point(130, 34);
            this.cmbSyncLogRecyclePeriod.Name = "cmbSyncLogRecyclePeriod";
            this.cmbSyncLogRecyclePeriod.Size = new System.Drawing.Size(51, 25);
            this.cmbSyncLogRecyclePeriod.TabIndex = 16;
            // 
            // radioSSLTLS
            // 
            this.radioSSLTLS.AutoSize = true;
            this.radioSSLTLS.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioSSLTLS.ForeColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.radioSSLTLS.Location = new System.Drawing.Point(246, 12);
            this.radioSSLTLS.Name = "radioSSLTLS";
            this.radioSSLTLS.Size = new System.Drawing.Size(85, 25);
            this.radioSSLTLS.TabIndex = 45;
            this.radioSSLTLS.Text = "SSL/TLS";
            this.radioSSLTLS.UseVisualStyleBackColor = true;
            this.radioSSLTLS.CheckedChanged += new System.EventHandler(this.radioSSLTLS_CheckedChanged);
            // 
            // panelSSLTLS
            // 
            this.panelSSLTLS.Controls.Add(this.linkSSLInfo);
            this.panelSSLTLS.Controls.Add(this.cboxEnableTLS12);
            this.panelSSLTLS.Controls.Add(this.cboxEnableTLS11);
            this.panelSSLTLS.Controls.Add(this.cboxEnableTLS10);
            this.panelSSLTLS.Controls.Add(this.cboxEnableSSL3);
            this.panelSSLTLS.Controls.Add(this.cboxDisableCertValidation);
            this.panelSSLTLS.Location = new System.Drawing.Point(1, 471);
            this.panelSSLTLS.Name = "panelSSLTLS";
            this.panelSSLTLS.Size = new System.Drawing.Size(615, 155);
            this.panelSSLTLS.TabIndex = 46;
            this.panelSSLTLS.Visible = false;
            // 
            // linkSSLInfo
            // 
            this.linkSSLInfo.ActiveLinkColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.linkSSLInfo.AutoSize = true;
            this.linkSSLInfo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkSSLInfo.LinkColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.linkSSLInfo.Location = new System.Drawing.Point(15, 129);
            this.linkSSLInfo.Name = "linkSSLInfo";
            this.linkSSLInfo.Size = new System.Drawing.Size(48, 13);
            this.linkSSLInfo.TabIndex = 39;
            this.linkSSLInfo.TabStop = true;
            this.linkSSLInfo.Text = "SSL Info";
            this.linkSSLInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSSLInfo_LinkClicked);
            // 
            // cboxEnableTLS12
            // 
            this.cboxEnableTLS12.AutoSize = true;
            this.cboxEnableTLS12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxEnableTLS12.ForeColor = System.Drawing.Color.Green;
            this.cboxEnableTLS12.Location = new System.Drawing.Point(15, 107);
            this.cboxEnableTLS12.Name = "cboxEnableTLS12";
            this.cboxEnableTLS12.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxEnableTLS12.Size = new System.Drawing.Size(97, 17);
            this.cboxEnableTLS12.TabIndex = 17;
            this.cboxEnableTLS12.Text = "Enable TLS1.2";
            this.cboxEnableTLS12.UseVisualStyleBackColor = true;
            // 
            // cboxEnableTLS11
            // 
            this.cboxEnableTLS11.AutoSize = true;
            this.cboxEnableTLS11.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxEnableTLS11.ForeColor = System.Drawing.Color.Green;
            this.cboxEnableTLS11.Location = new System.Drawing.Point(15, 84);
            this.cboxEnableTLS11.Name = "cboxEnableTLS11";
            this.cboxEnableTLS11.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxEnableTLS11.Size = new System.Drawing.Size(97, 17);
            this.cboxEnableTLS11.TabIndex = 16;
            this.cboxEnableTLS11.Text = "Enable TLS1.1";
            this.cboxEnableTLS11.UseVisualStyleBackColor = true;
            // 
            // cboxEnableTLS10
            // 
            this.cboxEnableTLS10.AutoSize = true;
            this.cboxEnableTLS10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxEnableTLS10.ForeColor = System.Drawing.Color.Gold;
            this.cboxEnableTLS10.Location = new System.Drawing.Point(15, 61);
            this.cboxEnableTLS10.Name = "cboxEnableTLS10";
            this.cboxEnableTLS10.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxEnableTLS10.Size = new System.Drawing.Size(208, 17);
            this.cboxEnableTLS10.TabIndex = 15;
            this.cboxEnableTLS10.Text = "Enable TLS1.0 - Not Recommended";
            this.cboxEnableTLS10.UseVisualStyleBackColor = true;
            // 
            // cboxEnableSSL3
            // 
            this.cboxEnableSSL3.AutoSize = true;
            this.cboxEnableSSL3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxEnableSSL3.ForeColor = System.Drawing.Color.Gold;
            this.cboxEnableSSL3.Location = new System.Drawing.Point(15, 38);
            this.cboxEnableSSL3.Name = "cboxEnableSSL3";
            this.cboxEnableSSL3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxEnableSSL3.Size = new System.Drawing.Size(211, 17);
            this.cboxEnableSSL3.TabIndex = 14;
            this.cboxEnableSSL3.Text = "Enable SSL 3.0 - Not Recommended";
            this.cboxEnableSSL3.UseVisualStyleBackColor = true;
            // 
            // cboxDisableCertValidation
            // 
            this.cboxDisableCertValidation.AutoSize = true;
            this.cboxDisableCertValidation.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboxDisableCertValidation.ForeColor = System.Drawing.Color.Red;
            this.cboxDisableCertValidation.Location = new System.Drawing.Point(15, 15);
            this.cboxDisableCertValidation.Name = "cboxDisableCertValidation";
            this.cboxDisableCertValidation.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cboxDisableCertValidation.Size = new System.Drawing.Size(286, 17);
            this.cboxDisableCertValidation.TabIndex = 13;
            this.cboxDisableCertValidation.Text = "Disable Certificate Validation - Not Recommended";
            this.cboxDisableCertValidation.UseVisualStyleBackColor = true;
            // 
            // frmSettingsNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(868, 685);
            this.Controls.Add(this.panelSSLTLS);
            this.Controls.Add(this.radioSSLTLS);
            this.Controls.Add(this.radioGeneral);
            this.Controls.Add(this.panelOutlook);
            this.Controls.Add(this.panelProxy);
            this.Controls.Add(this.panelSync);
            this.Controls.Add(this.radioOutlook);
            this.Controls.Add(this.radioProxy);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.radioSync);
            this.Controls.Add(this.panelGeneral);
            this.Controls.Add(this.label9);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSettingsNew";
            this.Text = "FormSettings";
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.panelGeneral, 0);
            this.Controls.SetChildIndex(this.radioSync, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.radioProxy, 0);
            this.Controls.SetChildIndex(this.radioOutlook, 0);
            this.Controls.SetChildIndex(this.panelSync, 0);
            this.Controls.SetChildIndex(this.panelProxy, 0);
            this.Controls.SetChildIndex(this.panelOutlook, 0);
            this.Controls.SetChildIndex(this.radioGeneral, 0);
            this.Controls.SetChildIndex(this.radioSSLTLS, 0);
            this.Controls.SetChildIndex(this.panelSSLTLS, 0);
            this.panelProxyDetails.ResumeLayout(false);
            this.panelProxyDetails.PerformLayout();
            this.panelGeneral.ResumeLayout(false);
            this.panelGeneral.PerformLayout();
            this.panelSync.ResumeLayout(false);
            this.panelSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSyncHistoryCleanInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSyncInterval)).EndInit();
            this.panelProxy.ResumeLayout(false);
            this.panelProxy.PerformLayout();
            this.panelOutlook.ResumeLayout(false);
            this.panelOutlook.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelSSLTLS.ResumeLayout(false);
            this.panelSSLTLS.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.CheckBox cboxEnableUpdateCheck;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblSyncInterval;
        private System.Windows.Forms.Panel panelProxyDetails;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.TextBox txtProxyUsername;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.Label lblProxyAddress;
        private System.Windows.Forms.Label lblProxyPassword;
        private System.Windows.Forms.Label lblProxyUsername;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.Label lblMapiProfile;
        private System.Windows.Forms.ComboBox cmbMapiProfiles;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioGeneral;
        private System.Windows.Forms.RadioButton radioSync;
        private System.Windows.Forms.RadioButton radioProxy;
        private System.Windows.Forms.RadioButton radioOutlook;
        private System.Windows.Forms.Panel panelGeneral;
        private System.Windows.Forms.Panel panelSync;
        private System.Windows.Forms.Panel panelProxy;
        private System.Windows.Forms.Panel panelOutlook;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label lblSyncHistoryCleanInterval;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblSyncLogRecyclePeriod;
        private System.Windows.Forms.Label lblSyncLogRecycleInterval;
        private System.Windows.Forms.ComboBox cmbSyncLogRecyclePeriod;
        private System.Windows.Forms.NumericUpDown numSyncInterval;
        private System.Windows.Forms.Label lblMins;
        private System.Windows.Forms.CheckBox cboxEnableSyncHistory;
        private System.Windows.Forms.NumericUpDown numSyncHistoryCleanInterval;
        private System.Windows.Forms.RadioButton radioSSLTLS;
        private System.Windows.Forms.Panel panelSSLTLS;
        private System.Windows.Forms.CheckBox cboxEnableTLS12;
        private System.Windows.Forms.CheckBox cboxEnableTLS11;
        private System.Windows.Forms.CheckBox cboxEnableTLS10;
        private System.Windows.Forms.CheckBox cboxEnableSSL3;
        private System.Windows.Forms.CheckBox cboxDisableCertValidation;
        private System.Windows.Forms.LinkLabel linkTestProxyConnection;
        private System.Windows.Forms.LinkLabel linkTestMapiConnection;
        private System.Windows.Forms.CheckBox cboxSystemProxy;
        private System.Windows.Forms.CheckBox cboxCustomProxy;
        private System.Windows.Forms.LinkLabel linkSSLInfo;
        private System.Windows.Forms.TextBox txtConnectivityCheckUrl;
        private System.Windows.Forms.Label lblConnectivityUrl;
    }
}

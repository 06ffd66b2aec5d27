namespace Galleto.Forms
{
    partial class frmLicense
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.pnlSelection = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.linkBuyNow = new System.Windows.Forms.LinkLabel();
            this.linkCam = new System.Windows.Forms.LinkLabel();
            this.radioRegister = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.radioTrial = new System.Windows.Forms.RadioButton();
            this.pnlRegister = new System.Windows.Forms.Panel();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.pnlLicenseInfo = new System.Windows.Forms.Panel();
            this.lblClientCode = new System.Windows.Forms.Label();
            this.lblExpirationDate = new System.Windows.Forms.Label();
            this.txtClientCode = new System.Windows.Forms.TextBox();
            this.lblExpirationDateLabel = new System.Windows.Forms.Label();
            this.pnlUserInfo = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.radioUserCorporate = new System.Windows.Forms.RadioButton();
            this.cmbUserState = new System.Windows.Forms.ComboBox();
            this.radioUserIndividual = new System.Windows.Forms.RadioButton();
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
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlSelection.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlRegister.SuspendLayout();
            this.pnlLicenseInfo.SuspendLayout();
            this.pnlUserInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlSelection
            // 
            this.pnlSelection.Controls.Add(this.tableLayoutPanel1);
            this.pnlSelection.Controls.Add(this.radioRegister);
            this.pnlSelection.Controls.Add(this.label9);
            this.pnlSelection.Controls.Add(this.radioTrial);
            this.pnlSelection.Location = new System.Drawing.Point(12, 2);
            this.pnlSelection.Name = "pnlSelection";
            this.pnlSelection.Size = new System.Drawing.Size(716, 48);
            this.pnlSelection.TabIndex = 61;
            this.pnlSelection.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.linkBuyNow, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.linkCam, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(596, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(117, 41);
            this.tableLayoutPanel1.TabIndex = 61;
            // 
            // linkBuyNow
            // 
            this.linkBuyNow.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkBuyNow.AutoSize = true;
            this.linkBuyNow.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.linkBuyNow.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.linkBuyNow.Location = new System.Drawing.Point(55, 0);
            this.linkBuyNow.Name = "linkBuyNow";
            this.linkBuyNow.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.linkBuyNow.Size = new System.Drawing.Size(59, 17);
            this.linkBuyNow.TabIndex = 8;
            this.linkBuyNow.TabStop = true;
            this.linkBuyNow.Text = "Buy Now";
            this.linkBuyNow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBuyNow_LinkClicked);
            // 
            // linkCam
            // 
            this.linkCam.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkCam.AutoSize = true;
            this.linkCam.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.linkCam.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.linkCam.Location = new System.Drawing.Point(13, 20);
            this.linkCam.Name = "linkCam";
            this.linkCam.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.linkCam.Size = new System.Drawing.Size(101, 17);
            this.linkCam.TabIndex = 3;
            this.linkCam.TabStop = true;
            this.linkCam.Text = "License Website";
            this.linkCam.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCam_LinkClicked);
            // 
            // radioRegister
            // 
            this.radioRegister.AutoSize = true;
            this.radioRegister.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioRegister.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.radioRegister.Location = new System.Drawing.Point(8, 16);
            this.radioRegister.Name = "radioRegister";
            this.radioRegister.Size = new System.Drawing.Size(114, 25);
            this.radioRegister.TabIndex = 1;
            this.radioRegister.Text = "Register Key";
            this.radioRegister.UseVisualStyleBackColor = true;
            this.radioRegister.CheckedChanged += new System.EventHandler(this.radioRegister_CheckedChanged);
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label9.Location = new System.Drawing.Point(8, 41);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(700, 2);
            this.label9.TabIndex = 60;
            this.label9.Text = "label9";
            // 
            // radioTrial
            // 
            this.radioTrial.AutoSize = true;
            this.radioTrial.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioTrial.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.radioTrial.Location = new System.Drawing.Point(136, 16);
            this.radioTrial.Name = "radioTrial";
            this.radioTrial.Size = new System.Drawing.Size(144, 25);
            this.radioTrial.TabIndex = 2;
            this.radioTrial.Text = "Try 30 Days Free";
            this.radioTrial.UseVisualStyleBackColor = true;
            this.radioTrial.CheckedChanged += new System.EventHandler(this.radioTrial_CheckedChanged);
            // 
            // pnlRegister
            // 
            this.pnlRegister.Controls.Add(this.lblLicenseKey);
            this.pnlRegister.Controls.Add(this.txtLicenseKey);
            this.pnlRegister.Controls.Add(this.btnRegister);
            this.pnlRegister.Location = new System.Drawing.Point(12, 52);
            this.pnlRegister.Name = "pnlRegister";
            this.pnlRegister.Size = new System.Drawing.Size(716, 35);
            this.pnlRegister.TabIndex = 57;
            this.pnlRegister.Visible = false;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseKey.ForeColor = System.Drawing.Color.Black;
            this.lblLicenseKey.Location = new System.Drawing.Point(7, 9);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(72, 15);
            this.lblLicenseKey.TabIndex = 4;
            this.lblLicenseKey.Text = "License Key";
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.BackColor = System.Drawing.SystemColors.Window;
            this.txtLicenseKey.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtLicenseKey.ForeColor = System.Drawing.Color.Black;
            this.txtLicenseKey.Location = new System.Drawing.Point(136, 6);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(268, 25);
            this.txtLicenseKey.TabIndex = 5;
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.btnRegister.FlatAppearance.BorderSize = 0;
            this.btnRegister.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.btnRegister.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRegister.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnRegister.ForeColor = System.Drawing.Color.White;
            this.btnRegister.Location = new System.Drawing.Point(410, 5);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(71, 25);
            this.btnRegister.TabIndex = 6;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = false;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // pnlLicenseInfo
            // 
            this.pnlLicenseInfo.Controls.Add(this.lblClientCode);
            this.pnlLicenseInfo.Controls.Add(this.lblExpirationDate);
            this.pnlLicenseInfo.Controls.Add(this.txtClientCode);
            this.pnlLicenseInfo.Controls.Add(this.lblExpirationDateLabel);
            this.pnlLicenseInfo.Location = new System.Drawing.Point(12, 88);
            this.pnlLicenseInfo.Name = "pnlLicenseInfo";
            this.pnlLicenseInfo.Size = new System.Drawing.Size(716, 59);
            this.pnlLicenseInfo.TabIndex = 56;
            this.pnlLicenseInfo.Visible = false;
            // 
            // lblClientCode
            // 
            this.lblClientCode.AutoSize = true;
            this.lblClientCode.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientCode.ForeColor = System.Drawing.Color.Black;
            this.lblClientCode.Location = new System.Drawing.Point(7, 7);
            this.lblClientCode.Name = "lblClientCode";
            this.lblClientCode.Size = new System.Drawing.Size(70, 15);
            this.lblClientCode.TabIndex = 9;
            this.lblClientCode.Text = "Client Code";
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.AutoSize = true;
            this.lblExpirationDate.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lblExpirationDate.ForeColor = System.Drawing.Color.Black;
            this.lblExpirationDate.Location = new System.Drawing.Point(133, 36);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new System.Drawing.Size(74, 17);
            this.lblExpirationDate.TabIndex = 12;
            this.lblExpirationDate.Text = "12/12/2016";
            // 
            // txtClientCode
            // 
            this.txtClientCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtClientCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtClientCode.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtClientCode.ForeColor = System.Drawing.Color.Black;
            this.txtClientCode.Location = new System.Drawing.Point(136, 5);
            this.txtClientCode.Name = "txtClientCode";
            this.txtClientCode.ReadOnly = true;
            this.txtClientCode.Size = new System.Drawing.Size(268, 18);
            this.txtClientCode.TabIndex = 10;
            // 
            // lblExpirationDateLabel
            // 
            this.lblExpirationDateLabel.AutoSize = true;
            this.lblExpirationDateLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpirationDateLabel.ForeColor = System.Drawing.Color.Black;
            this.lblExpirationDateLabel.Location = new System.Drawing.Point(7, 38);
            this.lblExpirationDateLabel.Name = "lblExpirationDateLabel";
            this.lblExpirationDateLabel.Size = new System.Drawing.Size(93, 15);
            this.lblExpirationDateLabel.TabIndex = 11;
            this.lblExpirationDateLabel.Text = "Expiration Date";
            // 
            // pnlUserInfo
            // 
            this.pnlUserInfo.BackColor = System.Drawing.Color.White;
            this.pnlUserInfo.Controls.Add(this.btnSave);
            this.pnlUserInfo.Controls.Add(this.radioUserCorporate);
            this.pnlUserInfo.Controls.Add(this.cmbUserState);
            this.pnlUserInfo.Controls.Add(this.radioUserIndividual);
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
            this.pnlUserInfo.Location = new System.Drawing.Point(12, 148);
            this.pnlUserInfo.Name = "pnlUserInfo";
            this.pnlUserInfo.Size = new System.Drawing.Size(716, 239);
            this.pnlUserInfo.TabIndex = 50;
            this.pnlUserInfo.Visible = false;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(603, 201);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(71, 25);
            this.btnSave.TabIndex = 37;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // radioUserCorporate
            // 
            this.radioUserCorporate.AutoSize = true;
            this.radioUserCorporate.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.radioUserCorporate.Location = new System.Drawing.Point(232, 8);
            this.radioUserCorporate.Name = "radioUserCorporate";
            this.radioUserCorporate.Size = new System.Drawing.Size(86, 21);
            this.radioUserCorporate.TabIndex = 14;
            this.radioUserCorporate.Text = "Corporate";
            this.radioUserCorporate.UseVisualStyleBackColor = true;
            this.radioUserCorporate.CheckedChanged += new System.EventHandler(this.radioUserCorporate_CheckedChanged);
            // 
            // cmbUserState
            // 
            this.cmbUserState.BackColor = System.Drawing.Color.LightGray;
            this.cmbUserState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbUserState.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbUserState.ForeColor = System.Drawing.Color.Black;
            this.cmbUserState.FormattingEnabled = true;
            this.cmbUserState.Location = new System.Drawing.Point(474, 115);
            this.cmbUserState.Name = "cmbUserState";
            this.cmbUserState.Size = new System.Drawing.Size(200, 25);
            this.cmbUserState.TabIndex = 32;
            // 
            // radioUserIndividual
            // 
            this.radioUserIndividual.AutoSize = true;
            this.radioUserIndividual.Checked = true;
            this.radioUserIndividual.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.radioUserIndividual.Location = new System.Drawing.Point(136, 8);
            this.radioUserIndividual.Name = "radioUserIndividual";
            this.radioUserIndividual.Size = new System.Drawing.Size(81, 21);
            this.radioUserIndividual.TabIndex = 13;
            this.radioUserIndividual.TabStop = true;
            this.radioUserIndividual.Text = "Individual";
            this.radioUserIndividual.UseVisualStyleBackColor = true;
            this.radioUserIndividual.CheckedChanged += new System.EventHandler(this.radioUserIndividual_CheckedChanged);
            // 
            // txtUserCompanyName
            // 
            this.txtUserCompanyName.Enabled = false;
            this.txtUserCompanyName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserCompanyName.Location = new System.Drawing.Point(136, 90);
            this.txtUserCompanyName.Name = "txtUserCompanyName";
            this.txtUserCompanyName.Size = new System.Drawing.Size(200, 25);
            this.txtUserCompanyName.TabIndex = 20;
            // 
            // lblUserCompanyName
            // 
            this.lblUserCompanyName.AutoSize = true;
            this.lblUserCompanyName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserCompanyName.Location = new System.Drawing.Point(8, 93);
            this.lblUserCompanyName.Name = "lblUserCompanyName";
            this.lblUserCompanyName.Size = new System.Drawing.Size(94, 15);
            this.lblUserCompanyName.TabIndex = 19;
            this.lblUserCompanyName.Text = "Company Name";
            // 
            // txtUserCity
            // 
            this.txtUserCity.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserCity.Location = new System.Drawing.Point(474, 145);
            this.txtUserCity.Name = "txtUserCity";
            this.txtUserCity.Size = new System.Drawing.Size(200, 25);
            this.txtUserCity.TabIndex = 34;
            // 
            // lblUserCity
            // 
            this.lblUserCity.AutoSize = true;
            this.lblUserCity.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserCity.Location = new System.Drawing.Point(376, 148);
            this.lblUserCity.Name = "lblUserCity";
            this.lblUserCity.Size = new System.Drawing.Size(28, 15);
            this.lblUserCity.TabIndex = 33;
            this.lblUserCity.Text = "City";
            // 
            // lblUserState
            // 
            this.lblUserState.AutoSize = true;
            this.lblUserState.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserState.Location = new System.Drawing.Point(376, 118);
            this.lblUserState.Name = "lblUserState";
            this.lblUserState.Size = new System.Drawing.Size(37, 15);
            this.lblUserState.TabIndex = 31;
            this.lblUserState.Text = "State";
            // 
            // cmbUserCountry
            // 
            this.cmbUserCountry.BackColor = System.Drawing.Color.LightGray;
            this.cmbUserCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserCountry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbUserCountry.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbUserCountry.ForeColor = System.Drawing.Color.Black;
            this.cmbUserCountry.FormattingEnabled = true;
            this.cmbUserCountry.Location = new System.Drawing.Point(474, 85);
            this.cmbUserCountry.Name = "cmbUserCountry";
            this.cmbUserCountry.Size = new System.Drawing.Size(200, 25);
            this.cmbUserCountry.TabIndex = 30;
            this.cmbUserCountry.SelectedIndexChanged += new System.EventHandler(this.cmbUserCountry_SelectedIndexChanged);
            // 
            // lblUserCountry
            // 
            this.lblUserCountry.AutoSize = true;
            this.lblUserCountry.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserCountry.Location = new System.Drawing.Point(376, 88);
            this.lblUserCountry.Name = "lblUserCountry";
            this.lblUserCountry.Size = new System.Drawing.Size(51, 15);
            this.lblUserCountry.TabIndex = 29;
            this.lblUserCountry.Text = "Country";
            // 
            // txtUserPostalCode
            // 
            this.txtUserPostalCode.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserPostalCode.Location = new System.Drawing.Point(474, 173);
            this.txtUserPostalCode.Name = "txtUserPostalCode";
            this.txtUserPostalCode.Size = new System.Drawing.Size(200, 25);
            this.txtUserPostalCode.TabIndex = 36;
            // 
            // lblUserPostalCode
            // 
            this.lblUserPostalCode.AutoSize = true;
            this.lblUserPostalCode.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserPostalCode.Location = new System.Drawing.Point(376, 176);
            this.lblUserPostalCode.Name = "lblUserPostalCode";
            this.lblUserPostalCode.Size = new System.Drawing.Size(71, 15);
            this.lblUserPostalCode.TabIndex = 35;
            this.lblUserPostalCode.Text = "Postal Code";
            // 
            // txtUserAddress
            // 
            this.txtUserAddress.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserAddress.Location = new System.Drawing.Point(474, 34);
            this.txtUserAddress.Multiline = true;
            this.txtUserAddress.Name = "txtUserAddress";
            this.txtUserAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUserAddress.Size = new System.Drawing.Size(200, 47);
            this.txtUserAddress.TabIndex = 28;
            // 
            // lblUserAddress
            // 
            this.lblUserAddress.AutoSize = true;
            this.lblUserAddress.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserAddress.Location = new System.Drawing.Point(376, 37);
            this.lblUserAddress.Name = "lblUserAddress";
            this.lblUserAddress.Size = new System.Drawing.Size(51, 15);
            this.lblUserAddress.TabIndex = 27;
            this.lblUserAddress.Text = "Address";
            // 
            // txtUserPhone
            // 
            this.txtUserPhone.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserPhone.Location = new System.Drawing.Point(136, 174);
            this.txtUserPhone.Name = "txtUserPhone";
            this.txtUserPhone.Size = new System.Drawing.Size(200, 25);
            this.txtUserPhone.TabIndex = 26;
            // 
            // lblUserPhone
            // 
            this.lblUserPhone.AutoSize = true;
            this.lblUserPhone.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserPhone.Location = new System.Drawing.Point(8, 177);
            this.lblUserPhone.Name = "lblUserPhone";
            this.lblUserPhone.Size = new System.Drawing.Size(42, 15);
            this.lblUserPhone.TabIndex = 25;
            this.lblUserPhone.Text = "Phone";
            // 
            // txtUserPassword
            // 
            this.txtUserPassword.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserPassword.Location = new System.Drawing.Point(136, 146);
            this.txtUserPassword.Name = "txtUserPassword";
            this.txtUserPassword.Size = new System.Drawing.Size(200, 25);
            this.txtUserPassword.TabIndex = 24;
            this.txtUserPassword.UseSystemPasswordChar = true;
            // 
            // lblUserPassword
            // 
            this.lblUserPassword.AutoSize = true;
            this.lblUserPassword.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserPassword.Location = new System.Drawing.Point(8, 149);
            this.lblUserPassword.Name = "lblUserPassword";
            this.lblUserPassword.Size = new System.Drawing.Size(59, 15);
            this.lblUserPassword.TabIndex = 23;
            this.lblUserPassword.Text = "Password";
            // 
            // txtUserLastName
            // 
            this.txtUserLastName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserLastName.Location = new System.Drawing.Point(136, 62);
            this.txtUserLastName.Name = "txtUserLastName";
            this.txtUserLastName.Size = new System.Drawing.Size(200, 25);
            this.txtUserLastName.TabIndex = 18;
            // 
            // lblUserLastName
            // 
            this.lblUserLastName.AutoSize = true;
            this.lblUserLastName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserLastName.Location = new System.Drawing.Point(8, 65);
            this.lblUserLastName.Name = "lblUserLastName";
            this.lblUserLastName.Size = new System.Drawing.Size(65, 15);
            this.lblUserLastName.TabIndex = 17;
            this.lblUserLastName.Text = "Last Name";
            // 
            // txtUserFirstName
            // 
            this.txtUserFirstName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserFirstName.Location = new System.Drawing.Point(136, 34);
            this.txtUserFirstName.Name = "txtUserFirstName";
            this.txtUserFirstName.Size = new System.Drawing.Size(200, 25);
            this.txtUserFirstName.TabIndex = 16;
            // 
            // lblUserFirstName
            // 
            this.lblUserFirstName.AutoSize = true;
            this.lblUserFirstName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserFirstName.Location = new System.Drawing.Point(8, 37);
            this.lblUserFirstName.Name = "lblUserFirstName";
            this.lblUserFirstName.Size = new System.Drawing.Size(67, 15);
            this.lblUserFirstName.TabIndex = 15;
            this.lblUserFirstName.Text = "First Name";
            // 
            // txtUserEmailAddress
            // 
            this.txtUserEmailAddress.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtUserEmailAddress.Location = new System.Drawing.Point(136, 118);
            this.txtUserEmailAddress.Name = "txtUserEmailAddress";
            this.txtUserEmailAddress.Size = new System.Drawing.Size(200, 25);
            this.txtUserEmailAddress.TabIndex = 22;
            // 
            // lblUserEmailAddress
            // 
            this.lblUserEmailAddress.AutoSize = true;
            this.lblUserEmailAddress.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserEmailAddress.Location = new System.Drawing.Point(8, 121);
            this.lblUserEmailAddress.Name = "lblUserEmailAddress";
            this.lblUserEmailAddress.Size = new System.Drawing.Size(83, 15);
            this.lblUserEmailAddress.TabIndex = 21;
            this.lblUserEmailAddress.Text = "Email Address";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // frmLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(733, 393);
            this.Controls.Add(this.pnlSelection);
            this.Controls.Add(this.pnlRegister);
            this.Controls.Add(this.pnlLicenseInfo);
            this.Controls.Add(this.pnlUserInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormLicense";
            this.Controls.SetChildIndex(this.pnlUserInfo, 0);
            this.Controls.SetChildIndex(this.pnlLicenseInfo, 0);
            this.Controls.SetChildIndex(this.pnlRegister, 0);
            this.Controls.SetChildIndex(this.pnlSelection, 0);
            this.pnlSelection.ResumeLayout(false);
            this.pnlSelection.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlRegister.ResumeLayout(false);
            this.pnlRegister.PerformLayout();
            this.pnlLicenseInfo.ResumeLayout(false);
            this.pnlLicenseInfo.PerformLayout();
            this.pnlUserInfo.ResumeLayout(false);
            this.pnlUserInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.Label lblClientCode;
        private System.Windows.Forms.TextBox txtClientCode;
        private System.Windows.Forms.Label lblExpirationDate;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Label lblExpirationDateLabel;
        private System.Windows.Forms.Panel pnlUserInfo;
        private System.Windows.Forms.RadioButton radioUserCorporate;
        public System.Windows.Forms.ComboBox cmbUserState;
        private System.Windows.Forms.RadioButton radioUserIndividual;
        private System.Windows.Forms.TextBox txtUserCompanyName;
        private System.Windows.Forms.Label lblUserCompanyName;
        private System.Windows.Forms.TextBox txtUserCity;
        private System.Windows.Forms.Label lblUserCity;
        private System.Windows.Forms.Label lblUserState;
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
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlLicenseInfo;
        private System.Windows.Forms.Panel pnlRegister;
        private System.Windows.Forms.LinkLabel linkBuyNow;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioRegister;
        private System.Windows.Forms.RadioButton radioTrial;
        private System.Windows.Forms.Panel pnlSelection;
        private System.Windows.Forms.LinkLabel linkCam;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}

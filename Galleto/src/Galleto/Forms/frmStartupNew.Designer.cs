namespace Galleto.Forms
{
    partial class frmStartupNew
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStartupNew));
            this.lblDatabaseCheck = new System.Windows.Forms.Label();
            this.lblAutostartCheck = new System.Windows.Forms.Label();
            this.lblOutlookCheckResult = new System.Windows.Forms.Label();
            this.lblDatabaseCheckResult = new System.Windows.Forms.Label();
            this.lblAutostartCheckResult = new System.Windows.Forms.Label();
            this.linkRecheck = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbxClose = new System.Windows.Forms.PictureBox();
            this.lblOutlookCheck = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linkInternetConnectionCheckResult = new System.Windows.Forms.LinkLabel();
            this.linkLicenseCheckResult = new System.Windows.Forms.LinkLabel();
            this.linkOutlookProfileCheckResult = new System.Windows.Forms.LinkLabel();
            this.lblInternetCheck = new System.Windows.Forms.Label();
            this.lblLicenseCheck = new System.Windows.Forms.Label();
            this.lblOutlookProfileCheck = new System.Windows.Forms.Label();
            this.linkSettings = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDatabaseCheck
            // 
            this.lblDatabaseCheck.AutoSize = true;
            this.lblDatabaseCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDatabaseCheck.ForeColor = System.Drawing.Color.LightGray;
            this.lblDatabaseCheck.Location = new System.Drawing.Point(21, 23);
            this.lblDatabaseCheck.Name = "lblDatabaseCheck";
            this.lblDatabaseCheck.Size = new System.Drawing.Size(91, 15);
            this.lblDatabaseCheck.TabIndex = 1;
            this.lblDatabaseCheck.Text = "Database Check";
            // 
            // lblAutostartCheck
            // 
            this.lblAutostartCheck.AutoSize = true;
            this.lblAutostartCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAutostartCheck.ForeColor = System.Drawing.Color.LightGray;
            this.lblAutostartCheck.Location = new System.Drawing.Point(21, 173);
            this.lblAutostartCheck.Name = "lblAutostartCheck";
            this.lblAutostartCheck.Size = new System.Drawing.Size(92, 15);
            this.lblAutostartCheck.TabIndex = 11;
            this.lblAutostartCheck.Text = "Autostart Check";
            // 
            // lblOutlookCheckResult
            // 
            this.lblOutlookCheckResult.AutoSize = true;
            this.lblOutlookCheckResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblOutlookCheckResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblOutlookCheckResult.Location = new System.Drawing.Point(215, 113);
            this.lblOutlookCheckResult.Name = "lblOutlookCheckResult";
            this.lblOutlookCheckResult.Size = new System.Drawing.Size(30, 15);
            this.lblOutlookCheckResult.TabIndex = 8;
            this.lblOutlookCheckResult.Text = "pass";
            this.lblOutlookCheckResult.Visible = false;
            // 
            // lblDatabaseCheckResult
            // 
            this.lblDatabaseCheckResult.AutoSize = true;
            this.lblDatabaseCheckResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblDatabaseCheckResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblDatabaseCheckResult.Location = new System.Drawing.Point(215, 23);
            this.lblDatabaseCheckResult.Name = "lblDatabaseCheckResult";
            this.lblDatabaseCheckResult.Size = new System.Drawing.Size(30, 15);
            this.lblDatabaseCheckResult.TabIndex = 2;
            this.lblDatabaseCheckResult.Text = "pass";
            this.lblDatabaseCheckResult.Visible = false;
            // 
            // lblAutostartCheckResult
            // 
            this.lblAutostartCheckResult.AutoSize = true;
            this.lblAutostartCheckResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblAutostartCheckResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblAutostartCheckResult.Location = new System.Drawing.Point(215, 173);
            this.lblAutostartCheckResult.Name = "lblAutostartCheckResult";
            this.lblAutostartCheckResult.Size = new System.Drawing.Size(30, 15);
            this.lblAutostartCheckResult.TabIndex = 12;
            this.lblAutostartCheckResult.Text = "pass";
            this.lblAutostartCheckResult.Visible = false;
            // 
            // linkRecheck
            // 
            this.linkRecheck.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkRecheck.AutoSize = true;
            this.linkRecheck.Font = new System.Drawing.Font("Segoe UI", 15.75F);
            this.linkRecheck.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.linkRecheck.Location = new System.Drawing.Point(17, 200);
            this.linkRecheck.Name = "linkRecheck";
            this.linkRecheck.Size = new System.Drawing.Size(90, 30);
            this.linkRecheck.TabIndex = 13;
            this.linkRecheck.TabStop = true;
            this.linkRecheck.Text = "Recheck";
            this.linkRecheck.Visible = false;
            this.linkRecheck.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRecheck_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.panel1.Location = new System.Drawing.Point(187, 252);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 35);
            this.panel1.TabIndex = 34;
            // 
            // pbxClose
            // 
            this.pbxClose.BackColor = System.Drawing.Color.Transparent;
            this.pbxClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbxClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxClose.Image = ((System.Drawing.Image)(resources.GetObject("pbxClose.Image")));
            this.pbxClose.Location = new System.Drawing.Point(367, 1);
            this.pbxClose.Name = "pbxClose";
            this.pbxClose.Size = new System.Drawing.Size(24, 24);
            this.pbxClose.TabIndex = 40;
            this.pbxClose.TabStop = false;
            this.pbxClose.Click += new System.EventHandler(this.pbxClose_Click);
            // 
            // lblOutlookCheck
            // 
            this.lblOutlookCheck.AutoSize = true;
            this.lblOutlookCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutlookCheck.ForeColor = System.Drawing.Color.LightGray;
            this.lblOutlookCheck.Location = new System.Drawing.Point(21, 113);
            this.lblOutlookCheck.Name = "lblOutlookCheck";
            this.lblOutlookCheck.Size = new System.Drawing.Size(86, 15);
            this.lblOutlookCheck.TabIndex = 7;
            this.lblOutlookCheck.Text = "Outlook Check";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Galleto.Properties.Resources.setupLogo;
            this.pictureBox1.Location = new System.Drawing.Point(24, 250);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(157, 50);
            this.pictureBox1.TabIndex = 42;
            this.pictureBox1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.panel2.Location = new System.Drawing.Point(0, 252);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(18, 35);
            this.panel2.TabIndex = 35;
            // 
            // linkInternetConnectionCheckResult
            // 
            this.linkInternetConnectionCheckResult.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkInternetConnectionCheckResult.AutoSize = true;
            this.linkInternetConnectionCheckResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.linkInternetConnectionCheckResult.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkInternetConnectionCheckResult.Location = new System.Drawing.Point(215, 53);
            this.linkInternetConnectionCheckResult.Name = "linkInternetConnectionCheckResult";
            this.linkInternetConnectionCheckResult.Size = new System.Drawing.Size(24, 15);
            this.linkInternetConnectionCheckResult.TabIndex = 43;
            this.linkInternetConnectionCheckResult.TabStop = true;
            this.linkInternetConnectionCheckResult.Text = "fail";
            this.linkInternetConnectionCheckResult.Visible = false;
            this.linkInternetConnectionCheckResult.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInternetConnectionCheckResult_LinkClicked);
            // 
            // linkLicenseCheckResult
            // 
            this.linkLicenseCheckResult.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkLicenseCheckResult.AutoSize = true;
            this.linkLicenseCheckResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.linkLicenseCheckResult.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.linkLicenseCheckResult.Location = new System.Drawing.Point(215, 83);
            this.linkLicenseCheckResult.Name = "linkLicenseCheckResult";
            this.linkLicenseCheckResult.Size = new System.Drawing.Size(30, 15);
            this.linkLicenseCheckResult.TabIndex = 44;
            this.linkLicenseCheckResult.TabStop = true;
            this.linkLicenseCheckResult.Text = "pass";
            this.linkLicenseCheckResult.Visible = false;
            this.linkLicenseCheckResult.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLicenseCheckResult_LinkClicked);
            // 
            // linkOutlookProfileCheckResult
            // 
            this.linkOutlookProfileCheckResult.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkOutlookProfileCheckResult.AutoSize = true;
            this.linkOutlookProfileCheckResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.linkOutlookProfileCheckResult.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.linkOutlookProfileCheckResult.Location = new System.Drawing.Point(215, 143);
            this.linkOutlookProfileCheckResult.Name = "linkOutlookProfileCheckResult";
            this.linkOutlookProfileCheckResult.Size = new System.Drawing.Size(30, 15);
            this.linkOutlookProfileCheckResult.TabIndex = 45;
            this.linkOutlookProfileCheckResult.TabStop = true;
            this.linkOutlookProfileCheckResult.Text = "pass";
            this.linkOutlookProfileCheckResult.Visible = false;
            this.linkOutlookProfileCheckResult.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOutlookProfileCheckResult_LinkClicked);
            // 
            // lblInternetCheck
            // 
            this.lblInternetCheck.AutoSize = true;
            this.lblInternetCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInternetCheck.ForeColor = System.Drawing.Color.LightGray;
            this.lblInternetCheck.Location = new System.Drawing.Point(21, 53);
            this.lblInternetCheck.Name = "lblInternetCheck";
            this.lblInternetCheck.Size = new System.Drawing.Size(84, 15);
            this.lblInternetCheck.TabIndex = 46;
            this.lblInternetCheck.Text = "Internet Check";
            // 
            // lblLicenseCheck
            // 
            this.lblLicenseCheck.AutoSize = true;
            this.lblLicenseCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseCheck.ForeColor = System.Drawing.Color.LightGray;
            this.lblLicenseCheck.Location = new System.Drawing.Point(21, 83);
            this.lblLicenseCheck.Name = "lblLicenseCheck";
            this.lblLicenseCheck.Size = new System.Drawing.Size(82, 15);
            this.lblLicenseCheck.TabIndex = 47;
            this.lblLicenseCheck.Text = "License Check";
            // 
            // lblOutlookProfileCheck
            // 
            this.lblOutlookProfileCheck.AutoSize = true;
            this.lblOutlookProfileCheck.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutlookProfileCheck.ForeColor = System.Drawing.Color.LightGray;
            this.lblOutlookProfileCheck.Location = new System.Drawing.Point(21, 143);
            this.lblOutlookProfileCheck.Name = "lblOutlookProfileCheck";
            this.lblOutlookProfileCheck.Size = new System.Drawing.Size(123, 15);
            this.lblOutlookProfileCheck.TabIndex = 48;
            this.lblOutlookProfileCheck.Text = "Outlook Profile Check";
            // 
            // linkSettings
            // 
            this.linkSettings.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.linkSettings.AutoSize = true;
            this.linkSettings.Font = new System.Drawing.Font("Segoe UI", 15.75F);
            this.linkSettings.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.linkSettings.Location = new System.Drawing.Point(213, 200);
            this.linkSettings.Name = "linkSettings";
            this.linkSettings.Size = new System.Drawing.Size(90, 30);
            this.linkSettings.TabIndex = 49;
            this.linkSettings.TabStop = true;
            this.linkSettings.Text = "Recheck";
            this.linkSettings.Visible = false;
            this.linkSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSettings_LinkClicked);
            // 
            // frmStartupNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(393, 306);
            this.Controls.Add(this.linkSettings);
            this.Controls.Add(this.lblOutlookProfileCheck);
            this.Controls.Add(this.lblLicenseCheck);
            this.Controls.Add(this.lblInternetCheck);
            this.Controls.Add(this.linkOutlookProfileCheckResult);
            this.Controls.Add(this.linkLicenseCheckResult);
            this.Controls.Add(this.linkInternetConnectionCheckResult);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblOutlookCheck);
            this.Controls.Add(this.pbxClose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.linkRecheck);
            this.Controls.Add(this.lblAutostartCheckResult);
            this.Controls.Add(this.lblDatabaseCheckResult);
            this.Controls.Add(this.lblOutlookCheckResult);
            this.Controls.Add(this.lblAutostartCheck);
            this.Controls.Add(this.lblDatabaseCheck);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmStartupNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.SetChildIndex(this.lblDatabaseCheck, 0);
            this.Controls.SetChildIndex(this.lblAutostartCheck, 0);
            this.Controls.SetChildIndex(this.lblOutlookCheckResult, 0);
            this.Controls.SetChildIndex(this.lblDatabaseCheckResult, 0);
            this.Controls.SetChildIndex(this.lblAutostartCheckResult, 0);
            this.Controls.SetChildIndex(this.linkRecheck, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pbxClose, 0);
            this.Controls.SetChildIndex(this.lblOutlookCheck, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.linkInternetConnectionCheckResult, 0);
            this.Controls.SetChildIndex(this.linkLicenseCheckResult, 0);
            this.Controls.SetChildIndex(this.linkOutlookProfileCheckResult, 0);
            this.Controls.SetChildIndex(this.lblInternetCheck, 0);
            this.Controls.SetChildIndex(this.lblLicenseCheck, 0);
            this.Controls.SetChildIndex(this.lblOutlookProfileCheck, 0);
            this.Controls.SetChildIndex(this.linkSettings, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDatabaseCheck;
        private System.Windows.Forms.Label lblAutostartCheck;
        private System.Windows.Forms.Label lblOutlookCheckResult;
        private System.Windows.Forms.Label lblDatabaseCheckResult;
        private System.Windows.Forms.Label lblAutostartCheckResult;
        private System.Windows.Forms.LinkLabel linkRecheck;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pbxClose;
        private System.Windows.Forms.Label lblOutlookCheck;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.LinkLabel linkInternetConnectionCheckResult;
        private System.Windows.Forms.LinkLabel linkLicenseCheckResult;
        private System.Windows.Forms.LinkLabel linkOutlookProfileCheckResult;
        private System.Windows.Forms.Label lblInternetCheck;
        private System.Windows.Forms.Label lblLicenseCheck;
        private System.Windows.Forms.Label lblOutlookProfileCheck;
        private System.Windows.Forms.LinkLabel linkSettings;
    }
}

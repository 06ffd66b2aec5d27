namespace Galleto.Forms
{
    partial class frmBasicConfiguration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBasicConfiguration));
            this.chkRememberMe = new System.Windows.Forms.CheckBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.chkUseSSL = new System.Windows.Forms.CheckBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lbl2nd = new System.Windows.Forms.Label();
            this.lbl1nd = new System.Windows.Forms.Label();
            this.gbxConfiguration = new System.Windows.Forms.GroupBox();
            this.pnlFolderConfiguration = new System.Windows.Forms.Panel();
            this.dgFolder = new CustomDataGridView();
            this.lblPathDel1 = new System.Windows.Forms.Label();
            this.lblPath2 = new System.Windows.Forms.Label();
            this.lblPath1 = new System.Windows.Forms.Label();
            this.pbLoading = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.pbxFormBg = new System.Windows.Forms.PictureBox();
            this.gbxConfiguration.SuspendLayout();
            this.pnlFolderConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFormBg)).BeginInit();
            this.SuspendLayout();
            // 
            // chkRememberMe
            // 
            this.chkRememberMe.AutoSize = true;
            this.chkRememberMe.Location = new System.Drawing.Point(139, 192);
            this.chkRememberMe.Name = "chkRememberMe";
            this.chkRememberMe.Size = new System.Drawing.Size(95, 17);
            this.chkRememberMe.TabIndex = 59;
            this.chkRememberMe.Text = "Remember Me";
            this.chkRememberMe.UseVisualStyleBackColor = true;
            this.chkRememberMe.Click += new System.EventHandler(this.chkRememberMe_Click);
            // 
            // txtServer
            // 
            this.txtServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtServer.Location = new System.Drawing.Point(139, 46);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(419, 27);
            this.txtServer.TabIndex = 2;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(21, 54);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(55, 13);
            this.lblServer.TabIndex = 58;
            this.lblServer.Text = "Hostname";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtPassword.Location = new System.Drawing.Point(139, 151);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(419, 27);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(22, 158);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 56;
            this.lblPassword.Text = "Password";
            // 
            // txtUsername
            // 
            this.txtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtUsername.Location = new System.Drawing.Point(139, 113);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(419, 27);
            this.txtUsername.TabIndex = 4;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(21, 120);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(55, 13);
            this.lblUsername.TabIndex = 54;
            this.lblUsername.Text = "Username";
            // 
            // txtPort
            // 
            this.txtPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtPort.Location = new System.Drawing.Point(139, 80);
            this.txtPort.MaxLength = 5;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(54, 27);
            this.txtPort.TabIndex = 3;
            // 
            // chkUseSSL
            // 
            this.chkUseSSL.AutoSize = true;
            this.chkUseSSL.Location = new System.Drawing.Point(139, 23);
            this.chkUseSSL.Name = "chkUseSSL";
            this.chkUseSSL.Size = new System.Drawing.Size(68, 17);
            this.chkUseSSL.TabIndex = 61;
            this.chkUseSSL.Text = "Use SSL";
            this.chkUseSSL.UseVisualStyleBackColor = true;
            this.chkUseSSL.CheckedChanged += new System.EventHandler(this.chkUseSSL_CheckedChanged);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(21, 87);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 62;
            this.lblPort.Text = "Port";
            // 
            // lbl2nd
            // 
            this.lbl2nd.BackColor = System.Drawing.Color.SlateGray;
            this.lbl2nd.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lbl2nd.ForeColor = System.Drawing.Color.White;
            this.lbl2nd.Location = new System.Drawing.Point(210, 89);
            this.lbl2nd.Name = "lbl2nd";
            this.lbl2nd.Size = new System.Drawing.Size(100, 8);
            this.lbl2nd.TabIndex = 67;
            this.lbl2nd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl1nd
            // 
            this.lbl1nd.BackColor = System.Drawing.Color.OliveDrab;
            this.lbl1nd.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lbl1nd.ForeColor = System.Drawing.Color.White;
            this.lbl1nd.Location = new System.Drawing.Point(103, 89);
            this.lbl1nd.Name = "lbl1nd";
            this.lbl1nd.Size = new System.Drawing.Size(100, 8);
            this.lbl1nd.TabIndex = 66;
            this.lbl1nd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbxConfiguration
            // 
            this.gbxConfiguration.Controls.Add(this.lblServer);
            this.gbxConfiguration.Controls.Add(this.lblUsername);
            this.gbxConfiguration.Controls.Add(this.txtUsername);
            this.gbxConfiguration.Controls.Add(this.lblPassword);
            this.gbxConfiguration.Controls.Add(this.txtPassword);
            this.gbxConfiguration.Controls.Add(this.lblPort);
            this.gbxConfiguration.Controls.Add(this.txtServer);
            this.gbxConfiguration.Controls.Add(this.chkUseSSL);
            this.gbxConfiguration.Controls.Add(this.chkRememberMe);
            this.gbxConfiguration.Controls.Add(this.txtPort);
            this.gbxConfiguration.Location = new System.Drawing.Point(105, 121);
            this.gbxConfiguration.Name = "gbxConfiguration";
            this.gbxConfiguration.Size = new System.Drawing.Size(709, 256);
            this.gbxConfiguration.TabIndex = 68;
            this.gbxConfiguration.TabStop = false;
            this.gbxConfiguration.Text = "Configuration";
            // 
            // pnlFolderConfiguration
            // 
            this.pnlFolderConfiguration.Controls.Add(this.dgFolder);
            this.pnlFolderConfiguration.Location = new System.Drawing.Point(122, 469);
            this.pnlFolderConfiguration.Name = "pnlFolderConfiguration";
            this.pnlFolderConfiguration.Size = new System.Drawing.Size(723, 231);
            this.pnlFolderConfiguration.TabIndex = 70;
            this.pnlFolderConfiguration.Visible = false;
            // 
            // dgFolder
            // 
            this.dgFolder.BackgroundColor = System.Drawing.Color.LightGray;
            columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgFolder.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dgFolder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgFolder.DefaultCellStyle = defaultCellStyle;
            this.dgFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgFolder.GridColor = System.Drawing.Color.DarkGray;
            this.dgFolder.Location = new System.Drawing.Point(0, 0);
            this.dgFolder.Name = "dgFolder";
            rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgFolder.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dgFolder.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgFolder.ShowCellErrors = false;
            this.dgFolder.ShowRowErrors = false;
            this.dgFolder.Size = new System.Drawing.Size(723, 231);
            this.dgFolder.TabIndex = 2;
            this.dgFolder.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFolder_CellClick);
            // 
            // lblPathDel1
            // 
            this.lblPathDel1.AutoSize = true;
            this.lblPathDel1.BackColor = System.Drawing.Color.Transparent;
            this.lblPathDel1.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPathDel1.ForeColor = System.Drawing.Color.LightGray;
            this.lblPathDel1.Location = new System.Drawing.Point(202, 27);
            this.lblPathDel1.Name = "lblPathDel1";
            this.lblPathDel1.Size = new System.Drawing.Size(15, 22);
            this.lblPathDel1.TabIndex = 77;
            this.lblPathDel1.Text = "/";
            // 
            // lblPath2
            // 
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = System.Drawing.Color.Transparent;
            this.lblPath2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath2.ForeColor = System.Drawing.Color.LightGray;
            this.lblPath2.Location = new System.Drawing.Point(217, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new System.Drawing.Size(174, 22);
            this.lblPath2.TabIndex = 76;
            this.lblPath2.Text = "Basic Configuration";
            // 
            // lblPath1
            // 
            this.lblPath1.AutoSize = true;
            this.lblPath1.BackColor = System.Drawing.Color.Transparent;
            this.lblPath1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPath1.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath1.ForeColor = System.Drawing.Color.SkyBlue;
            this.lblPath1.Location = new System.Drawing.Point(80, 27);
            this.lblPath1.Name = "lblPath1";
            this.lblPath1.Size = new System.Drawing.Size(122, 22);
            this.lblPath1.TabIndex = 75;
            this.lblPath1.Text = "Configuration";
            this.lblPath1.Click += new System.EventHandler(this.lblPath1_Click);
            // 
            // pbLoading
            // 
            this.pbLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLoading.BackColor = System.Drawing.Color.Gray;
            this.pbLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLoading.Image = global::Galleto.Properties.Resources.loading_bar;
            this.pbLoading.Location = new System.Drawing.Point(244, 706);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new System.Drawing.Size(456, 585);
            this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLoading.TabIndex = 69;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Image = global::Galleto.Properties.Resources.save;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(610, 396);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.TabIndex = 73;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "Save";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevious.Image")));
            this.btnPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrevious.Location = new System.Drawing.Point(105, 396);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(90, 23);
            this.btnPrevious.TabIndex = 71;
            this.btnPrevious.TabStop = false;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(724, 396);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 65;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnConnect.Image")));
            this.btnConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConnect.Location = new System.Drawing.Point(602, 396);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(98, 23);
            this.btnConnect.TabIndex = 64;
            this.btnConnect.TabStop = false;
            this.btnConnect.Text = "Connect";
            this.btnConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // pbxFormBg
            // 
            this.pbxFormBg.Image = ((System.Drawing.Image)(resources.GetObject("pbxFormBg.Image")));
            this.pbxFormBg.Location = new System.Drawing.Point(50, 48);
            this.pbxFormBg.Name = "pbxFormBg";
            this.pbxFormBg.Size = new System.Drawing.Size(628, 393);
            this.pbxFormBg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxFormBg.TabIndex = 78;
            this.pbxFormBg.TabStop = false;
            // 
            // frmBasicConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(911, 753);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.pnlFolderConfiguration);
            this.Controls.Add(this.gbxConfiguration);
            this.Controls.Add(this.lbl2nd);
            this.Controls.Add(this.lbl1nd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.pbxFormBg);
            this.Name = "frmBasicConfiguration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBasicConfiguration_FormClosing);
            this.gbxConfiguration.ResumeLayout(false);
            this.gbxConfiguration.PerformLayout();
            this.pnlFolderConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFormBg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkRememberMe;
        public System.Windows.Forms.TextBox txtServer;
        public System.Windows.Forms.Label lblServer;
        public System.Windows.Forms.TextBox txtPassword;
        public System.Windows.Forms.Label lblPassword;
        public System.Windows.Forms.TextBox txtUsername;
        public System.Windows.Forms.Label lblUsername;
        public System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.CheckBox chkUseSSL;
        public System.Windows.Forms.Label lblPort;
        public System.Windows.Forms.Button btnConnect;
        public System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbl2nd;
        private System.Windows.Forms.Label lbl1nd;
        private System.Windows.Forms.GroupBox gbxConfiguration;
        private System.Windows.Forms.PictureBox pbLoading;
        private System.Windows.Forms.Panel pnlFolderConfiguration;
        private CustomDataGridView dgFolder;
        public System.Windows.Forms.Button btnPrevious;
        public System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblPathDel1;
        private System.Windows.Forms.Label lblPath2;
        private System.Windows.Forms.Label lblPath1;
        private System.Windows.Forms.PictureBox pbxFormBg;
    }
}

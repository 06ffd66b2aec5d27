namespace Galleto.Forms
{
	public partial class frmNewFolder: System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ComboBox cbOutlookFolder;
		public System.Windows.Forms.Label lblLocalFolder;
		public System.Windows.Forms.Label lblRemoteUrl;
		public System.Windows.Forms.TextBox txtDavFolderUrl;
		public System.Windows.Forms.TextBox txtUsername;
		public System.Windows.Forms.Label lblUsername;
		public System.Windows.Forms.TextBox txtPassword;
		public System.Windows.Forms.Label lblPassword;
		public System.Windows.Forms.Button btnSave;
		public System.Windows.Forms.Button btnRefresh;
		public System.Windows.Forms.Label lblTransferType;
		public System.Windows.Forms.ComboBox cbTransferType;
		public System.Windows.Forms.Button btnTestConnection;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.TextBox txtDavFolderDisplayName;
		public System.Windows.Forms.Label lblRemoteDisplayName;
		private System.Windows.Forms.Label lblPathDel2;
		private System.Windows.Forms.Label lblPath2;
		private System.Windows.Forms.Label lblPathDel1;
		private System.Windows.Forms.Label lblPath3;
		private System.Windows.Forms.Label lblPath1;
		private System.Windows.Forms.PictureBox pbxFornBg;
		public System.Windows.Forms.Button btnCreateFolder;
		private System.Windows.Forms.PictureBox pbLoading;
		private string addedMessage;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewFolder));
			this.cbOutlookFolder = new System.Windows.Forms.ComboBox();
			this.lblLocalFolder = new System.Windows.Forms.Label();
			this.lblRemoteUrl = new System.Windows.Forms.Label();
			this.txtDavFolderUrl = new System.Windows.Forms.TextBox();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblTransferType = new System.Windows.Forms.Label();
			this.cbTransferType = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.txtDavFolderDisplayName = new System.Windows.Forms.TextBox();
			this.lblRemoteDisplayName = new System.Windows.Forms.Label();
			this.lblPathDel2 = new System.Windows.Forms.Label();
			this.lblPath2 = new System.Windows.Forms.Label();
			this.lblPathDel1 = new System.Windows.Forms.Label();
			this.lblPath3 = new System.Windows.Forms.Label();
			this.lblPath1 = new System.Windows.Forms.Label();
			this.pbxFornBg = new System.Windows.Forms.PictureBox();
			this.btnCreateFolder = new System.Windows.Forms.Button();
			this.pbLoading = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
			this.SuspendLayout();
			//
			//cbOutlookFolder
			//
			this.cbOutlookFolder.BackColor = System.Drawing.Color.Gainsboro;
			this.cbOutlookFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOutlookFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbOutlookFolder.ForeColor = System.Drawing.Color.Black;
			this.cbOutlookFolder.FormattingEnabled = true;
			this.cbOutlookFolder.Location = new System.Drawing.Point(105, 104);
			this.cbOutlookFolder.Name = "cbOutlookFolder";
			this.cbOutlookFolder.Size = new System.Drawing.Size(254, 21);
			this.cbOutlookFolder.TabIndex = 16;
			//
			//lblLocalFolder
			//
			this.lblLocalFolder.AutoSize = true;
			this.lblLocalFolder.Location = new System.Drawing.Point(102, 88);
			this.lblLocalFolder.Name = "lblLocalFolder";
			this.lblLocalFolder.Size = new System.Drawing.Size(121, 13);
			this.lblLocalFolder.TabIndex = 17;
			this.lblLocalFolder.Text = "Outlook Calendar Folder";
			//
			//lblRemoteUrl
			//
			this.lblRemoteUrl.AutoSize = true;
			this.lblRemoteUrl.Location = new System.Drawing.Point(102, 135);
			this.lblRemoteUrl.Name = "lblRemoteUrl";
			this.lblRemoteUrl.Size = new System.Drawing.Size(99, 13);
			this.lblRemoteUrl.TabIndex = 18;
			this.lblRemoteUrl.Text = "DAV Calendar URL";
			//
			//txtDavFolderUrl
			//
			this.txtDavFolderUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDavFolderUrl.Location = new System.Drawing.Point(105, 151);
			this.txtDavFolderUrl.Name = "txtDavFolderUrl";
			this.txtDavFolderUrl.Size = new System.Drawing.Size(567, 20);
			this.txtDavFolderUrl.TabIndex = 19;
			//
			//txtUsername
			//
			this.txtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUsername.Location = new System.Drawing.Point(105, 237);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(254, 20);
			this.txtUsername.TabIndex = 21;
			//
			//lblUsername
			//
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new System.Drawing.Point(102, 221);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(55, 13);
			this.lblUsername.TabIndex = 20;
			this.lblUsername.Text = "Username";
			//
			//txtPassword
			//
			this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPassword.Location = new System.Drawing.Point(105, 284);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(254, 20);
			this.txtPassword.TabIndex = 23;
			this.txtPassword.UseSystemPasswordChar = true;
			//
			//lblPassword
			//
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(102, 268);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(53, 13);
			this.lblPassword.TabIndex = 22;
			this.lblPassword.Text = "Password";
			//
			//lblTransferType
			//
			this.lblTransferType.AutoSize = true;
			this.lblTransferType.Location = new System.Drawing.Point(102, 315);
			this.lblTransferType.Name = "lblTransferType";
			this.lblTransferType.Size = new System.Drawing.Size(73, 13);
			this.lblTransferType.TabIndex = 36;
			this.lblTransferType.Text = "Transfer Type";
			//
			//cbTransferType
			//
			this.cbTransferType.BackColor = System.Drawing.Color.Gainsboro;
			this.cbTransferType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTransferType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbTransferType.ForeColor = System.Drawing.Color.Black;
			this.cbTransferType.FormattingEnabled = true;
			this.cbTransferType.Location = new System.Drawing.Point(105, 335);
			this.cbTransferType.Name = "cbTransferType";
			this.cbTransferType.Size = new System.Drawing.Size(367, 21);
			this.cbTransferType.TabIndex = 37;
			//
			//btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Image = (System.Drawing.Image)resources.GetObject("btnCancel.Image");
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new System.Drawing.Point(382, 375);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(117, 23);
			this.btnCancel.TabIndex = 40;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			//btnTestConnection
			//
			this.btnTestConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTestConnection.Image = (System.Drawing.Image)resources.GetObject("btnTestConnection.Image");
			this.btnTestConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnTestConnection.Location = new System.Drawing.Point(105, 375);
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.Size = new System.Drawing.Size(136, 23);
			this.btnTestConnection.TabIndex = 39;
			this.btnTestConnection.TabStop = false;
			this.btnTestConnection.Text = "Test Connection";
			this.btnTestConnection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			//
			//btnRefresh
			//
			this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRefresh.Image = global::Galleto.Properties.Resources.refresh;
			this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRefresh.Location = new System.Drawing.Point(367, 103);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(105, 23);
			this.btnRefresh.TabIndex = 35;
			this.btnRefresh.TabStop = false;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			//
			//btnSave
			//
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.Image = global::Galleto.Properties.Resources.save;
			this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSave.Location = new System.Drawing.Point(253, 375);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(117, 23);
			this.btnSave.TabIndex = 24;
			this.btnSave.TabStop = false;
			this.btnSave.Text = "Save";
			this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			//
			//txtDavFolderDisplayName
			//
			this.txtDavFolderDisplayName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDavFolderDisplayName.Location = new System.Drawing.Point(105, 195);
			this.txtDavFolderDisplayName.Name = "txtDavFolderDisplayName";
			this.txtDavFolderDisplayName.Size = new System.Drawing.Size(254, 20);
			this.txtDavFolderDisplayName.TabIndex = 42;
			//
			//lblRemoteDisplayName
			//
			this.lblRemoteDisplayName.AutoSize = true;
			this.lblRemoteDisplayName.Location = new System.Drawing.Point(102, 179);
			this.lblRemoteDisplayName.Name = "lblRemoteDisplayName";
			this.lblRemoteDisplayName.Size = new System.Drawing.Size(72, 13);
			this.lblRemoteDisplayName.TabIndex = 41;
			this.lblRemoteDisplayName.Text = "Display Name";
			//
			//lblPathDel2
			//
			this.lblPathDel2.AutoSize = true;
			this.lblPathDel2.BackColor = System.Drawing.Color.Transparent;
			this.lblPathDel2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			this.lblPathDel2.ForeColor = System.Drawing.Color.LightGray;
			this.lblPathDel2.Location = new System.Drawing.Point(255, 27);
			this.lblPathDel2.Name = "lblPathDel2";
			this.lblPathDel2.Size = new System.Drawing.Size(15, 22);
			this.lblPathDel2.TabIndex = 56;
			this.lblPathDel2.Text = "/";
			//
			//lblPath2
			//
			this.lblPath2.AutoSize = true;
			this.lblPath2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblPath2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			this.lblPath2.ForeColor = System.Drawing.Color.SkyBlue;
			this.lblPath2.Location = new System.Drawing.Point(157, 27);
			this.lblPath2.Name = "lblPath2";
			this.lblPath2.Size = new System.Drawing.Size(96, 22);
			this.lblPath2.TabIndex = 55;
			this.lblPath2.Text = "Calendars";
			this.lblPath2.Click += new System.EventHandler(this.lblPath2_Click);
			//
			//lblPathDel1
			//
			this.lblPathDel1.AutoSize = true;
			this.lblPathDel1.BackColor = System.Drawing.Color.Transparent;
			this.lblPathDel1.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			this.lblPathDel1.ForeColor = System.Drawing.Color.LightGray;
			this.lblPathDel1.Location = new System.Drawing.Point(142, 27);
			this.lblPathDel1.Name = "lblPathDel1";
			this.lblPathDel1.Size = new System.Drawing.Size(15, 22);
			this.lblPathDel1.TabIndex = 54;
			this.lblPathDel1.Text = "/";
			//
			//lblPath3
			//
			this.lblPath3.AutoSize = true;
			this.lblPath3.BackColor = System.Drawing.Color.Transparent;
			this.lblPath3.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			this.lblPath3.ForeColor = System.Drawing.Color.LightGray;
			this.lblPath3.Location = new System.Drawing.Point(273, 27);
			this.lblPath3.Name = "lblPath3";
			this.lblPath3.Size = new System.Drawing.Size(128, 22);
			this.lblPath3.TabIndex = 53;
			this.lblPath3.Text = "New Calendar";
			//
			//lblPath1
			//
			this.lblPath1.AutoSize = true;
			this.lblPath1.BackColor = System.Drawing.Color.Transparent;
			this.lblPath1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblPath1.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
			this.lblPath1.ForeColor = System.Drawing.Color.SkyBlue;
			this.lblPath1.Location = new System.Drawing.Point(80, 27);
			this.lblPath1.Name = "lblPath1";
			this.lblPath1.Size = new System.Drawing.Size(61, 22);
			this.lblPath1.TabIndex = 52;
			this.lblPath1.Text = "Home";
			this.lblPath1.Click += new System.EventHandler(this.lblPath1_Click);
			//
			//pbxFornBg
			//
			this.pbxFornBg.Image = (System.Drawing.Image)resources.GetObject("pbxFornBg.Image");
			this.pbxFornBg.Location = new System.Drawing.Point(50, 48);
			this.pbxFornBg.Name = "pbxFornBg";
			this.pbxFornBg.Size = new System.Drawing.Size(628, 393);
			this.pbxFornBg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxFornBg.TabIndex = 82;
			this.pbxFornBg.TabStop = false;
			//
			//btnCreateFolder
			//
			this.btnCreateFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCreateFolder.Image = (System.Drawing.Image)resources.GetObject("btnCreateFolder.Image");
			this.btnCreateFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCreateFolder.Location = new System.Drawing.Point(486, 103);
			this.btnCreateFolder.Name = "btnCreateFolder";
			this.btnCreateFolder.Size = new System.Drawing.Size(105, 23);
			this.btnCreateFolder.TabIndex = 83;
			this.btnCreateFolder.TabStop = false;
			this.btnCreateFolder.Text = "Create";
			this.btnCreateFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCreateFolder.UseVisualStyleBackColor = true;
			this.btnCreateFolder.Click += new System.EventHandler(this.btnCreateFolder_Click);
			//
			//pbLoading
			//
			this.pbLoading.BackColor = System.Drawing.Color.Gray;
			this.pbLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbLoading.Image = global::Galleto.Properties.Resources.loading_bar;
			this.pbLoading.Location = new System.Drawing.Point(277, 457);
			this.pbLoading.Name = "pbLoading";
			this.pbLoading.Size = new System.Drawing.Size(419, 398);
			this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbLoading.TabIndex = 84;
			this.pbLoading.TabStop = false;
			this.pbLoading.Visible = false;
			//
			//frmNewFolder
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(806, 907);
			this.Controls.Add(this.pbLoading);
			this.Controls.Add(this.btnCreateFolder);
			this.Controls.Add(this.lblPathDel2);
			this.Controls.Add(this.lblPath2);
			this.Controls.Add(this.lblPathDel1);
			this.Controls.Add(this.lblPath3);
			this.Controls.Add(this.lblPath1);
			this.Controls.Add(this.txtDavFolderDisplayName);
			this.Controls.Add(this.lblRemoteDisplayName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnTestConnection);
			this.Controls.Add(this.cbTransferType);
			this.Controls.Add(this.lblTransferType);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtUsername);
			this.Controls.Add(this.lblUsername);
			this.Controls.Add(this.txtDavFolderUrl);
			this.Controls.Add(this.lblRemoteUrl);
			this.Controls.Add(this.lblLocalFolder);
			this.Controls.Add(this.cbOutlookFolder);
			this.Controls.Add(this.pbxFornBg);
			this.DoubleBuffered = true;
			this.Name = "frmNewFolder";
			((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

namespace Galleto.Forms
{
    partial class frmNewConnection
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewConnection));
            this.gridFolders = new System.Windows.Forms.DataGridView();
            this.btnSaveConfiguration = new System.Windows.Forms.Button();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.pictureDavServerInfo = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.cmbDavServers = new System.Windows.Forms.ComboBox();
            this.lblDavServer = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelGrid = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.lblUrl = new System.Windows.Forms.Label();
            this.pictureUrl = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDavServerInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureUrl)).BeginInit();
            this.SuspendLayout();
            // 
            // gridFolders
            // 
            this.gridFolders.AllowUserToAddRows = false;
            this.gridFolders.AllowUserToDeleteRows = false;
            this.gridFolders.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridFolders.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridFolders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridFolders.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFolders.EnableHeadersVisualStyles = false;
            this.gridFolders.GridColor = System.Drawing.Color.LightGray;
            this.gridFolders.Location = new System.Drawing.Point(0, 0);
            this.gridFolders.Name = "gridFolders";
            this.gridFolders.RowHeadersVisible = false;
            this.gridFolders.Size = new System.Drawing.Size(815, 246);
            this.gridFolders.TabIndex = 24;
            this.gridFolders.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFolders_CellClick);
            this.gridFolders.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFolders_CellMouseEnter);
            // 
            // btnSaveConfiguration
            // 
            this.btnSaveConfiguration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.btnSaveConfiguration.FlatAppearance.BorderSize = 0;
            this.btnSaveConfiguration.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.btnSaveConfiguration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.btnSaveConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveConfiguration.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveConfiguration.ForeColor = System.Drawing.Color.White;
            this.btnSaveConfiguration.Location = new System.Drawing.Point(220, 127);
            this.btnSaveConfiguration.Name = "btnSaveConfiguration";
            this.btnSaveConfiguration.Size = new System.Drawing.Size(153, 22);
            this.btnSaveConfiguration.TabIndex = 10;
            this.btnSaveConfiguration.Text = "Save Configuration";
            this.btnSaveConfiguration.UseVisualStyleBackColor = false;
            this.btnSaveConfiguration.Click += new System.EventHandler(this.btnSaveConfiguration_Click);
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsername.ForeColor = System.Drawing.Color.Black;
            this.lblUsername.Location = new System.Drawing.Point(16, 76);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(59, 13);
            this.lblUsername.TabIndex = 5;
            this.lblUsername.Text = "Username";
            // 
            // txtUsername
            // 
            this.txtUsername.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUsername.Location = new System.Drawing.Point(143, 71);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(230, 22);
            this.txtUsername.TabIndex = 6;
            this.txtUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtUsername_KeyUp);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.ForeColor = System.Drawing.Color.Black;
            this.lblPassword.Location = new System.Drawing.Point(17, 104);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(57, 13);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.Location = new System.Drawing.Point(143, 99);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(230, 22);
            this.txtPassword.TabIndex = 8;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.btnConnect.FlatAppearance.BorderSize = 0;
            this.btnConnect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.btnConnect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnect.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.ForeColor = System.Drawing.Color.White;
            this.btnConnect.Location = new System.Drawing.Point(143, 127);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(71, 22);
            this.btnConnect.TabIndex = 9;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // pictureDavServerInfo
            // 
            this.pictureDavServerInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureDavServerInfo.Image = global::Galleto.Properties.Resources.info;
            this.pictureDavServerInfo.Location = new System.Drawing.Point(379, 16);
            this.pictureDavServerInfo.Name = "pictureDavServerInfo";
            this.pictureDavServerInfo.Size = new System.Drawing.Size(23, 21);
            this.pictureDavServerInfo.TabIndex = 38;
            this.pictureDavServerInfo.TabStop = false;
            this.pictureDavServerInfo.Click += new System.EventHandler(this.pictureDavServerInfo_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblDescription.ForeColor = System.Drawing.Color.Brown;
            this.lblDescription.Location = new System.Drawing.Point(404, 19);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(49, 12);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            // 
            // cmbDavServers
            // 
            this.cmbDavServers.BackColor = System.Drawing.Color.LightGray;
            this.cmbDavServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDavServers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbDavServers.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDavServers.Location = new System.Drawing.Point(143, 16);
            this.cmbDavServers.Name = "cmbDavServers";
            this.cmbDavServers.Size = new System.Drawing.Size(230, 21);
            this.cmbDavServers.TabIndex = 1;
            this.cmbDavServers.SelectedIndexChanged += new System.EventHandler(this.cmbDavServers_SelectedIndexChanged);
            // 
            // lblDavServer
            // 
            this.lblDavServer.AutoSize = true;
            this.lblDavServer.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDavServer.ForeColor = System.Drawing.Color.Black;
            this.lblDavServer.Location = new System.Drawing.Point(17, 21);
            this.lblDavServer.Name = "lblDavServer";
            this.lblDavServer.Size = new System.Drawing.Size(62, 13);
            this.lblDavServer.TabIndex = 0;
            this.lblDavServer.Text = "Dav Server";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.gridFolders);
            this.panelGrid.Location = new System.Drawing.Point(20, 161);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(815, 246);
            this.panelGrid.TabIndex = 12;
            this.panelGrid.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.Color.LightGray;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.comboBox1.Location = new System.Drawing.Point(180, 128);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(230, 25);
            this.comboBox1.TabIndex = 44;
            // 
            // txtUrl
            // 
            this.txtUrl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUrl.Location = new System.Drawing.Point(143, 43);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(450, 22);
            this.txtUrl.TabIndex = 4;
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUrl.ForeColor = System.Drawing.Color.Black;
            this.lblUrl.Location = new System.Drawing.Point(16, 48);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(22, 13);
            this.lblUrl.TabIndex = 3;
            this.lblUrl.Text = "Url";
            // 
            // pictureUrl
            // 
            this.pictureUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureUrl.Image = global::Galleto.Properties.Resources.info;
            this.pictureUrl.Location = new System.Drawing.Point(615, 44);
            this.pictureUrl.Name = "pictureUrl";
            this.pictureUrl.Size = new System.Drawing.Size(23, 21);
            this.pictureUrl.TabIndex = 42;
            this.pictureUrl.TabStop = false;
            this.pictureUrl.Click += new System.EventHandler(this.pictureUrl_Click);
            // 
            // frmNewConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(905, 543);
            this.Controls.Add(this.pictureUrl);
            this.Controls.Add(this.btnSaveConfiguration);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.pictureDavServerInfo);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cmbDavServers);
            this.Controls.Add(this.lblDavServer);
            this.Controls.Add(this.panelGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmNewConnection";
            this.Text = "FormNewConnection";
            this.Controls.SetChildIndex(this.panelGrid, 0);
            this.Controls.SetChildIndex(this.lblDavServer, 0);
            this.Controls.SetChildIndex(this.cmbDavServers, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.btnConnect, 0);
            this.Controls.SetChildIndex(this.pictureDavServerInfo, 0);
            this.Controls.SetChildIndex(this.txtPassword, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            this.Controls.SetChildIndex(this.txtUsername, 0);
            this.Controls.SetChildIndex(this.lblUrl, 0);
            this.Controls.SetChildIndex(this.lblUsername, 0);
            this.Controls.SetChildIndex(this.txtUrl, 0);
            this.Controls.SetChildIndex(this.btnSaveConfiguration, 0);
            this.Controls.SetChildIndex(this.pictureUrl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDavServerInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureUrl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblDavServer;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.ComboBox cmbDavServers;
        private System.Windows.Forms.DataGridView gridFolders;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.PictureBox pictureDavServerInfo;
        private System.Windows.Forms.Button btnSaveConfiguration;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.PictureBox pictureUrl;
    }
}

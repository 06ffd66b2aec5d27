namespace Galleto.Forms
{
    partial class frmFolders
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFolders));
            this.dgFolder = new System.Windows.Forms.DataGridView();
            this.cmRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmOutlookItems = new System.Windows.Forms.ToolStripMenuItem();
            this.cmImportToOutlook = new System.Windows.Forms.ToolStripMenuItem();
            this.cmServerItems = new System.Windows.Forms.ToolStripMenuItem();
            this.cmImportToServer = new System.Windows.Forms.ToolStripMenuItem();
            this.cmDownloadAllRemoteItems = new System.Windows.Forms.ToolStripMenuItem();
            this.ofdImportToServer = new System.Windows.Forms.OpenFileDialog();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.fbdDownload = new System.Windows.Forms.FolderBrowserDialog();
            this.lblPath1 = new System.Windows.Forms.Label();
            this.ofdImportToOutlook = new System.Windows.Forms.OpenFileDialog();
            this.pbxFornBg = new System.Windows.Forms.PictureBox();
            this.lblPath2 = new System.Windows.Forms.Label();
            this.lblPathDel1 = new System.Windows.Forms.Label();
            this.pbLoading = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgFolder)).BeginInit();
            this.cmRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // dgFolder
            // 
            this.dgFolder.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgFolder.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgFolder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgFolder.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgFolder.GridColor = System.Drawing.Color.LightGray;
            this.dgFolder.Location = new System.Drawing.Point(103, 89);
            this.dgFolder.Name = "dgFolder";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgFolder.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgFolder.Size = new System.Drawing.Size(748, 329);
            this.dgFolder.TabIndex = 0;
            this.dgFolder.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgFolder_CellMouseClick);
            this.dgFolder.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgFolder_CellMouseDoubleClick);
            // 
            // cmRight
            // 
            this.cmRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmEdit,
            this.cmDelete,
            this.cmOutlookItems,
            this.cmImportToOutlook,
            this.cmServerItems,
            this.cmImportToServer,
            this.cmDownloadAllRemoteItems});
            this.cmRight.Name = "cmRight";
            this.cmRight.Size = new System.Drawing.Size(222, 180);
            this.cmRight.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmRight_Closed);
            // 
            // cmEdit
            // 
            this.cmEdit.Name = "cmEdit";
            this.cmEdit.Size = new System.Drawing.Size(221, 22);
            this.cmEdit.Text = "Edit";
            this.cmEdit.Click += new System.EventHandler(this.cmEdit_Click);
            // 
            // cmDelete
            // 
            this.cmDelete.Name = "cmDelete";
            this.cmDelete.Size = new System.Drawing.Size(221, 22);
            this.cmDelete.Text = "Delete";
            this.cmDelete.Click += new System.EventHandler(this.cmDelete_Click);
            // 
            // cmOutlookItems
            // 
            this.cmOutlookItems.Name = "cmOutlookItems";
            this.cmOutlookItems.Size = new System.Drawing.Size(221, 22);
            this.cmOutlookItems.Text = "Outlook Items";
            this.cmOutlookItems.Click += new System.EventHandler(this.cmOutlookItems_Click);
            // 
            // cmImportToOutlook
            // 
            this.cmImportToOutlook.Name = "cmImportToOutlook";
            this.cmImportToOutlook.Size = new System.Drawing.Size(221, 22);
            this.cmImportToOutlook.Text = "Import to Outlook";
            this.cmImportToOutlook.Click += new System.EventHandler(this.cmImportToOutlook_Click);
            // 
            // cmServerItems
            // 
            this.cmServerItems.Name = "cmServerItems";
            this.cmServerItems.Size = new System.Drawing.Size(221, 22);
            this.cmServerItems.Text = "Server Items";
            this.cmServerItems.Click += new System.EventHandler(this.cmServerItems_Click);
            // 
            // cmImportToServer
            // 
            this.cmImportToServer.Name = "cmImportToServer";
            this.cmImportToServer.Size = new System.Drawing.Size(221, 22);
            this.cmImportToServer.Text = "Import to Server";
            this.cmImportToServer.Click += new System.EventHandler(this.cmImportToServer_Click);
            // 
            // cmDownloadAllRemoteItems
            // 
            this.cmDownloadAllRemoteItems.Name = "cmDownloadAllRemoteItems";
            this.cmDownloadAllRemoteItems.Size = new System.Drawing.Size(221, 22);
            this.cmDownloadAllRemoteItems.Text = "Download All Remote Items";
            this.cmDownloadAllRemoteItems.Visible = false;
            this.cmDownloadAllRemoteItems.Click += new System.EventHandler(this.cmDownloadAllRemoteItems_Click);
            // 
            // ofdImportToServer
            // 
            this.ofdImportToServer.FileOk += new System.ComponentModel.CancelEventHandler(this.ofdImportToServer_FileOk);
            // 
            // pbar
            // 
            this.pbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbar.Location = new System.Drawing.Point(0, 634);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(903, 23);
            this.pbar.TabIndex = 1;
            this.pbar.Visible = false;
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
            this.lblPath1.Size = new System.Drawing.Size(61, 22);
            this.lblPath1.TabIndex = 44;
            this.lblPath1.Text = "Home";
            this.lblPath1.Click += new System.EventHandler(this.lblPath1_Click);
            // 
            // ofdImportToOutlook
            // 
            this.ofdImportToOutlook.FileOk += new System.ComponentModel.CancelEventHandler(this.ofdImportToOutlook_FileOk);
            // 
            // pbxFornBg
            // 
            this.pbxFornBg.Image = ((System.Drawing.Image)(resources.GetObject("pbxFornBg.Image")));
            this.pbxFornBg.Location = new System.Drawing.Point(50, 48);
            this.pbxFornBg.Name = "pbxFornBg";
            this.pbxFornBg.Size = new System.Drawing.Size(628, 393);
            this.pbxFornBg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxFornBg.TabIndex = 82;
            this.pbxFornBg.TabStop = false;
            // 
            // lblPath2
            // 
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = System.Drawing.Color.Transparent;
            this.lblPath2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath2.ForeColor = System.Drawing.Color.LightGray;
            this.lblPath2.Location = new System.Drawing.Point(157, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new System.Drawing.Size(96, 22);
            this.lblPath2.TabIndex = 44;
            this.lblPath2.Text = "Calendars";
            // 
            // lblPathDel1
            // 
            this.lblPathDel1.AutoSize = true;
            this.lblPathDel1.BackColor = System.Drawing.Color.Transparent;
            this.lblPathDel1.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPathDel1.ForeColor = System.Drawing.Color.LightGray;
            this.lblPathDel1.Location = new System.Drawing.Point(142, 27);
            this.lblPathDel1.Name = "lblPathDel1";
            this.lblPathDel1.Size = new System.Drawing.Size(15, 22);
            this.lblPathDel1.TabIndex = 46;
            this.lblPathDel1.Text = "/";
            // 
            // pbLoading
            // 
            this.pbLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLoading.BackColor = System.Drawing.Color.Gray;
            this.pbLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLoading.Image = global::Galleto.Properties.Resources.loading_bar;
            this.pbLoading.Location = new System.Drawing.Point(290, 462);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new System.Drawing.Size(456, 585);
            this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLoading.TabIndex = 84;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
            // 
            // frmFolders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(903, 657);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.pbar);
            this.Controls.Add(this.dgFolder);
            this.Controls.Add(this.pbxFornBg);
            this.Name = "frmFolders";
            ((System.ComponentModel.ISupportInitialize)(this.dgFolder)).EndInit();
            this.cmRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgFolder;
        private System.Windows.Forms.ContextMenuStrip cmRight;
        private System.Windows.Forms.ToolStripMenuItem cmEdit;
        private System.Windows.Forms.ToolStripMenuItem cmDelete;
        private System.Windows.Forms.ToolStripMenuItem cmServerItems;
        private System.Windows.Forms.ToolStripMenuItem cmImportToServer;
        private System.Windows.Forms.OpenFileDialog ofdImportToServer;
        private System.Windows.Forms.ToolStripMenuItem cmDownloadAllRemoteItems;
        private System.Windows.Forms.FolderBrowserDialog fbdDownload;
        public System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.Label lblPath1;
        private System.Windows.Forms.ToolStripMenuItem cmOutlookItems;
        private System.Windows.Forms.ToolStripMenuItem cmImportToOutlook;
        private System.Windows.Forms.OpenFileDialog ofdImportToOutlook;
        private System.Windows.Forms.PictureBox pbxFornBg;
        private System.Windows.Forms.Label lblPath2;
        private System.Windows.Forms.Label lblPathDel1;
        private System.Windows.Forms.PictureBox pbLoading;
    }
}

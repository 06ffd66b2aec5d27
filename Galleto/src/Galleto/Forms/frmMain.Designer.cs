namespace Galleto.Forms
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.MenuStrip rMain;
        public System.Windows.Forms.Panel pnlHome;
        private System.Windows.Forms.Label lblHome;
        private System.Windows.Forms.StatusStrip ssMain;
        public System.Windows.Forms.ToolStripStatusLabel ssSyncStatus;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip cmTray;
        private System.Windows.Forms.Timer tmrSync;
        private System.Windows.Forms.ToolStripMenuItem mnuHome;
        private System.Windows.Forms.ToolStripMenuItem mnuConnections;
        private System.Windows.Forms.ToolStripMenuItem mnuNewConnection;
        private System.Windows.Forms.ToolStripMenuItem mnuSyncNow;
        private System.Windows.Forms.ToolStripMenuItem mnuSyncHistory;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuBackup;
        private System.Windows.Forms.ToolStripMenuItem mnuSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuLogs;
        private System.Windows.Forms.ToolStripMenuItem mnuErrors;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuLicense;
        private System.Windows.Forms.ToolStripMenuItem mnuUpdate;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuTrayOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuTrayExit;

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
            this.rMain = new System.Windows.Forms.MenuStrip();
            this.pnlHome = new System.Windows.Forms.Panel();
            this.lblHome = new System.Windows.Forms.Label();
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.ssSyncStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmrSync = new System.Windows.Forms.Timer(this.components);
            this.mnuHome = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConnections = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSyncNow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSyncHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLogs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTrayOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            this.mnuHome.Name = "mnuHome";
            this.mnuHome.Click += new System.EventHandler(this.mnuHome_Click);
            this.mnuConnections.Name = "mnuConnections";
            this.mnuConnections.Click += new System.EventHandler(this.mnuConnections_Click);
            this.mnuNewConnection.Name = "mnuNewConnection";
            this.mnuNewConnection.Click += new System.EventHandler(this.mnuNewConnection_Click);
            this.mnuSyncNow.Name = "mnuSyncNow";
            this.mnuSyncNow.Click += new System.EventHandler(this.mnuSyncNow_Click);
            this.mnuSyncHistory.Name = "mnuSyncHistory";
            this.mnuSyncHistory.Click += new System.EventHandler(this.mnuSyncHistory_Click);
            this.mnuTools.Name = "mnuTools";
            this.mnuBackup.Name = "mnuBackup";
            this.mnuBackup.Click += new System.EventHandler(this.mnuBackup_Click);
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            this.mnuLogs.Name = "mnuLogs";
            this.mnuLogs.Click += new System.EventHandler(this.mnuLogs_Click);
            this.mnuErrors.Name = "mnuErrors";
            this.mnuErrors.Click += new System.EventHandler(this.mnuErrors_Click);
            this.mnuHelp.Name = "mnuHelp";
            this.mnuLicense.Name = "mnuLicense";
            this.mnuLicense.Click += new System.EventHandler(this.mnuLicense_Click);
            this.mnuUpdate.Name = "mnuUpdate";
            this.mnuUpdate.Click += new System.EventHandler(this.mnuUpdate_Click);
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            this.mnuTrayOpen.Name = "mnuTrayOpen";
            this.mnuTrayOpen.Click += new System.EventHandler(this.mnuTrayOpen_Click);
            this.mnuTrayExit.Name = "mnuTrayExit";
            this.mnuTrayExit.Click += new System.EventHandler(this.mnuExit_Click);
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuBackup, this.mnuSettings, this.mnuLogs, this.mnuErrors });
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuLicense, this.mnuUpdate, this.mnuAbout });
            // 
            // rMain
            // 
            this.rMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuHome, this.mnuConnections, this.mnuNewConnection, this.mnuSyncNow, this.mnuSyncHistory, this.mnuTools, this.mnuHelp, this.mnuExit });
            this.rMain.Name = "rMain";
            // 
            // pnlHome
            // 
            this.pnlHome.Controls.Add(this.lblHome);
            this.pnlHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHome.Name = "pnlHome";
            // 
            // lblHome
            // 
            this.lblHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHome.Name = "lblHome";
            this.lblHome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ssMain
            // 
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ssSyncStatus });
            this.ssMain.Name = "ssMain";
            this.ssSyncStatus.Name = "ssSyncStatus";
            // 
            // notifyIcon
            // 
            this.cmTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuTrayOpen, this.mnuTrayExit });
            this.notifyIcon.ContextMenuStrip = this.cmTray;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.mnuTrayOpen_Click);
            this.tmrSync.Tick += new System.EventHandler(this.tmrSync_Tick);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.pnlHome);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.rMain);
            this.MainMenuStrip = this.rMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

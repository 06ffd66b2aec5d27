namespace Galleto.Forms
{
    partial class frmLog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip cmRight;
        public System.Windows.Forms.Timer tmrLog;
        public System.Windows.Forms.ToolStripMenuItem cmClearLog;
        public System.Windows.Forms.ToolStripMenuItem cmSelectAll;
        public System.Windows.Forms.ToolStripMenuItem cmCopy;
        public System.Windows.Forms.ToolStripMenuItem cmFullScreen;
        public System.Windows.Forms.ToolStripMenuItem cmNormalScreen;
        private System.Windows.Forms.TextBox txtLog;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrLog = new System.Windows.Forms.Timer(this.components);
            this.cmRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmNormalScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.cmFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.cmClearLog = new System.Windows.Forms.ToolStripMenuItem();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.cmRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrLog
            // 
            this.tmrLog.Enabled = true;
            this.tmrLog.Interval = 3000;
            this.tmrLog.Tick += new System.EventHandler(this.tmrLog_Tick);
            // 
            // cmRight
            // 
            this.cmRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmSelectAll,
            this.cmCopy,
            this.cmNormalScreen,
            this.cmFullScreen,
            this.cmClearLog});
            this.cmRight.Name = "cmRight";
            this.cmRight.Size = new System.Drawing.Size(153, 114);
            // 
            // cmSelectAll
            // 
            this.cmSelectAll.Name = "cmSelectAll";
            this.cmSelectAll.Size = new System.Drawing.Size(152, 22);
            this.cmSelectAll.Text = "Select All";
            this.cmSelectAll.Click += new System.EventHandler(this.cmSelectAll_Click);
            // 
            // cmCopy
            // 
            this.cmCopy.Enabled = false;
            this.cmCopy.Name = "cmCopy";
            this.cmCopy.Size = new System.Drawing.Size(152, 22);
            this.cmCopy.Text = "Copy";
            this.cmCopy.Click += new System.EventHandler(this.cmCopy_Click);
            // 
            // cmNormalScreen
            // 
            this.cmNormalScreen.Name = "cmNormalScreen";
            this.cmNormalScreen.Size = new System.Drawing.Size(152, 22);
            this.cmNormalScreen.Text = "Normal Screen";
            this.cmNormalScreen.Visible = false;
            this.cmNormalScreen.Click += new System.EventHandler(this.cmNormalScreen_Click);
            // 
            // cmFullScreen
            // 
            this.cmFullScreen.Name = "cmFullScreen";
            this.cmFullScreen.Size = new System.Drawing.Size(152, 22);
            this.cmFullScreen.Text = "Full Screen";
            this.cmFullScreen.Click += new System.EventHandler(this.cmFullScreen_Click);
            // 
            // cmClearLog
            // 
            this.cmClearLog.Name = "cmClearLog";
            this.cmClearLog.Size = new System.Drawing.Size(152, 22);
            this.cmClearLog.Text = "Clear Log";
            this.cmClearLog.Click += new System.EventHandler(this.cmClearLog_Click);
            // 
            // txtLog
            // 
            this.txtLog.BackColor = System.Drawing.Color.Black;
            this.txtLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLog.ContextMenuStrip = this.cmRight;
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLog.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.ForeColor = System.Drawing.Color.White;
            this.txtLog.Location = new System.Drawing.Point(0, 0);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(292, 273);
            this.txtLog.TabIndex = 13;
            this.txtLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtLog_MouseDown);
            // 
            // frmLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.txtLog);
            this.Name = "frmLog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLog_KeyDown);
            this.Resize += new System.EventHandler(this.frmLog_Resize);
            this.cmRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

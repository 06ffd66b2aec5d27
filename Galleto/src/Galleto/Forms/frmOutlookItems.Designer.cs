namespace Galleto.Forms
{
    partial class frmOutlookItems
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOutlookItems));
            this.lblPathDel2 = new System.Windows.Forms.Label();
            this.lblPath2 = new System.Windows.Forms.Label();
            this.lblPathDel1 = new System.Windows.Forms.Label();
            this.lblPath3 = new System.Windows.Forms.Label();
            this.lblPath1 = new System.Windows.Forms.Label();
            this.svgExport = new System.Windows.Forms.SaveFileDialog();
            this.cmRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDeleteItemAndLog = new System.Windows.Forms.ToolStripMenuItem();
            this.cmExportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dgItems = new System.Windows.Forms.DataGridView();
            this.pbLoading = new System.Windows.Forms.PictureBox();
            this.pbxFornBg = new System.Windows.Forms.PictureBox();
            this.cmRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPathDel2
            // 
            this.lblPathDel2.AutoSize = true;
            this.lblPathDel2.BackColor = System.Drawing.Color.Transparent;
            this.lblPathDel2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPathDel2.ForeColor = System.Drawing.Color.LightGray;
            this.lblPathDel2.Location = new System.Drawing.Point(255, 27);
            this.lblPathDel2.Name = "lblPathDel2";
            this.lblPathDel2.Size = new System.Drawing.Size(15, 22);
            this.lblPathDel2.TabIndex = 56;
            this.lblPathDel2.Text = "/";
            // 
            // lblPath2
            // 
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = System.Drawing.Color.Transparent;
            this.lblPath2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPath2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath2.ForeColor = System.Drawing.Color.SkyBlue;
            this.lblPath2.Location = new System.Drawing.Point(157, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new System.Drawing.Size(96, 22);
            this.lblPath2.TabIndex = 55;
            this.lblPath2.Text = "Calendars";
            this.lblPath2.Click += new System.EventHandler(this.lblPath2_Click);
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
            this.lblPathDel1.TabIndex = 54;
            this.lblPathDel1.Text = "/";
            // 
            // lblPath3
            // 
            this.lblPath3.AutoSize = true;
            this.lblPath3.BackColor = System.Drawing.Color.Transparent;
            this.lblPath3.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath3.ForeColor = System.Drawing.Color.LightGray;
            this.lblPath3.Location = new System.Drawing.Point(273, 27);
            this.lblPath3.Name = "lblPath3";
            this.lblPath3.Size = new System.Drawing.Size(128, 22);
            this.lblPath3.TabIndex = 53;
            this.lblPath3.Text = "Outlook Items";
            // 
            // lblPath1
            // 
            this.lblPath1.AutoSize = true;
            this.lblPath1.BackColor = System.Drawing.Color.Transparent;
            this.lblPath1.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath1.ForeColor = System.Drawing.Color.SkyBlue;
            this.lblPath1.Location = new System.Drawing.Point(80, 27);
            this.lblPath1.Name = "lblPath1";
            this.lblPath1.Size = new System.Drawing.Size(61, 22);
            this.lblPath1.TabIndex = 52;
            this.lblPath1.Text = "Home";
            this.lblPath1.Click += new System.EventHandler(this.lblPath1_Click);
            // 
            // svgExport
            // 
            this.svgExport.FileOk += new System.ComponentModel.CancelEventHandler(this.svgExport_FileOk);
            // 
            // cmRight
            // 
            this.cmRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmDeleteItem,
            this.cmdDeleteItemAndLog,
            this.cmExportItem});
            this.cmRight.Name = "cmRight";
            this.cmRight.Size = new System.Drawing.Size(181, 70);
            // 
            // cmDeleteItem
            // 
            this.cmDeleteItem.Name = "cmDeleteItem";
            this.cmDeleteItem.Size = new System.Drawing.Size(180, 22);
            this.cmDeleteItem.Text = "Delete Item";
            this.cmDeleteItem.Click += new System.EventHandler(this.cmDeleteItem_Click);
            // 
            // cmdDeleteItemAndLog
            // 
            this.cmdDeleteItemAndLog.Name = "cmdDeleteItemAndLog";
            this.cmdDeleteItemAndLog.Size = new System.Drawing.Size(180, 22);
            this.cmdDeleteItemAndLog.Text = "Delete Item and Log";
            this.cmdDeleteItemAndLog.Click += new System.EventHandler(this.cmdDeleteItemAndLog_Click);
            // 
            // cmExportItem
            // 
            this.cmExportItem.Name = "cmExportItem";
            this.cmExportItem.Size = new System.Drawing.Size(180, 22);
            this.cmExportItem.Text = "Export Item";
            this.cmExportItem.Click += new System.EventHandler(this.cmExportItem_Click);
            // 
            // dgItems
            // 
            this.dgItems.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgItems.GridColor = System.Drawing.Color.LightGray;
            this.dgItems.Location = new System.Drawing.Point(103, 89);
            this.dgItems.Name = "dgItems";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgItems.Size = new System.Drawing.Size(643, 273);
            this.dgItems.TabIndex = 59;
            this.dgItems.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgItems_CellMouseClick);
            this.dgItems.SelectionChanged += new System.EventHandler(this.dgItems_SelectionChanged);
            this.dgItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgItems_KeyDown);
            // 
            // pbLoading
            // 
            this.pbLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLoading.BackColor = System.Drawing.Color.Gray;
            this.pbLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLoading.Image = global::Galleto.Properties.Resources.loading_bar;
            this.pbLoading.Location = new System.Drawing.Point(199, 151);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new System.Drawing.Size(683, 295);
            this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLoading.TabIndex = 60;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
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
            // frmOutlookItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(885, 446);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.dgItems);
            this.Controls.Add(this.lblPathDel2);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath3);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.pbxFornBg);
            this.Name = "frmOutlookItems";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOutlookItems_FormClosing);
            this.cmRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblPathDel2;
        private System.Windows.Forms.Label lblPath2;
        private System.Windows.Forms.Label lblPathDel1;
        private System.Windows.Forms.Label lblPath3;
        private System.Windows.Forms.Label lblPath1;
        private System.Windows.Forms.SaveFileDialog svgExport;
        private System.Windows.Forms.ContextMenuStrip cmRight;
        private System.Windows.Forms.ToolStripMenuItem cmDeleteItem;
        private System.Windows.Forms.ToolStripMenuItem cmdDeleteItemAndLog;
        private System.Windows.Forms.ToolStripMenuItem cmExportItem;
        private System.Windows.Forms.DataGridView dgItems;
        private System.Windows.Forms.PictureBox pbLoading;
        private System.Windows.Forms.PictureBox pbxFornBg;
    }
}

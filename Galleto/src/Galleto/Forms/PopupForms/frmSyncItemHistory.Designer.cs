namespace Galleto.Forms.PopupForms
{
    partial class frmSyncItemHistory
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
            if (disposing && (components != null)) {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSyncItemHistory));
            this.panelSyncGrid = new System.Windows.Forms.Panel();
            this.gridSyncItemLogs = new System.Windows.Forms.DataGridView();
            this.checkDelete = new System.Windows.Forms.CheckBox();
            this.checkCreate = new System.Windows.Forms.CheckBox();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.checkError = new System.Windows.Forms.CheckBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.checkUpdate = new System.Windows.Forms.CheckBox();
            this.panelSyncGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSyncItemLogs)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSyncGrid
            // 
            this.panelSyncGrid.Controls.Add(this.gridSyncItemLogs);
            this.panelSyncGrid.Location = new System.Drawing.Point(15, 43);
            this.panelSyncGrid.Name = "panelSyncGrid";
            this.panelSyncGrid.Size = new System.Drawing.Size(841, 344);
            this.panelSyncGrid.TabIndex = 8;
            // 
            // gridSyncItemLogs
            // 
            this.gridSyncItemLogs.AllowUserToAddRows = false;
            this.gridSyncItemLogs.AllowUserToDeleteRows = false;
            this.gridSyncItemLogs.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridSyncItemLogs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridSyncItemLogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.SeaShell;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridSyncItemLogs.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridSyncItemLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSyncItemLogs.EnableHeadersVisualStyles = false;
            this.gridSyncItemLogs.GridColor = System.Drawing.Color.LightGray;
            this.gridSyncItemLogs.Location = new System.Drawing.Point(0, 0);
            this.gridSyncItemLogs.Name = "gridSyncItemLogs";
            this.gridSyncItemLogs.RowHeadersVisible = false;
            this.gridSyncItemLogs.Size = new System.Drawing.Size(841, 344);
            this.gridSyncItemLogs.TabIndex = 9;
            this.gridSyncItemLogs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridSyncItemLogs_CellClick);
            this.gridSyncItemLogs.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridSyncItemLogs_CellMouseEnter);
            // 
            // checkDelete
            // 
            this.checkDelete.AutoSize = true;
            this.checkDelete.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkDelete.Location = new System.Drawing.Point(186, 17);
            this.checkDelete.Name = "checkDelete";
            this.checkDelete.Size = new System.Drawing.Size(59, 17);
            this.checkDelete.TabIndex = 5;
            this.checkDelete.Text = "Delete";
            this.checkDelete.UseVisualStyleBackColor = true;
            this.checkDelete.CheckedChanged += new System.EventHandler(this.checkDelete_CheckedChanged);
            // 
            // checkCreate
            // 
            this.checkCreate.AutoSize = true;
            this.checkCreate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkCreate.Location = new System.Drawing.Point(51, 17);
            this.checkCreate.Name = "checkCreate";
            this.checkCreate.Size = new System.Drawing.Size(59, 17);
            this.checkCreate.TabIndex = 4;
            this.checkCreate.Text = "Create";
            this.checkCreate.UseVisualStyleBackColor = true;
            this.checkCreate.CheckedChanged += new System.EventHandler(this.checkCreate_CheckedChanged);
            // 
            // txtTitle
            // 
            this.txtTitle.Enabled = false;
            this.txtTitle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTitle.Location = new System.Drawing.Point(308, 15);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(154, 22);
            this.txtTitle.TabIndex = 7;
            this.txtTitle.Text = "Title";
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // checkError
            // 
            this.checkError.AutoSize = true;
            this.checkError.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkError.Location = new System.Drawing.Point(251, 17);
            this.checkError.Name = "checkError";
            this.checkError.Size = new System.Drawing.Size(51, 17);
            this.checkError.TabIndex = 6;
            this.checkError.Text = "Error";
            this.checkError.UseVisualStyleBackColor = true;
            this.checkError.CheckedChanged += new System.EventHandler(this.checkError_CheckedChanged);
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilter.ForeColor = System.Drawing.Color.Black;
            this.lblFilter.Location = new System.Drawing.Point(12, 18);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(33, 13);
            this.lblFilter.TabIndex = 9;
            this.lblFilter.Text = "Filter";
            // 
            // checkUpdate
            // 
            this.checkUpdate.AutoSize = true;
            this.checkUpdate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkUpdate.Location = new System.Drawing.Point(116, 17);
            this.checkUpdate.Name = "checkUpdate";
            this.checkUpdate.Size = new System.Drawing.Size(64, 17);
            this.checkUpdate.TabIndex = 10;
            this.checkUpdate.Text = "Update";
            this.checkUpdate.UseVisualStyleBackColor = true;
            this.checkUpdate.CheckedChanged += new System.EventHandler(this.checkUpdate_CheckedChanged);
            // 
            // frmSyncItemHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(869, 405);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.panelSyncGrid);
            this.Controls.Add(this.checkUpdate);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.checkDelete);
            this.Controls.Add(this.checkCreate);
            this.Controls.Add(this.checkError);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSyncItemHistory";
            this.Text = "frmSyncItemHistory";
            this.Controls.SetChildIndex(this.checkError, 0);
            this.Controls.SetChildIndex(this.checkCreate, 0);
            this.Controls.SetChildIndex(this.checkDelete, 0);
            this.Controls.SetChildIndex(this.txtTitle, 0);
            this.Controls.SetChildIndex(this.checkUpdate, 0);
            this.Controls.SetChildIndex(this.panelSyncGrid, 0);
            this.Controls.SetChildIndex(this.lblFilter, 0);
            this.panelSyncGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSyncItemLogs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panelSyncGrid;
        private System.Windows.Forms.DataGridView gridSyncItemLogs;
        private System.Windows.Forms.CheckBox checkDelete;
        private System.Windows.Forms.CheckBox checkCreate;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.CheckBox checkError;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.CheckBox checkUpdate;
    }
}

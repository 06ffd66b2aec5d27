using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galleto.Forms
{
    partial class frmBackupNew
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBackupNew));
            this.gridConnections = new System.Windows.Forms.DataGridView();
            this.folderBrowserBackup = new System.Windows.Forms.FolderBrowserDialog();
            this.btnBackupDavServer = new System.Windows.Forms.Button();
            this.btnBackupAll = new System.Windows.Forms.Button();
            this.btnBackupOutlook = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridConnections)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridConnections
            // 
            this.gridConnections.AllowUserToAddRows = false;
            this.gridConnections.AllowUserToDeleteRows = false;
            this.gridConnections.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridConnections.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridConnections.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridConnections.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridConnections.EnableHeadersVisualStyles = false;
            this.gridConnections.GridColor = System.Drawing.Color.LightGray;
            this.gridConnections.Location = new System.Drawing.Point(0, 0);
            this.gridConnections.Name = "gridConnections";
            this.gridConnections.RowHeadersVisible = false;
            this.gridConnections.Size = new System.Drawing.Size(844, 388);
            this.gridConnections.TabIndex = 1;
            this.gridConnections.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridConnections_CellClick);
            this.gridConnections.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridConnections_CellMouseEnter);
            // 
            // btnBackupDavServer
            // 
            this.btnBackupDavServer.BackColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.btnBackupDavServer.FlatAppearance.BorderSize = 0;
            this.btnBackupDavServer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.btnBackupDavServer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.btnBackupDavServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupDavServer.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBackupDavServer.ForeColor = System.Drawing.Color.White;
            this.btnBackupDavServer.Location = new System.Drawing.Point(186, 12);
            this.btnBackupDavServer.Name = "btnBackupDavServer";
            this.btnBackupDavServer.Size = new System.Drawing.Size(165, 25);
            this.btnBackupDavServer.TabIndex = 3;
            this.btnBackupDavServer.Text = "Backup Dav Server";
            this.btnBackupDavServer.UseVisualStyleBackColor = false;
            this.btnBackupDavServer.Click += new System.EventHandler(this.btnBackupDavServer_Click);
            // 
            // btnBackupAll
            // 
            this.btnBackupAll.BackColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.btnBackupAll.FlatAppearance.BorderSize = 0;
            this.btnBackupAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.btnBackupAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.btnBackupAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupAll.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBackupAll.ForeColor = System.Drawing.Color.White;
            this.btnBackupAll.Location = new System.Drawing.Point(357, 12);
            this.btnBackupAll.Name = "btnBackupAll";
            this.btnBackupAll.Size = new System.Drawing.Size(165, 25);
            this.btnBackupAll.TabIndex = 4;
            this.btnBackupAll.Text = "Backup All";
            this.btnBackupAll.UseVisualStyleBackColor = false;
            this.btnBackupAll.Click += new System.EventHandler(this.btnBackupAll_Click);
            // 
            // btnBackupOutlook
            // 
            this.btnBackupOutlook.BackColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.btnBackupOutlook.FlatAppearance.BorderSize = 0;
            this.btnBackupOutlook.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.btnBackupOutlook.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.btnBackupOutlook.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupOutlook.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBackupOutlook.ForeColor = System.Drawing.Color.White;
            this.btnBackupOutlook.Location = new System.Drawing.Point(15, 12);
            this.btnBackupOutlook.Name = "btnBackupOutlook";
            this.btnBackupOutlook.Size = new System.Drawing.Size(165, 25);
            this.btnBackupOutlook.TabIndex = 2;
            this.btnBackupOutlook.Text = "Backup Outlook";
            this.btnBackupOutlook.UseVisualStyleBackColor = false;
            this.btnBackupOutlook.Click += new System.EventHandler(this.btnBackupOutlook_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridConnections);
            this.panel1.Location = new System.Drawing.Point(15, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(844, 388);
            this.panel1.TabIndex = 6;
            // 
            // frmBackupNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(868, 443);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnBackupDavServer);
            this.Controls.Add(this.btnBackupAll);
            this.Controls.Add(this.btnBackupOutlook);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBackupNew";
            this.Text = "FormBackup";
            this.Controls.SetChildIndex(this.btnBackupOutlook, 0);
            this.Controls.SetChildIndex(this.btnBackupAll, 0);
            this.Controls.SetChildIndex(this.btnBackupDavServer, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridConnections)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FolderBrowserDialog folderBrowserBackup;
        private System.Windows.Forms.DataGridView gridConnections;
        private System.Windows.Forms.Button btnBackupDavServer;
        private System.Windows.Forms.Button btnBackupAll;
        private System.Windows.Forms.Button btnBackupOutlook;
        private System.Windows.Forms.Panel panel1;
    }
}

namespace Galleto.Forms
{
    partial class frmConnections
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
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnections));
            this.gridConnections = new System.Windows.Forms.DataGridView();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.lblOutlookFolderLabel = new System.Windows.Forms.Label();
            this.txtDisplayName = new System.Windows.Forms.TextBox();
            this.lblFolderType = new System.Windows.Forms.Label();
            this.cmbFolderType = new System.Windows.Forms.ComboBox();
            this.txtOutlookFolder = new System.Windows.Forms.TextBox();
            this.lblTransferType = new System.Windows.Forms.Label();
            this.cmbTransferType = new System.Windows.Forms.ComboBox();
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
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.White;
            headerCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            headerCellStyle.ForeColor = System.Drawing.Color.Black;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridConnections.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.gridConnections.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.Color.SeaShell;
            defaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridConnections.DefaultCellStyle = defaultCellStyle;
            this.gridConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridConnections.EnableHeadersVisualStyles = false;
            this.gridConnections.GridColor = System.Drawing.Color.LightGray;
            this.gridConnections.Location = new System.Drawing.Point(0, 0);
            this.gridConnections.Name = "gridConnections";
            this.gridConnections.RowHeadersVisible = false;
            this.gridConnections.Size = new System.Drawing.Size(841, 344);
            this.gridConnections.TabIndex = 9;
            this.gridConnections.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridConnections_CellClick);
            this.gridConnections.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridConnections_CellMouseEnter);
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayName.ForeColor = System.Drawing.Color.Black;
            this.lblDisplayName.Location = new System.Drawing.Point(12, 44);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new System.Drawing.Size(82, 15);
            this.lblDisplayName.TabIndex = 3;
            this.lblDisplayName.Text = "Display Name";
            // 
            // lblOutlookFolderLabel
            // 
            this.lblOutlookFolderLabel.AutoSize = true;
            this.lblOutlookFolderLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutlookFolderLabel.ForeColor = System.Drawing.Color.Black;
            this.lblOutlookFolderLabel.Location = new System.Drawing.Point(12, 12);
            this.lblOutlookFolderLabel.Name = "lblOutlookFolderLabel";
            this.lblOutlookFolderLabel.Size = new System.Drawing.Size(90, 15);
            this.lblOutlookFolderLabel.TabIndex = 1;
            this.lblOutlookFolderLabel.Text = "Outlook Folder";
            // 
            // txtDisplayName
            // 
            this.txtDisplayName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtDisplayName.Location = new System.Drawing.Point(147, 41);
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new System.Drawing.Size(196, 25);
            this.txtDisplayName.TabIndex = 4;
            this.txtDisplayName.TextChanged += new System.EventHandler(this.txtDisplayName_TextChanged);
            // 
            // lblFolderType
            // 
            this.lblFolderType.AutoSize = true;
            this.lblFolderType.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFolderType.ForeColor = System.Drawing.Color.Black;
            this.lblFolderType.Location = new System.Drawing.Point(409, 12);
            this.lblFolderType.Name = "lblFolderType";
            this.lblFolderType.Size = new System.Drawing.Size(72, 15);
            this.lblFolderType.TabIndex = 5;
            this.lblFolderType.Text = "Folder Type";
            // 
            // cmbFolderType
            // 
            this.cmbFolderType.BackColor = System.Drawing.Color.LightGray;
            this.cmbFolderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFolderType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbFolderType.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbFolderType.Location = new System.Drawing.Point(552, 7);
            this.cmbFolderType.Name = "cmbFolderType";
            this.cmbFolderType.Size = new System.Drawing.Size(264, 25);
            this.cmbFolderType.TabIndex = 6;
            this.cmbFolderType.SelectionChangeCommitted += new System.EventHandler(this.cmbFolderType_SelectionChangeCommitted);
            // 
            // txtOutlookFolder
            // 
            this.txtOutlookFolder.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.txtOutlookFolder.Location = new System.Drawing.Point(147, 9);
            this.txtOutlookFolder.Name = "txtOutlookFolder";
            this.txtOutlookFolder.Size = new System.Drawing.Size(196, 25);
            this.txtOutlookFolder.TabIndex = 2;
            this.txtOutlookFolder.TextChanged += new System.EventHandler(this.txtOutlookFolder_TextChanged);
            // 
            // lblTransferType
            // 
            this.lblTransferType.AutoSize = true;
            this.lblTransferType.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransferType.ForeColor = System.Drawing.Color.Black;
            this.lblTransferType.Location = new System.Drawing.Point(409, 44);
            this.lblTransferType.Name = "lblTransferType";
            this.lblTransferType.Size = new System.Drawing.Size(84, 15);
            this.lblTransferType.TabIndex = 7;
            this.lblTransferType.Text = "Transfer Type";
            // 
            // cmbTransferType
            // 
            this.cmbTransferType.BackColor = System.Drawing.Color.LightGray;
            this.cmbTransferType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTransferType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbTransferType.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbTransferType.Location = new System.Drawing.Point(552, 39);
            this.cmbTransferType.Name = "cmbTransferType";
            this.cmbTransferType.Size = new System.Drawing.Size(264, 25);
            this.cmbTransferType.TabIndex = 8;
            this.cmbTransferType.SelectionChangeCommitted += new System.EventHandler(this.cmbTransferType_SelectionChangeCommitted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridConnections);
            this.panel1.Location = new System.Drawing.Point(15, 87);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(841, 344);
            this.panel1.TabIndex = 58;
            // 
            // frmConnections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(868, 443);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDisplayName);
            this.Controls.Add(this.lblOutlookFolderLabel);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.lblFolderType);
            this.Controls.Add(this.cmbFolderType);
            this.Controls.Add(this.txtOutlookFolder);
            this.Controls.Add(this.lblTransferType);
            this.Controls.Add(this.cmbTransferType);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmConnections";
            this.Text = "FormConnections";
            this.Controls.SetChildIndex(this.cmbTransferType, 0);
            this.Controls.SetChildIndex(this.lblTransferType, 0);
            this.Controls.SetChildIndex(this.txtOutlookFolder, 0);
            this.Controls.SetChildIndex(this.cmbFolderType, 0);
            this.Controls.SetChildIndex(this.lblFolderType, 0);
            this.Controls.SetChildIndex(this.txtDisplayName, 0);
            this.Controls.SetChildIndex(this.lblOutlookFolderLabel, 0);
            this.Controls.SetChildIndex(this.lblDisplayName, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridConnections)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gridConnections;
        private System.Windows.Forms.Label lblTransferType;
        private System.Windows.Forms.ComboBox cmbTransferType;
        private System.Windows.Forms.TextBox txtDisplayName;
        private System.Windows.Forms.Label lblFolderType;
        private System.Windows.Forms.ComboBox cmbFolderType;
        private System.Windows.Forms.Label lblOutlookFolderLabel;
        private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.TextBox txtOutlookFolder;
        private System.Windows.Forms.Panel panel1;
    }
}

namespace Galleto.Forms
{
    partial class frmAbout
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblPathDel1;
        private System.Windows.Forms.Label lblPath2;
        private System.Windows.Forms.Label lblPath1;
        private System.Windows.Forms.PictureBox pbxFornBg;
        private System.Windows.Forms.TextBox txtProductData;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.lblPathDel1 = new System.Windows.Forms.Label();
            this.lblPath2 = new System.Windows.Forms.Label();
            this.lblPath1 = new System.Windows.Forms.Label();
            this.pbxFornBg = new System.Windows.Forms.PictureBox();
            this.txtProductData = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).BeginInit();
            this.SuspendLayout();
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
            this.lblPathDel1.TabIndex = 80;
            this.lblPathDel1.Text = "/";
            // 
            // lblPath2
            // 
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = System.Drawing.Color.Transparent;
            this.lblPath2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath2.ForeColor = System.Drawing.Color.LightGray;
            this.lblPath2.Location = new System.Drawing.Point(157, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new System.Drawing.Size(60, 22);
            this.lblPath2.TabIndex = 79;
            this.lblPath2.Text = "About";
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
            this.lblPath1.TabIndex = 78;
            this.lblPath1.Text = "Home";
            this.lblPath1.Click += new System.EventHandler(this.lblPath1_Click);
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
            // txtProductData
            // 
            this.txtProductData.BackColor = System.Drawing.Color.White;
            this.txtProductData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtProductData.Font = new System.Drawing.Font("Microsoft Tai Le", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProductData.Location = new System.Drawing.Point(84, 90);
            this.txtProductData.Multiline = true;
            this.txtProductData.Name = "txtProductData";
            this.txtProductData.ReadOnly = true;
            this.txtProductData.Size = new System.Drawing.Size(574, 333);
            this.txtProductData.TabIndex = 83;
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(711, 470);
            this.Controls.Add(this.txtProductData);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.pbxFornBg);
            this.Name = "frmAbout";
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

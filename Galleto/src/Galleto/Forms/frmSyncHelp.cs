/*
 * Help page that shows a "Configuration / How To" breadcrumb on load and then lists every provider
 * that has a setup-guide link. Each row holds the provider's name and a clickable link, built at
 * run time on top of the background picture box. Clicking a link hands its text to the shell to
 * open.
 */
using Galleto.Helpers;
using Galleto.Types.CustomTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galleto.Forms
{
    public class frmSyncHelp : Form
    {
        private IContainer components;
        private PictureBox pbxFormBg;
        private Label lblPath1;
        private Label lblPathDel1;
        private Label lblPath2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }







        #region DesignerCode
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmSyncHelp));
            this.pbxFormBg = new PictureBox();
            this.lblPath1 = new Label();
            this.lblPathDel1 = new Label();
            this.lblPath2 = new Label();
            ((ISupportInitialize)this.pbxFormBg).BeginInit();
            this.SuspendLayout();
            this.pbxFormBg.Image = (Image)componentResourceManager.GetObject("pbxFormBg.Image");
            this.pbxFormBg.Location = new Point(50, 48);
            this.pbxFormBg.Name = "pbxFormBg";
            this.pbxFormBg.Size = new Size(628, 393);
            this.pbxFormBg.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbxFormBg.TabIndex = 79;
            this.pbxFormBg.TabStop = false;
            this.lblPath1.AutoSize = true;
            this.lblPath1.BackColor = Color.Transparent;
            this.lblPath1.Cursor = Cursors.Hand;
            this.lblPath1.Font = new Font("Microsoft Tai Le", 14f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
            this.lblPath1.ForeColor = Color.SkyBlue;
            this.lblPath1.Location = new Point(80, 27);
            this.lblPath1.Name = "lblPath1";
            this.lblPath1.Size = new Size(122, 22);
            this.lblPath1.TabIndex = 80;
            this.lblPath1.Text = "Configuration";
            this.lblPathDel1.AutoSize = true;
            this.lblPathDel1.BackColor = Color.Transparent;
            this.lblPathDel1.Font = new Font("Microsoft Tai Le", 14f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
            this.lblPathDel1.ForeColor = Color.LightGray;
            this.lblPathDel1.Location = new Point(200, 27);
            this.lblPathDel1.Name = "lblPathDel1";
            this.lblPathDel1.Size = new Size(15, 22);
            this.lblPathDel1.TabIndex = 82;
            this.lblPathDel1.Text = "/";
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = Color.Transparent;
            this.lblPath2.Font = new Font("Microsoft Tai Le", 14f, FontStyle.Regular, GraphicsUnit.Point, (byte)162);
            this.lblPath2.ForeColor = Color.LightGray;
            this.lblPath2.Location = new Point(215, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new Size(73, 22);
            this.lblPath2.TabIndex = 81;
            this.lblPath2.Text = "How To";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(748, 516);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.pbxFormBg);
            this.Name = "frmSyncHelp";
            this.Text = "frmSyncHelp";
            ((ISupportInitialize)this.pbxFormBg).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion




        public frmSyncHelp()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// All setup runs inside one try, so a failure in layout or while listing providers is
        /// reported through ExceptionHelper.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                Helper.BreadcrumbLocation(this.lblPath1, this.lblPathDel1, this.lblPath2, null, null);
                this.ControlBox = false;
                this.WindowState = FormWindowState.Maximized;
                this.BringToFront();
                this.LoadDavServers();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        private void LoadDavServers()
        {
            int nameX = 60;
            int linkX = 160;
            int rowY = 60;
            // Providers whose HelpLink is null, empty or whitespace are left out and get no row.
            List<Provider> providersWithHelp = DavProviderHelper.ListProviders
                .Where(provider => !string.IsNullOrWhiteSpace(provider.HelpLink))
                .ToList();
            // Each row puts the name at x=60 and the link at x=160 on the same y. The y value
            // starts at 60 and grows by 20, so the third row sits at y=100, measured inside the
            // picture box the controls are added to.
            foreach (Provider provider in providersWithHelp)
            {
                Label label = new Label();
                label.Text = provider.ProviderName;
                label.Location = new Point(nameX, rowY);
                LinkLabel linkLabel = new LinkLabel();
                linkLabel.Text = provider.HelpLink;
                linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
                linkLabel.Width = 500;
                linkLabel.Location = new Point(linkX, rowY);
                this.pbxFormBg.Controls.Add(label);
                this.pbxFormBg.Controls.Add(linkLabel);
                rowY += 20;
            }
        }

        /// <summary>
        /// Shared by every generated link. The link text is the URL itself and is passed straight
        /// to Process.Start, and any failure to open it is shown to the user.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start((sender as LinkLabel).Text);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }



    }
}

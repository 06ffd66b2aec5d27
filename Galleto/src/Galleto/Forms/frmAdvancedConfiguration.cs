/*
 * Runs a three-step wizard that links remote CalDAV and CardDAV folders to local folders. Step 1
 * picks a server provider, step 2 takes the account name, password and base URLs, and step 3 lists
 * the remote folders in a grid where the user picks a local folder and transfer type for each. The
 * step field decides which group or panel is shown; btnNext_Click moves forward and validates, and
 * Previous moves back. StepPointer colours three progress bars to match. Reaching step 3 starts a
 * BackgroundWorker that fetches the folders, then FillFoldersGrid builds the grid and marks rows
 * already stored in the folder_list table. Cell clicks create local folders, reload the local
 * folder choices or remove stored links, and Save writes new rows to folder_list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Galleto.Helpers;
using System.Web;
using System.Drawing;

namespace Galleto.Forms
{
    /// <summary>
    /// Leaving through Cancel, the breadcrumb label or a successful Save makes main.fMain.pnlHome
    /// visible again and closes this form, so the caller's home panel reappears.
    /// </summary>
    public class frmAdvancedConfiguration : Form
    {
        private IContainer components;
        /// <summary>
        /// Step 1 group, holding the provider combo box and the optional help link.
        /// </summary>
        private GroupBox gbx1nd;
        /// <summary>
        /// lbl1nd, lbl2nd and lbl3nd are thin coloured bars that StepPointer turns green up to the
        /// current step.
        /// </summary>
        private Label lbl1nd;
        private Label lbl2nd;
        private Label lbl3nd;
        public Button btnNext;
        /// <summary>
        /// Bound to the providers list, so SelectedIndex also indexes providers. Its Text is the
        /// key used to save and load remembered credentials.
        /// </summary>
        public ComboBox cbxDavServer;
        public Button btnCancel;
        public Label lblDavServer;
        /// <summary>
        /// Step 2 group. The designer places it away from the layout, and it is moved to (101,132)
        /// whenever step 2 is shown.
        /// </summary>
        private GroupBox gbx2nd;
        public Label lblCalDavBaseUrl;
        public Button btnPrevious;
        public TextBox txtCalDavBaseUrl;
        public TextBox txtPassword;
        public Label lblPassword;
        public TextBox txtUsername;
        public Label lblUsername;
        public TextBox txtCardDavBaseUrl;
        public Label lblCardDavBaseUrl;
        public Button btnSave;
        /// <summary>
        /// Loading picture. Step 3 docks it to fill the form while folders are fetched, and Save
        /// shows it until its finally block runs.
        /// </summary>
        private PictureBox pbLoading;
        public Button btnTestConnection;
        private Label lblDescription;
        /// <summary>
        /// Step 3 grid. FillFoldersGrid rebuilds its columns on each entry, and dgFolder_CellClick
        /// refers to columns 2, 4 and 5 by position, so the column order matters.
        /// </summary>
        private CustomDataGridView dgFolder;
        /// <summary>
        /// Container for dgFolder. Like gbx2nd, it is moved to (101,132) only when step 3 is shown.
        /// </summary>
        private Panel pnlFolderConfiguration;
        private CheckBox chkRememberMe;
        private Label lblPathDel1;
        private Label lblPath2;
        private Label lblPath1;
        private PictureBox pbxFornBg;
        private LinkLabel linkHelp;
        /// <summary>
        /// Set in FormClosing. The folder-fetch worker checks it so its error dialog does not
        /// appear after the form has started closing.
        /// </summary>
        private bool formDisposing;

        /// <summary>
        /// Current wizard step, from 1 to 3. btnNext_Click raises it before validating and lowers
        /// it again when validation fails. Previous lowers it or jumps to a given step.
        /// </summary>
        private int step = 1;
        /// <summary>
        /// Replaced in FillDavServers with Helper.Providers plus a trailing "Other" entry. Its
        /// positions match the combo box items because the list is the combo's DataSource.
        /// </summary>
        private List<Helper.Provider> providers = new List<Helper.Provider>();

        public frmAdvancedConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception thrown while disposing the components container or the base form is caught
        /// and dropped, so disposal never raises an error to the caller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control and wires its events. btnNext and btnSave share the same location
        /// (617,407), so the step logic shows only one of them at a time. gbx2nd,
        /// pnlFolderConfiguration and pbLoading start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAdvancedConfiguration));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.gbx1nd = new GroupBox();
            this.linkHelp = new LinkLabel();
            this.lblDavServer = new Label();
            this.cbxDavServer = new ComboBox();
            this.lbl1nd = new Label();
            this.lbl2nd = new Label();
            this.lbl3nd = new Label();
            this.gbx2nd = new GroupBox();
            this.chkRememberMe = new CheckBox();
            this.lblDescription = new Label();
            this.txtCardDavBaseUrl = new TextBox();
            this.lblCardDavBaseUrl = new Label();
            this.txtPassword = new TextBox();
            this.lblPassword = new Label();
            this.txtUsername = new TextBox();
            this.lblUsername = new Label();
            this.txtCalDavBaseUrl = new TextBox();
            this.lblCalDavBaseUrl = new Label();
            this.btnTestConnection = new Button();
            this.pbLoading = new PictureBox();
            this.btnSave = new Button();
            this.btnPrevious = new Button();
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.pnlFolderConfiguration = new Panel();
            this.dgFolder = new CustomDataGridView();
            this.lblPathDel1 = new Label();
            this.lblPath2 = new Label();
            this.lblPath1 = new Label();
            this.pbxFornBg = new PictureBox();
            this.gbx1nd.SuspendLayout();
            this.gbx2nd.SuspendLayout();
            ((ISupportInitialize)(this.pbLoading)).BeginInit();
            this.pnlFolderConfiguration.SuspendLayout();
            ((ISupportInitialize)(this.dgFolder)).BeginInit();
            ((ISupportInitialize)(this.pbxFornBg)).BeginInit();
            this.SuspendLayout();
            // 
            // gbx1nd
            // 
            this.gbx1nd.Controls.Add(this.linkHelp);
            this.gbx1nd.Controls.Add(this.lblDavServer);
            this.gbx1nd.Controls.Add(this.cbxDavServer);
            this.gbx1nd.Location = new Point(101, 132);
            this.gbx1nd.Name = "gbx1nd";
            this.gbx1nd.Size = new Size(723, 176);
            this.gbx1nd.TabIndex = 0;
            this.gbx1nd.TabStop = false;
            this.gbx1nd.Text = "Select Provider";
            // 
            // linkHelp
            // 
            this.linkHelp.AutoSize = true;
            this.linkHelp.Location = new Point(491, 81);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new Size(29, 13);
            this.linkHelp.TabIndex = 44;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Help";
            this.linkHelp.Visible = false;
            this.linkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // lblDavServer
            // 
            this.lblDavServer.AutoSize = true;
            this.lblDavServer.Location = new Point(195, 56);
            this.lblDavServer.Name = "lblDavServer";
            this.lblDavServer.Size = new Size(63, 13);
            this.lblDavServer.TabIndex = 43;
            this.lblDavServer.Text = "DAV Server";
            // 
            // cbxDavServer
            // 
            this.cbxDavServer.BackColor = Color.Gainsboro;
            this.cbxDavServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxDavServer.FlatStyle = FlatStyle.Flat;
            this.cbxDavServer.ForeColor = Color.Black;
            this.cbxDavServer.FormattingEnabled = true;
            this.cbxDavServer.Location = new Point(198, 78);
            this.cbxDavServer.Name = "cbxDavServer";
            this.cbxDavServer.Size = new Size(275, 21);
            this.cbxDavServer.TabIndex = 42;
            this.cbxDavServer.SelectedIndexChanged += new EventHandler(this.cbxDavServer_SelectedIndexChanged);
            // 
            // lbl1nd
            // 
            this.lbl1nd.BackColor = Color.OliveDrab;
            this.lbl1nd.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lbl1nd.ForeColor = Color.White;
            this.lbl1nd.Location = new Point(103, 89);
            this.lbl1nd.Name = "lbl1nd";
            this.lbl1nd.Size = new Size(100, 8);
            this.lbl1nd.TabIndex = 1;
            this.lbl1nd.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl2nd
            // 
            this.lbl2nd.BackColor = Color.SlateGray;
            this.lbl2nd.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lbl2nd.ForeColor = Color.White;
            this.lbl2nd.Location = new Point(210, 89);
            this.lbl2nd.Name = "lbl2nd";
            this.lbl2nd.Size = new Size(100, 8);
            this.lbl2nd.TabIndex = 2;
            this.lbl2nd.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl3nd
            // 
            this.lbl3nd.BackColor = Color.SlateGray;
            this.lbl3nd.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lbl3nd.ForeColor = Color.White;
            this.lbl3nd.Location = new Point(318, 89);
            this.lbl3nd.Name = "lbl3nd";
            this.lbl3nd.Size = new Size(100, 8);
            this.lbl3nd.TabIndex = 3;
            this.lbl3nd.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // gbx2nd
            // 
            this.gbx2nd.Controls.Add(this.chkRememberMe);
            this.gbx2nd.Controls.Add(this.lblDescription);
            this.gbx2nd.Controls.Add(this.txtCardDavBaseUrl);
            this.gbx2nd.Controls.Add(this.lblCardDavBaseUrl);
            this.gbx2nd.Controls.Add(this.txtPassword);
            this.gbx2nd.Controls.Add(this.lblPassword);
            this.gbx2nd.Controls.Add(this.txtUsername);
            this.gbx2nd.Controls.Add(this.lblUsername);
            this.gbx2nd.Controls.Add(this.txtCalDavBaseUrl);
            this.gbx2nd.Controls.Add(this.lblCalDavBaseUrl);
            this.gbx2nd.Location = new Point(392, 465);
            this.gbx2nd.Name = "gbx2nd";
            this.gbx2nd.Size = new Size(723, 253);
            this.gbx2nd.TabIndex = 44;
            this.gbx2nd.TabStop = false;
            this.gbx2nd.Text = "Account Configuration";
            this.gbx2nd.Visible = false;
            // 
            // chkRememberMe
            // 
            this.chkRememberMe.AutoSize = true;
            this.chkRememberMe.Location = new Point(155, 187);
            this.chkRememberMe.Name = "chkRememberMe";
            this.chkRememberMe.Size = new Size(95, 17);
            this.chkRememberMe.TabIndex = 52;
            this.chkRememberMe.Text = "Remember Me";
            this.chkRememberMe.UseVisualStyleBackColor = true;
            this.chkRememberMe.Click += new EventHandler(this.chkRememberMe_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new Font("Tahoma", 8.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblDescription.ForeColor = Color.OrangeRed;
            this.lblDescription.Location = new Point(17, 211);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(690, 36);
            this.lblDescription.TabIndex = 51;
            // 
            // txtCardDavBaseUrl
            // 
            this.txtCardDavBaseUrl.BorderStyle = BorderStyle.FixedSingle;
            this.txtCardDavBaseUrl.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.txtCardDavBaseUrl.Location = new Point(155, 69);
            this.txtCardDavBaseUrl.Name = "txtCardDavBaseUrl";
            this.txtCardDavBaseUrl.Size = new Size(546, 27);
            this.txtCardDavBaseUrl.TabIndex = 45;
            // 
            // lblCardDavBaseUrl
            // 
            this.lblCardDavBaseUrl.AutoSize = true;
            this.lblCardDavBaseUrl.Location = new Point(17, 78);
            this.lblCardDavBaseUrl.Name = "lblCardDavBaseUrl";
            this.lblCardDavBaseUrl.Size = new Size(101, 13);
            this.lblCardDavBaseUrl.TabIndex = 49;
            this.lblCardDavBaseUrl.Text = "CardDav Base URL";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtPassword.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.txtPassword.Location = new Point(155, 146);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(334, 27);
            this.txtPassword.TabIndex = 48;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(18, 153);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(53, 13);
            this.lblPassword.TabIndex = 47;
            this.lblPassword.Text = "Password";
            // 
            // txtUsername
            // 
            this.txtUsername.BorderStyle = BorderStyle.FixedSingle;
            this.txtUsername.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.txtUsername.Location = new Point(155, 108);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(334, 27);
            this.txtUsername.TabIndex = 46;
            this.txtUsername.KeyUp += new KeyEventHandler(this.txtUsername_KeyUp);
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new Point(17, 116);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(55, 13);
            this.lblUsername.TabIndex = 45;
            this.lblUsername.Text = "Username";
            // 
            // txtCalDavBaseUrl
            // 
            this.txtCalDavBaseUrl.BorderStyle = BorderStyle.FixedSingle;
            this.txtCalDavBaseUrl.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.txtCalDavBaseUrl.Location = new Point(155, 30);
            this.txtCalDavBaseUrl.Name = "txtCalDavBaseUrl";
            this.txtCalDavBaseUrl.Size = new Size(546, 27);
            this.txtCalDavBaseUrl.TabIndex = 44;
            // 
            // lblCalDavBaseUrl
            // 
            this.lblCalDavBaseUrl.AutoSize = true;
            this.lblCalDavBaseUrl.Location = new Point(17, 40);
            this.lblCalDavBaseUrl.Name = "lblCalDavBaseUrl";
            this.lblCalDavBaseUrl.Size = new Size(94, 13);
            this.lblCalDavBaseUrl.TabIndex = 43;
            this.lblCalDavBaseUrl.Text = "CalDav Base URL";
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.FlatStyle = FlatStyle.Flat;
            this.btnTestConnection.Image = ((Image)(resources.GetObject("btnTestConnection.Image")));
            this.btnTestConnection.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnTestConnection.Location = new Point(216, 407);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(124, 23);
            this.btnTestConnection.TabIndex = 48;
            this.btnTestConnection.TabStop = false;
            this.btnTestConnection.Text = "Test Connection";
            this.btnTestConnection.TextAlign = ContentAlignment.MiddleRight;
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // pbLoading
            // 
            this.pbLoading.BackColor = Color.Gray;
            this.pbLoading.BackgroundImageLayout = ImageLayout.Center;
            this.pbLoading.Image = Galleto.Properties.Resources.loading_bar;
            this.pbLoading.Location = new Point(301, 507);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new Size(419, 398);
            this.pbLoading.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbLoading.TabIndex = 47;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Image = Galleto.Properties.Resources.save;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(617, 407);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(90, 23);
            this.btnSave.TabIndex = 46;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "Save";
            this.btnSave.TextAlign = ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.FlatStyle = FlatStyle.Flat;
            this.btnPrevious.Image = ((Image)(resources.GetObject("btnPrevious.Image")));
            this.btnPrevious.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnPrevious.Location = new Point(101, 407);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(90, 23);
            this.btnPrevious.TabIndex = 44;
            this.btnPrevious.TabStop = false;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.TextAlign = ContentAlignment.MiddleRight;
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = ((Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(734, 407);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Image = ((Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnNext.Location = new Point(617, 407);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(90, 23);
            this.btnNext.TabIndex = 41;
            this.btnNext.TabStop = false;
            this.btnNext.Text = "Next";
            this.btnNext.TextAlign = ContentAlignment.MiddleRight;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // pnlFolderConfiguration
            // 
            this.pnlFolderConfiguration.Controls.Add(this.dgFolder);
            this.pnlFolderConfiguration.Location = new Point(27, 528);
            this.pnlFolderConfiguration.Name = "pnlFolderConfiguration";
            this.pnlFolderConfiguration.Size = new Size(723, 231);
            this.pnlFolderConfiguration.TabIndex = 49;
            this.pnlFolderConfiguration.Visible = false;
            // 
            // dgFolder
            // 
            this.dgFolder.BackgroundColor = Color.LightGray;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgFolder.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgFolder.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgFolder.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgFolder.Dock = DockStyle.Fill;
            this.dgFolder.GridColor = Color.DarkGray;
            this.dgFolder.Location = new Point(0, 0);
            this.dgFolder.Name = "dgFolder";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgFolder.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgFolder.ScrollBars = ScrollBars.Vertical;
            this.dgFolder.Size = new Size(723, 231);
            this.dgFolder.TabIndex = 2;
            this.dgFolder.CellClick += new DataGridViewCellEventHandler(this.dgFolder_CellClick);
            // 
            // lblPathDel1
            // 
            this.lblPathDel1.AutoSize = true;
            this.lblPathDel1.BackColor = Color.Transparent;
            this.lblPathDel1.Font = new Font("Microsoft Tai Le", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblPathDel1.ForeColor = Color.LightGray;
            this.lblPathDel1.Location = new Point(202, 27);
            this.lblPathDel1.Name = "lblPathDel1";
            this.lblPathDel1.Size = new Size(15, 22);
            this.lblPathDel1.TabIndex = 80;
            this.lblPathDel1.Text = "/";
            // 
            // lblPath2
            // 
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = Color.Transparent;
            this.lblPath2.Font = new Font("Microsoft Tai Le", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblPath2.ForeColor = Color.LightGray;
            this.lblPath2.Location = new Point(217, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new Size(212, 22);
            this.lblPath2.TabIndex = 79;
            this.lblPath2.Text = "Advanced Configuration";
            // 
            // lblPath1
            // 
            this.lblPath1.AutoSize = true;
            this.lblPath1.BackColor = Color.Transparent;
            this.lblPath1.Cursor = Cursors.Hand;
            this.lblPath1.Font = new Font("Microsoft Tai Le", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblPath1.ForeColor = Color.SkyBlue;
            this.lblPath1.Location = new Point(80, 27);
            this.lblPath1.Name = "lblPath1";
            this.lblPath1.Size = new Size(122, 22);
            this.lblPath1.TabIndex = 78;
            this.lblPath1.Text = "Configuration";
            this.lblPath1.Click += new EventHandler(this.lblPath1_Click);
            // 
            // pbxFornBg
            // 
            this.pbxFornBg.Image = ((Image)(resources.GetObject("pbxFornBg.Image")));
            this.pbxFornBg.Location = new Point(50, 48);
            this.pbxFornBg.Name = "pbxFornBg";
            this.pbxFornBg.Size = new Size(628, 393);
            this.pbxFornBg.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbxFornBg.TabIndex = 81;
            this.pbxFornBg.TabStop = false;
            // 
            // frmAdvancedConfiguration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(874, 753);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbx2nd);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lbl3nd);
            this.Controls.Add(this.lbl2nd);
            this.Controls.Add(this.lbl1nd);
            this.Controls.Add(this.gbx1nd);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.pnlFolderConfiguration);
            this.Controls.Add(this.pbxFornBg);
            this.Name = "frmAdvancedConfiguration";
            this.FormClosing += new FormClosingEventHandler(this.frmAdvancedConfiguration_FormClosing);
            this.gbx1nd.ResumeLayout(false);
            this.gbx1nd.PerformLayout();
            this.gbx2nd.ResumeLayout(false);
            this.gbx2nd.PerformLayout();
            ((ISupportInitialize)(this.pbLoading)).EndInit();
            this.pnlFolderConfiguration.ResumeLayout(false);
            ((ISupportInitialize)(this.dgFolder)).EndInit();
            ((ISupportInitialize)(this.pbxFornBg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Localizes all strings in the form
        /// </summary>
        private void LocalTranslate()
        {
            // Runs before Helper.BreadcrumbLocation in OnLoad, so the breadcrumb labels already
            // carry translated text when they are laid out. The form title and lblPath2 use the
            // same text key.
            Text = LanguageHelper.GetText("AdvancedConfiguration");
            lblPath1.Text = LanguageHelper.GetText("Home");
            lblPath2.Text = LanguageHelper.GetText("AdvancedConfiguration");
            lblDavServer.Text = LanguageHelper.GetText("DavServer");
            gbx1nd.Text = LanguageHelper.GetText("SelectProvider");
            gbx2nd.Text = LanguageHelper.GetText("AccountConfiguration");
            lblCalDavBaseUrl.Text = LanguageHelper.GetText("CalDavBaseUrl");
            lblCardDavBaseUrl.Text = LanguageHelper.GetText("CardDavBaseUrl");
            lblUsername.Text = LanguageHelper.GetText("Username");
            lblPassword.Text = LanguageHelper.GetText("Password");
            btnCancel.Text = LanguageHelper.GetText("Cancel");
            btnNext.Text = LanguageHelper.GetText("Next");
            btnPrevious.Text = LanguageHelper.GetText("Previous");
            btnTestConnection.Text = LanguageHelper.GetText("TestConnection");
            btnSave.Text = LanguageHelper.GetText("Save");
            chkRememberMe.Text = LanguageHelper.GetText("RememberMe");
        }

        /// <summary>
        /// Clears the advanced configuration DataGridView and refreshes the information with new data
        /// </summary>
        /// <param name="CalDavFolders"></param>
        /// <param name="CardDavFolders"></param>
        private void FillFoldersGrid(List<Helper.DavFolder> calDavFolders, List<Helper.DavFolder> cardDavFolders)
        {
            // Clearing the rows and columns makes the method safe to call again when the user
            // returns to step 3. Setting the selection colours equal to the normal colours hides
            // the default selection highlight.
            dgFolder.Rows.Clear();
            dgFolder.Columns.Clear();
            dgFolder.DefaultCellStyle.SelectionBackColor = dgFolder.DefaultCellStyle.BackColor;
            dgFolder.DefaultCellStyle.SelectionForeColor = dgFolder.DefaultCellStyle.ForeColor;
            // With no new-row placeholder, Rows.Count equals the number of folders added, which
            // the row index f and the final height calculation rely on.
            dgFolder.AllowUserToAddRows = false;
            dgFolder.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgFolder.AllowUserToResizeRows = false;
            dgFolder.RowHeadersVisible = false;
            dgFolder.BorderStyle = BorderStyle.None;

            //Local folder combobox column
            DataGridViewComboBoxColumn cmbLocalFolder = new DataGridViewComboBoxColumn();
            // The only initial item is the not-selected marker. Each row later gets its own list
            // through the cell DataSource, when a stored link is found or when the cell or the
            // Create button is clicked.
            cmbLocalFolder.HeaderText = LanguageHelper.GetText("OutlookFolder");
            cmbLocalFolder.Name = "localFolder";
            cmbLocalFolder.MaxDropDownItems = 4;
            cmbLocalFolder.Items.Add("<" + LanguageHelper.GetText("NotSelected") + ">");

            // Type of folder combobox column
            DataGridViewComboBoxColumn cmbType = new DataGridViewComboBoxColumn();
            cmbType.HeaderText = LanguageHelper.GetText("Type");
            cmbType.Name = "type";
            cmbType.MaxDropDownItems = 3;
            cmbType.Items.Add(LanguageHelper.GetText("Calendar"));
            cmbType.Items.Add(LanguageHelper.GetText("Task"));
            cmbType.Items.Add(LanguageHelper.GetText("Contact"));

            // Transfer type combobox column
            DataGridViewComboBoxColumn cmbTransferType = new DataGridViewComboBoxColumn();
            cmbTransferType.HeaderText = LanguageHelper.GetText("TransferType");
            cmbTransferType.Name = "transferType";
            cmbTransferType.MaxDropDownItems = 5;
            // The order of these four texts has no effect on the grid. Save converts the chosen
            // text back to an ID through Helper.TransferTypeToID.
            cmbTransferType.Items.Add(LanguageHelper.GetText("OneWaySyncDownloadFromServer"));
            cmbTransferType.Items.Add(LanguageHelper.GetText("OneWaySyncUploadToServer"));
            cmbTransferType.Items.Add(LanguageHelper.GetText("TwoWaySync"));
            cmbTransferType.Items.Add(LanguageHelper.GetText("Disable"));

            //Add button column
            DataGridViewButtonColumn btnCreateFolder = new DataGridViewButtonColumn();
            btnCreateFolder.HeaderText = LanguageHelper.GetText("Action");
            btnCreateFolder.Name = "createFolder";
            // The button column's width is set here and again below, with the same 10 percent.
            btnCreateFolder.Width = Helper.PercentageToInt(dgFolder.Width, 10);
            btnCreateFolder.DefaultCellStyle.BackColor = Color.Black;
            btnCreateFolder.DefaultCellStyle.ForeColor = Color.White;
            btnCreateFolder.DefaultCellStyle.SelectionBackColor = Color.Black;
            btnCreateFolder.DefaultCellStyle.SelectionForeColor = Color.White;

            // Add columns to DataGridView
            dgFolder.Columns.Add("folderType", "");
            dgFolder.Columns.Add("remoteFolder", "");
            dgFolder.Columns.Add(cmbType);
            dgFolder.Columns.Add("remoteFolderDisplayName", LanguageHelper.GetText("DavFolder"));
            dgFolder.Columns.Add(btnCreateFolder);
            dgFolder.Columns.Add(cmbLocalFolder);
            dgFolder.Columns.Add(cmbTransferType);
            dgFolder.Columns.Add("exists", LanguageHelper.GetText("Exists"));
            dgFolder.Columns.Add("readonly", "");

            //Hide columns
            dgFolder.Columns["folderType"].Visible = false;
            dgFolder.Columns["remoteFolder"].Visible = false;
            dgFolder.Columns["readonly"].Visible = false;

            //Fill columns width (grid width percentage)
            dgFolder.Columns["type"].Width = Helper.PercentageToInt(dgFolder.Width, 15);
            dgFolder.Columns["remoteFolderDisplayName"].Width = Helper.PercentageToInt(dgFolder.Width, 23);
            dgFolder.Columns["createFolder"].Width = Helper.PercentageToInt(dgFolder.Width, 10);
            dgFolder.Columns["localFolder"].Width = Helper.PercentageToInt(dgFolder.Width, 23);
            dgFolder.Columns["transferType"].Width = Helper.PercentageToInt(dgFolder.Width, 16);
            dgFolder.Columns["exists"].Width = Helper.PercentageToInt(dgFolder.Width, 10);

            // Enable edition columns
            dgFolder.Columns["remoteFolderDisplayName"].ReadOnly = true;
            dgFolder.Columns["type"].ReadOnly = false;
            dgFolder.Columns["transferType"].ReadOnly = false;
            dgFolder.Columns["exists"].ReadOnly = true;

            dgFolder.EditMode = DataGridViewEditMode.EditOnEnter;

            // Starts at -1 and is incremented before each Rows.Add. Because the grid was just
            // cleared, f then equals the index of the row just added, across both the CalDAV and
            // CardDAV loops.
            int f = -1; //index rows values

            if (calDavFolders != null)
            {
                foreach (Helper.DavFolder item in calDavFolders)
                {
                    f++;

                    string folderType = Helper.FolderTypeIDToString(item.FolderType);
                    // Each new row starts as not linked: action Create, no local folder, two-way
                    // sync and Exists No. The last value stores the server's read-only flag in the
                    // hidden column.
                    dgFolder.Rows.Add(item.FolderType, HttpUtility.UrlDecode(item.FolderURL), folderType, item.FolderName, LanguageHelper.GetText("Create"), "<" + LanguageHelper.GetText("NotSelected") + ">", LanguageHelper.GetText("TwoWaySync"), LanguageHelper.GetText("No"), item.ReadOnly);

                    // For a folder the server marks read-only, the transfer type is forced to
                    // download-only and locked, so it cannot be set to upload.
                    if (item.ReadOnly)
                    {
                        dgFolder["transferType", f].Value = LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                        dgFolder["transferType", f].ReadOnly = true;
                    }

                    // Reads back the decoded URL stored in the row, not item.FolderURL, so the
                    // lookup key matches what Save later inserts as remote_src.
                    string remoteFolder = Helper.EscapeRemoteFolder(dgFolder["remoteFolder", f].Value.ToString());

                    // A calendar-side row counts as already linked when folder_list holds that
                    // remote source with type 1 or 2, whatever item.FolderType is.
                    if (Database.dataCount("[folder_list]", "WHERE [remote_src]='" + remoteFolder.Replace("'", "''") + "' AND folder_type IN (1,2)") > 0)
                    {
                        dgFolder.Rows[f].DefaultCellStyle.SelectionForeColor = Color.Gainsboro;
                        dgFolder.Rows[f].DefaultCellStyle.SelectionBackColor = Color.DarkGray;
                        dgFolder.Rows[f].DefaultCellStyle.ForeColor = Color.Gainsboro;
                        dgFolder.Rows[f].DefaultCellStyle.BackColor = Color.DarkGray;
                        dgFolder.Rows[f].Cells["exists"].Value = LanguageHelper.GetText("Yes");
                        // A stored link is shown greyed and locked. It can only be undone through
                        // the Remove action handled in dgFolder_CellClick.
                        dgFolder.Rows[f].ReadOnly = true;

                        // Reads the first matching stored row. If no row is returned, the local
                        // folder and transfer type keep their defaults, but the row stays marked
                        // as existing.
                        using (IDataReader localData = Database.getData("[folder_list]", "[local_src],[transfer_type]", "WHERE [remote_src]='" + remoteFolder.Replace("'", "''") + "' AND folder_type IN (1,2)"))
                        if (localData.Read())
                        {
                            DataGridViewComboBoxCell cmbLocalFolds;
                            cmbLocalFolds = dgFolder["localFolder", f] as DataGridViewComboBoxCell;
                            var al = new ArrayList
                            {
                                "<" + LanguageHelper.GetText("NotSelected") + ">",
                                localData["local_src"].ToString()
                            };
                            // The cell gets a two-item list with the stored local folder, so the
                            // value set next is one of the cell's items.
                            cmbLocalFolds.DataSource = al;

                            dgFolder["localFolder", f].Value = localData["local_src"].ToString();
                            // Replaces the forced download-only value set above, because the
                            // stored transfer type wins for an existing link.
                            dgFolder["transferType", f].Value = Helper.TransferTypeIDToString(Convert.ToInt32(localData["transfer_type"].ToString()));
                        }

                        dgFolder.Rows[f].Cells["createFolder"].Value = LanguageHelper.GetText("Remove");
                    }
                }
            }

            if (cardDavFolders != null)
            {
                foreach (Helper.DavFolder item in cardDavFolders)
                {
                    f++;

                    // CardDAV rows always put 3 in the hidden folderType column and fix the type
                    // column to Contact, whatever item.FolderType holds.
                    dgFolder.Rows.Add(3, HttpUtility.UrlDecode(item.FolderURL), LanguageHelper.GetText("Contact"), item.FolderName, LanguageHelper.GetText("Create"), "<" + LanguageHelper.GetText("NotSelected") + ">", LanguageHelper.GetText("TwoWaySync"), LanguageHelper.GetText("No"), item.ReadOnly);

                    if (item.ReadOnly)
                    {
                        dgFolder["transferType", f].Value = LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                        dgFolder["transferType", f].ReadOnly = true;
                    }

                    string remoteFolder = Helper.EscapeRemoteFolder(dgFolder["remoteFolder", f].Value.ToString());

                    // The existence check uses item.FolderType, while the following read filters
                    // on type 3.
                    if (Database.dataCount("[folder_list]", "WHERE [remote_src]='" + remoteFolder.Replace("'", "''") + "' AND [folder_type]=" + item.FolderType) > 0)
                    {
                        dgFolder.Rows[f].DefaultCellStyle.SelectionForeColor = Color.Gainsboro;
                        dgFolder.Rows[f].DefaultCellStyle.SelectionBackColor = Color.DarkGray;
                        dgFolder.Rows[f].DefaultCellStyle.ForeColor = Color.Gainsboro;
                        dgFolder.Rows[f].DefaultCellStyle.BackColor = Color.DarkGray;
                        dgFolder.Rows[f].Cells["exists"].Value = LanguageHelper.GetText("Yes");
                        dgFolder.Rows[f].ReadOnly = true;

                        using (IDataReader localData = Database.getData("[folder_list]", "[local_src],[transfer_type]", "WHERE [remote_src]='" + remoteFolder.Replace("'", "''") + "' AND folder_type=3"))
                        if (localData.Read())
                        {
                            DataGridViewComboBoxCell cmbLocalFolds;
                            cmbLocalFolds = dgFolder["localFolder", f] as DataGridViewComboBoxCell;
                            var al = new ArrayList
                            {
                                "<" + LanguageHelper.GetText("NotSelected") + ">",
                                localData["local_src"].ToString()
                            };
                            cmbLocalFolds.DataSource = al;

                            dgFolder["localFolder", f].Value = localData["local_src"].ToString();
                            dgFolder["transferType", f].Value = Helper.TransferTypeIDToString(Convert.ToInt32(localData["transfer_type"].ToString()));
                        }

                        dgFolder.Rows[f].Cells["createFolder"].Value = LanguageHelper.GetText("Remove");
                    }
                }
            }

            //Adjust gridview heigh depending of the rows count
            if (dgFolder.Rows.Count * (dgFolder.RowTemplate.Height + 2) > dgFolder.Height)
            {
                // Grows the grid when the rows need more room than it has, and never shrinks it.
                // For example, 10 rows with a template height of 22 need 10 * 24 = 240, which is
                // more than 231, so the height becomes 240.
                dgFolder.Height = dgFolder.Rows.Count * (dgFolder.RowTemplate.Height + 2);
            }
        }

        /// <summary>
        /// Previous wizard step
        /// </summary>
        private void Previous(int dstStep = 0)
        {
            // With no argument, goes back one step. Any non-zero dstStep jumps straight to that
            // step. The progress bars are recoloured before the panels change.
            step = dstStep == 0 ? (step - 1) : dstStep;
            StepPointer();

            // Going back from step 3 hides the grid and Save, and shows Next again, which step 3
            // had hidden.
            if (step == 2)
            {
                pnlFolderConfiguration.Visible = false;
                btnSave.Visible = false;
                gbx2nd.Location = new Point(101, 132);
                gbx2nd.Visible = true;
                btnPrevious.Enabled = true;
                btnNext.Visible = true;
                btnTestConnection.Visible = true;

            }

            // Returning to step 1 clears the username and password but leaves the URL fields. On
            // the next step 2, btnNext_Click reloads or clears the URLs from the remembered entry.
            if (step == 1)
            {
                gbx2nd.Visible = false;
                gbx1nd.Location = new Point(101, 132);
                gbx1nd.Visible = true;
                btnPrevious.Enabled = false;
                btnNext.Visible = true;
                btnTestConnection.Visible = false;
                txtUsername.Text = "";
                txtPassword.Text = "";
            }
        }

        /// <summary>
        /// Steps changer
        /// </summary>
        private void StepPointer()
        {
            // For example, at step 2 the first two bars are OliveDrab and the third is SlateGray.
            // At step 3 all three are OliveDrab.
            lbl1nd.BackColor = step >= 1 ? Color.OliveDrab : Color.SlateGray;
            lbl2nd.BackColor = step >= 2 ? Color.OliveDrab : Color.SlateGray;
            lbl3nd.BackColor = step == 3 ? Color.OliveDrab : Color.SlateGray;
        }

        /// <summary>
        /// Remember me current dav server
        /// </summary>
        private void RememberMe()
        {
            // With the box checked, the current provider's credentials and URLs are written. With
            // it unchecked, that provider's remembered entry is deleted. Both calls are keyed by
            // the combo box text.
            if (chkRememberMe.Checked)
            {
                RememberMeHelper.CreateRememberDavServerFile(cbxDavServer.Text, txtUsername.Text, txtPassword.Text, txtCalDavBaseUrl.Text, txtCardDavBaseUrl.Text);
            }
            else
            {
                RememberMeHelper.DeleteRememberDavServerFile(cbxDavServer.Text);
            }
        }

        /// <summary>
        /// Fill all server providers in dropdown
        /// </summary>
        private void FillDavServers()
        {
            // Appends an "Other" entry after the known providers, so if Helper.Providers returns
            // an empty list, "Other" is the only choice, at index 0.
            providers = Helper.Providers();
            providers.Add(new Helper.Provider() { ProviderName = "Other" });
            // Assigning the DataSource can raise SelectedIndexChanged, which updates the help link
            // before DisplayMember is set. Forcing index 0 then selects the first provider.
            cbxDavServer.DataSource = providers;
            cbxDavServer.DisplayMember = "ProviderName";
            cbxDavServer.ValueMember = "ProviderName";
            cbxDavServer.SelectedIndex = 0;
        }

        /// <summary>
        /// Try to establis connection to both CalDav and CardDav
        /// </summary>
        /// <param name="calDavUrl">CalDav Url</param>
        /// <param name="cardDavUrl">CardDav Url</param>
        /// <param name="username">Account User Name</param>
        /// <param name="password">Account Password</param>
        /// <returns></returns>
        private bool TestConnection(string calDavUrl, string cardDavUrl, string username, string password)
        {
            // A blank URL is skipped, not tested. The CalDAV URL is tested first, and a failure
            // returns false before the CardDAV URL is tried. With both URLs blank, the result is
            // true.
            if (!string.IsNullOrWhiteSpace(calDavUrl))
            {
                if (Helper.CheckRemoteFolderConnectivity(username, password, calDavUrl))
                {
                    // This method runs on a background thread started by btnTestConnection_Click,
                    // so each message box is marshalled to the UI thread through Invoke, with the
                    // form as owner.
                    Invoke((MethodInvoker)(() => MessageBox.Show(this, "CalDAV: " + LanguageHelper.GetText("ConnectionSuccessful"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information)));
                }
                else
                {
                    Invoke((MethodInvoker)(() => MessageBox.Show(this, "CalDAV: " + LanguageHelper.GetText("ConnectionFailed"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(cardDavUrl))
            {
                if (Helper.CheckRemoteFolderConnectivity(username, password, cardDavUrl))
                {
                    Invoke((MethodInvoker)(() => MessageBox.Show(this, "CardDAV: " + LanguageHelper.GetText("ConnectionSuccessful"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information)));
                }
                else
                {
                    Invoke((MethodInvoker)(() => MessageBox.Show(this, "CardDAV: " + LanguageHelper.GetText("ConnectionFailed"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    return false;
                }
            }

            return true;
        }
        #region Events

        /// <summary>
        /// Task to be performed when loading the form
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // Calls the base OnLoad first so the Load event handlers run before the form is
                // reconfigured. Any failure in the setup below is shown through ExceptionHelper.
                base.OnLoad(e);
                LocalTranslate();
                Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2, null, null);
                ControlBox = false;
                WindowState = System.Windows.Forms.FormWindowState.Maximized;
                BringToFront();
                FillDavServers();
                // Makes sure the grid sits inside the folder panel, so hiding or moving the panel
                // also hides or moves the grid.
                dgFolder.Parent = pnlFolderConfiguration;

                // Hides every control after step 1, matching step = 1. Previous is disabled
                // because there is no earlier step.
                gbx2nd.Visible = false;
                pnlFolderConfiguration.Visible = false;
                btnSave.Visible = false;
                btnTestConnection.Visible = false;

                btnPrevious.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Task to be performed when click next button (btnNext)
        /// </summary>
        /// <param name="sender">Sender component</param>
        /// <param name="e">Event Arguments</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // The step is raised before validation, so a failed step 3 check lowers it back to
                // 2. The second StepPointer call at the end recolours the bars to match.
                step++;

                StepPointer();

                if (step == 2)
                {
                    gbx1nd.Visible = false;
                    gbx2nd.Location = new Point(101, 132);
                    gbx2nd.Visible = true;
                    btnPrevious.Enabled = true;
                    btnTestConnection.Visible = true;

                    // Remembered entries are looked up by the provider's display text. A hit fills
                    // all four fields and checks Remember Me.
                    Helpers.RememberMe rememberMe = RememberMeHelper.GetDavServerRememberMeFile(cbxDavServer.Text);
                    if (rememberMe != null)
                    {
                        chkRememberMe.Checked = true;
                        txtUsername.Text = rememberMe.Username;
                        txtPassword.Text = rememberMe.Password;
                        txtCalDavBaseUrl.Text = rememberMe.CaldavUrl;
                        txtCardDavBaseUrl.Text = rememberMe.CardDavUrl;
                    }
                    else
                    {
                        // With no remembered entry, only the URLs are cleared. The username and
                        // password keep whatever the user typed.
                        chkRememberMe.Checked = false;
                        txtCalDavBaseUrl.Text = "";
                        txtCardDavBaseUrl.Text = "";
                    }

                    if (cbxDavServer.Text != "<" + LanguageHelper.GetText("Other") + ">")
                    {
                        // Provider defaults fill only URL fields that are still empty, so
                        // remembered or typed URLs are kept. SelectedIndex is valid in providers
                        // because the list is the combo's DataSource.
                        if (txtCalDavBaseUrl.Text == "")
                        {
                            txtCalDavBaseUrl.Text = providers[cbxDavServer.SelectedIndex].CalendarBaseURL;
                        }
                        if (txtCardDavBaseUrl.Text == "")
                        {
                            txtCardDavBaseUrl.Text = providers[cbxDavServer.SelectedIndex].AddressBookBaseURL;
                        }

                        lblDescription.Text = providers[cbxDavServer.SelectedIndex].Description;
                    }
                }
                if (step == 3)
                {
                    // The same three checks as in btnTestConnection_Click. At least one URL plus a
                    // username and a password are needed, and each failure keeps the wizard at
                    // step 2.
                    if (txtCalDavBaseUrl.Text == "" && txtCardDavBaseUrl.Text == "")
                    {
                        MessageBox.Show(LanguageHelper.GetText("BlankCalDavCardDavError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        step--;
                    }
                    else if (txtUsername.Text == "")
                    {
                        MessageBox.Show(LanguageHelper.GetText("BlankUsernameError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        step--;
                    }
                    else if (txtPassword.Text == "")
                    {
                        MessageBox.Show(LanguageHelper.GetText("BlankPasswordError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        step--;
                    }
                    else
                    {
                        gbx2nd.Visible = false;
                        btnTestConnection.Visible = false;
                        pnlFolderConfiguration.Location = new Point(101, 132);
                        pnlFolderConfiguration.Visible = true;
                        btnSave.Visible = true;
                        btnNext.Visible = false;
                        // Shows the full-form loading picture while the folders are fetched. The
                        // RunWorkerCompleted handler hides it again.
                        pbLoading.Visible = true;
                        pbLoading.Dock = DockStyle.Fill;

                        List<Helper.DavFolder> CalDavFolders = null;
                        List<Helper.DavFolder> CardDavFolders = null;

                        // The control values are copied into locals here because the DoWork
                        // delegate runs on a pool thread and must not read the text boxes.
                        string calDavUrl = txtCalDavBaseUrl.Text, cardDavUrl = txtCardDavBaseUrl.Text, username = txtUsername.Text, password = txtPassword.Text;
                        BackgroundWorker bw = new BackgroundWorker();
                        // Each list stays null when its URL is blank. The numbers 1 and 3 passed
                        // to RemoteFolders are the same folder type codes used for calendar and
                        // contact rows in folder_list.
                        bw.DoWork += (sender1, args) =>
                        {
                            //CalDav
                            if (!string.IsNullOrWhiteSpace(calDavUrl))
                            {
                                CalDavFolders = Helper.RemoteFolders(username, password, calDavUrl, 1);
                            }

                            //CardDav
                            if (!string.IsNullOrWhiteSpace(cardDavUrl))
                            {
                                CardDavFolders = Helper.RemoteFolders(username, password, cardDavUrl, 3);
                            }
                        };

                        // The worker is created on the UI thread, so this handler also runs there
                        // and can touch the controls directly.
                        bw.RunWorkerCompleted += (sender1, args) =>
                        {
                            // An exception in DoWork arrives here as args.Error. The error dialog
                            // and the return to step 2 are skipped once the form is closing.
                            if (args.Error != null && !formDisposing)
                            {
                                MessageBox.Show(LanguageHelper.GetText("CouldNotRetrieveDirectories"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Previous();
                            }
                            // Runs whether or not the fetch failed. FillFoldersGrid accepts null
                            // lists and then shows only the folders that were fetched.
                            FillFoldersGrid(CalDavFolders, CardDavFolders);
                            pbLoading.Visible = false;
                        };
                        bw.RunWorkerAsync();
                    }
                }

                StepPointer();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Task to be performed when click previous button (btnPrevious)
        /// </summary>
        /// <param name="sender">Sender component</param>
        /// <param name="e">Event Arguments</param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                Previous();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Task to be performed when click the "test connection button" (btnTestConnection)
        /// </summary>
        /// <param name="sender">Sender component</param>
        /// <param name="e">EventArgs</param>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                // The inputs are checked in a fixed order, and only the first failing rule is
                // reported.
                if (txtCalDavBaseUrl.Text == "" && txtCardDavBaseUrl.Text == "")
                {
                    MessageBox.Show(LanguageHelper.GetText("BlankCalDavCardDavError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txtUsername.Text == "")
                {
                    MessageBox.Show(LanguageHelper.GetText("BlankUsernameError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txtPassword.Text == "")
                {
                    MessageBox.Show(LanguageHelper.GetText("BlankPasswordError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The text values are captured as locals before the work is handed to
                    // ThreadHelper.RunMethodInBackgroundWorker, together with the loading picture.
                    // The work then reads only these locals.
                    string calDavUrl = txtCalDavBaseUrl.Text, cardDavUrl = txtCardDavBaseUrl.Text, username = txtUsername.Text, password = txtPassword.Text;
                    ThreadHelper.RunMethodInBackgroundWorker(() => { TestConnection(calDavUrl, cardDavUrl, username, password); }, pbLoading);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Task to be performed when click cancel button (btnCancel)
        /// </summary>
        /// <param name="sender">Sender component</param>
        /// <param name="e">Event Arguments</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the home panel of main.fMain before closing, so the main window is not
                // left without visible content.
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Task to be performed when click successfull connection button (btnSave)
        /// </summary>
        /// <param name="sender">Sender component</param>
        /// <param name="e">Event Arguments</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                pbLoading.Visible = true;
                string message = null;

                // Rows whose local folder is still the not-selected marker are ignored. Rows
                // loaded as existing links carry their stored local folder, so they are checked
                // here too.
                for (int i = 0; i < dgFolder.Rows.Count; i++)
                {
                    if (dgFolder["localFolder", i].Value.ToString() != "<" + LanguageHelper.GetText("NotSelected") + ">")
                    {
                        string remoteFolder = Helper.EscapeRemoteFolder(dgFolder["remoteFolder", i].Value.ToString());
                        int folType = Helper.FolderTypeToID(dgFolder["type", i].Value.ToString());
                        // A row is treated as a duplicate when folder_list already has the same
                        // remote source, or the same local source, under the same folder type ID.
                        int typeCheck = Database.dataCount("[folder_list]", "WHERE ([remote_src]='" + remoteFolder.Replace("'", "''") + "' OR [local_src]='" + dgFolder["localFolder", i].Value.ToString().Replace("'", "''") + "') AND [folder_type]=" + folType);

                        if (typeCheck < 1)
                        {
                            // The password is passed through Crypto.Encrypt with
                            // GlobalVariable.CryptoPaswd before it is stored. The transfer type
                            // and folder type are stored as numeric IDs converted from the grid
                            // texts.
                            Database.insertData("[folder_list]", "[local_src],[remote_src],[remote_displayname],[username],[password],[folder_type],[transfer_type]", "'" + dgFolder["localFolder", i].Value.ToString().Replace("'", "''") + "','" + remoteFolder.Replace("'", "''") + "','" + dgFolder["remoteFolderDisplayName", i].Value.ToString().Replace("'", "''") + "','" + txtUsername.Text.Replace("'", "''") + "','" + Crypto.Encrypt(txtPassword.Text, GlobalVariable.CryptoPaswd).Replace("'", "''") + "'," + folType + "," + Helper.TransferTypeToID(dgFolder["transferType", i].Value.ToString()));
                            // Appending to a null string in C# treats it as empty, so message
                            // stays null only if no row had a local folder selected. For example,
                            // one new row and one duplicate give an Added line and a Skipped line,
                            // each starting with a newline.
                            message += Environment.NewLine + LanguageHelper.GetText("Added") + " => [" + LanguageHelper.GetText("DavFolder") + ": " + dgFolder["remoteFolderDisplayName", i].Value.ToString() + "] <--> [" + LanguageHelper.GetText("OutlookFolder") + ": " + dgFolder["localFolder", i].Value.ToString() + "]";
                        }
                        else
                        {
                            message += Environment.NewLine + LanguageHelper.GetText("Skipped") + " (" + LanguageHelper.GetText("AlreadyExists") + ") => [" + LanguageHelper.GetText("DavFolder") + ": " + dgFolder["remoteFolderDisplayName", i].Value.ToString() + "] <--> [" + LanguageHelper.GetText("OutlookFolder") + ": " + dgFolder["localFolder", i].Value.ToString() + "]";
                        }
                    }
                }

                // With nothing selected, the form stays open and the user is asked to pick a
                // folder. Remember Me is saved only on the success path below.
                if (message == null)
                {
                    MessageBox.Show(LanguageHelper.GetText("PleaseSelectFolder"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    RememberMe();

                    MessageBox.Show(message, LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Refreshes the main form's status bar after the inserts and before returning
                    // to the home panel.
                    main.fMain.UpdateStatusBar();
                    main.fMain.pnlHome.Visible = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
            finally
            {
                // Hides the loading picture on every path, including the warning case and
                // exceptions.
                pbLoading.Visible = false;
            }
        }

        /// <summary>
        /// Task to be performed when click any cell on dataGrid (dgFolder)
        /// </summary>
        /// <param name="sender">Sender component</param>
        /// <param name="e">Event Arguments</param>
        private void dgFolder_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks report row index -1, so they are ignored before any row cell is
                // read.
                if (e.RowIndex < 0)
                {
                    return;
                }

                // Only unlinked rows accept create, folder choice or type changes. For a linked
                // row, only the action column is handled, as Remove.
                if (dgFolder.Rows[e.RowIndex].Cells["exists"].Value.ToString() == LanguageHelper.GetText("No"))
                {
                    // Column 2 is the type combo. Its text is turned into a folder type ID that
                    // limits the local folders offered below.
                    DataGridViewComboBoxCell cmbFolderType = dgFolder[2, e.RowIndex] as DataGridViewComboBoxCell;
                    int folType = Helper.FolderTypeToID(cmbFolderType.Value.ToString());

                    //If the action button it is clicked
                    if (e.ColumnIndex == 4)
                    {
                        string localFolder = dgFolder.Rows[e.RowIndex].Cells["remoteFolderDisplayName"].Value.ToString();

                        // The input box is prefilled with the remote display name. localFolder is
                        // passed by ref, so it holds the name the user confirmed.
                        DialogResult resultRut = Helper.InputBox(LanguageHelper.GetText("CreateFolder"), LanguageHelper.GetText("OutlookFolder"), ref localFolder);

                        if (resultRut == DialogResult.OK)
                        {
                            // A false result from CreateLocalFolder is reported as the folder
                            // already existing.
                            if (!Helper.CreateLocalFolder(localFolder, folType))
                            {
                                MessageBox.Show(LanguageHelper.GetText("RecordAlreadyExistsError"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                DataGridViewComboBoxCell cmbLocalFolds;
                                cmbLocalFolds = dgFolder["localFolder", e.RowIndex] as DataGridViewComboBoxCell;
                                var al = new ArrayList
                                {
                                    "<" + LanguageHelper.GetText("NotSelected") + ">"
                                };
                                // The choice list is rebuilt with the not-selected marker plus
                                // every local folder of this type that is not yet in folder_list.
                                // The new folder is expected to be among them, so it can be
                                // selected as the cell value.
                                foreach (string folder in Helper.LocalFolders(folType))
                                {
                                    if (Database.dataCount("[folder_list]", "WHERE [local_src]='" + folder.Replace("'", "''") + "' AND [folder_type]=" + folType) < 1)
                                    {
                                        al.Add(folder);
                                    }
                                }
                                cmbLocalFolds.DataSource = al;

                                dgFolder["localFolder", e.RowIndex].Value = localFolder;
                            }
                        }
                    }

                    //If the local folder combobox is clicked
                    if (e.ColumnIndex == 5)
                    {
                        // Clicking the local folder cell resets its value to the marker before
                        // replacing the list, so the current value stays one of the cell's items.
                        // The list is reloaded on every click.
                        DataGridViewComboBoxCell datagridViewCmbCell = (DataGridViewComboBoxCell)dgFolder[5, e.RowIndex];
                        dgFolder["localFolder", e.RowIndex].Value = "<" + LanguageHelper.GetText("NotSelected") + ">";
                        var al = new ArrayList
                        {
                            "<" + LanguageHelper.GetText("NotSelected") + ">"
                        };
                        foreach (string folder in Helper.LocalFolders(folType))
                        {
                            if (Database.dataCount("[folder_list]", "WHERE [local_src]='" + folder.Replace("'", "''") + "' AND [folder_type]=" + folType) < 1)
                            {
                                al.Add(folder);
                            }
                        }
                        datagridViewCmbCell.DataSource = al;
                    }

                    //If the folder type combobox it changed
                    if (e.ColumnIndex == 2)
                    {
                        // Uses the current row, which is the clicked row after a click, and resets
                        // its local folder because the choices depend on the type.
                        dgFolder["localFolder", dgFolder.CurrentRow.Index].Value = "<" + LanguageHelper.GetText("NotSelected") + ">";

                        ArrayList apalist = new ArrayList();
                        // A contact row (hidden folderType 3) can only be Contact. Any other row
                        // can be Calendar or Task.
                        if (dgFolder["folderType", e.RowIndex].Value.ToString() == "3")
                        {
                            apalist.Add(LanguageHelper.GetText("Contact"));
                        }
                        else
                        {
                            apalist.Add(LanguageHelper.GetText("Calendar"));
                            apalist.Add(LanguageHelper.GetText("Task"));
                        }
                        cmbFolderType.DataSource = apalist;
                    }

                }
                else if (e.ColumnIndex == 4)
                {
                    string folderName = dgFolder.Rows[e.RowIndex].Cells["remoteFolderDisplayName"].Value.ToString();

                    // Asks for confirmation before deleting. Choosing No leaves both the database
                    // and the row unchanged.
                    DialogResult confirmResult = MessageBox.Show(LanguageHelper.GetText("ConfirmDeleteMessage"), LanguageHelper.GetText("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (confirmResult == DialogResult.Yes)
                    {
                        // Deletes the folder_list rows matching this remote source and the row's
                        // hidden numeric folder type.
                        Database.deleteData("[folder_list]", "WHERE [remote_src]='" + Helper.EscapeRemoteFolder(dgFolder["remoteFolder", e.RowIndex].Value.ToString()).Replace("'", "''") + "' AND folder_type=" + Convert.ToInt32(dgFolder["folderType", e.RowIndex].Value.ToString()));

                        // Restores the normal white row look. The action cell's black style is set
                        // on the cell itself, because changing the row's default style would
                        // otherwise repaint it.
                        dgFolder.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.Black;
                        dgFolder.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = Color.White;
                        dgFolder.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        dgFolder.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        dgFolder.Rows[e.RowIndex].Cells["createFolder"].Style.SelectionForeColor = Color.White;
                        dgFolder.Rows[e.RowIndex].Cells["createFolder"].Style.SelectionBackColor = Color.Black;
                        dgFolder.Rows[e.RowIndex].Cells["createFolder"].Style.ForeColor = Color.White;
                        dgFolder.Rows[e.RowIndex].Cells["createFolder"].Style.BackColor = Color.Black;

                        dgFolder.Rows[e.RowIndex].Cells["exists"].Value = LanguageHelper.GetText("No");
                        dgFolder.Rows[e.RowIndex].Cells["createFolder"].Value = LanguageHelper.GetText("Create");
                        // The marker is a valid value here because linked rows were given a list
                        // that starts with the marker.
                        dgFolder.Rows[e.RowIndex].Cells["localFolder"].Value = "<" + LanguageHelper.GetText("NotSelected") + ">";
                        dgFolder.Rows[e.RowIndex].ReadOnly = false;

                        // The hidden readonly column holds the server's flag set in
                        // FillFoldersGrid. Such folders return to locked download-only, and the
                        // others to two-way sync.
                        if ((bool)dgFolder.Rows[e.RowIndex].Cells["readonly"].Value)
                        {
                            dgFolder.Rows[e.RowIndex].Cells["transferType"].Value = LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                            dgFolder.Rows[e.RowIndex].Cells["transferType"].ReadOnly = true;
                        }
                        else
                        {
                            dgFolder.Rows[e.RowIndex].Cells["transferType"].Value = LanguageHelper.GetText("TwoWaySync");
                        }

                        main.fMain.UpdateStatusBar();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Applies the checkbox at once on each click, saving or deleting the remembered entry.
        /// Save calls RememberMe again after a successful save.
        /// </summary>
        private void chkRememberMe_Click(object sender, EventArgs e)
        {
            try
            {
                RememberMe();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        private void frmAdvancedConfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Read by the folder-fetch worker's completion handler so it does not show its
                // error dialog for a form that is closing.
                formDisposing = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// The breadcrumb's home label does the same as Cancel and returns to the home panel
        /// without saving.
        /// </summary>
        private void lblPath1_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }
        #endregion

        /// <summary>
        /// Also runs while FillDavServers binds the list. Only the help link changes here. The URLs
        /// and description are filled later by btnNext_Click.
        /// </summary>
        private void cbxDavServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Helper.Provider davServerSelected = (sender as ComboBox).SelectedItem as Helper.Provider;

                if (davServerSelected != null)
                {
                    // Finds the provider in the list with the selected name. An empty HelpLink
                    // hides the link and clears its Tag, and any other value is kept in Tag for
                    // linkHelp_LinkClicked.
                    foreach (Helper.Provider dsp in providers)
                    {
                        if (dsp.ProviderName == davServerSelected.ProviderName)
                        {
                            if (string.IsNullOrEmpty(davServerSelected.HelpLink))
                            {
                                linkHelp.Tag = "";
                                linkHelp.Visible = false;
                            }
                            else
                            {
                                linkHelp.Tag = davServerSelected.HelpLink;
                                linkHelp.Text = davServerSelected.ProviderName + " Help";
                                linkHelp.Visible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Starts the URL kept in Tag through the shell. The link is hidden when Tag is
                // empty, so an empty Tag is not normally clicked.
                Process.Start((string)(sender as LinkLabel).Tag);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        private void txtUsername_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only for the provider whose display text equals this fixed name. On each key
                // release, both URL fields are rebuilt from the username.
                if (cbxDavServer.Text == "Obretra")
                {
                    string serverUsername = txtUsername.Text.Substring(txtUsername.Text.IndexOf('@') + 1).Replace(".", string.Empty);
                    // Both the CalDAV and CardDAV fields get the same address, built from the
                    // derived host part and the full username.
                    txtCalDavBaseUrl.Text = 
                        txtCardDavBaseUrl.Text = string.Format("https://{0}.organizer.obretra.es/caldav.php/{1}", serverUsername, txtUsername.Text);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }
    }
}

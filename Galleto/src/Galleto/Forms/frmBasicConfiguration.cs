/*
 * Runs a two-step wizard that connects to a DAV server, finds its calendar and address book
 * folders, and lets the user map each remote folder to a local folder and transfer type, storing
 * the mappings as rows of the folder_list table. OnLoad translates the labels, reads the candidate
 * server paths from the AutoWizard XML file and fills the connection fields from the remember-me
 * record. Connect checks the input, builds a base URL and runs path detection and folder listing
 * on a BackgroundWorker, whose completion handler either fills the grid or goes back to the
 * connection view through Previous. Cell clicks in the grid create or pick local folders and
 * remove stored mappings, and Save inserts a row for each selected folder and closes the form. The
 * path lists must be loaded before Connect runs, and the connection fields are copied into
 * connUsername and connPassword for the worker thread to read.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Net.Security;
using Galleto.Helpers;
using System.ComponentModel;
using Independentsoft.Webdav;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace Galleto.Forms
{
    public partial class frmBasicConfiguration : Form
    {
        /// <summary>
        /// Candidate relative paths read by LoadPaths; the detection methods try them in the order
        /// they appear in the XML file.
        /// </summary>
        List<string> calendarPaths = new List<string>();
        List<string> addressbookPaths = new List<string>();
        /// <summary>
        /// Base URL of the first candidate path that answered, or null; written on the worker
        /// thread and read afterwards in the completion handler.
        /// </summary>
        string calendarBaseUrl;
        string addressbookBaseUrl;
        /// <summary>
        /// Set to true by FormClosing so that a worker finishing after the form starts closing
        /// shows no error message and does not call Previous; FillFoldersGrid sets it back to
        /// false.
        /// </summary>
        Boolean formDisposing = false;
        /// <summary>
        /// Filled from the text boxes in btnConnect_Click just before the worker starts, so the
        /// worker reads these strings instead of the TextBox controls.
        /// </summary>
        string connUsername;
        string connPassword;
        public frmBasicConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overwrites the designer texts with strings from LanguageHelper; the window title and the
        /// last breadcrumb label both use the "BasicConfiguration" key.
        /// </summary>
        private void LocalTranslate()
        {
            this.Text = LanguageHelper.GetText("BasicConfiguration");
            lblPath1.Text = LanguageHelper.GetText("Home");
            lblPath2.Text = LanguageHelper.GetText("BasicConfiguration");
            gbxConfiguration.Text = LanguageHelper.GetText("Configuration");
            lblUsername.Text = LanguageHelper.GetText("Username");
            lblPassword.Text = LanguageHelper.GetText("Password");
            btnSave.Text = LanguageHelper.GetText("Save");
            btnPrevious.Text = LanguageHelper.GetText("Previous");
            btnCancel.Text = LanguageHelper.GetText("Cancel");
            chkRememberMe.Text = LanguageHelper.GetText("RememberMe");
            btnConnect.Text = LanguageHelper.GetText("Connect");
            lblServer.Text = LanguageHelper.GetText("Hostname");
            lblPort.Text = LanguageHelper.GetText("Port");
            chkUseSSL.Text = LanguageHelper.GetText("UseSSL");
        }

        /// <summary>
        /// Appends the InnerText of each Path element under /AutoWizard/Calendar and
        /// /AutoWizard/AddressBook to the two lists in document order. The lists are never cleared,
        /// so each call adds the entries again. If the file is missing or cannot be read, Load
        /// throws and the catch in OnLoad reports the error.
        /// </summary>
        private void LoadPaths()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(GlobalVariable.AutoWizardPathsFile);
            XmlNodeList calendarNodes = xmlDoc.SelectNodes("/AutoWizard/Calendar/Path");
            XmlNodeList addressbookNodes = xmlDoc.SelectNodes("/AutoWizard/AddressBook/Path");
            for (int c = 0; c < calendarNodes.Count; c++)
            {
                calendarPaths.Add(calendarNodes[c].InnerText);
            }
            for (int c = 0; c < addressbookNodes.Count; c++)
            {
                addressbookPaths.Add(addressbookNodes[c].InnerText);
            }
        }

        /// <summary>
        /// Tries each candidate in list order and returns url + path for the first one that the
        /// connectivity check accepts, without adding any separator; with candidates A then B where
        /// only B answers, it makes two checks and returns url + B. Returns null when the list is
        /// empty or no candidate answers. Each check goes to the server, which is why this runs
        /// inside DoWork.
        /// </summary>
        private string detectedCalendarPath(string url)
        {
            foreach (string path in calendarPaths)
            {
                if (Helper.CheckRemoteFolderConnectivity(connUsername, connPassword, url + path))
                {
                    return url + path;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like detectedCalendarPath but over the address book candidates; a null result
        /// makes the worker skip the address book folder listing.
        /// </summary>
        private string detectedAddressbookPath(string url)
        {
            foreach (string path in addressbookPaths)
            {
                if (Helper.CheckRemoteFolderConnectivity(connUsername, connPassword, url + path))
                {
                    return url + path;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the grid from scratch on each call, clearing both rows and columns. The columns
        /// are added in a fixed order: folderType, remoteFolder, type, remoteFolderDisplayName,
        /// createFolder, localFolder, transferType, exists, readonly, that is indexes 0 to 8.
        /// dgFolder_CellClick and this method address columns 2, 4 and 5 by index, so changing this
        /// order breaks them. Calendar rows are added first, then address book rows.
        /// </summary>
        private void FillFoldersGrid(List<Helper.DavFolder> calDavFolders, List<Helper.DavFolder> cardDavFolders)
        {
            formDisposing = false;
            dgFolder.Rows.Clear();
            dgFolder.Columns.Clear();
            // Makes the selection colours equal to the normal colours so a selected cell does not
            // stand out; rows that are already configured set their own colours later.
            dgFolder.DefaultCellStyle.SelectionBackColor = dgFolder.DefaultCellStyle.BackColor;
            dgFolder.DefaultCellStyle.SelectionForeColor = dgFolder.DefaultCellStyle.ForeColor;
            dgFolder.AllowUserToAddRows = false;
            dgFolder.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgFolder.AllowUserToResizeRows = false;
            dgFolder.RowHeadersVisible = false;
            dgFolder.BorderStyle = BorderStyle.None;
            DataGridViewComboBoxColumn comboColumnLocal = new DataGridViewComboBoxColumn();
            comboColumnLocal.HeaderText = LanguageHelper.GetText("OutlookFolder");
            comboColumnLocal.Name = "localFolder";
            comboColumnLocal.MaxDropDownItems = 4;
            // Each cell's value must be one of its items, so the placeholder used as every row's
            // first local-folder value is put in the column's item list. Rows get their own
            // DataSource later, when a stored mapping is loaded or a cell is clicked.
            comboColumnLocal.Items.Add("<" + LanguageHelper.GetText("NotSelected") + ">");
            DataGridViewComboBoxColumn comboColumnType = new DataGridViewComboBoxColumn();
            comboColumnType.HeaderText = LanguageHelper.GetText("Type");
            comboColumnType.Name = "type";
            comboColumnType.MaxDropDownItems = 3;
            comboColumnType.Items.Add(LanguageHelper.GetText("Calendar"));
            comboColumnType.Items.Add(LanguageHelper.GetText("Task"));
            comboColumnType.Items.Add(LanguageHelper.GetText("Contact"));
            DataGridViewComboBoxColumn comboColumnTransferType = new DataGridViewComboBoxColumn();
            comboColumnTransferType.HeaderText = LanguageHelper.GetText("TransferType");
            comboColumnTransferType.Name = "transferType";
            comboColumnTransferType.MaxDropDownItems = 5;
            comboColumnTransferType.Items.Add(LanguageHelper.GetText("OneWaySyncDownloadFromServer"));
            comboColumnTransferType.Items.Add(LanguageHelper.GetText("OneWaySyncUploadToServer"));
            comboColumnTransferType.Items.Add(LanguageHelper.GetText("TwoWaySync"));
            comboColumnTransferType.Items.Add(LanguageHelper.GetText("Disable"));
            DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
            buttonColumn.HeaderText = LanguageHelper.GetText("Action");
            buttonColumn.Name = "createFolder";
            // Widths are percentages of the grid width; the visible columns take 15 + 23 + 10 + 23
            // + 16 + 10 = 97 percent in total.
            buttonColumn.Width = Helper.PercentageToInt(dgFolder.Width, 10);
            buttonColumn.DefaultCellStyle.BackColor = Color.Black;
            buttonColumn.DefaultCellStyle.ForeColor = Color.White;
            buttonColumn.DefaultCellStyle.SelectionBackColor = Color.Black;
            buttonColumn.DefaultCellStyle.SelectionForeColor = Color.White;
            // folderType, remoteFolder and readonly are hidden and hold the data that later clicks
            // and Save read back from each row.
            dgFolder.Columns.Add("folderType", "");
            dgFolder.Columns.Add("remoteFolder", "");
            dgFolder.Columns.Add(comboColumnType);
            dgFolder.Columns.Add("remoteFolderDisplayName", LanguageHelper.GetText("DavFolder"));
            dgFolder.Columns.Add(buttonColumn);
            dgFolder.Columns.Add(comboColumnLocal);
            dgFolder.Columns.Add(comboColumnTransferType);
            dgFolder.Columns.Add("exists", LanguageHelper.GetText("Exists"));
            dgFolder.Columns.Add("readonly", "");
            dgFolder.Columns["folderType"].Visible = false;
            dgFolder.Columns["remoteFolder"].Visible = false;
            dgFolder.Columns["readonly"].Visible = false;
            dgFolder.Columns["type"].Width = Helper.PercentageToInt(dgFolder.Width, 15);
            dgFolder.Columns["remoteFolderDisplayName"].Width = Helper.PercentageToInt(dgFolder.Width, 23);
            dgFolder.Columns["createFolder"].Width = Helper.PercentageToInt(dgFolder.Width, 10);
            dgFolder.Columns["localFolder"].Width = Helper.PercentageToInt(dgFolder.Width, 23);
            dgFolder.Columns["transferType"].Width = Helper.PercentageToInt(dgFolder.Width, 16);
            dgFolder.Columns["exists"].Width = Helper.PercentageToInt(dgFolder.Width, 10);
            // The display name and the Exists flag are shown only, while type and transferType
            // stay editable as combo boxes.
            dgFolder.Columns["remoteFolderDisplayName"].ReadOnly = true;
            dgFolder.Columns["type"].ReadOnly = false;
            dgFolder.Columns["transferType"].ReadOnly = false;
            dgFolder.Columns["exists"].ReadOnly = true;
            // EditOnEnter opens a combo box as soon as its cell gets focus, so one click is enough
            // to open a drop-down.
            dgFolder.EditMode = DataGridViewEditMode.EditOnEnter;
            // Starts at -1 and is incremented before each Rows.Add, so it equals the index of the
            // row just added; this holds because rows were cleared and AllowUserToAddRows is
            // false.
            int n = -1;
            if (calDavFolders != null)
            {
                foreach (Helper.DavFolder folder in calDavFolders)
                {
                    n = n + 1;
                    string type = Helper.FolderTypeIDToString(folder.FolderType);
                    // Values follow the column order: raw type ID, URL-decoded folder URL, type
                    // text, name, "Create" button text, placeholder local folder, two-way sync,
                    // Exists "No", and the folder's read-only flag.
                    dgFolder.Rows.Add(folder.FolderType, System.Web.HttpUtility.UrlDecode(folder.FolderURL), type, folder.FolderName, LanguageHelper.GetText("Create"), "<" + LanguageHelper.GetText("NotSelected") + ">", LanguageHelper.GetText("TwoWaySync"), LanguageHelper.GetText("No"), folder.ReadOnly);
                    // set the folder readonly
                    if (folder.ReadOnly == true)
                    {
                        // A read-only remote folder can only be downloaded, so its transfer type
                        // is fixed to download-only and its cell is locked.
                        dgFolder["transferType", n].Value = LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                        dgFolder["transferType", n].ReadOnly = true;
                    }
                    // The escaped form of the decoded URL is the remote_src key; Save and the
                    // remove branch of dgFolder_CellClick escape the same way, so all of them find
                    // the same folder_list rows.
                    string remoteSrc = Helper.EscapeRemoteFolder(dgFolder["remoteFolder", n].Value.ToString());
                    // if configuration for a folder exists
                    if (Database.dataCount("[folder_list]", "WHERE [remote_src]='" + remoteSrc.Replace("'", "''") + "' AND folder_type=" + folder.FolderType)>0)
                    {
                        // A folder that already has a mapping is greyed out, marked "Yes" and made
                        // read-only; its button changes to "Remove" further down.
                        dgFolder.Rows[n].DefaultCellStyle.SelectionForeColor = Color.Gainsboro;
                        dgFolder.Rows[n].DefaultCellStyle.SelectionBackColor = Color.DarkGray;
                        dgFolder.Rows[n].DefaultCellStyle.ForeColor = Color.Gainsboro;
                        dgFolder.Rows[n].DefaultCellStyle.BackColor = Color.DarkGray;
                        dgFolder.Rows[n].Cells["exists"].Value = LanguageHelper.GetText("Yes");
                        dgFolder.Rows[n].ReadOnly = true;
                        // Loads the stored local folder and transfer type. The local-folder cell
                        // gets a DataSource holding the placeholder and the stored folder, so the
                        // stored value is a valid item when it is assigned.
                        IDataReader reader = Database.getData("[folder_list]", "[local_src],[transfer_type]", "WHERE [remote_src]='" + remoteSrc.Replace("'", "''") + "' AND folder_type=" + folder.FolderType);
                        if (reader.Read())
                        {
                            DataGridViewComboBoxCell comboBoxCellLocalSrc = (dgFolder["localFolder", n] as DataGridViewComboBoxCell);
                            ArrayList locals = new ArrayList { "<" + LanguageHelper.GetText("NotSelected") + ">", reader["local_src"].ToString() };
                            comboBoxCellLocalSrc.DataSource = locals;
                            // fill local folder and local type combobox list
                            dgFolder["localFolder", n].Value = reader["local_src"].ToString();
                            // transfer_type is stored as an integer ID and converted back to the
                            // localized display text.
                            dgFolder["transferType", n].Value = Helper.TransferTypeIDToString(System.Convert.ToInt32(reader["transfer_type"].ToString()));                            
                        }
                        dgFolder.Rows[n].Cells["createFolder"].Value = LanguageHelper.GetText("Remove");
                    }
                }
            }
            if (cardDavFolders != null)
            {
                foreach (Helper.DavFolder folder in cardDavFolders)
                {
                    n = n + 1;
                    // Address book rows always put 3 in the hidden folderType column and "Contact"
                    // in the type column, whatever folder.FolderType holds.
                    dgFolder.Rows.Add(3, System.Web.HttpUtility.UrlDecode(folder.FolderURL), LanguageHelper.GetText("Contact"), folder.FolderName , LanguageHelper.GetText("Create"), "<" + LanguageHelper.GetText("NotSelected") + ">", LanguageHelper.GetText("TwoWaySync"), LanguageHelper.GetText("No"), folder.ReadOnly);
                    // set the folder readonly
                    if (folder.ReadOnly == true)
                    {
                        dgFolder["transferType", n].Value = LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                        dgFolder["transferType", n].ReadOnly = true;
                    }
                    string remoteSrc = Helper.EscapeRemoteFolder(dgFolder["remoteFolder", n].Value.ToString());
                    // if configuration for a folder exists
                    if (Database.dataCount("[folder_list]", "WHERE [remote_src]='" + remoteSrc.Replace("'", "''") + "' AND folder_type=" + folder.FolderType) > 0)
                    {
                        dgFolder.Rows[n].DefaultCellStyle.SelectionForeColor = Color.Gainsboro;
                        dgFolder.Rows[n].DefaultCellStyle.SelectionBackColor = Color.DarkGray;
                        dgFolder.Rows[n].DefaultCellStyle.ForeColor = Color.Gainsboro;
                        dgFolder.Rows[n].DefaultCellStyle.BackColor = Color.DarkGray;
                        dgFolder.Rows[n].Cells["exists"].Value = LanguageHelper.GetText("Yes");
                        dgFolder.Rows[n].ReadOnly = true;
                        IDataReader reader = Database.getData("[folder_list]", "[local_src],[transfer_type]", "WHERE [remote_src]='" + remoteSrc.Replace("'", "''") + "' AND folder_type=3");
                        if(reader.Read())
                        {
                            // Column index 5 is localFolder, following the column order set above.
                            DataGridViewComboBoxCell comboBoxCellLocalSrc = (dgFolder[5, n] as DataGridViewComboBoxCell);
                            ArrayList locals = new ArrayList { "<" + LanguageHelper.GetText("NotSelected") + ">", reader["local_src"].ToString() };
                            comboBoxCellLocalSrc.DataSource = locals;
                            // fill local folder and local type combobox list
                            dgFolder["localFolder", n].Value = reader["local_src"].ToString();
                            dgFolder["transferType", n].Value = Helper.TransferTypeIDToString(System.Convert.ToInt32(reader["transfer_type"].ToString()));                        
                        }
                        dgFolder.Rows[n].Cells["createFolder"].Value = LanguageHelper.GetText("Remove");
                    }
                }
            }
            // Grows the grid when rows × (row height + 2) exceeds its height; for example 12 rows
            // of 22 px need 288 px, which exceeds 231, so the height becomes 288. The height is
            // never reduced.
            if ((dgFolder.Rows.Count * (dgFolder.RowTemplate.Height+2)) > dgFolder.Height)
            {
                dgFolder.Height = dgFolder.Rows.Count * (dgFolder.RowTemplate.Height + 2);
            }
        }

        /// <summary>
        /// Runs on every Remember Me click and again after a successful save, so the stored record
        /// holds whatever is in the connection fields at that moment, password included.
        /// </summary>
        private void RememberMe()
        {
            // if "Remember Me" checked
            if (chkRememberMe.Checked == true)
            {
                // save the connection detail to "%USERPROFILE%\Galleto\rmauto.dat"
                    RememberMeHelper.CreateRememberAutoDiscoveryFile(chkUseSSL.Checked, txtServer.Text, txtPort.Text, txtUsername.Text, txtPassword.Text);
            }
            // else if "Remember Me" unchecked
            else
            {
                // delete "%USERPROFILE%\Galleto\rmauto.dat"
                RememberMeHelper.DeleteRememberAutoDiscoveryFile();
            }
        }

        /// <summary>
        /// Returns to the first step: the second step bar goes back to SlateGray and the connection
        /// group comes back, while the grid and its rows stay as they were.
        /// </summary>
        private void Previous()
        {
            lbl2nd.BackColor = System.Drawing.Color.SlateGray;
            gbxConfiguration.Visible = true;
            btnConnect.Visible = true;
            pnlFolderConfiguration.Visible = false;
            btnSave.Visible = false;
            btnPrevious.Visible = false;
        }

        /// <summary>
        /// Sets chkUseSSL before the port because changing Checked raises CheckedChanged, which
        /// overwrites txtPort with 443 or 80; assigning the port afterwards keeps the stored port.
        /// In the default branch port 80 matches the unchecked SSL box.
        /// </summary>
        private void FillForm()
        {
            // fill the connection form with "Remember Me" info
            RememberMe rm = Galleto.Helpers.RememberMeHelper.GetAutoDiscoveryRememberMeFile();
            if (rm != null)
            {
                chkRememberMe.Checked = true;
                chkUseSSL.Checked = rm.SslUsed;
                txtServer.Text = rm.Hostname;
                txtPort.Text = rm.Port;
                txtUsername.Text = rm.Username;
                txtPassword.Text = rm.Password;                
            }
            // if not found, fill the form with default value
            else
            {
                chkRememberMe.Checked = false;
                chkUseSSL.Checked = false;
                txtServer.Text = "";
                txtPort.Text = "80";
                txtUsername.Text = "";
                txtPassword.Text = "";
            }
        }

        /// <summary>
        /// Order matters: the labels are translated and the paths loaded before anything else, and
        /// if LoadPaths throws, the remaining steps are skipped and the error is shown. The grid
        /// panel and the step-two buttons start hidden, so the form opens on the connection step.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                LocalTranslate();
                LoadPaths();
                Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2);
                ControlBox = false;
                WindowState = FormWindowState.Maximized;
                this.BringToFront();
                FillForm();
                dgFolder.Parent = pnlFolderConfiguration;
                pnlFolderConfiguration.Visible = false;
                btnSave.Visible = false;
                btnPrevious.Visible = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Checks the hostname, port, username and password in that order; the first check that
        /// fails shows a warning and moves focus to that field, and nothing else happens.
        /// </summary>
        private void btnConnect_Click(object s, EventArgs e)
        {
            try
            {
                // rgx accepts dotted IPv4, four octets from 0 to 255 with no leading zeros. rgx2
                // accepts dot-separated labels of letters, digits and hyphens that do not start or
                // end with a hyphen, and rgx3 does the same with labels that start with a letter.
                // A single label with no dot passes, and an empty field fails all three.
                Regex rgx = new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$");
                Regex rgx2 = new Regex(@"^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\-]*[a-zA-Z0-9])\.)*([A-Za-z0-9]|[A-Za-z0-9][A-Za-z0-9\-]*[A-Za-z0-9])$");
                Regex rgx3 = new Regex(@"^(([a-zA-Z]|[a-zA-Z][a-zA-Z0-9\-]*[a-zA-Z0-9])\.)*([A-Za-z]|[A-Za-z][A-Za-z0-9\-]*[A-Za-z0-9])$");
                int tmp = 0;
                // TryParse leaves tmp at 0 when the text is empty or not numeric, so such input
                // fails the 1 to 65535 range check. The designer limits the field to 5 characters,
                // so "99999" can be typed and is rejected here.
                int.TryParse(txtPort.Text, out tmp);
                if (!rgx.IsMatch(txtServer.Text) && !rgx2.IsMatch(txtServer.Text) && !rgx3.IsMatch(txtServer.Text))
                {
                    MessageBox.Show(LanguageHelper.GetText("InvalidHostname"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtServer.Focus();
                }
                else if (tmp > 65535 || tmp < 1)
                {
                    MessageBox.Show(LanguageHelper.GetText("InvalidPort"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtPort.Focus();
                }
                else if (txtUsername.Text == "")
                {
                    MessageBox.Show(LanguageHelper.GetText("BlankUsernameError"),LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtUsername.Focus();
                }
                else if (txtPassword.Text == "")
                {
                    MessageBox.Show(LanguageHelper.GetText("BlankPasswordError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtPassword.Focus();
                }
                else
                {
                    // Switches to the grid step before the work starts, moving the panel to the
                    // group box's position so it takes the group box's place.
                    gbxConfiguration.Visible = false;
                    btnConnect.Visible = false;
                    pnlFolderConfiguration.Location = new Point(105, 121);
                    pnlFolderConfiguration.Visible = true;
                    btnSave.Visible = true;
                    btnPrevious.Visible = true;
                    // initialize url combination 
                    string url = txtServer.Text;
                    // The port is left out of the URL when it is the scheme's default, compared as
                    // text: with SSL off and "80", or SSL on and "443", the URL is just the scheme
                    // and host. With SSL on and "8443", ":8443" is appended. "0443" does not match
                    // "443", so it is kept.
                    string port = (!chkUseSSL.Checked && txtPort.Text == "80") || (chkUseSSL.Checked && txtPort.Text == "443") ? "" : ":" + txtPort.Text;
                    url += port;
                    url = chkUseSSL.Checked ? "https://" + url : "http://" + url;
                    lbl2nd.BackColor = System.Drawing.Color.OliveDrab;
                    List<Helper.DavFolder> calDavFolders = null;
                    List<Helper.DavFolder> cardDavFolders = null;
                    connUsername = txtUsername.Text;
                    connPassword = txtPassword.Text;
                    // The worker is started from the UI thread, so RunWorkerCompleted runs there
                    // and may update controls; DoWork only touches fields and captured locals.
                    BackgroundWorker bgProcess = new BackgroundWorker();
                    pbLoading.Visible = true;
                    pbLoading.Dock = DockStyle.Fill;
                    // Runs both detections one after the other, then lists the remote folders with
                    // type 1 for calendars and 3 for address books. Results go out through the
                    // captured locals and fields, and any exception thrown here reaches the
                    // completion handler as args.Error.
                    bgProcess.DoWork += (object sender, DoWorkEventArgs args) =>
                    {
                        calendarBaseUrl = detectedCalendarPath(url);
                        addressbookBaseUrl = detectedAddressbookPath(url);
                        if (calendarBaseUrl != null)
                        {
                            calDavFolders = Helper.RemoteFolders(connUsername, connPassword, calendarBaseUrl, 1);
                        }
                        if (addressbookBaseUrl != null)
                        {
                            cardDavFolders = Helper.RemoteFolders(connUsername, connPassword, addressbookBaseUrl, 3);
                        }
                    };
                    // On an error the message is shown and the form goes back to step one. If
                    // neither base URL was found, the form reports that and goes back, unless it
                    // is closing. Otherwise the grid is filled, and a list that was never fetched
                    // stays null and is skipped. The loading image is hidden in every case.
                    bgProcess.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
                    {
                        if (args.Error != null)
                        {
                            ExceptionHelper.ShowExceptionMessage(args.Error);
                            // switch back to normal view
                            Previous();
                        }
                        else if (calendarBaseUrl == null && addressbookBaseUrl == null)
                        {
                                if (!formDisposing){
                                    MessageBox.Show(LanguageHelper.GetText("CouldNotRetrieveDirectories"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // switch back to normal view
                                    Previous();
                                }
                            
                        }
                        else
                        {
                            FillFoldersGrid(calDavFolders, cardDavFolders);
                        }
                        pbLoading.Visible = false;
                    };
                    // Returns immediately; the controls for step two are already visible with the
                    // loading image over them.
                    bgProcess.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Each toggle resets the port to the default for the scheme and discards any custom port.
        /// It also fires when FillForm changes Checked, which is why FillForm assigns the port
        /// afterwards.
        /// </summary>
        private void chkUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                txtPort.Text = chkUseSSL.Checked ? "443" : "80";
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Handles Click rather than CheckedChanged, so setting Checked in FillForm neither writes
        /// nor deletes the record; by the time Click fires, Checked already holds the new state.
        /// </summary>
        private void chkRememberMe_Click(object sender, EventArgs e)
        {
            try
            {
                RememberMe();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                Previous();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Shows the home panel of main.fMain before closing, so the main window is not left
        /// without content.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.pnlHome.Visible = true;
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Goes through every row and handles those whose local folder is not the placeholder. A
        /// selection is inserted only when folder_list has no row of the same folder type with the
        /// same remote key or the same local folder; otherwise it is reported as skipped. Rows
        /// loaded from stored mappings hold their stored local folder, so they always end up as
        /// skipped. The password is stored encrypted with Crypto.Encrypt and
        /// GlobalVariable.CryptoPaswd.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                pbLoading.Visible = true;
                // Starts as null so that "nothing selected" can be detected; appending to a null
                // string treats it as empty, so the first entry starts with a newline.
                string savedFolders = null;
                for (int i = 0; i < dgFolder.Rows.Count; i++)
                {
                    // folder selected
                    if (dgFolder["localFolder", i].Value.ToString() != "<" + LanguageHelper.GetText("NotSelected") + ">")
                    {
                        string remoteSrc = Helper.EscapeRemoteFolder(dgFolder["remoteFolder", i].Value.ToString());
                        int localType = Helper.FolderTypeToID(dgFolder["type", i].Value.ToString());
                        // configuration doesnt exists yet
                        if (Database.dataCount("[folder_list]","WHERE ([remote_src]='"+remoteSrc.Replace("'","''")+"' OR [local_src]='"+dgFolder["localFolder",i].Value.ToString().Replace("'","''")+"') AND [folder_type]="+localType) < 1)
                        {
                            Database.insertData("[folder_list]", "[local_src],[remote_src],[remote_displayname],[username],[password],[folder_type],[transfer_type]","'" + dgFolder["localFolder",i].Value.ToString().Replace("'","''") + "','" +
                            remoteSrc.Replace("'","''") + "','" +
                            dgFolder["remoteFolderDisplayName",i].Value.ToString().Replace("'","''") + "','" +
                            txtUsername.Text.Replace("'","''") + "','" +
                            Crypto.Encrypt(txtPassword.Text, GlobalVariable.CryptoPaswd).Replace("'","''") + "'," +
                            localType + "," + Helper.TransferTypeToID(dgFolder["transferType",i].Value.ToString()));
                            // Each handled row adds one line to the summary shown when the loop
                            // finishes, pairing the DAV folder name with the local folder name.
                            savedFolders += System.Environment.NewLine + LanguageHelper.GetText("Added") + " => [" +
                            LanguageHelper.GetText("DavFolder") + ": " + dgFolder["remoteFolderDisplayName",i].Value.ToString() + "] <--> [" +
                            LanguageHelper.GetText("OutlookFolder") + ": " + dgFolder["localFolder",i].Value.ToString() + "]";
                        }
                        // configuration already exists
                        else
                        {
                            savedFolders += System.Environment.NewLine + LanguageHelper.GetText("Skipped") + " (" + LanguageHelper.GetText("AlreadyExists") + ") => [" +
                            LanguageHelper.GetText("DavFolder") + ": " + dgFolder["remoteFolderDisplayName",i].Value.ToString() + "] <--> [" +
                            LanguageHelper.GetText("OutlookFolder") + ": " + dgFolder["localFolder",i].Value.ToString() + "]";
                        }
                    }
                }
                // if no folder selected
                if (savedFolders == null)
                {
                    MessageBox.Show(LanguageHelper.GetText("PleaseSelectFolder"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // if one or more folders selected
                else
                {
                    // The remember-me record is written or deleted only after at least one folder
                    // was selected, and the form then closes; with no selection the form stays
                    // open for another try.
                    RememberMe();
                    MessageBox.Show(savedFolders, LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    main.fMain.UpdateStatusBar();
                    main.fMain.pnlHome.Visible = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
            finally
            {
                // Runs in every case, including after Close and after an exception, so the loading
                // image does not stay visible.
                pbLoading.Visible = false;
            }
        }

        /// <summary>
        /// Ignores header clicks (row -1). For rows marked "No", column 4 creates a local folder,
        /// column 5 rebuilds the local-folder choices and column 2 limits the type list; for
        /// configured rows, column 4 removes the mapping. The indexes depend on the column order
        /// set in FillFoldersGrid.
        /// </summary>
        private void dgFolder_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                {
                    return;
                }
                // if Exitst == No
                if (dgFolder.Rows[e.RowIndex].Cells["exists"].Value.ToString() == LanguageHelper.GetText("No"))
                {
                    // The current type is read before any branch runs, and both the creation
                    // branch and the list-rebuild branch use it.
                    DataGridViewComboBoxCell comboBoxCellType = (dgFolder[2, e.RowIndex] as DataGridViewComboBoxCell);
                    int type = Helper.FolderTypeToID(comboBoxCellType.Value.ToString());

                    // if create local folder button was pressed
                    if (e.ColumnIndex == 4)
                    {
                        string name = dgFolder.Rows[e.RowIndex].Cells["remoteFolderDisplayName"].Value.ToString();
                        // The dialog starts with the remote display name, and name receives what
                        // the user typed through the ref parameter.
                        DialogResult result = Helper.InputBox(LanguageHelper.GetText("CreateFolder"), LanguageHelper.GetText("OutlookFolder"), ref name);                        
                        // if OK button clicked
                        if (result == DialogResult.OK)
                        {
                            // if local folder could not be created
                            if (!Helper.CreateLocalFolder(name, type))
                            {
                                // CreateLocalFolder returning false is reported as a record that
                                // already exists, and the row stays unchanged.
                                MessageBox.Show(LanguageHelper.GetText("RecordAlreadyExistsError"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            // if local folder was created
                            else
                            {
                                DataGridViewComboBoxCell comboBoxCellLocalSrc = (dgFolder["localFolder", e.RowIndex] as DataGridViewComboBoxCell);
                                // Offers the placeholder plus every local folder of this type that
                                // folder_list does not already map. The DataSource is set before
                                // Value so the new folder name is a valid item when it is
                                // assigned.
                                ArrayList locals = new ArrayList { "<" + LanguageHelper.GetText("NotSelected") + ">" };
                                foreach (string local in Helper.LocalFolders(type))
                                {
                                    if ( Database.dataCount("[folder_list]", "WHERE [local_src]='" + local.Replace("'", "''") + "' AND [folder_type]=" + type)<1)
                                    {
                                        locals.Add(local);
                                    }
                                }
                                comboBoxCellLocalSrc.DataSource = locals;
                                dgFolder["localFolder", e.RowIndex].Value = name;
                            }                            
                        }
                    }
                    //if drop down local folder was pressed
                    if (e.ColumnIndex == 5)
                    {
                        DataGridViewComboBoxCell comboBoxCellLocalSrc = (dgFolder["localFolder", e.RowIndex] as DataGridViewComboBoxCell);
                        // The value is set to the placeholder before the item list is replaced, so
                        // the cell never holds a selection that the new list might not contain.
                        dgFolder["localFolder", e.RowIndex].Value = "<" + LanguageHelper.GetText("NotSelected") + ">";
                        ArrayList locals = new ArrayList { "<" + LanguageHelper.GetText("NotSelected") + ">" };
                        foreach (string local in Helper.LocalFolders(type))
                        {
                            if (Database.dataCount("[folder_list]", "WHERE [local_src]='" + local.Replace("'", "''") + "' AND [folder_type]=" + type) < 1)
                            {
                                locals.Add(local);
                            }
                        }
                        comboBoxCellLocalSrc.DataSource = locals;
                    }
                    //if drop down folder type was pressed
                    if (e.ColumnIndex == 2)
                    {
                        // The local folder is cleared because its choices depend on the type, and
                        // the type list shrinks to the single type taken from the hidden
                        // folderType column, so the user cannot pick another type.
                        dgFolder[5, e.RowIndex].Value = "<" + LanguageHelper.GetText("NotSelected") + ">";
                        ArrayList types = new ArrayList();
                        types.Add(Helper.FolderTypeIDToString(System.Convert.ToInt32(dgFolder["folderType", e.RowIndex].Value.ToString())));
                        comboBoxCellType.DataSource = types;
                    }
                }
                // if remove configuration button pressed
                else if (e.ColumnIndex == 4)
                {
                    string name = dgFolder.Rows[e.RowIndex].Cells["remoteFolderDisplayName"].Value.ToString();
                    // The stored mapping is deleted only after a Yes answer; answering No leaves
                    // the row unchanged.
                    DialogResult result = MessageBox.Show(LanguageHelper.GetText("ConfirmDeleteMessage"), LanguageHelper.GetText("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // Deletes using the same escaped remote key and folder type that were used
                        // to find and store the mapping.
                        Database.deleteData("[folder_list]", "WHERE [remote_src]='" + Helper.EscapeRemoteFolder(dgFolder["remoteFolder", e.RowIndex].Value.ToString()).Replace("'", "''") + "' AND folder_type=" + System.Convert.ToInt32(dgFolder["folderType", e.RowIndex].Value.ToString()));
                        // The row goes back to normal colours. A row's default style overrides a
                        // column's, so the button cell is given its own black and white style to
                        // keep the look of the button column.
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
                        dgFolder.Rows[e.RowIndex].Cells["localFolder"].Value = "<" + LanguageHelper.GetText("NotSelected") + ">";
                        // The row returns to the "No" state: button "Create", placeholder local
                        // folder, editable again. The row's read-only flag then decides the
                        // transfer type.
                        dgFolder.Rows[e.RowIndex].ReadOnly = false;
                        // if folder readonly is true, set the value
                        if ((bool)dgFolder.Rows[e.RowIndex].Cells["readonly"].Value)
                        {
                            // The hidden readonly column holds the bool that was passed to
                            // Rows.Add, so the cast succeeds.
                            dgFolder.Rows[e.RowIndex].Cells["transferType"].Value = LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                            dgFolder.Rows[e.RowIndex].Cells["transferType"].ReadOnly = true;
                        }
                        // if folder readonly is false, set the value
                        else
                        {
                            dgFolder.Rows[e.RowIndex].Cells["transferType"].Value = LanguageHelper.GetText("TwoWaySync");
                        }
                        // Refreshes the status bar in the main window because the number of stored
                        // mappings has changed.
                        main.fMain.UpdateStatusBar();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// A worker that is still running reads this flag when it completes and skips its error
        /// message and view reset.
        /// </summary>
        private void frmBasicConfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                formDisposing = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// The "Home" breadcrumb label does the same as Cancel: it shows the home panel and closes
        /// the form.
        /// </summary>
        private void lblPath1_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.pnlHome.Visible = true;
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}

/*
 * Sets up a new server connection. The user picks a server type, and the address and credentials
 * come from a saved remember-me file or from the provider's defaults. A connect click validates
 * the fields and builds a calendar client and an address-book client for the trimmed address.
 * Connect then either tests that address as a single folder or searches it for folders, retrying
 * with auto-discovery when the search finds none. Each found folder is matched against the locally
 * stored folder mappings and shown as a grid row. The row tag holds either the stored mapping or
 * the new folder, and clicks on the icon columns use it to open item browsers or the edit form.
 * The remember flag and the save button caption always change together, so the same button
 * alternates between saving and deleting the saved file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Galleto.Database.Modules;
using Galleto.Dav.Client.Clients;
using Galleto.Dav.Client.Helpers;
using Galleto.Dav.Client.Interfaces;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Logger.Core;
using Galleto.Types.CustomTypes;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using Provider = Galleto.Types.CustomTypes.Provider;
namespace Galleto.Forms
{
    public partial class frmNewConnection : GalletoForm
    {
		/// <summary>
		/// True when no saved file exists for the selected provider, so the save button creates
		/// one. False when one exists, so the button deletes it.
		/// </summary>
		private bool remember;

		/// <summary>
		/// Replaced on every connect click with clients for the current address and credentials.
		/// Connect, TestConnection and GetRemoteFolders read these fields, so they must be set
		/// before Connect runs.
		/// </summary>
		private IDavClient caldavClient;
		private IDavClient carddavClient;

		private List<DavFolder> boundDavFolders;

        public override string FormName
        {
            get
            {
                return LanguageHelper.GetText("NewConnection");
            }
        }

		Point visiblePanelLocation = new Point(0, 42);

        public frmNewConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding the provider list usually selects its first entry, which raises the selection
        /// handler and so fills the connection fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillDavServers();
        }

        /// <summary>
        /// The save button caption set here is overwritten by FillDavConnectionFields whenever a
        /// provider is selected.
        /// </summary>
        public override void TranslateControlNames()
        {
            base.TranslateControlNames();
            this.lblUrl.Text = LanguageHelper.GetText("Url");
            this.lblUsername.Text = LanguageHelper.GetText("Username");
            this.lblPassword.Text = LanguageHelper.GetText("Password");
            this.btnConnect.Text = LanguageHelper.GetText("Connect");
            this.btnSaveConfiguration.Text = LanguageHelper.GetText("TestConnection");
            this.lblDavServer.Text = LanguageHelper.GetText("DavServer");
        }

        /// <summary>
        /// Rebuilds the grid from scratch, one row per folder. A row whose type and remote URL
        /// match a stored mapping shows that mapping's local folder and name, and its tag holds the
        /// stored entity. Any other row shows the remote name, and its tag holds the folder itself.
        /// The cell click handler branches on the type of the tag.
        /// </summary>
        private void BindDavFoldersToGrid(List<DavFolder> davFolders)
        {
            this.boundDavFolders = davFolders;
            this.panelGrid.Visible = true;
            this.gridFolders.BorderStyle = BorderStyle.None;
            this.gridFolders.AutoGenerateColumns = false;
            // Clearing columns and rows lets a second connect replace the grid instead of
            // appending to it.
            this.gridFolders.Columns.Clear();
            this.gridFolders.Rows.Clear();

            DataGridViewTextBoxColumn colFolderType = new DataGridViewTextBoxColumn();
            colFolderType.DataPropertyName = "FolderType";
            colFolderType.HeaderText = LanguageHelper.GetText("Type");
            colFolderType.Name = "FolderType";
            colFolderType.Width = 100;
            DataGridViewTextBoxColumn colOutlookFolder = new DataGridViewTextBoxColumn();
            colOutlookFolder.DataPropertyName = "OutlookFolder";
            colOutlookFolder.HeaderText = LanguageHelper.GetText("OutlookFolder");
            colOutlookFolder.Name = "OutlookFolder";
            colOutlookFolder.Width = 140;
            DataGridViewTextBoxColumn colDisplayName = new DataGridViewTextBoxColumn();
            colDisplayName.DataPropertyName = "DisplayName";
            colDisplayName.HeaderText = LanguageHelper.GetText("DisplayName");
            colDisplayName.Name = "DisplayName";
            colDisplayName.Width = 140;
            DataGridViewTextBoxColumn colFolderURL = new DataGridViewTextBoxColumn();
            colFolderURL.DataPropertyName = "FolderURL";
            colFolderURL.HeaderText = LanguageHelper.GetText("DavFolderUrl");
            colFolderURL.Name = "FolderURL";
            colFolderURL.Width = 290;
            DataGridViewImageColumn colColor = new DataGridViewImageColumn();
            colColor.HeaderText = "";
            colColor.Name = "Color";
            colColor.Width = 30;
            DataGridViewImageColumn colOutlookSync = new DataGridViewImageColumn();
            colOutlookSync.HeaderText = "";
            colOutlookSync.Name = "OutlookItems";
            colOutlookSync.Width = 30;
            colOutlookSync.Image = Galleto.Properties.Resources.outlook;
            DataGridViewImageColumn colDavServer = new DataGridViewImageColumn();
            colDavServer.HeaderText = "";
            colDavServer.Name = "ServerItems";
            colDavServer.Width = 30;
            colDavServer.Image = Galleto.Properties.Resources.server;
            DataGridViewImageColumn colSaveFolder = new DataGridViewImageColumn();
            colSaveFolder.HeaderText = "";
            colSaveFolder.Name = "SaveFolder";
            colSaveFolder.Width = 30;
            colSaveFolder.Image = Galleto.Properties.Resources.save;

            this.gridFolders.Columns.Add(colFolderType);
            this.gridFolders.Columns.Add(colOutlookFolder);
            this.gridFolders.Columns.Add(colDisplayName);
            this.gridFolders.Columns.Add(colFolderURL);
            this.gridFolders.Columns.Add(colColor);
            this.gridFolders.Columns.Add(colOutlookSync);
            this.gridFolders.Columns.Add(colDavServer);
            this.gridFolders.Columns.Add(colSaveFolder);

            DataGridViewRow row = null;
            // Rows were cleared above, so the row added in pass i has index i, which the cell
            // lookups by i depend on.
            for (int i = 0; i < davFolders.Count; i++)
            {
                row = new DataGridViewRow();
                this.gridFolders.Rows.Add(row);

                // Reads every stored mapping again on each pass. When several mappings match, only
                // the first one is used.
                var fromLocalFolders = new FolderListModuleOperations().ReadAll().Where(s => s.FolderType == davFolders[i].FolderType && s.RemoteSrc == davFolders[i].FolderURL).ToList();
                if (fromLocalFolders != null && fromLocalFolders.Count > 0)
                {
                    row.Tag = fromLocalFolders[0];

                    this.gridFolders["FolderType", i].Value = EnumHelper.GetDescription(typeof(EnumDavFolderType), fromLocalFolders[0].FolderType.GetHashCode());
                    this.gridFolders["OutlookFolder", i].Value = fromLocalFolders[0].LocalSrc;
                    this.gridFolders["DisplayName", i].Value = fromLocalFolders[0].RemoteDisplayName;
                    // Saved rows swap the save icon for an edit icon. The edit form still opens
                    // from this column.
                    this.gridFolders["SaveFolder", i].Value = Properties.Resources.edit;
                }
                else
                {
                    row.Tag = davFolders[i];
                    // Copies the typed credentials into the new folder so that the edit form
                    // opened from this row receives them.
                    davFolders[i].Username = txtUsername.Text;
                    davFolders[i].Password = txtPassword.Text;

                    this.gridFolders["FolderType", i].Value = EnumHelper.GetDescription(typeof(EnumDavFolderType), davFolders[i].FolderType.GetHashCode());
                    this.gridFolders["DisplayName", i].Value = davFolders[i].DisplayName;
                    // A blank 16 by 16 bitmap covers the column's local-items icon, because an
                    // unsaved folder has no local folder to browse.
                    this.gridFolders["OutlookItems", i].Value = new Bitmap(16, 16);
                }

                // The URL always comes from the remote folder, even for saved rows, because
                // matching required it to equal the stored remote source.
                this.gridFolders["FolderURL", i].Value = davFolders[i].FolderURL.OriginalString;
                // The blank bitmap keeps the cell empty so that only its back color shows the
                // folder color.
                this.gridFolders["Color", i].Value = new Bitmap(16, 16);

                this.gridFolders["OutlookItems", i].ToolTipText = LanguageHelper.GetText("OutlookItems");
                this.gridFolders["ServerItems", i].ToolTipText = LanguageHelper.GetText("ServerItems");
                this.gridFolders["SaveFolder", i].ToolTipText = LanguageHelper.GetText("Save");

                if (davFolders[i].Color != null)
                {
                    // FromArgb(int) unpacks the value as 32-bit ARGB with alpha in the top byte.
                    // For example, 0xFF0000FF gives opaque blue.
                    this.gridFolders["Color", i].Style.BackColor = Color.FromArgb(davFolders[i].Color.Value);
                }
                else
                {
                    this.gridFolders["Color", i].Style.BackColor = Color.White;
                }
                this.gridFolders.Rows[i].ReadOnly = true;
            }
        }

        /// <summary>
        /// Display and value members are both the provider name, so the combo's Text equals the
        /// name that keys the remember-me files.
        /// </summary>
        private void FillDavServers()
        {
            List<Provider> providers = DavProviderHelper.ListProviders;
            this.cmbDavServers.DataSource = providers;
            this.cmbDavServers.DisplayMember = "ProviderName";
            this.cmbDavServers.ValueMember = "ProviderName";
        }

        /// <summary>
        /// A null provider leaves every field unchanged.
        /// </summary>
        private void FillDavConnectionFields(Provider selectedDavServer)
        {
            if (selectedDavServer != null)
            {
                RememberMe rememberMe = RememberMeHelper.GetDavServerRememberMeFile(selectedDavServer.ProviderName);
                if (rememberMe != null)
                {
                    this.btnSaveConfiguration.Text = LanguageHelper.GetText("ResetConfiguration");
                    // A saved file exists, so the button switches to reset mode and the fields
                    // take the saved values.
                    this.remember = false;
                    this.txtUsername.Text = rememberMe.Username;
                    this.txtPassword.Text = rememberMe.Password;
                    this.txtUrl.Text = rememberMe.Url;
                }
                else
                {
                    this.btnSaveConfiguration.Text = LanguageHelper.GetText("SaveConfiguration");
                    // No saved file exists: the credentials are cleared and the URL falls back to
                    // the provider's default.
                    this.remember = true;
                    this.txtUsername.Text = string.Empty;
                    this.txtPassword.Text = string.Empty;
                    this.txtUrl.Text = selectedDavServer.Url;
                }
                this.lblDescription.Text = selectedDavServer.Description;
                // The info picture keeps the help link in its Tag for the click handler, and it
                // stays hidden when the provider has no link.
                this.pictureDavServerInfo.Tag = selectedDavServer.HelpLink;
                this.pictureDavServerInfo.Text = selectedDavServer.ProviderName + " Help";
                this.pictureDavServerInfo.Visible = !string.IsNullOrEmpty(selectedDavServer.HelpLink);
            }
        }

        /// <summary>
        /// Checks all three fields without stopping at the first failure, so every invalid field
        /// gets its marker in one pass. Returns true only when the URL parses and neither
        /// credential is blank.
        /// </summary>
        private bool ValidateFields()
        {
            bool isValid = true;

            if (string.IsNullOrWhiteSpace(this.txtUrl.Text))
            {
                // A single space is a non-empty message, so the error icon appears without text.
                // An empty string clears the icon.
                this.errorProvider.SetError(this.txtUrl, " ");
                isValid = false;
            }
            else
            {
                try
                {
                    // The Uri constructor throws when the text is not an absolute URI, for example
                    // a bare word with no scheme. That throw is what marks the URL as invalid.
                    Uri url = new Uri(this.txtUrl.Text);
                    this.errorProvider.SetError(this.txtUrl, "");
                }
                catch (Exception ex)
                {
                    this.errorProvider.SetError(this.txtUrl, LanguageHelper.GetText("InvalidUrlMessage"));
                    isValid = false;
                }
            }

            if (string.IsNullOrWhiteSpace(this.txtUsername.Text))
            {
                this.errorProvider.SetError(this.txtUsername, " ");
                isValid = false;
            }
            else
            {
                this.errorProvider.SetError(this.txtUsername, "");
            }

            if (string.IsNullOrWhiteSpace(this.txtPassword.Text))
            {
                this.errorProvider.SetError(this.txtPassword, " ");
                isValid = false;
            }
            else
            {
                this.errorProvider.SetError(this.txtPassword, "");
            }

            return isValid;
        }

        /// <summary>
        /// Binds the last found folders again, so that saved connections show as saved
        /// </summary>
        public void RefreshFolders()
        {
            this.BindDavFoldersToGrid(this.boundDavFolders);
        }

        /// <summary>
        /// Collects folders for the address and binds them to the grid, or shows a search failure
        /// message when none are found. The caller must have created both clients for this same URL
        /// first, as btnConnect_Click does.
        /// </summary>
        public async Task Connect(Uri url, string username, string password, EnumDavProvider? provider)
        {
            List<DavFolder> davFolders = new List<DavFolder>();
            DavFolder testedFolder = null;

            // A URL with only a root path is treated as a server, not a folder, so it goes
            // straight to a folder search.
            if (url.AbsolutePath == "/")
            {
                davFolders = await this.GetRemoteFolders(url, username, password);

                if(davFolders == null || davFolders.Count == 0)
                {
                    // An empty plain search is retried once with auto-discovery.
                    davFolders = await this.GetRemoteFolders(url, username, password, true);
                }
            }
            else
            {
                // Any other path is first tried as a single folder. The search and auto-discovery
                // fallbacks run only when neither client accepts it as a resource.
                testedFolder = await this.TestConnection(url, username, password);
                if (testedFolder != null)
                {
                    davFolders.Add(testedFolder);
                }
                else
                {

                    davFolders = await this.GetRemoteFolders(url, username, password);

                    if (davFolders == null || davFolders.Count == 0)
                    {
                        davFolders = await this.GetRemoteFolders(url, username, password, true);
                    }
                }
            }

            if (davFolders.Count > 0)
            {
                foreach (var folder in davFolders)
                {
                    // Each folder is tagged with the chosen provider before binding, so the
                    // provider travels with the folder into the edit form.
                    folder.DavProvider = provider;
                }
                this.BindDavFoldersToGrid(davFolders);
            }
            else
            {
                UIHelper.ShowDialogMessageBox("ConnectionFailedAtSearch", PopupForms.MessageType.Error, MessageBoxMode.Information);
            }
        }

        /// <summary>
        /// Tests the address with both clients and wraps the result as one folder, or returns null
        /// when neither finds a valid resource. When both succeed, the address-book folder replaces
        /// the calendar one because it is assigned second. Only the calendar folder receives a
        /// color.
        /// </summary>
        private async Task<DavFolder> TestConnection(Uri url, string username, string password)
        {
            DavFolder davFolder = null;

            DavFolderConnection caldavConnection = await this.caldavClient.TestConnectionAsync();
            DavFolderConnection carddavConnection = await this.carddavClient.TestConnectionAsync();

            if (caldavConnection.IsResourceValid == true)
            {
                davFolder = new DavFolder
                {
                    FolderURL = url,
                    Username = username,
                    Password = password,
                    FolderType = EnumDavFolderType.Calendar,
                    Color = await this.caldavClient.GetFolderHexaColorAsync(),
                    DisplayName = await this.caldavClient.GetFolderDisplaynameAsync(),
                    Connection = caldavConnection
                };
            }

            if (carddavConnection.IsResourceValid == true)
            {
                davFolder = new DavFolder
                {
                    FolderURL = url,
                    Username = username,
                    Password = password,
                    FolderType = EnumDavFolderType.Contact,
                    DisplayName = await this.carddavClient.GetFolderDisplaynameAsync(),
                    Connection = carddavConnection
                };
            }

            return davFolder;
        }

        /// <summary>
        /// Merges calendar and address-book search results, skipping null or empty lists. Both
        /// searches finish before anything is added, so an exception from either one returns an
        /// empty list, which Connect treats as no folders found.
        /// </summary>
        private async Task<List<DavFolder>> GetRemoteFolders(Uri url, string username, string password, bool autoDiscover = false)
        {
            List<DavFolder> davFolders = new List<DavFolder>();
            try
            {
                List<DavFolder> calendarFolders = await this.caldavClient.SearchRemoteFoldersAsync(autoDiscover);
                List<DavFolder> addressbookFolders = await this.carddavClient.SearchRemoteFoldersAsync(autoDiscover);

                if (calendarFolders != null && calendarFolders.Count > 0)
                {
                    davFolders.AddRange(calendarFolders);
                }

                if (addressbookFolders != null && addressbookFolders.Count > 0)
                {
                    davFolders.AddRange(addressbookFolders);
                }
            }
            catch
            {
            }
            return davFolders;
        }

        /// <summary>
        /// An async void event handler, so the whole body is wrapped to show failures instead of
        /// losing them.
        /// </summary>
        private async void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ValidateFields())
                {
                    this.ProcessingGif.Visible = true;
                    // The trimmed text is written back so that both clients and Connect parse
                    // exactly the same string.
                    this.txtUrl.Text = this.txtUrl.Text.Trim();
                    this.caldavClient = new CaldavHttpClient(new Uri(this.txtUrl.Text), this.txtUsername.Text, this.txtPassword.Text, GlobalVariable.UserAgent, WebHelper.Instance.AppProxy);
                    this.carddavClient = new CarddavHttpClient(new Uri(this.txtUrl.Text), this.txtUsername.Text, this.txtPassword.Text, GlobalVariable.UserAgent, WebHelper.Instance.AppProxy);

                    // Assumes the selected item is a Provider, which holds while the combo is
                    // bound to the provider list.
                    await this.Connect(new Uri(this.txtUrl.Text), this.txtUsername.Text, this.txtPassword.Text, ((Provider)this.cmbDavServers.SelectedItem).DavProvider);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
            finally
            {
                // Hides the spinner whether the connect succeeded, failed validation or threw.
                ProcessingGif.Visible = false;
            }
        }

        /// <summary>
        /// Toggles between saving and deleting the provider's remember-me file, updating the
        /// caption and flag after each action.
        /// </summary>
        private void btnSaveConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                if (remember == true)
                {
                    // When validation fails, nothing is saved and the flag and caption stay in
                    // save mode.
                    if (this.ValidateFields() == true)
                    {
                        // Keyed by the combo Text, which is the provider name that
                        // FillDavConnectionFields looks up.
                        RememberMeHelper.CreateRememberDavServerFile(this.cmbDavServers.Text, txtUrl.Text, txtUsername.Text, txtPassword.Text);
                        this.btnSaveConfiguration.Text = LanguageHelper.GetText("ResetConfiguration");
                        this.remember = false;
                    }
                }
                else
                {
                    // Deleting the file leaves the text boxes filled with their current values.
                    RememberMeHelper.DeleteRememberDavServerFile(this.cmbDavServers.Text);
                    this.btnSaveConfiguration.Text = LanguageHelper.GetText("SaveConfiguration");
                    this.remember = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmbDavServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Provider provider = this.cmbDavServers.SelectedItem as Provider;
                this.FillDavConnectionFields(provider);

                // An empty provider name could not key a remember-me file, so the save button is
                // hidden for it.
                if(string.IsNullOrEmpty(provider.ProviderName))
                {
                    this.btnSaveConfiguration.Visible = false;
                }
                else
                {
                    this.btnSaveConfiguration.Visible = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void linkLDavServerHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens whatever string the sender's Tag holds through the shell. Any failure is
                // shown as a message.
                System.Diagnostics.Process.Start((sender as LinkLabel).Tag as string);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void pictureDavServerInfo_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag was set to the provider's help link in FillDavConnectionFields.
                System.Diagnostics.Process.Start((sender as PictureBox).Tag as string);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void pictureUrl_Click(object sender, EventArgs e)
        {
            UIHelper.ShowDialogMessageBox("NewConnectionUrlMessage", PopupForms.MessageType.Information, MessageBoxMode.Information);
        }

        private void gridFolders_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report index -1, so they are skipped.
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                DataGridView gridFolders = sender as DataGridView;
                // Every image column, including the color column, gets a hand cursor.
                if (gridFolders.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn))
                {
                    gridFolders.Cursor = Cursors.Hand;
                }
                else
                {
                    gridFolders.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Reads the URL, type and credentials from whichever object the row tag holds, then acts
        /// on the clicked column.
        /// </summary>
        private void gridFolders_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                DataGridView gridFolders = sender as DataGridView;
                DataGridViewRow row = gridFolders.Rows[e.RowIndex];

                DavFolder davFolder = null;
                FolderListEntity folderList = null;

                Uri url = null;
                EnumDavFolderType? folderType = null;
                string username = null;
                string password = null;

                if (row.Tag is DavFolder)
                {
                    davFolder = (DavFolder)row.Tag;
                    url = davFolder.FolderURL;
                    folderType = davFolder.FolderType.Value;
                    username = davFolder.Username;
                    password = davFolder.Password;
                }
                else if (row.Tag is FolderListEntity)
                {
                    folderList = (FolderListEntity)row.Tag;
                    url = folderList.RemoteSrc;
                    folderType = folderList.FolderType.Value;
                    username = folderList.Username;
                    // Stored mappings keep the password encrypted, so it is decrypted before use.
                    password = EncryptionHelper.Decrypt(folderList.Password);
                }

                switch (gridFolders.Columns[e.ColumnIndex].Name)
                {
                    case "ServerItems":
                        // The item browsers open only for rows backed by a stored mapping. Clicks
                        // on new folders do nothing in these columns.
                        if (folderList != null)
                        {
                            
                            frmServerItemsNew serverItemsForm = new frmServerItemsNew(folderType.Value, url, username, password);
                            
                            serverItemsForm.ShowDialog();
                            serverItemsForm.Dispose();
                        }
                        break;
                    case "OutlookItems":
                        if (folderList != null)
                        {
                            frmOutlookItemsNew outlookItemsForm = new frmOutlookItemsNew(folderType.Value, folderList.LocalSrc);
                            outlookItemsForm.ShowDialog();
                            outlookItemsForm.Dispose();
                        }

                        break;
                    case "SaveFolder":
                        // Opens the edit form with this form and the new folder for unsaved rows,
                        // or with the stored mapping for saved rows.
                        frmEditConnection updateFolderListInformationForm = null;
                        if (davFolder != null)
                        {
                            updateFolderListInformationForm = new frmEditConnection(this, davFolder);
                        }
                        else
                        {
                            updateFolderListInformationForm = new frmEditConnection(this, folderList);
                        }

                        updateFolderListInformationForm.ShowDialog();
                        updateFolderListInformationForm.Dispose();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void txtUsername_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // For one specific provider, every key release rebuilds the URL from the username,
                // overwriting whatever was typed.
                if (this.cmbDavServers.Text == "Obretra")
                {
                    // Takes the text after the first '@' and removes its dots, so a part such as
                    // "mail.test" becomes "mailtest". Without an '@', IndexOf returns -1, so the
                    // whole username is used.
                    var domain = txtUsername.Text.Substring(txtUsername.Text.IndexOf('@') + 1).Replace(".", string.Empty);
                    // The URL ends with the full username.
                    txtUrl.Text = string.Format("https://{0}.organizer.obretra.es/caldav.php/{1}", domain, txtUsername.Text);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}

/*
 * Lets the user pair an Outlook folder of the current GlobalVariable.FolderType with a DAV folder
 * URL and credentials, and saves that pairing as a row in folder_list. OnLoad translates the texts
 * for the folder type, fills the Outlook folder list with only the folders not yet paired for that
 * type, and fills the transfer types. Save checks each field, rejects a folder or URL already
 * stored, inserts the row and refills the list so the saved folder drops out. Test Connection runs
 * on a background worker behind the pbLoading picture, while Cancel and Home show the main home
 * panel and close the form.
 */
using System;
using System.Windows.Forms;
using Galleto.Helpers;

namespace Galleto.Forms
{
	public partial class frmNewFolder: Form
	{
		public frmNewFolder()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			try {
				// Any exception here, including from base.OnLoad, is shown in a message box and
				// not rethrown, so the form can open partly filled.
				base.OnLoad(e);

				// Translation runs before BreadcrumbLocation so the breadcrumb labels already hold
				// their final text when it is called.
				LocalTranslate();
				Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2, lblPathDel2, lblPath3);
				this.ControlBox = false;
				this.WindowState = FormWindowState.Maximized;
				this.BringToFront();
				this.FillFolderList();
				this.FillTransferTypes();
				// SelectedIndex = 0 on an empty list would throw, so the first folder is picked
				// only when at least one unpaired folder exists.
				if ((cbOutlookFolder.Items.Count > 0)) {
					cbOutlookFolder.SelectedIndex = 0;
				}
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		/// <summary>
		/// Item order matters because btnSave_Click stores SelectedIndex as transfer_type: 0
		/// download, 1 upload, 2 two-way, 3 disable. Reordering these lines changes what saved
		/// values mean. The default is index 2, two-way.
		/// </summary>
		private void FillTransferTypes()
		{
			this.cbTransferType.Items.Add(LanguageHelper.GetText("OneWaySyncDownloadFromServer"));
			this.cbTransferType.Items.Add(LanguageHelper.GetText("OneWaySyncUploadToServer"));
			this.cbTransferType.Items.Add(LanguageHelper.GetText("TwoWaySync"));
			this.cbTransferType.Items.Add(LanguageHelper.GetText("Disable"));
			this.cbTransferType.SelectedIndex = 2;
		}

		/// <summary>
		/// FolderType 1 means calendar, 2 means task, and any other value falls back to contact.
		/// addedMessage is set only here and is shown by btnSave_Click after a successful insert.
		/// </summary>
		private void LocalTranslate()
		{
			this.lblPath1.Text = LanguageHelper.GetText("Home");
			this.btnTestConnection.Text = LanguageHelper.GetText("TestConnection");
			this.btnCancel.Text = LanguageHelper.GetText("Cancel");
			this.btnSave.Text = LanguageHelper.GetText("Save");
			this.lblUsername.Text = LanguageHelper.GetText("Username");
			this.lblPassword.Text = LanguageHelper.GetText("Password");
			this.lblTransferType.Text = LanguageHelper.GetText("TransferType");
			this.btnRefresh.Text = LanguageHelper.GetText("Refresh");
			this.btnCreateFolder.Text = LanguageHelper.GetText("Create");
			this.lblRemoteDisplayName.Text = LanguageHelper.GetText("DavFolderDisplayName");
			if ((GlobalVariable.FolderType == 1)) {
				this.Text = LanguageHelper.GetText("NewCalendar");
				this.lblLocalFolder.Text = LanguageHelper.GetText("OutlookCalendarFolder");
				this.lblRemoteUrl.Text = LanguageHelper.GetText("DavCalendarFolderUrl");
				this.addedMessage = LanguageHelper.GetText("CalendarAdded");
				this.lblPath2.Text = LanguageHelper.GetText("Calendars");
				this.lblPath3.Text = LanguageHelper.GetText("NewCalendar");
			} else if ((GlobalVariable.FolderType == 2)) {
				this.Text = LanguageHelper.GetText("NewTask");
				this.lblLocalFolder.Text = LanguageHelper.GetText("OutlookTaskFolder");
				this.lblRemoteUrl.Text = LanguageHelper.GetText("DavTaskFolderUrl");
				this.addedMessage = LanguageHelper.GetText("TaskAdded");
				this.lblPath2.Text = LanguageHelper.GetText("Tasks");
				this.lblPath3.Text = LanguageHelper.GetText("NewTask");
			} else {
				this.Text = LanguageHelper.GetText("NewContact");
				this.lblLocalFolder.Text = LanguageHelper.GetText("OutlookContactFolder");
				this.lblRemoteUrl.Text = LanguageHelper.GetText("DavContactFolderUrl");
				this.addedMessage = LanguageHelper.GetText("ContactAdded");
				this.lblPath2.Text = LanguageHelper.GetText("Contacts");
				this.lblPath3.Text = LanguageHelper.GetText("NewContact");
			}
		}

		/// <summary>
		/// Called from the background worker started in btnTestConnection_Click, so it gets its
		/// values as parameters instead of reading the text boxes.
		/// </summary>
		private void TestConnection(string davUrl, string username, string password)
		{
			if (Helper.CheckRemoteFolderConnectivity(username, password, davUrl)) {
				MessageBox.Show(LanguageHelper.GetText("ConnectionSuccessful"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			} else {
				MessageBox.Show(LanguageHelper.GetText("ConnectionFailed"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// A folder stays in the list only when folder_list has no row with the same local_src and
		/// folder_type. Single quotes are doubled for the SQL literal, so Team's becomes 'Team''s'.
		/// With the DropDownList style, setting Text to selected picks the matching item when one
		/// is present.
		/// </summary>
		private void FillFolderList(string selected = null)
		{
			try {
				cbOutlookFolder.Items.Clear();
				string[] outlookCalendarNames = Helper.LocalFolders(GlobalVariable.FolderType);
				foreach (string name in outlookCalendarNames) {
					if (Database.dataCount("[folder_list]", "WHERE [local_src]='" + name.Replace("'", "''") + "' AND folder_type=" + GlobalVariable.FolderType) < 1)
						cbOutlookFolder.Items.Add(name);
				}
				if (selected != null) {
					cbOutlookFolder.Text = selected;
				}
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try {
				// Checks run in order, and only the first blank field is reported. The display
				// name may be left blank.
				if (cbOutlookFolder.Text == "") {
					MessageBox.Show(LanguageHelper.GetText("BlankOutlookFolderError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else if (txtDavFolderUrl.Text == "") {
					MessageBox.Show(LanguageHelper.GetText("BlankDavFolderUrlError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else if (txtUsername.Text == "") {
					MessageBox.Show(LanguageHelper.GetText("BlankUsernameError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else if (txtPassword.Text == "") {
					MessageBox.Show(LanguageHelper.GetText("BlankPasswordError"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else if (Database.dataCount("[folder_list]", "WHERE ([local_src]='" + cbOutlookFolder.Text.Replace("'", "''") + "' OR [remote_src]='" + (txtDavFolderUrl.Text.EndsWith("/") ? txtDavFolderUrl.Text.Remove(txtDavFolderUrl.Text.Length - 1) : txtDavFolderUrl.Text).Replace("'", "''") + "') AND folder_type=" + GlobalVariable.FolderType) > 0) {
					MessageBox.Show(LanguageHelper.GetText("RecordAlreadyExistsError"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				} else {
					// The URL is known to be non-empty here, so Length - 1 is a valid index.
					char lastChar = txtDavFolderUrl.Text[txtDavFolderUrl.Text.Length - 1];
					//Remove "/" at the end of the URL.
					if (lastChar.ToString() == "/") {
						txtDavFolderUrl.Text = txtDavFolderUrl.Text.Remove((txtDavFolderUrl.Text.Length - 1));
					}
					// The password passes through Crypto.Encrypt with GlobalVariable.CryptoPaswd
					// before its quotes are doubled. FolderType and the transfer type index are
					// numbers and go in unquoted.
					Database.insertData("[folder_list]", "[local_src],[remote_src],[remote_displayname],[username],[password],[folder_type],[transfer_type]", "'" + cbOutlookFolder.Text.Replace("'", "''") + "','" + txtDavFolderUrl.Text.Replace("'", "''") + "','" + txtDavFolderDisplayName.Text.Replace("'", "''") + "','" + txtUsername.Text.Replace("'", "''") + "','" + Crypto.Encrypt(txtPassword.Text, GlobalVariable.CryptoPaswd).Replace("'", "''") + "'," + GlobalVariable.FolderType + "," + cbTransferType.SelectedIndex);
					main.fMain.UpdateStatusBar();
					
					MessageBox.Show(this.addedMessage, LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					// Refilling removes the folder just paired from the list. The display name and
					// transfer type keep their values for the next entry.
					FillFolderList();
					txtDavFolderUrl.Text = "";
					txtUsername.Text = "";
					txtPassword.Text = "";
				}
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			try {
				FillFolderList();
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			try {
				// The texts are copied into locals on the UI thread so the background lambda never
				// touches the controls.
				string davUrl = txtDavFolderUrl.Text, username = txtUsername.Text, password = txtPassword.Text;
				ThreadHelper.RunMethodInBackgroundWorker(new Action(()=> TestConnection(davUrl, username, password)), pbLoading);
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			try {
				// Cancel and the Home breadcrumb do the same thing.
				main.fMain.pnlHome.Visible = true;
				this.Close();
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void lblPath1_Click(object sender, EventArgs e)
		{
			try {
				main.fMain.pnlHome.Visible = true;
				this.Close();
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void lblPath2_Click(object sender, EventArgs e)
		{
			try {
				// Opens the folder list form without closing this one.
				main.fMain.openForm<frmFolders>(0, 0, false, true);
			} catch (Exception ex) {
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}

		private void btnCreateFolder_Click(object sender, EventArgs e)
		{
			try {
				string folderName = "New Outlook Folder";
				// folderName holds the default text going in and the user's entry coming out,
				// through ref.
				DialogResult inputDiaResult = Helper.InputBox(LanguageHelper.GetText("CreateFolder"), LanguageHelper.GetText("OutlookFolder"), ref folderName);
				if ((inputDiaResult == DialogResult.OK)) {
					// A false result from CreateLocalFolder is reported with the same message as a
					// duplicate record. On success the list is refilled with the new folder
					// selected.
					if (!Helper.CreateLocalFolder(folderName, GlobalVariable.FolderType)) {
						MessageBox.Show(LanguageHelper.GetText("RecordAlreadyExistsError"), LanguageHelper.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					} else {
						FillFolderList(folderName);
					}
				}
				
			} catch (Exception ex) {
				
				ExceptionHelper.ShowExceptionMessage(ex, null, null);
			}
		}
	}
}

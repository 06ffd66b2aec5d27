/*
 * Lists the sync folders of the current GlobalVariable.FolderType in a grid and offers per-folder
 * actions from a right-click menu. FillFoldersGrid loads rows from the folder_list table into a
 * DataTable and replaces the numeric transfer type with translated text. Clicking or
 * double-clicking a row stores its id in GlobalVariable.FolderID, which the edit, delete,
 * item-list, import and download handlers then read. Imports and the download of every remote item
 * run through ThreadHelper's background worker. In the download, only the progress-bar and
 * file-writing part is marshalled back with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Galleto.Helpers;
using Galleto.Interfaces;
using Galleto.Providers;

namespace Galleto.Forms
{
    public partial class frmFolders : Form
    {
        public frmFolders()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the base load first, then fills the texts and breadcrumb before the grid is built.
        /// Any failure is shown through ExceptionHelper rather than escaping the load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                LocalTranslate();
                Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2, null, null);
                ControlBox = false;
                WindowState = FormWindowState.Maximized;
                BringToFront();
                FillFoldersGrid();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Builds the grid from folder_list rows whose folder_type equals
        /// GlobalVariable.FolderType. The grid is sized to 80% of the form width, and the visible
        /// columns take 30 + 29 + 20 + 20 = 99% of that. The "id" column is first in the select
        /// list and is hidden, and the click handlers read it back as Cells[0], so it must stay
        /// first.
        /// </summary>
        private void FillFoldersGrid()
        {
            dgFolder.Width = Helper.PercentageToInt(Width, 80);

            IDataReader reader = Database.getData("[folder_list]",
                "id,local_src,remote_src,remote_displayname,transfer_type,folder_type",
                "WHERE folder_type=" + GlobalVariable.FolderType);

            var dt = new DataTable();
            dt.Load(reader);

            dgFolder.BorderStyle = BorderStyle.None;
            dgFolder.RowHeadersVisible = false;

            // The display column is added before binding so that the grid creates a column for it,
            // which the width and header lines below then look up by name.
            dt.Columns.Add("transfer_type_string", typeof(string));
            dgFolder.DataSource = dt;
            dgFolder.AllowUserToAddRows = false;
            dgFolder.ReadOnly = true;
            dgFolder.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgFolder.Columns["id"].Visible = false;
            dgFolder.Columns["local_src"].Width = Helper.PercentageToInt(dgFolder.Width, 30);
            dgFolder.Columns["remote_displayname"].Width = Helper.PercentageToInt(dgFolder.Width, 29);
            dgFolder.Columns["remote_src"].Width = Helper.PercentageToInt(dgFolder.Width, 20);
            dgFolder.Columns["transfer_type_string"].Width = Helper.PercentageToInt(dgFolder.Width, 20);

            dgFolder.Columns["local_src"].HeaderText = Helpers.LanguageHelper.GetText("OutlookFolder");
            dgFolder.Columns["remote_displayname"].HeaderText = Helpers.LanguageHelper.GetText("DavFolderDisplayName");
            dgFolder.Columns["remote_src"].HeaderText = Helpers.LanguageHelper.GetText("DavFolderUrl");
            dgFolder.Columns["transfer_type_string"].HeaderText = Helpers.LanguageHelper.GetText("TransferType");

            // Maps transfer_type 0 to 3 onto translated labels. Any other value leaves the cell
            // empty.
            foreach (DataRow row in dt.Rows)
            {
                if (row["transfer_type"].ToString() == "0")
                {
                    row["transfer_type_string"] = Helpers.LanguageHelper.GetText("OneWaySyncDownloadFromServer");
                }
                if (row["transfer_type"].ToString() == "1")
                {
                    row["transfer_type_string"] = Helpers.LanguageHelper.GetText("OneWaySyncUploadToServer");
                }
                if (row["transfer_type"].ToString() == "2")
                {
                    row["transfer_type_string"] = Helpers.LanguageHelper.GetText("TwoWaySync");
                }
                if (row["transfer_type"].ToString() == "3")
                {
                    row["transfer_type_string"] = Helpers.LanguageHelper.GetText("Disable");
                }
            }

            // Runs after the labels are filled because the loop reads transfer_type. Removing the
            // columns from the bound table also drops them from the grid.
            dt.Columns.Remove("folder_type");
            dt.Columns.Remove("transfer_type");
        }

        /// <summary>
        /// Sets the breadcrumb and window title from the folder type, with 1 for calendars, 2 for
        /// tasks and 3 for contacts. For any other type the designer's default texts stay in place.
        /// </summary>
        private void LocalTranslate()
        {
            lblPath1.Text = Helpers.LanguageHelper.GetText("Home");
            if (GlobalVariable.FolderType == 1)
            {
                lblPath2.Text = Helpers.LanguageHelper.GetText("Calendars");
                Text = Helpers.LanguageHelper.GetText("Calendars");
            }
            if (GlobalVariable.FolderType == 2)
            {
                lblPath2.Text = Helpers.LanguageHelper.GetText("Tasks");
                Text = Helpers.LanguageHelper.GetText("Tasks");
            }
            if (GlobalVariable.FolderType == 3)
            {
                lblPath2.Text = Helpers.LanguageHelper.GetText("Contacts");
                Text = Helpers.LanguageHelper.GetText("Contacts");
            }
            cmImportToServer.Text = Helpers.LanguageHelper.GetText("ImportToServer");
            cmImportToOutlook.Text = Helpers.LanguageHelper.GetText("ImportToOutlook");
            cmEdit.Text = Helpers.LanguageHelper.GetText("Edit");
            cmDelete.Text = Helpers.LanguageHelper.GetText("Delete");
            cmServerItems.Text = Helpers.LanguageHelper.GetText("ServerItems");
            cmOutlookItems.Text = Helpers.LanguageHelper.GetText("OutlookItems");
        }

        /// <summary>
        /// Fetches every item of the folder in GlobalVariable.FolderID from its server and writes
        /// each item as a file into the folder chosen in fbdDownload. It runs on a background
        /// worker, so the network request happens off the UI thread.
        /// </summary>
        private void DownloadAllRemoteItems()
        {
            // Get folder data from database
            IDataReader reader = Database.getData("[folder_list]", "*", "WHERE [id]=" + GlobalVariable.FolderID);
            // Moves the reader to the first, and for an id the only, matching row. The reader
            // stays open until after the HTTP call because that call reads its fields.
            reader.Read();

            // Get folder related settings
            var credential = new NetworkCredential(reader["username"].ToString(), Crypto.Decrypt(reader["password"].ToString(), GlobalVariable.CryptoPaswd));

            // Set body & method
            string body = null;
            string httpMethod = null;

            // Type 3 (contacts) uses a CardDAV PROPFIND asking for address-data. All other types
            // use a CalDAV REPORT calendar-query asking for calendar-data. Both requests send the
            // header Depth:1.
            if (GlobalVariable.FolderType != 3)
            {
                httpMethod = "REPORT";

                body = @"<?xml version=""1.0"" encoding=""utf-8"" ?><c:calendar-query xmlns:d=""DAV:"" xmlns:c=""urn:ietf:params:xml:ns:caldav""><d:prop><d:getetag /><c:calendar-data /></d:prop><c:filter><c:comp-filter name=""VCALENDAR"" /></c:filter></c:calendar-query>";
            }
            else
            {
                httpMethod = "PROPFIND";

                body = @"<?xml version=""1.0"" encoding=""utf-8"" ?><D:propfind xmlns:D=""DAV:"" xmlns:C=""urn:ietf:params:xml:ns:carddav""><D:prop><D:getetag/><D:getlastmodified/><C:address-data/></D:prop></D:propfind>";
            }

            IHttpConnectionProvider httpConnectionProvider = new HttpConnectionProvider();
            var httpResult = httpConnectionProvider.GetHttpResponse(
                reader["remote_src"].ToString(),
                reader["username"].ToString(),
                reader["password"].ToString(),
                SettingsHelper.Settings.ProxyAddress, SettingsHelper.Settings.ProxyPort, SettingsHelper.Settings.ProxyUsername, SettingsHelper.Settings.ProxyPassword,
                GlobalVariable.UserAgent,
                httpMethod,
                null,
                body, new List<string> { "Depth:1" });
            reader.Close();

            // The result maps each item key to its content. The keys are used below both as file
            // names and for the .vcf or .ics test.
            Dictionary<string, string> remoteItems = Helper.RemoteItemPropertyListFromXml(httpResult, GlobalVariable.FolderType);

            // Everything that touches controls is wrapped in one action and run with Invoke,
            // because this method executes on a worker thread.
            Action actions = (() =>
            {
                pbar.Maximum = remoteItems.Count;
                int i = 0;
                foreach (var remoteItem in remoteItems)
                {
                    // i counts every item, but the bar only moves for .vcf or .ics keys. For
                    // example, with 3 items where the second is neither, the bar goes to 1 and
                    // then to 3.
                    i = i + 1;
                    if (remoteItem.Key.Contains(".vcf") || remoteItem.Key.Contains(".ics"))
                    {
                        // A key that would resolve outside the chosen folder yields null and is
                        // skipped, but it still advances the progress bar.
                        string filePath = GetPathInFolder(fbdDownload.SelectedPath, remoteItem.Key);
                        if (filePath != null)
                        {
                            File.WriteAllText(filePath, remoteItem.Value);
                        }
                        pbar.Value = i;
                        double perc = (((double)pbar.Value / (double)pbar.Maximum));
                    }
                }
                System.Threading.Thread.Sleep(1000);
                // Hides the bar and re-enables the menu that cmDownloadAllRemoteItems_Click
                // disabled before starting.
                pbar.Visible = false;
                cmRight.Enabled = true;
            });
            Invoke(actions);
        }

        /// <summary>
        /// Returns the full path of name inside folder, or null when the combined path leaves
        /// folder. For example, folder "C:\dl" with "a.ics" gives "C:\dl\a.ics", while "..\x.ics"
        /// resolves to "C:\x.ics", which fails the prefix test and gives null.
        /// </summary>
        private static string GetPathInFolder(string folder, string name)
        {
            string baseFull = Path.GetFullPath(folder);
            // The trailing separator keeps a sibling such as "C:\dl2\x.ics" from passing the
            // prefix test for "C:\dl".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(baseFull, name));
            // The comparison ignores case, so a path that differs from the base only in letter
            // case is still treated as inside it.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

        private void dgFolder_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Only left double-clicks on data rows open the editor; e.RowIndex is -1 on the
                // header row.
                if (e.Button == MouseButtons.Left && e.RowIndex >= 0)
                {
                    // Stores the row id for frmEditFolder to load.
                    GlobalVariable.FolderID = Convert.ToInt32(dgFolder.Rows[e.RowIndex].Cells[0].Value);
                    main.fMain.openForm<frmEditFolder>();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void dgFolder_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A right-click first makes the clicked row the only selection so the menu visibly
                // applies to it. The row id is then stored for whichever menu item is chosen.
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
                {
                    dgFolder.ClearSelection();
                    dgFolder.Rows[e.RowIndex].Selected = true;
                    cmRight.Show(Control.MousePosition);
                    GlobalVariable.FolderID = Convert.ToInt32(dgFolder.Rows[e.RowIndex].Cells[0].Value);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Drops the row highlight that the right-click set once the menu closes.
        /// </summary>
        private void cmRight_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            try
            {
                dgFolder.ClearSelection();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Relies on GlobalVariable.FolderID already having been set by the right-click on a row.
        /// </summary>
        private void cmEdit_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.openForm<frmEditFolder>();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Deletes the folder row and all of its transfer_log rows, then refreshes the status bar
        /// and rebuilds the grid.
        /// </summary>
        private void cmDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Do not continue if there is an active sync
                if (GlobalVariable.SyncStarted == false)
                {
                    DialogResult dialog = MessageBox.Show(Helpers.LanguageHelper.GetText("ConfirmDeleteMessage"), Helpers.LanguageHelper.GetText("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog == DialogResult.Yes)
                    {
                        // Delete folder
                        IDataReader dbFolderReader = Database.getData("[folder_list]", "[local_src],[remote_src]", "WHERE [id]=" + GlobalVariable.FolderID);
                        dbFolderReader.Read();
                        dbFolderReader.Close();

                        // Both deletes use the same id, so the folder's log entries are removed
                        // with it.
                        Database.deleteData("[folder_list]", "WHERE [id]=" + GlobalVariable.FolderID);
                        Database.deleteData("[transfer_log]", "WHERE [folder_list_id]=" + GlobalVariable.FolderID);

                        main.fMain.UpdateStatusBar();
                        FillFoldersGrid();
                    }
                }
                else
                {
                    MessageBox.Show(Helpers.LanguageHelper.GetText("WaitForActiveSyncToEnd"), Helpers.LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmServerItems_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.openForm<frmServerItems>();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmImportToServer_Click(object sender, EventArgs e)
        {
            try
            {
                // Contacts (type 3) import vCard files; all other types import iCalendar files.
                if (GlobalVariable.FolderType != 3)
                {
                    ofdImportToServer.Filter = "File (*.ics)|*.ics";
                }
                else
                {
                    ofdImportToServer.Filter = "File (*.vcf)|*.vcf";
                }
                ofdImportToServer.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// FileOk fires only after a file is picked. The import then runs on a background worker
        /// with pbLoading passed along.
        /// </summary>
        private void ofdImportToServer_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                Helpers.ThreadHelper.RunMethodInBackgroundWorker(() =>
                {
                    Helper.ImportToServer(ofdImportToServer.FileName);
                }, pbLoading);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Same flow as the server import, but the file goes to Outlook through
        /// Helper.ImportToOutlook.
        /// </summary>
        private void ofdImportToOutlook_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                Helpers.ThreadHelper.RunMethodInBackgroundWorker(() =>
                {
                    Helper.ImportToOutlook(ofdImportToOutlook.FileName);
                }, pbLoading);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmDownloadAllRemoteItems_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing starts unless a target folder is confirmed.
                if (fbdDownload.ShowDialog() == DialogResult.OK)
                {
                    // The menu stays disabled until DownloadAllRemoteItems re-enables it, which
                    // blocks a second run from the menu. The bar is reset here and its maximum is
                    // set later from the item count.
                    cmRight.Enabled = false;
                    pbar.Visible = true;
                    pbar.Minimum = 0;
                    pbar.Maximum = 0;
                    pbar.Value = 0;
                    double perc = (((double)pbar.Value / (double)pbar.Maximum));
                    pbar.Update();

                    Helpers.ThreadHelper.RunMethodInBackgroundWorker(() =>
                    {
                        DownloadAllRemoteItems();
                    }, null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Returns to the home view by showing the main form's home panel and closing this form.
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
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmOutlookItems_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.openForm<frmOutlookItems>();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmImportToOutlook_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same file-type choice as the server import: .vcf for contacts, .ics
                // otherwise.
                if (GlobalVariable.FolderType != 3)
                {
                    ofdImportToOutlook.Filter = "File (*.ics)|*.ics";
                }
                else
                {
                    ofdImportToOutlook.Filter = "File (*.vcf)|*.vcf";
                }
                ofdImportToOutlook.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}

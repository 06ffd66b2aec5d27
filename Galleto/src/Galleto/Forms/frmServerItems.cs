/*
 * Lists the items stored in one remote CalDAV or CardDAV folder in a grid and lets the user delete
 * them on the server or save one to disk. On load the form looks up the folder_list row chosen
 * through GlobalVariable.FolderID. A background worker then sends a REPORT request (calendars,
 * tasks) or a PROPFIND request (contacts) with Depth 1 and parses the reply into a dictionary
 * keyed by item path. It fills the grid on the UI thread. Two fields are shared by the handlers:
 * dgItemsRow names the row that every menu and key action works on, and resource, built during the
 * fill, performs the server deletes.
 */
namespace Galleto.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using Independentsoft.Webdav;
    using Galleto.Helpers;
    using Galleto.Interfaces;
    using Galleto.Providers;

    public class frmServerItems : Form
    {
        /// <summary>
        /// Created inside FillServerItemsGrid, so it stays null until the background fill has
        /// reached that point; all three delete paths call Delete on it.
        /// </summary>
        private Resource resource;
        /// <summary>
        /// The row that delete and export act on; it is updated by dgItems_SelectionChanged and
        /// dgItems_CellMouseClick, and it stays null until a row has been selected.
        /// </summary>
        private DataGridViewRow dgItemsRow;
        private System.ComponentModel.IContainer components;
        private DataGridView dgItems;
        private PictureBox pbLoading;
        private ContextMenuStrip cmRight;
        private ToolStripMenuItem cmDeleteItem;
        private ToolStripMenuItem cmExportItem;
        private SaveFileDialog svgExport;
        private ToolStripMenuItem cmdDeleteItemAndLog;
        private Label lblPathDel1;
        private Label lblPath3;
        private Label lblPath1;
        private Label lblPath2;
        private Label lblPathDel2;
        private PictureBox pbxFornBg;

        /// <summary>Initializes a new instance of the <see cref="frmServerItems"/> class.</summary>
        public frmServerItems()
        {
            this.InitializeComponent();
        }

        /// <summary>Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.</summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                this.LocalTranslate();
                Helper.BreadcrumbLocation(this.lblPath1, this.lblPathDel1, this.lblPath2, this.lblPathDel2, this.lblPath3);

                ControlBox = false;
                WindowState = FormWindowState.Maximized;
                BringToFront();
                // Runs after the form is maximized, so the width is 80 percent of the maximized
                // form, e.g. 1000 px gives 800 px; the column widths set in FillServerItemsGrid
                // are percentages of this value.
                this.dgItems.Width = Helper.PercentageToInt(this.Width, 80);
                // Kept hidden while loading; the Invoke block at the end of FillServerItemsGrid
                // makes it visible again.
                dgItems.Visible = false;
                // The grid fill runs off the UI thread, with pbLoading passed to ThreadHelper as
                // the loading indicator.
                ThreadHelper.RunMethodInBackgroundWorker(() => this.FillServerItemsGrid(), this.pbLoading);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Translation Method
        /// </summary>
        private void LocalTranslate()
        {
            this.Text = LanguageHelper.GetText("ServerItems");
            this.lblPath1.Text = LanguageHelper.GetText("Home");
            this.lblPath3.Text = LanguageHelper.GetText("ServerItems");
            this.cmDeleteItem.Text = LanguageHelper.GetText("DeleteItem");
            this.cmExportItem.Text = LanguageHelper.GetText("ExportItem");
            cmdDeleteItemAndLog.Text = LanguageHelper.GetText("DeleteItemAndLog");
            // FolderType 1, 2 and 3 set the middle breadcrumb to Calendars, Tasks and Contacts;
            // any other value leaves the designer text in place.
            if (GlobalVariable.FolderType == 1)
            {
                this.lblPath2.Text = LanguageHelper.GetText("Calendars");
            }
            if (GlobalVariable.FolderType == 2)
            {
                this.lblPath2.Text = LanguageHelper.GetText("Tasks");
            }
            if (GlobalVariable.FolderType == 3)
            {
                this.lblPath2.Text = LanguageHelper.GetText("Contacts");
            }
        }

        /// <summary>
        /// Fills the server items grid.
        /// </summary>
        private void FillServerItemsGrid()
        {
            IDataReader myReader;
            // Reads the folder_list row whose id equals FolderID; only the first row, read on the
            // next line, is used, and the reader is also used later inside the UI-thread lambda.
            myReader = Database.getData("[folder_list]",
                                        "*",
                                        "WHERE [id]=" + GlobalVariable.FolderID);
            myReader.Read();
            // The password is stored encrypted and decrypted with GlobalVariable.CryptoPaswd; this
            // credential feeds the HTTP query below, while the WebDAV resource gets its own
            // decrypted copy.
            var networkCredential = new NetworkCredential(myReader["username"].ToString(),
                                                          Crypto.Decrypt(myReader["password"].ToString(),
                                                                               GlobalVariable.CryptoPaswd));
            IWebdavConnectionProvider wcp = new WebdavConnectionProvider();
            // The resource is kept in a field so the delete handlers can reuse this connection and
            // its proxy settings after loading.
            this.resource = wcp.GetWebdavResource(myReader["remote_src"].ToString(),
                                                      myReader["username"].ToString(),
                                                      Crypto.Decrypt(myReader["password"].ToString(),
                                                                           GlobalVariable.CryptoPaswd),
                                                      GlobalVariable.UserAgent,
                                                      SettingsHelper.Settings.ProxyAddress,
                                                      SettingsHelper.Settings.ProxyPort,
                                                      SettingsHelper.Settings.ProxyUsername,
                                                      SettingsHelper.Settings.ProxyPassword);

            string requestBody = null;
            string method = null;
            // Type 1 asks for VEVENT components and type 2 for VTODO components through a CalDAV
            // calendar-query; every other type, including 3, sends a CardDAV PROPFIND for getetag,
            // getlastmodified and address-data.
            if (GlobalVariable.FolderType == 1)
            {
                method = "REPORT";
                requestBody =
                    "<?xml version=\"1.0\" encoding=\"utf-8\" ?><c:calendar-query xmlns:d=\"DAV:\" xmlns:c=\"urn:ietf:params:xml:ns:caldav\"><d:prop><d:getetag /><c:calendar-data /></d:prop><c:filter><c:comp-filter name=\"VCALENDAR\"><c:comp-filter name=\"VEVENT\"/></c:comp-filter></c:filter></c:calendar-query>";
            }
            else if (GlobalVariable.FolderType == 2)
            {
                method = "REPORT";
                requestBody =
                    "<?xml version=\"1.0\" encoding=\"utf-8\" ?><c:calendar-query xmlns:d=\"DAV:\" xmlns:c=\"urn:ietf:params:xml:ns:caldav\"><d:prop><d:getetag /><c:calendar-data /></d:prop><c:filter><c:comp-filter name=\"VCALENDAR\"><c:comp-filter name=\"VTODO\"/></c:comp-filter></c:filter></c:calendar-query>";
            }
            else
            {
                method = "PROPFIND";
                requestBody =
                    "<?xml version=\"1.0\" encoding=\"utf-8\" ?><D:propfind xmlns:D=\"DAV:\" xmlns:C=\"urn:ietf:params:xml:ns:carddav\"><D:prop><D:getetag/><D:getlastmodified/><C:address-data/></D:prop></D:propfind>";
            }
            IHttpConnectionProvider httpconnetion = new HttpConnectionProvider();
            // A slash is appended to the folder address, and the Depth:1 header limits the answer
            // to the folder and its direct children.
            string response =
                httpconnetion.GetHttpResponse(
                    myReader["remote_src"].ToString() + "/",
                    networkCredential.UserName,
                    networkCredential.Password,
                    SettingsHelper.Settings.ProxyAddress,
                    SettingsHelper.Settings.ProxyPort,
                    SettingsHelper.Settings.ProxyUsername,
                    SettingsHelper.Settings.ProxyPassword,
                    GlobalVariable.UserAgent,
                    method,
                    null,
                    requestBody,
                    new List<string> { "Depth:1" });

            // The folder type tells the parser which response format to expect; each key becomes a
            // file name and address, and each value holds the item text that UID, SUMMARY and FN
            // are read from.
            Dictionary<string, string> remoteItems = Helper.RemoteItemPropertyListFromXml(response, GlobalVariable.FolderType);

            // Every grid change is marshalled to the UI thread through Invoke, because this method
            // runs in a background worker.
            dgItems.Invoke(new Action(() =>
            {
                // ReSharper disable PossibleNullReferenceException
                dgItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dgItems.AllowUserToAddRows = false;
                dgItems.ReadOnly = true;
                dgItems.RowHeadersVisible = false;
                dgItems.BorderStyle = BorderStyle.None;
                // The three hidden columns carry what the handlers need: remoteAddress for the
                // delete, itemContent for the export, and uid for the log lookup and log deletion.
                // The columns are added on each call.
                dgItems.Columns.Add("remoteAddress", "");
                dgItems.Columns.Add("itemContent", "");
                dgItems.Columns.Add("uid", "");
                dgItems.Columns.Add("title", LanguageHelper.GetText("Title"));
                dgItems.Columns.Add("filename", LanguageHelper.GetText("Filename"));
                dgItems.Columns.Add("preSync", LanguageHelper.GetText("Synced"));
                dgItems.Columns.Add("lastModified", LanguageHelper.GetText("LastModified"));
                dgItems.Columns["remoteAddress"].Visible = false;
                dgItems.Columns["itemContent"].Visible = false;
                dgItems.Columns["uid"].Visible = false;
                // The widths add up to 95 percent of the grid width; an 800 px grid gives 360,
                // 200, 80 and 120 px.
                dgItems.Columns["title"].Width = Helper.PercentageToInt(dgItems.Width, 45);
                dgItems.Columns["filename"].Width = Helper.PercentageToInt(dgItems.Width, 25);
                dgItems.Columns["preSync"].Width = Helper.PercentageToInt(dgItems.Width, 10);
                dgItems.Columns["lastModified"].Width = Helper.PercentageToInt(dgItems.Width, 15);
                foreach (var item in remoteItems)
                {
                    // Takes the text after the last slash of the key, e.g. "a.ics" from
                    // "cal/a.ics"; when that text is empty, as in a key ending with "/", the entry
                    // is skipped and gets no row.
                    if (!(Uri.EscapeDataString(item.Key.Substring(
                        item.Key.LastIndexOf("/") + 1,
                        item.Key.Length - item.Key.LastIndexOf("/") - 1)) == ""))
                    {
                        // The address is the folder address plus "/" plus the key, so "base" with
                        // key "a.ics" gives "base/a.ics"; the delete handlers later unescape this
                        // string.
                        string remoteAddress = myReader["remote_src"].ToString() + "/" + item.Key;
                        string uid = ItemContentHelper.GetPropertyValueOfItem(item.Value, "UID:", true);
                        DateTime lastModified = Helper.GetStringItemLastModified(item.Value);
                        string filname = item.Key;
                        string title = null;
                        // Calendar and task items take their title from SUMMARY and contacts from
                        // FN; when the value is empty, a fixed untranslated fallback text is shown
                        // instead.
                        if (GlobalVariable.FolderType != 3)
                        {
                            title = ItemContentHelper.GetPropertyValueOfItem(item.Value, "SUMMARY:", true);
                            if (string.IsNullOrEmpty(title))
                            {
                                title = "No Summary";
                            }
                        }
                        else
                        {
                            title = ItemContentHelper.GetPropertyValueOfItem(item.Value, "FN:", true);
                            if (string.IsNullOrEmpty(title))
                            {
                                title = "No Full Name";
                            }
                        }

                        // The Synced column reads Yes when any transfer_log row has this uid,
                        // whatever its folder. A null uid is matched as an empty string, and
                        // single quotes are doubled to keep the SQL literal intact, e.g. O'Brien
                        // becomes O''Brien.
                        string inDatabase = LanguageHelper.GetText("No");
                        if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + (uid ?? string.Empty).Replace("'", "''") + "'") > 0)
                        {
                            inDatabase = LanguageHelper.GetText("Yes");
                        }

                        // The values must stay in the same order as the columns added above,
                        // because Rows.Add fills the cells by position.
                        dgItems.Rows.Add(remoteAddress, item.Value, uid, title, filname, inDatabase, lastModified);
                    }
                }
                // ReSharper restore PossibleNullReferenceException
                dgItems.Visible = true;
            }));
        }

        /// <summary>Selects the clicked row and shows the context menu on a right click.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="T:System.Windows.Forms.DataGridViewCellMouseEventArgs"/> that contains the event data.</param>
        private void dgItems_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Only right clicks on data rows are handled; a RowIndex of -1 means a header
                // cell.
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
                {
                    if (this.dgItems.SelectedRows.Count > 0)
                    {
                        // This captures the previous selection; the selection change caused by the
                        // next two lines then raises dgItems_SelectionChanged, which moves
                        // dgItemsRow to the clicked row before the menu opens.
                        this.dgItemsRow = this.dgItems.SelectedRows[0];
                    }

                    this.dgItems.ClearSelection();
                    this.dgItems.Rows[e.RowIndex].Selected = true;

                    // The menu opens at the current screen position of the cursor.
                    this.cmRight.Show(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>Deletes the selected item on the server.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void cmDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(LanguageHelper.GetText("ConfirmDeleteMessage"), LanguageHelper.GetText("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The stored address is unescaped before deletion, e.g. "a%20b.ics" becomes "a
                    // b.ics".
                    this.resource.Delete(Uri.UnescapeDataString(this.dgItemsRow.Cells["remoteAddress"].Value.ToString()));
                    // Only 204 No Content and 200 OK count as success; any other status throws,
                    // the catch below shows the message, and the row stays in the grid.
                    if (this.resource.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && this.resource.HttpWebResponse.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception("Delete: Server side error.");
                    }
                    // This path removes only the grid row; the matching transfer_log entry is left
                    // as it is, unlike the Delete key and the delete-and-log menu item.
                    this.dgItems.Rows.Remove(this.dgItemsRow);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>Opens the save dialog to export the selected item.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void cmExportItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Calendar and task items are offered as .ics files, and folder type 3 as .vcf.
                if (GlobalVariable.FolderType != 3)
                {
                    this.svgExport.Filter = "Calendar File (*.ics)|*.ics";
                }
                else
                {
                    this.svgExport.Filter = "Contact File (*.vcf)|*.vcf";
                }

                // The suggested name is the escaped file name, so "a b.ics" is proposed as
                // "a%20b.ics".
                this.svgExport.FileName = Uri.EscapeDataString(this.dgItemsRow.Cells["filename"].Value.ToString());
                // Nothing is written here; the file is written by svgExport_FileOk once the user
                // confirms a path.
                this.svgExport.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Writes the hidden itemContent cell of dgItemsRow, the item text taken from the server
        /// reply, to the chosen path. Write errors are shown to the user, and e.Cancel is never
        /// set.
        /// </summary>
        private void svgExport_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ReSharper disable PossibleNullReferenceException
            try
            {
                File.WriteAllText(this.svgExport.FileName, this.dgItemsRow.Cells["itemContent"].Value.ToString());
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }

            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>The dg items_ key down.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void dgItems_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // ReSharper disable PossibleNullReferenceException
                if (e.KeyCode == Keys.Delete && MessageBox.Show(LanguageHelper.GetText("ConfirmDeleteMessage"), LanguageHelper.GetText("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Runs only for the Delete key after the user confirms, and it acts on
                    // dgItemsRow, the row recorded by the last selection change.
                    this.resource.Delete(Uri.UnescapeDataString(this.dgItemsRow.Cells["remoteAddress"].Value.ToString()));
                    // On any status other than 204 or 200 the exception skips the log deletion and
                    // the row removal below, so the database and the grid stay unchanged.
                    if (this.resource.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && this.resource.HttpWebResponse.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception("Delete: Server side error.");
                    }
                    // The log entry is removed only after the server delete succeeded, and only
                    // for this uid within the current folder.
                    Database.deleteData("[transfer_log]", "WHERE [uid]='" + this.dgItemsRow.Cells["uid"].Value.ToString().Replace("'", "''") + "' AND [folder_list_id]=" + GlobalVariable.FolderID);
                    this.dgItems.Rows.Remove(this.dgItemsRow);
                }

                // ReSharper restore PossibleNullReferenceException
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>Occurs when the selected rows or cells change on the control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        private void dgItems_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgItems.SelectedRows.Count > 0)
                {
                    // With FullRowSelect set during the fill, the first selected row is the one
                    // last clicked; when nothing is selected, the previous row is kept.
                    this.dgItemsRow = this.dgItems.SelectedRows[0];
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>Deletes the selected item on the server together with its transfer log entry.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void cmdDeleteItemAndLog_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(LanguageHelper.GetText("ConfirmDeleteMessage"), LanguageHelper.GetText("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The steps match the Delete-key path: server delete, status check, then log
                    // deletion and grid removal, in that order.
                    this.resource.Delete(Uri.UnescapeDataString(this.dgItemsRow.Cells["remoteAddress"].Value.ToString()));
                    if (this.resource.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && this.resource.HttpWebResponse.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception("Delete: Server side error.");
                    }
                    // Running after the status check means a failed server delete leaves the
                    // transfer_log entry in place.
                    Database.deleteData("[transfer_log]", "WHERE [uid]='" + this.dgItemsRow.Cells["uid"].Value.ToString().Replace("'", "''") + "' AND [folder_list_id]=" + GlobalVariable.FolderID);
                    this.dgItems.Rows.Remove(this.dgItemsRow);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>The lbl path_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void lblPath2_Click(object sender, EventArgs e)
        {
            try
            {
                // The middle breadcrumb opens the folder list form through the main form.
                main.fMain.openForm<frmFolders>(0, 0, false, true);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>The lbl path 1_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void lblPath1_Click(object sender, EventArgs e)
        {
            try
            {
                // The home breadcrumb shows the main form's home panel and then closes this form.
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, null, null);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the System.ComponentModel.Component and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Any exception raised while disposing is swallowed by the empty catch below.
            try
            {
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #region Initialize Component

        /// <summary>The initialize component.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 =
                new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 =
                new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 =
                new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(frmServerItems));
            this.dgItems = new System.Windows.Forms.DataGridView();
            this.cmRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDeleteItemAndLog = new System.Windows.Forms.ToolStripMenuItem();
            this.cmExportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.svgExport = new System.Windows.Forms.SaveFileDialog();
            this.lblPathDel1 = new System.Windows.Forms.Label();
            this.lblPath3 = new System.Windows.Forms.Label();
            this.lblPath1 = new System.Windows.Forms.Label();
            this.lblPath2 = new System.Windows.Forms.Label();
            this.lblPathDel2 = new System.Windows.Forms.Label();
            this.pbLoading = new System.Windows.Forms.PictureBox();
            this.pbxFornBg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgItems)).BeginInit();
            this.cmRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).BeginInit();
            this.SuspendLayout();
            //
            // dgItems
            //
            this.dgItems.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgItems.GridColor = System.Drawing.Color.LightGray;
            this.dgItems.Location = new System.Drawing.Point(103, 89);
            this.dgItems.Name = "dgItems";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgItems.Size = new System.Drawing.Size(643, 273);
            this.dgItems.TabIndex = 0;
            this.dgItems.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgItems_CellMouseClick);
            this.dgItems.SelectionChanged += new System.EventHandler(this.dgItems_SelectionChanged);
            this.dgItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgItems_KeyDown);
            //
            // cmRight
            //
            this.cmRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmDeleteItem,
            this.cmdDeleteItemAndLog,
            this.cmExportItem});
            this.cmRight.Name = "cmRight";
            this.cmRight.Size = new System.Drawing.Size(175, 70);
            //
            // cmDeleteItem
            //
            this.cmDeleteItem.Name = "cmDeleteItem";
            this.cmDeleteItem.Size = new System.Drawing.Size(174, 22);
            this.cmDeleteItem.Text = "Delete File";
            this.cmDeleteItem.Click += new System.EventHandler(this.cmDeleteItem_Click);
            //
            // cmdDeleteItemAndLog
            //
            this.cmdDeleteItemAndLog.Name = "cmdDeleteItemAndLog";
            this.cmdDeleteItemAndLog.Size = new System.Drawing.Size(174, 22);
            this.cmdDeleteItemAndLog.Text = "Delete File and Log";
            this.cmdDeleteItemAndLog.Click += new System.EventHandler(this.cmdDeleteItemAndLog_Click);
            //
            // cmExportItem
            //
            this.cmExportItem.Name = "cmExportItem";
            this.cmExportItem.Size = new System.Drawing.Size(174, 22);
            this.cmExportItem.Text = "Download File";
            this.cmExportItem.Click += new System.EventHandler(this.cmExportItem_Click);
            //
            // svgExport
            //
            this.svgExport.FileOk += new System.ComponentModel.CancelEventHandler(this.svgExport_FileOk);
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
            this.lblPathDel1.TabIndex = 49;
            this.lblPathDel1.Text = "/";
            //
            // lblPath3
            //
            this.lblPath3.AutoSize = true;
            this.lblPath3.BackColor = System.Drawing.Color.Transparent;
            this.lblPath3.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath3.ForeColor = System.Drawing.Color.LightGray;
            this.lblPath3.Location = new System.Drawing.Point(273, 27);
            this.lblPath3.Name = "lblPath3";
            this.lblPath3.Size = new System.Drawing.Size(102, 22);
            this.lblPath3.TabIndex = 48;
            this.lblPath3.Text = "DAV Items";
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
            this.lblPath1.TabIndex = 47;
            this.lblPath1.Text = "Home";
            this.lblPath1.Click += new System.EventHandler(this.lblPath1_Click);
            //
            // lblPath2
            //
            this.lblPath2.AutoSize = true;
            this.lblPath2.BackColor = System.Drawing.Color.Transparent;
            this.lblPath2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPath2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPath2.ForeColor = System.Drawing.Color.SkyBlue;
            this.lblPath2.Location = new System.Drawing.Point(157, 27);
            this.lblPath2.Name = "lblPath2";
            this.lblPath2.Size = new System.Drawing.Size(96, 22);
            this.lblPath2.TabIndex = 50;
            this.lblPath2.Text = "Calendars";
            this.lblPath2.Click += new System.EventHandler(this.lblPath2_Click);
            //
            // lblPathDel2
            //
            this.lblPathDel2.AutoSize = true;
            this.lblPathDel2.BackColor = System.Drawing.Color.Transparent;
            this.lblPathDel2.Font = new System.Drawing.Font("Microsoft Tai Le", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblPathDel2.ForeColor = System.Drawing.Color.LightGray;
            this.lblPathDel2.Location = new System.Drawing.Point(255, 27);
            this.lblPathDel2.Name = "lblPathDel2";
            this.lblPathDel2.Size = new System.Drawing.Size(15, 22);
            this.lblPathDel2.TabIndex = 51;
            this.lblPathDel2.Text = "/";
            //
            // pbLoading
            //
            this.pbLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLoading.BackColor = System.Drawing.Color.Gray;
            this.pbLoading.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLoading.Image = global::Galleto.Properties.Resources.loading_bar;
            this.pbLoading.Location = new System.Drawing.Point(202, 151);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new System.Drawing.Size(683, 295);
            this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLoading.TabIndex = 1;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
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
            // frmServerItems
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(885, 446);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.dgItems);
            this.Controls.Add(this.lblPathDel2);
            this.Controls.Add(this.lblPath2);
            this.Controls.Add(this.lblPathDel1);
            this.Controls.Add(this.lblPath3);
            this.Controls.Add(this.lblPath1);
            this.Controls.Add(this.pbxFornBg);
            this.Name = "frmServerItems";
            ((System.ComponentModel.ISupportInitialize)(this.dgItems)).EndInit();
            this.cmRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFornBg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

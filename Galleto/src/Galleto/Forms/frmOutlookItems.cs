/*
 * Lists the items of one stored calendar, task or contact folder in a grid and lets the user
 * delete or export them. OnLoad translates the labels, maximizes the form and hands
 * FillOutlookItemsGrid to ThreadHelper. That method reads the folder_list row for
 * GlobalVariable.FolderID, opens the matching Redemption folder, keeps its Items collection in
 * localItems and fills the grid on the UI thread. Each row's uid is the item's ReceivedByName when
 * set and its EntryID otherwise, so every delete or export handler searches by ReceivedByName
 * first and EntryID second. The grid's selection and right-click handlers keep dgItemsRow on the
 * selected row, and closing the form releases localItems.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Redemption;
using Galleto.Helpers;
using System.Runtime.InteropServices;

namespace Galleto.Forms
{
    public partial class frmOutlookItems : Form
    {
        public frmOutlookItems()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Items collection of the opened folder, set by FillOutlookItemsGrid and searched by the
        /// delete and export handlers. It is null until the fill step reaches it, and FormClosing
        /// releases it and sets it back to null.
        /// </summary>
        private RDOItems localItems;
        /// <summary>
        /// Row that the context-menu, Delete key and export handlers act on. SelectionChanged and
        /// CellMouseClick keep it on the selected row, and it stays null until a row has been
        /// selected.
        /// </summary>
        private DataGridViewRow dgItemsRow;

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // Translate the GUI
                LocalTranslate();

                // Setup the breadcrumbs
                Helper.BreadcrumbLocation(
                    lblPath1, lblPathDel1, lblPath2, lblPathDel2, lblPath3
                    );

                // Show the form in its full size
                ControlBox = false;//minimize, maximize and close buttons
                this.WindowState = FormWindowState.Maximized;
                this.BringToFront();

                //Grid's width is 80% of parent
                dgItems.Width = Helper.PercentageToInt(this.Width, 80);
                // The grid stays hidden while it is empty; the fill delegate makes it visible only
                // after every row is added.
                dgItems.Visible = false;

                Action a = new Action(delegate
                {
                    FillOutlookItemsGrid();
                });
                // FillOutlookItemsGrid is run through ThreadHelper together with the loading
                // picture, which is why every grid change inside it goes through dgItems.Invoke.
                ThreadHelper.RunMethodInBackgroundWorker(a, this.pbLoading);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// The middle breadcrumb depends on GlobalVariable.FolderType: 1 for calendars, 2 for tasks
        /// and 3 for contacts. Any other value leaves the designer text in place.
        /// </summary>
        private void LocalTranslate()
        {
            this.Text = LanguageHelper.GetText("OutlookItems");
            this.lblPath1.Text = LanguageHelper.GetText("Home");
            this.lblPath3.Text = LanguageHelper.GetText("OutlookItems");
            cmDeleteItem.Text = LanguageHelper.GetText("DeleteItem");
            cmExportItem.Text = LanguageHelper.GetText("ExportItem");
            cmdDeleteItemAndLog.Text = LanguageHelper.GetText("DeleteItemAndLog");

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
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// it's becomes it''s. Null is returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// If any step throws, including the folder lookup or a row inside the Invoke delegate, the
        /// error is shown through ExceptionHelper and the grid stays hidden, because it is made
        /// visible only as the delegate's last step.
        /// </summary>
        private void FillOutlookItemsGrid()
        {
            try
            {
                //Library Data
                IDataReader fldD = Database.getData("[folder_list]", "*", "WHERE [id]=" + GlobalVariable.FolderID);
                // Moves to the first folder_list row for this ID; its local_src column, read
                // below, names the folder to open.
                fldD.Read();

                //Loading the outlook profile
                Helper.PrepareLocalSession();

                //Getting the default store
                RDOStore rdoStore = GlobalVariable.LocalSession.Stores.DefaultStore;
                // Every default-folder lookup below goes through this unwrapped store rather than
                // the default store itself.
                RDOStore unwrapStore = GlobalVariable.LocalSession.Stores.UnwrapStore(rdoStore);

                // Get the correct main folder
                RDOFolder defFolder, getFolder = null;
                // Types 1 and 2 select the calendar and task default folders, and every other
                // value falls into the contacts branch. When local_src equals the stored default
                // name for that type, the default folder itself is used; otherwise local_src is
                // looked up by name among that default folder's subfolders.
                if (GlobalVariable.FolderType == 1) //Calendars
                {
                    defFolder = unwrapStore.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);
                    if (fldD["local_src"].ToString() == GlobalVariable.DefaultCalendar)
                    {
                        getFolder = unwrapStore.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);
                    }
                    else
                    {
                        getFolder = defFolder.Folders[fldD["local_src"]];
                    }
                }
                else if (GlobalVariable.FolderType == 2) //Tasks
                {
                    defFolder = unwrapStore.GetDefaultFolder(rdoDefaultFolders.olFolderTasks);
                    if (fldD["local_src"].ToString() == GlobalVariable.DefaultTask)
                    {
                        getFolder = unwrapStore.GetDefaultFolder(rdoDefaultFolders.olFolderTasks);
                    }
                    else
                    {
                        getFolder = defFolder.Folders[fldD["local_src"]];
                    }
                }
                else //Contacts
                {
                    defFolder = unwrapStore.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                    if (fldD["local_src"].ToString() == GlobalVariable.DefaultContact)
                    {
                        getFolder = unwrapStore.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                    }
                    else
                    {
                        getFolder = defFolder.Folders[fldD["local_src"]];
                    }
                }

                // The collection is kept in a field so the handlers can search it with Find later.
                // Invoke below blocks until the grid delegate finishes, so the release that
                // follows it runs only after all rows are added.
                localItems = getFolder.Items;

                // GUI Filling
                this.dgItems.Invoke((MethodInvoker)delegate
                {
                    //Some customization
                    dgItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    dgItems.AllowUserToAddRows = false;
                    dgItems.ReadOnly = true;
                    dgItems.RowHeadersVisible = false;
                    dgItems.BorderStyle = BorderStyle.None;

                    //Adding headings
                    dgItems.Columns.Add("uid", LanguageHelper.GetText("ItemID"));
                    // The handlers read the row's item ID from the column named uid, and that
                    // value is what every Find filter searches for.
                    dgItems.Columns.Add("title", LanguageHelper.GetText("Title"));
                    dgItems.Columns.Add("preSync", LanguageHelper.GetText("Synced"));
                    dgItems.Columns.Add("lastModified", LanguageHelper.GetText("LastModified"));

                    //Setting the width
                    dgItems.Columns["uid"].Width = Helper.PercentageToInt(dgItems.Width, 45);
                    // Together the four shares come to 95 percent of the grid width, and OnLoad
                    // sets the grid itself to 80 percent of the form.
                    dgItems.Columns["title"].Width = Helper.PercentageToInt(dgItems.Width, 25);
                    dgItems.Columns["preSync"].Width = Helper.PercentageToInt(dgItems.Width, 10);
                    dgItems.Columns["lastModified"].Width = Helper.PercentageToInt(dgItems.Width, 15);

                    // Items are read through dynamic, so ReceivedByName, Subject and FullName are
                    // resolved on each item at run time.
                    foreach (dynamic cit in localItems)
                    {
                        //Initial preselection
                        string syncValue = "";
                        // A non-empty ReceivedByName marks the item as synced. It prefixes the
                        // Synced cell with '#', and below it also replaces EntryID as the row's
                        // uid.
                        if (cit.ReceivedByName != null && cit.ReceivedByName != "")
                        {
                            syncValue = "#";
                        }

                        //Setting the ID
                        string uid = cit.EntryID;

                        string title = "No Title";

                        //Searcing for the last change time
                        object zLastModificationTime = cit.LastModificationTime;
                        dynamic zLastModification = zLastModificationTime;
                        // Milliseconds are dropped before the value is converted to UTC. For
                        // example, a local 14:05:09.730 becomes 14:05:09.000 and is then shifted
                        // to UTC, so the column shows whole seconds.
                        zLastModificationTime = zLastModification.AddMilliseconds(-zLastModification.Millisecond).ToUniversalTime();

                        //A synced item carries its remote ID
                        if (cit.ReceivedByName != null && cit.ReceivedByName != "")
                        {
                            uid = cit.ReceivedByName;
                        }

                        //Setting the title/description
                        if (GlobalVariable.FolderType != 3)
                        {
                            if (cit.Subject != null && cit.Subject != "")
                            {
                                title = cit.Subject;
                            }
                            else
                            {
                                // A calendar or task item without a subject falls back to
                                // FullName, but only if reflection finds that property on the
                                // item's runtime type. If it does not, the title stays "No Title".
                                if (cit.GetType().GetProperty("FullName") != null && cit.FullName != null && cit.FullName != "")
                                {
                                    title = cit.FullName;
                                }
                            }
                        }
                        else if (cit.FullName != null && cit.FullName != "")
                        {
                            title = cit.FullName;
                        }

                        //Determining the transfer log
                        string hasLog = LanguageHelper.GetText("No");
                        // The cell reads the translated Yes when at least one transfer_log row has
                        // this uid, whatever its folder, and No otherwise. With the '#' prefix a
                        // synced item shows as #Yes or #No.
                        if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + EscapeSqlValue(uid) + "'") > 0)
                        {
                            hasLog = LanguageHelper.GetText("Yes");
                        }

                        //Adding a row
                        this.dgItems.Rows.Add(uid, title, syncValue + hasLog, zLastModificationTime);
                    }

                    //Showing the grid
                    dgItems.Visible = true;
                });

                // Here we are checking whether the object exists.
                if (getFolder.Items != null)
                {
                    // Here we are releasing the object. This call is important in order to delete
                    // all objects in the right order.
                    if (Marshal.IsComObject(getFolder.Items))
                        Marshal.ReleaseComObject(getFolder.Items);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Deletes the selected item after a Yes/No prompt but leaves its transfer_log rows in
        /// place. The grid row is removed only after the delete call returns.
        /// </summary>
        private void cmDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show(
                    LanguageHelper.GetText("ConfirmDeleteMessage"),
                    LanguageHelper.GetText("Confirmation"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes) {
                    // The uid cell may hold a remote ID or an EntryID, so Find tries
                    // ReceivedByName first and falls back to EntryID when that returns null.
                    RDOMail item = this.localItems.Find("ReceivedByName='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                    if (item != null)
                    {
                        item.Delete(Type.Missing);
                    }
                    else
                    {
                        RDOMail item2 = this.localItems.Find("EntryID='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                        item2.Delete(Type.Missing);
                    }
                    this.dgItems.Rows.Remove(dgItemsRow);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Uses the same two-step lookup and delete as cmDeleteItem_Click, with no prompt. It then
        /// removes this uid's transfer_log rows for the current FolderID and finally the grid row.
        /// If the item delete throws, neither the log nor the row is touched.
        /// </summary>
        private void cmdDeleteItemAndLog_Click(object sender, EventArgs e)
        {
            try
            {
                RDOMail item = this.localItems.Find("ReceivedByName='" +this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                if (item != null)
                {
                    item.Delete(Type.Missing);
                }
                else
                {
                    RDOMail item2 = this.localItems.Find("EntryID='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                    item2.Delete(Type.Missing);
                }
                Database.deleteData("[transfer_log]", "WHERE [uid]='" + EscapeSqlValue(this.dgItemsRow.Cells["uid"].Value.ToString()) + "' AND [folder_list_id]=" + GlobalVariable.FolderID);
                this.dgItems.Rows.Remove(dgItemsRow);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Contacts get a .vcf filter and every other folder type gets .ics. The file is written in
        /// svgExport_FileOk once the user confirms a name.
        /// </summary>
        private void cmExportItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (GlobalVariable.FolderType != 3)
                {
                    svgExport.Filter = "Calendar File (*.ics)|*.ics";
                }
                else
                {
                    svgExport.Filter = "Contact File (*.vcf)|*.vcf";
                }
                // The uid is URI-escaped for the suggested file name, so characters such as '/' or
                // ':' become %2F and %3A.
                svgExport.FileName = Uri.EscapeDataString(this.dgItemsRow.Cells["uid"].Value.ToString());
                svgExport.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Raised when the user confirms a file name. Calendars are saved as iCal, tasks as VToDo,
        /// and every other type as vCard. e.Cancel is never set, so if the save fails the error is
        /// shown and the dialog still closes.
        /// </summary>
        private void svgExport_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                rdoSaveAsType saveType = rdoSaveAsType.olVCard;
                if (GlobalVariable.FolderType == 1)
                {
                    saveType = rdoSaveAsType.olICal;
                }
                if (GlobalVariable.FolderType == 2)
                {
                    saveType = rdoSaveAsType.olVToDo;
                }
                RDOMail item = this.localItems.Find("ReceivedByName='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                if (item != null)
                {
                    item.SaveAs(svgExport.FileName, saveType);
                }
                else
                {
                    RDOMail item2 = this.localItems.Find("EntryID='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                    item2.SaveAs(svgExport.FileName, saveType);
                }
                
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void lblPath2_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.openForm<frmFolders>(0, 0, false, true);
            }
            catch (Exception except)
            {
                ExceptionHelper.ShowExceptionMessage(except);
            }
        }

        /// <summary>
        /// Shows the main form's home panel and then closes this form, which runs
        /// frmOutlookItems_FormClosing and releases localItems.
        /// </summary>
        private void lblPath1_Click(object sender, EventArgs e)
        {
            try
            {
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception except) 
            {
                ExceptionHelper.ShowExceptionMessage(except);
            }
        }

        /// <summary>
        /// The Delete key follows the same path as Delete Item and Log: two-step lookup, item
        /// delete, transfer_log cleanup for this folder, then row removal, all without a prompt.
        /// </summary>
        private void dgItems_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    RDOMail item = this.localItems.Find("ReceivedByName='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                    if (item != null)
                    {
                        item.Delete(Type.Missing);
                    }
                    else
                    {
                        RDOMail item2 = this.localItems.Find("EntryID='" + this.dgItemsRow.Cells["uid"].Value.ToString() + "'");
                        item2.Delete(Type.Missing);
                    }
                    Database.deleteData("[transfer_log]", "WHERE [uid]='" + EscapeSqlValue(this.dgItemsRow.Cells["uid"].Value.ToString()) + "' AND [folder_list_id]=" + GlobalVariable.FolderID);
                    this.dgItems.Rows.Remove(dgItemsRow);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// When the selection is cleared, dgItemsRow keeps its last row rather than becoming null.
        /// </summary>
        private void dgItems_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgItems.SelectedRows.Count > 0)
                {
                    this.dgItemsRow = this.dgItems.SelectedRows[0];
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Only right-clicks on data rows act, since the header row has index -1. The clicked row
        /// becomes the only selected row, and cmRight opens at the cursor.
        /// </summary>
        private void dgItems_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
                {
                    if (this.dgItems.SelectedRows.Count > 0)
                    {
                        this.dgItemsRow = this.dgItems.SelectedRows[0];
                    }
                    // Clearing raises SelectionChanged with no rows selected, which leaves
                    // dgItemsRow alone. Selecting the clicked row raises it again and moves
                    // dgItemsRow to that row before the menu opens.
                    this.dgItems.ClearSelection();
                    this.dgItems.Rows[e.RowIndex].Selected = true;
                    this.cmRight.Show(System.Windows.Forms.Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Releases the COM collection held in localItems, clears the field and forces a garbage
        /// collection, so any handler that runs afterwards finds localItems null.
        /// </summary>
        private void frmOutlookItems_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Here we are checking whether the object exists.
                if (localItems != null)
                {
                    // Here we are releasing the object. This call is important in order to delete
                    // all objects in the right order.
                    if (Marshal.IsComObject(localItems))
                        Marshal.ReleaseComObject(localItems);
                }

                localItems = null;

                // Run garbage cleanup.
                GC.Collect();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}

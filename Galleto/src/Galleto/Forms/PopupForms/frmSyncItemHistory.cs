/*
 * Shows the item-level results of one folder synchronisation run in a grid that is rebuilt from
 * scratch on every change. On load the items are read once from the database into
 * ListSyncItemLogs. Each filter change then reads that cached list again, narrows it by the check
 * boxes and the title box, and recreates all columns and rows. Each row's Tag holds its
 * SyncItemLogEntity, which the click handler reads back. Clicking an Export cell keeps the deleted
 * item's content in a field until the save dialog confirms a path, and FileOk then writes it out.
 */
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Helpers;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galleto.Forms.PopupForms
{
    public partial class frmSyncItemHistory : GalletoForm
    {
        public override string FormName => LanguageHelper.GetText("SyncHistory");

        /// <summary>
        /// Cached result of the database query. Filter changes refill the grid from this list
        /// without querying again.
        /// </summary>
        public List<SyncItemLogEntity> ListSyncItemLogs { get; set; }

        private SyncFolderLogEntity syncFolderLog;
        /// <summary>
        /// Content of the deleted item chosen for export. It is set before the save dialog opens
        /// and read by saveFileDialog_FileOk.
        /// </summary>
        private string selectedItemContent;

        public frmSyncItemHistory(SyncFolderLogEntity syncFolderLog)
        {
            InitializeComponent();
            // Only stored here. The database is not read until OnLoad.
            this.syncFolderLog = syncFolderLog;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Id.Value throws if the folder log has no Id. Passing an id is the only path that
            // queries the database.
            FillSyncItemLogs(syncFolderLog.Id.Value);
        }

        public override void TranslateControlNames()
        {
            base.TranslateControlNames();

            lblFilter.Text = LanguageHelper.GetText("Filter");
            checkCreate.Text = LanguageHelper.GetText("Create");
            checkUpdate.Text = LanguageHelper.GetText("Update");
            checkDelete.Text = LanguageHelper.GetText("Delete");
            checkError.Text = LanguageHelper.GetText("Error");
            // Resets the title box to its placeholder text, the same value the check-box handlers
            // use when no action filter is on.
            txtTitle.Text = LanguageHelper.GetText("Title");
        }

        /// <summary>
        /// With no id the cached ListSyncItemLogs is reused, so the filter handlers never query
        /// again. If nothing is cached the method returns before the grid is touched.
        /// </summary>
        private void FillSyncItemLogs(int? folderLogId = null)
        {
            if (folderLogId != null) {
                var syncItemLogModuleOperations = new SyncItemLogModuleOperations();
                ListSyncItemLogs = syncItemLogModuleOperations.SearchBySyncFolderLogId(folderLogId.Value);
            }

            if (ListSyncItemLogs == null) {
                return;
            }

            gridSyncItemLogs.BorderStyle = BorderStyle.None;
            gridSyncItemLogs.AutoGenerateColumns = false;

            // Columns are recreated on every call. Cells are addressed by column name below, so
            // those names must match the names set here.
            gridSyncItemLogs.Columns.Clear();
            gridSyncItemLogs.Rows.Clear();

            // Copies the cache so filtering never changes ListSyncItemLogs.
            var searchedLogs = new List<SyncItemLogEntity>(ListSyncItemLogs);
            // A row matches when its action is one of the checked kinds.
            if (checkCreate.Checked || checkUpdate.Checked || checkDelete.Checked) {
                searchedLogs = searchedLogs.Where(s => (checkCreate.Checked && (s.SyncAction == EnumSyncAction.CreateLocal || s.SyncAction == EnumSyncAction.CreateRemote))
                    || (checkUpdate.Checked && (s.SyncAction == EnumSyncAction.UpdateLocal || s.SyncAction == EnumSyncAction.UpdateRemote))
                    || (checkDelete.Checked && (s.SyncAction == EnumSyncAction.DeleteLocal || s.SyncAction == EnumSyncAction.DeleteRemote))).ToList();
            }

            if (checkError.Checked) {
                searchedLogs = searchedLogs.Where(s => s.ErrorState == true).ToList();
            }

            // The title filter only runs when an action box is checked. Otherwise the box is
            // disabled and holds the placeholder text, which must not be matched. The match is
            // case-sensitive, and rows with a null Title are dropped.
            if (checkCreate.Checked || checkUpdate.Checked || checkDelete.Checked) {
                if (!string.IsNullOrWhiteSpace(txtTitle.Text)) {
                    searchedLogs = searchedLogs.Where(s => s.Title != null && s.Title.Contains(txtTitle.Text)).ToList();
                }
            }

            DataGridViewTextBoxColumn colUID = new DataGridViewTextBoxColumn();
            colUID.DataPropertyName = "UID";
            colUID.HeaderText = "UID";
            colUID.Name = "UID";
            colUID.Width = 130;

            DataGridViewTextBoxColumn colTitle = new DataGridViewTextBoxColumn();
            colTitle.DataPropertyName = "Title";
            colTitle.HeaderText = LanguageHelper.GetText("Title");
            colTitle.Name = "Title";
            colTitle.Width = 150;

            DataGridViewTextBoxColumn colExistance = new DataGridViewTextBoxColumn();
            colExistance.DataPropertyName = "Existance";
            colExistance.HeaderText = LanguageHelper.GetText("Status");
            colExistance.Name = "Existance";
            colExistance.Width = 140;

            DataGridViewTextBoxColumn colSyncAction = new DataGridViewTextBoxColumn();
            colSyncAction.DataPropertyName = "SyncAction";
            colSyncAction.HeaderText = LanguageHelper.GetText("Action");
            colSyncAction.Name = "SyncAction";
            colSyncAction.Width = 100;

            DataGridViewTextBoxColumn colStartDate = new DataGridViewTextBoxColumn();
            colStartDate.DataPropertyName = "StartDate";
            colStartDate.HeaderText = LanguageHelper.GetText("StartDate");
            colStartDate.Name = "StartDate";
            colStartDate.Width = 120;

            DataGridViewTextBoxColumn colDuration = new DataGridViewTextBoxColumn();
            colDuration.DataPropertyName = "Duration";
            colDuration.HeaderText = LanguageHelper.GetText("Duration") + "(" + LanguageHelper.GetText("Second") + ")";
            colDuration.Name = "Duration";
            colDuration.Width = 110;

            DataGridViewImageColumn colResult = new DataGridViewImageColumn();
            colResult.Name = "Result";
            colResult.HeaderText = "";
            colResult.Width = 30;

            DataGridViewImageColumn colExport = new DataGridViewImageColumn();
            colExport.Name = "Export";
            colExport.HeaderText = "";
            colExport.Width = 30;

            gridSyncItemLogs.Columns.Add(colUID);
            gridSyncItemLogs.Columns.Add(colTitle);
            gridSyncItemLogs.Columns.Add(colExistance);
            gridSyncItemLogs.Columns.Add(colSyncAction);
            gridSyncItemLogs.Columns.Add(colStartDate);
            gridSyncItemLogs.Columns.Add(colDuration);
            gridSyncItemLogs.Columns.Add(colResult);
            gridSyncItemLogs.Columns.Add(colExport);

            if (searchedLogs != null) {
                // Rows were cleared above, so index equals the position of the row just added.
                int index = 0;
                foreach (var syncItemLog in searchedLogs) {
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();
                    // The click handler reads the entity back from this Tag.
                    dataGridViewRow.Tag = syncItemLog;
                    gridSyncItemLogs.Rows.Add(dataGridViewRow);

                    gridSyncItemLogs["UID", index].Value = syncItemLog.Uid;
                    gridSyncItemLogs["Title", index].Value = syncItemLog.Title;
                    gridSyncItemLogs["Existance", index].Value = syncItemLog.Existance;
                    // GetHashCode on an enum gives its underlying integer value, which is passed
                    // on together with the enum type.
                    gridSyncItemLogs["SyncAction", index].Value = EnumHelper.GetEnumValue(typeof(EnumSyncAction), syncItemLog.SyncAction.GetHashCode());
                    gridSyncItemLogs["StartDate", index].Value = syncItemLog.StartDate == null ? "" : syncItemLog.StartDate.ToString();
                    // Durations are in seconds. A stored 0.0 shows as "< 1" instead of "0".
                    gridSyncItemLogs["Duration", index].Value = syncItemLog.Duration == 0.0 ? "< 1" : syncItemLog.Duration.ToString();

                    // A run with no EndDate counts as failed, just like an error. The ErrorCause
                    // tooltip is what a click on the Result cell shows.
                    if (syncItemLog.ErrorState == true || syncItemLog.EndDate == null) {
                        gridSyncItemLogs["Result", index].Value = Properties.Resources.fail;
                        gridSyncItemLogs["Result", index].ToolTipText = syncItemLog.ErrorCause;
                    }
                    else {
                        gridSyncItemLogs["Result", index].Value = Properties.Resources.success;
                    }

                    // The export icon appears only for delete actions that finished without error.
                    if ((syncItemLog.SyncAction == EnumSyncAction.DeleteLocal || syncItemLog.SyncAction == EnumSyncAction.DeleteRemote) && syncItemLog.ErrorState != true && syncItemLog.EndDate != null) {
                        gridSyncItemLogs["Export", index].Value = Properties.Resources.export;
                        gridSyncItemLogs["Export", index].ToolTipText = LanguageHelper.GetText("Export");
                    }
                    else {
                        // A blank 1×1 bitmap keeps the cell from showing the image column's
                        // default picture. Clicks on this cell are still handled, and export
                        // happens whenever DeletedItemContent is present.
                        gridSyncItemLogs["Export", index].Value = new Bitmap(1, 1);
                    }

                    // Six label/value pairs taken from the database, local and remote records. A
                    // null date shows as an empty string.
                    gridSyncItemLogs["Existance", index].ToolTipText = string.Format("{0}: {1}, {2}: {3}, {4}: {5}, {6}: {7}",
                        "DB_" + LanguageHelper.GetText("LastModified"), syncItemLog.DbLastModified == null ? "" : syncItemLog.DbLastModified.ToString(),
                        "DB_" + LanguageHelper.GetText("Filename"), syncItemLog.DbFilename,
                        "DB_Etag", syncItemLog.DbEtag,
                        "Local_" + LanguageHelper.GetText("LastModified"), syncItemLog.LocalLastModified == null ? "" : syncItemLog.LocalLastModified.ToString(),
                        "Remote_" + LanguageHelper.GetText("Filename"), syncItemLog.RemoteFilename,
                        "Remote_Etag", syncItemLog.RemoteEtag);

                    gridSyncItemLogs.Rows[index].ReadOnly = true;
                    index++;
                }

                // For example, 10 rows gives 40 + 10 × 25 = 290.
                gridSyncItemLogs.Height = 40 + searchedLogs.Count * 25;
            }
        }

        private void gridSyncItemLogs_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try {
                // Negative indexes mean the header row or header column, which have no cell to act
                // on.
                if (e.ColumnIndex < 0 || e.RowIndex < 0) {
                    return;
                }

                var grid = sender as DataGridView;
                // Only the image columns, Result and Export, react to clicks, so only they get the
                // hand cursor.
                if (grid.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn)) {
                    grid.Cursor = Cursors.Hand;
                }
                else {
                    grid.Cursor = Cursors.Default;
                }
            }
            catch (System.Exception ex) {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void gridSyncItemLogs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try {
                if (e.ColumnIndex < 0 || e.RowIndex < 0) {
                    return;
                }

                var grid = sender as DataGridView;
                DataGridViewRow row = grid.Rows[e.RowIndex];
                // The entity placed in Tag by FillSyncItemLogs.
                var syncItemLog = row.Tag as SyncItemLogEntity;

                var columnName = grid.Columns[e.ColumnIndex].Name;
                switch (columnName) {
                    case "Export":
                        if (!string.IsNullOrEmpty(syncItemLog.DeletedItemContent)) {
                            // Any folder type other than Contact, including null, is exported as a
                            // calendar file.
                            if (syncFolderLog.FolderType == null || syncFolderLog.FolderType != EnumDavFolderType.Contact) {
                                saveFileDialog.Filter = "Calendar File (*.ics)|*.ics";
                            }
                            else {
                                saveFileDialog.Filter = "Contact File (*.vcf)|*.vcf";
                            }

                            // Must be set before ShowDialog, because FileOk reads it while the
                            // dialog is still open.
                            selectedItemContent = syncItemLog.DeletedItemContent;
                            // Escaping makes the UID usable as a file name. For example, "a/b"
                            // becomes "a%2Fb".
                            saveFileDialog.FileName = System.Uri.EscapeDataString(syncItemLog.Uid);
                            saveFileDialog.ShowDialog();
                        }
                        break;
                    case "Result":
                        // Success rows never get a tooltip, so a click on them shows nothing.
                        if (!string.IsNullOrWhiteSpace(row.Cells["Result"].ToolTipText)) {
                            UIHelper.ShowDialogMessageBox(row.Cells["Result"].ToolTipText, MessageType.Information, MessageBoxMode.Information);
                        }
                        break;
                }
            }
            catch (System.Exception ex) {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void checkCreate_CheckedChanged(object sender, System.EventArgs e)
        {
            // The Create, Update and Delete handlers share this logic. Setting the text raises
            // TextChanged whenever the value changes, which refills the grid once before the
            // explicit call below.
            if (checkCreate.Checked || checkUpdate.Checked || checkDelete.Checked) {
                txtTitle.Enabled = true;
                txtTitle.Text = string.Empty;
            }
            else {
                // With no action filter the title box is disabled and shows the placeholder again.
                txtTitle.Enabled = false;
                txtTitle.Text = LanguageHelper.GetText("Title");
            }

            FillSyncItemLogs();
        }

        private void checkUpdate_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkCreate.Checked || checkUpdate.Checked || checkDelete.Checked) {
                txtTitle.Enabled = true;
                txtTitle.Text = string.Empty;
            }
            else {
                txtTitle.Enabled = false;
                txtTitle.Text = LanguageHelper.GetText("Title");
            }

            FillSyncItemLogs();
        }

        private void checkDelete_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkCreate.Checked || checkUpdate.Checked || checkDelete.Checked) {
                txtTitle.Enabled = true;
                txtTitle.Text = string.Empty;
            }
            else {
                txtTitle.Enabled = false;
                txtTitle.Text = LanguageHelper.GetText("Title");
            }

            FillSyncItemLogs();
        }

        private void checkError_CheckedChanged(object sender, System.EventArgs e)
        {
            // The Error filter does not affect whether the title box is enabled.
            FillSyncItemLogs();
        }

        private void txtTitle_TextChanged(object sender, System.EventArgs e)
        {
            // Refills on every keystroke, filtering the cached list again.
            FillSyncItemLogs();
        }

        /// <summary>
        /// Runs only when the user confirms a path. Write errors are reported in a message instead
        /// of being thrown.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            try {
                File.WriteAllText(saveFileDialog.FileName, selectedItemContent);
            }
            catch (System.Exception ex) {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}

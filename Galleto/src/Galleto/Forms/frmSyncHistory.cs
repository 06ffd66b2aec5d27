/*
 * Shows a searchable grid of past folder synchronisation runs read through
 * SyncFolderLogModuleOperations. On load the form fills its filter combos (two enum lists, the
 * distinct local folders and the distinct remote display names) and, if it was opened for one
 * folder, searches for that folder at once. The Search button checks that a folder, a display name
 * or a date is chosen, reads every filter control and passes the values to FillSyncHistory, which
 * rebuilds the grid's columns and rows from scratch. Each row keeps its log entity in Tag, and
 * clicks on the three image columns read it back to show the error text, the run's settings or the
 * item history dialog.
 */
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Properties;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Galleto.Forms
{
    public class frmSyncHistory : GalletoForm
    {
        #region Form Properties

        /// <summary>
        /// Folder given to the second constructor. OnLoad uses it to preselect the folder combo and
        /// to run a first search. It stays null with the default constructor, so no search runs
        /// until the user clicks Search.
        /// </summary>
        private string outlookFolderName;
        /// <summary>
        /// Localised window title, looked up by the "SyncHistory" key on every read.
        /// </summary>
        public override string FormName
        {
            get
            {
                return LanguageHelper.GetText("SyncHistory");
            }
        }

        #endregion Form Properties

        #region Ctor

        public frmSyncHistory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the dialog focused on one local folder. The value is only stored here, because the
        /// combos are filled later in OnLoad.
        /// </summary>
        public frmSyncHistory(string folderName)
        {
            InitializeComponent();
            this.outlookFolderName = folderName;
        }

        #endregion Ctor

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both enum combos are filled before any search, since btnSearch_Click reads their
            // SelectedValue.
            UIHelper.PopulateEnumComboboxItems(this.cmbFolderType, typeof(EnumDavFolderType), null, true, true, null);
            UIHelper.PopulateEnumComboboxItems(this.cmbTransferType, typeof(EnumTransferType), null, true, true, null);
            // Must run before the initial search below so the combo already shows the folder being
            // searched.
            this.FillOutlookFolder(this.outlookFolderName);
            this.FillDisplayName();
            // The check boxes are AutoSize, so their widths follow their current text; each box is
            // placed 10 px to the right of the previous one. For example, with checkCreate at
            // X=115 and width 59, checkUpdate moves to X=184.
            this.checkUpdate.Location = new System.Drawing.Point(this.checkCreate.Location.X + checkCreate.Width + 10, this.checkCreate.Location.Y);
            this.checkDelete.Location = new System.Drawing.Point(this.checkUpdate.Location.X + checkUpdate.Width + 10, this.checkUpdate.Location.Y);
            this.checkError.Location = new System.Drawing.Point(this.checkDelete.Location.X + checkDelete.Width + 10, this.checkDelete.Location.Y);

            // An initial search uses only the folder filter. Unchecking checkDate also disables
            // the date picker through checkDate_CheckedChanged, so the form stays in step with the
            // search that just ran.
            if (!string.IsNullOrEmpty(this.outlookFolderName))
            {
                this.FillSyncHistory(this.outlookFolderName, null, null, null, null, null, false, false, false, false);
                this.checkDate.Checked = false;
            }

        }
        /// <summary>
        /// Sets every label, check box and button text from LanguageHelper keys, after the base
        /// form has done its own part.
        /// </summary>
        public override void TranslateControlNames()
        {
            base.TranslateControlNames();
            this.lblOutlookFolder.Text = LanguageHelper.GetText("OutlookFolder");
            this.lblDisplayName.Text = LanguageHelper.GetText("DisplayName");
            this.lblFolderType.Text = LanguageHelper.GetText("FolderType");
            this.lblTransferType.Text = LanguageHelper.GetText("TransferType");
            this.lblDate.Text = LanguageHelper.GetText("Date");
            this.lblFilter.Text = LanguageHelper.GetText("Filter");
            this.lblTitle.Text = LanguageHelper.GetText("Title");
            this.checkCreate.Text = LanguageHelper.GetText("Create");
            this.checkUpdate.Text = LanguageHelper.GetText("Update");
            this.checkDelete.Text = LanguageHelper.GetText("Delete");
            this.checkError.Text = LanguageHelper.GetText("Error");
            this.btnSearch.Text = LanguageHelper.GetText("Search");
        }

        #endregion Event Handlers

        #region Public Methods

        /// <summary>
        /// Fills the folder combo with a blank entry first, meaning no folder filter, then one
        /// entry per distinct LocalSrc. The entry that matches selectedFolder is selected. If
        /// nothing matches, or selectedFolder is null, the blank entry stays selected. When the
        /// read returns null the combo is left unbound.
        /// </summary>
        private void FillOutlookFolder(string selectedFolder)
        {
            List<SyncFolderLogEntity> folders = new SyncFolderLogModuleOperations().ReadDistinctOutlookFolder();
            List<ComboboxItem> comboboxItems = new List<ComboboxItem>();
            ComboboxItem selectedItem = null;
            if (folders != null)
            {
                ComboboxItem emptyItem = new ComboboxItem();
                emptyItem.Value = "";
                comboboxItems.Add(emptyItem);
                foreach (var folder in folders)
                {
                    ComboboxItem comboboxItem = new ComboboxItem();
                    comboboxItem.Value = folder.LocalSrc;
                    comboboxItems.Add(comboboxItem);
                    if (selectedFolder == folder.LocalSrc)
                    {
                        selectedItem = comboboxItem;
                    }
                }
                // No ValueMember is set, so SelectedValue returns the ComboboxItem itself;
                // ValidateFields and btnSearch_Click depend on that when they cast it.
                this.cmbOutlookFolder.DataSource = comboboxItems;
                this.cmbOutlookFolder.DisplayMember = "Value";
                if (selectedItem != null)
                {
                    this.cmbOutlookFolder.SelectedItem = selectedItem;
                }
            }
        }

        /// <summary>
        /// Same shape as FillOutlookFolder, built from the distinct remote display names and
        /// without preselection, so the blank entry (no display-name filter) is always selected
        /// first.
        /// </summary>
        private void FillDisplayName()
        {
            List<SyncFolderLogEntity> folders = new SyncFolderLogModuleOperations().ReadDistinctDisplayName();
            List<ComboboxItem> comboboxItems = new List<ComboboxItem>();
            if (folders != null)
            {
                var emptyItem = new ComboboxItem();
                emptyItem.Value = "";
                comboboxItems.Add(emptyItem);
                foreach (var folder in folders)
                {
                    ComboboxItem comboboxItem = new ComboboxItem();
                    comboboxItem.Value = folder.RemoteDisplayName;
                    comboboxItems.Add(comboboxItem);
                }
                this.cmbDisplayName.DataSource = comboboxItems;
                this.cmbDisplayName.DisplayMember = "Value";
            }
        }

        /// <summary>
        /// Runs the search and rebuilds the grid completely. All columns and rows are cleared and
        /// recreated on every call, so repeated searches never stack duplicate columns. A null
        /// result leaves the grid with headers only. Each row's Tag holds its SyncFolderLogEntity,
        /// which gridSyncLogs_CellClick reads back later.
        /// </summary>
        public void FillSyncHistory(string outlookFolder, string displayName, EnumDavFolderType? folderType, EnumTransferType? transferType, DateTime? date, string title, bool includesCreate, bool includesUpdate, bool includesDelete, bool includesError)
        {
            List<SyncFolderLogEntity> syncLogs = new SyncFolderLogModuleOperations().Search(outlookFolder, displayName, folderType, transferType, date, title, includesCreate, includesUpdate, includesDelete, includesError);
            #region Grid
            // The designer creates the grid hidden, so it only appears after the first search.
            this.gridSyncLogs.Visible = true;
            this.gridSyncLogs.BorderStyle = BorderStyle.None;
            this.gridSyncLogs.AutoGenerateColumns = false;

            this.gridSyncLogs.Columns.Clear();
            this.gridSyncLogs.Rows.Clear();

            DataGridViewTextBoxColumn syncLogId = new DataGridViewTextBoxColumn();
            syncLogId.DataPropertyName = "SyncLogId";
            syncLogId.HeaderText = "ID";
            syncLogId.Name = "SyncLogId";
            syncLogId.Width = 30;

            DataGridViewTextBoxColumn outlookFolderColumn = new DataGridViewTextBoxColumn();
            outlookFolderColumn.DataPropertyName = "OutlookFolder";
            outlookFolderColumn.HeaderText = LanguageHelper.GetText("OutlookFolder");
            outlookFolderColumn.Name = "OutlookFolder";
            outlookFolderColumn.Width = 100;

            DataGridViewTextBoxColumn davFolder = new DataGridViewTextBoxColumn();
            davFolder.DataPropertyName = "DavFolder";
            davFolder.HeaderText = LanguageHelper.GetText("DavFolder");
            davFolder.Name = "DavFolder";
            davFolder.Width = 100;

            DataGridViewTextBoxColumn displayNameColumn = new DataGridViewTextBoxColumn();
            displayNameColumn.DataPropertyName = "DisplayName";
            displayNameColumn.HeaderText = LanguageHelper.GetText("DisplayName");
            displayNameColumn.Name = "DisplayName";
            displayNameColumn.Width = 100;

            DataGridViewTextBoxColumn startDate = new DataGridViewTextBoxColumn();
            startDate.DataPropertyName = "StartDate";
            startDate.HeaderText = LanguageHelper.GetText("StartDate");
            startDate.Name = "StartDate";
            startDate.Width = 120;

            DataGridViewTextBoxColumn duration = new DataGridViewTextBoxColumn();
            duration.DataPropertyName = "Duration";
            duration.HeaderText = LanguageHelper.GetText("Duration");
            duration.Name = "Duration";
            duration.Width = 70;

            DataGridViewTextBoxColumn summary = new DataGridViewTextBoxColumn();
            summary.DataPropertyName = "Summary";
            summary.HeaderText = LanguageHelper.GetText("Summary");
            summary.Name = "Summary";
            summary.Width = 210;

            // The Result column has no default image; each row sets a success or fail icon below.
            // The Info and Items columns show the same fixed icon on every row and act as click
            // targets.
            DataGridViewImageColumn errorResult = new DataGridViewImageColumn();
            errorResult.Name = "Result";
            errorResult.HeaderText = "";
            errorResult.Width = 30;

            DataGridViewImageColumn info = new DataGridViewImageColumn();
            info.Name = "Info";
            info.HeaderText = "";
            info.Width = 30;
            info.Image = Resources.baloon;

            DataGridViewImageColumn resultItems = new DataGridViewImageColumn();
            resultItems.Name = "Items";
            resultItems.HeaderText = "";
            resultItems.Width = 30;
            resultItems.Image = Resources.info;

            gridSyncLogs.Columns.Add(syncLogId);
            gridSyncLogs.Columns.Add(outlookFolderColumn);
            gridSyncLogs.Columns.Add(davFolder);
            gridSyncLogs.Columns.Add(displayNameColumn);
            gridSyncLogs.Columns.Add(startDate);
            gridSyncLogs.Columns.Add(duration);
            gridSyncLogs.Columns.Add(summary);
            gridSyncLogs.Columns.Add(errorResult);
            gridSyncLogs.Columns.Add(info);
            gridSyncLogs.Columns.Add(resultItems);

            // countRow matches the index of each newly added row only because the grid was emptied
            // above and rows are appended in order.
            if (syncLogs != null)
            {
                var countRow = 0;
                foreach (var log in syncLogs)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.Tag = log;
                    this.gridSyncLogs.Rows.Add(row);

                    this.gridSyncLogs["SyncLogId", countRow].Value = log.SyncLogId;
                    this.gridSyncLogs["OutlookFolder", countRow].Value = log.LocalSrc;
                    // The cell shows just the Host of RemoteSrc, while the tooltip below carries
                    // its full string form.
                    this.gridSyncLogs["DavFolder", countRow].Value = log.RemoteSrc.Host;
                    this.gridSyncLogs["DisplayName", countRow].Value = log.RemoteDisplayName;
                    this.gridSyncLogs["StartDate", countRow].Value = log.StartDate == null ? "" : log.StartDate.ToString();
                    this.gridSyncLogs["Duration", countRow].Value = log.Duration;
                    // The chained assignment gives the Summary cell and its tooltip the same text,
                    // so a summary cut off by the column width can still be read in full.
                    this.gridSyncLogs["Summary", countRow].Value = this.gridSyncLogs["Summary", countRow].ToolTipText = GetSyncSummary(log);
                    // A run counts as failed when ErrorState is true or when it has no EndDate,
                    // meaning it never recorded an end. The error cause goes into the tooltip, and
                    // a click on the Result cell displays that tooltip text.
                    if (log.ErrorState == true || log.EndDate == null)
                    {
                        this.gridSyncLogs["Result", countRow].Value = Resources.fail;
                        this.gridSyncLogs["Result", countRow].ToolTipText = log.ErrorCause;
                    }
                    else
                    {
                        this.gridSyncLogs["Result", countRow].Value = Resources.success;
                    }
                    this.gridSyncLogs["SyncLogId", countRow].ToolTipText = "ID";
                    this.gridSyncLogs["OutlookFolder", countRow].ToolTipText = log.LocalSrc;
                    this.gridSyncLogs["DavFolder", countRow].ToolTipText = log.RemoteSrc.ToString();
                    this.gridSyncLogs["DisplayName", countRow].ToolTipText = log.RemoteDisplayName;
                    this.gridSyncLogs["Info", countRow].ToolTipText = LanguageHelper.GetText("Information");
                    this.gridSyncLogs["StartDate", countRow].ToolTipText = LanguageHelper.GetText("StartDate");
                    this.gridSyncLogs["Duration", countRow].ToolTipText = LanguageHelper.GetText("Duration");

                    this.gridSyncLogs.Rows[countRow].ReadOnly = true;
                    countRow++;
                }

                // Height grows by 25 px per run plus 40 for the header; for example, 4 runs give
                // 40 + 4 * 25 = 140.
                this.gridSyncLogs.Height = 40 + syncLogs.Count * 25;
            }

            #endregion Grid
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// A search needs at least one narrowing filter: a non-blank folder, a non-blank display
        /// name or a checked date. On failure all three controls get an error mark whose text is a
        /// single space, so the icon shows without a message; success clears all three with an
        /// empty string.
        /// </summary>
        private bool ValidateFields()
        {
            bool validate = false;
            if (!string.IsNullOrWhiteSpace((this.cmbOutlookFolder.SelectedValue as ComboboxItem).Value) ||
                    !string.IsNullOrWhiteSpace((this.cmbDisplayName.SelectedValue as ComboboxItem).Value) ||
                    this.checkDate.Checked)
            {
                validate = true;
                errorProvider.SetError(this.cmbOutlookFolder, "");
                errorProvider.SetError(this.cmbDisplayName, "");
                errorProvider.SetError(this.dateSyncDate, "");
            }
            else
            {
                errorProvider.SetError(this.cmbOutlookFolder, " ");
                errorProvider.SetError(this.cmbDisplayName, " ");
                errorProvider.SetError(this.dateSyncDate, " ");
            }

            return validate;
        }

        /// <summary>
        /// Builds the text of the Summary column. Outlook counts are grouped first, then server
        /// counts, each as "count word" pairs where the word is the translated Delete, Create or
        /// Update. Zero counts are left out, and a side with no changes adds nothing, so a run
        /// without changes gives an empty string.
        /// </summary>
        private string GetSyncSummary(SyncFolderLogEntity entity)
        {
            StringBuilder sb = new StringBuilder();
            if (entity.ItemCountDeletedOnLocal > 0 || entity.ItemCountCreatedOnLocal > 0 || entity.ItemCountUpdatedOnLocal > 0)
            {
                sb.Append("Outlook(");
                if (entity.ItemCountDeletedOnLocal > 0)
                {
                    sb.Append(entity.ItemCountDeletedOnLocal).Append(" ").Append(LanguageHelper.GetText("Delete")).Append(",");
                }
                if (entity.ItemCountCreatedOnLocal > 0)
                {
                    sb.Append(entity.ItemCountCreatedOnLocal).Append(" ").Append(LanguageHelper.GetText("Create")).Append(",");
                }
                if (entity.ItemCountUpdatedOnLocal > 0)
                {
                    sb.Append(entity.ItemCountUpdatedOnLocal).Append(" ").Append(LanguageHelper.GetText("Update")).Append(",");
                }
                // Removes the trailing comma. The enclosing condition guarantees at least one pair
                // was added, so a comma is always there: deleted 2, created 0, updated 3 gives
                // "Outlook(2 Delete,3 Update)" with the translated words.
                sb.Length -= 1;
                sb.Append(")");
            }
            if (entity.ItemCountDeletedOnRemote > 0 || entity.ItemCountCreatedOnRemote > 0 || entity.ItemCountUpdatedOnRemote > 0)
            {
                sb.Append("Server(");
                if (entity.ItemCountDeletedOnRemote > 0)
                {
                    sb.Append(entity.ItemCountDeletedOnRemote).Append(" ").Append(LanguageHelper.GetText("Delete")).Append(",");
                }
                if (entity.ItemCountCreatedOnRemote > 0)
                {
                    sb.Append(entity.ItemCountCreatedOnRemote).Append(" ").Append(LanguageHelper.GetText("Create")).Append(",");
                }
                if (entity.ItemCountUpdatedOnRemote > 0)
                {
                    sb.Append(entity.ItemCountUpdatedOnRemote).Append(" ").Append(LanguageHelper.GetText("Update")).Append(",");
                }
                // Same trailing-comma removal for the server group; the outer condition again
                // guarantees at least one pair.
                sb.Length -= 1;
                sb.Append(")");
            }
            return sb.ToString();
        }

        #endregion Private Methods

        #region Grid

        /// <summary>
        /// Does nothing when ValidateFields fails. Otherwise each filter is read into a nullable or
        /// string value: an unchecked date or an empty enum combo becomes null, meaning that filter
        /// is not applied.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (this.ValidateFields())
            {
                DateTime? date = this.checkDate.Checked ? this.dateSyncDate.Value : (DateTime?)null;
                // A non-null SelectedValue is converted to its string, parsed as an integer and
                // turned into the enum member by EnumHelper.ParseEnum.
                EnumDavFolderType? folderType = this.cmbFolderType.SelectedValue == null ? (EnumDavFolderType?)null : EnumHelper.ParseEnum<EnumDavFolderType>(int.Parse(this.cmbFolderType.SelectedValue.ToString()));
                EnumTransferType? transferType = this.cmbTransferType.SelectedValue == null ? (EnumTransferType?)null : EnumHelper.ParseEnum<EnumTransferType>(int.Parse(this.cmbTransferType.SelectedValue.ToString()));
                string outlookFolder = (this.cmbOutlookFolder.SelectedValue as ComboboxItem).Value;
                string displayName = (this.cmbDisplayName.SelectedValue as ComboboxItem).Value;
                // Title text is passed even when empty; checkCreate_CheckedChanged and the handlers
                // after it clear the box when no change kind is ticked.
                string title = this.txtTitle.Text;
                bool includesCreate = this.checkCreate.Checked;
                bool includesUpdate = this.checkUpdate.Checked;
                bool includesDelete = this.checkDelete.Checked;
                bool includesError = this.checkError.Checked;
                this.FillSyncHistory(outlookFolder, displayName, folderType, transferType, date, title, includesCreate, includesUpdate, includesDelete, includesError);
            }
        }
        /// <summary>
        /// The date picker can be used only while the date filter is ticked; btnSearch_Click
        /// ignores its value otherwise.
        /// </summary>
        private void checkDate_CheckedChanged(object sender, EventArgs e)
        {
            this.dateSyncDate.Enabled = this.checkDate.Checked;
        }
        /// <summary>
        /// Shared rule for the Create, Update and Delete boxes, repeated in the two handlers below:
        /// the title box is enabled while any of the three is ticked. Once all three are cleared,
        /// its text is wiped and it is disabled, so a title filter is never sent without a change
        /// kind.
        /// </summary>
        private void checkCreate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkCreate.Checked || this.checkUpdate.Checked || checkDelete.Checked)
            {
                txtTitle.Enabled = true;
            }
            else
            {
                this.txtTitle.Text = string.Empty;
                txtTitle.Enabled = false;
            }
        }
        private void checkUpdate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkCreate.Checked || this.checkUpdate.Checked || checkDelete.Checked)
            {
                txtTitle.Enabled = true;
            }
            else
            {
                this.txtTitle.Text = string.Empty;
                txtTitle.Enabled = false;
            }
        }
        private void checkDelete_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkCreate.Checked || this.checkUpdate.Checked || checkDelete.Checked)
            {
                txtTitle.Enabled = true;
            }
            else
            {
                this.txtTitle.Text = string.Empty;
                txtTitle.Enabled = false;
            }
        }
        /// <summary>
        /// Shows a hand cursor over the image columns (Result, Info, Items), the only cells that
        /// react to clicks. Negative indices come from header cells and are ignored.
        /// </summary>
        private void gridSyncLogs_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                var grid = sender as DataGridView;
                if (grid.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn))
                {
                    grid.Cursor = Cursors.Hand;
                }
                else
                {
                    grid.Cursor = Cursors.Default;

                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
        /// <summary>
        /// Works out which image column was clicked and reads the run back from the row's Tag, set
        /// in FillSyncHistory. Clicks on text columns match no case and do nothing. Any exception
        /// is shown to the user instead of being thrown out of the event.
        /// </summary>
        private void gridSyncLogs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                var grid = sender as DataGridView;
                var row = grid.Rows[e.RowIndex];
                var tag = (SyncFolderLogEntity)row.Tag;
                var columnName = grid.Columns[e.ColumnIndex].Name;
                switch (columnName)
                {
                    case "Result":
                        {
                            // Success rows never get a Result tooltip, so only failed runs that
                            // have an error cause open a message.
                            if (!string.IsNullOrWhiteSpace(row.Cells["Result"].ToolTipText))
                                UIHelper.ShowDialogMessageBox(row.Cells["Result"].ToolTipText, MessageType.Information, MessageBoxMode.Information);
                            break;
                        }
                    case "Info":
                        {
                            // Ten label/value pairs, one per line, with placeholders {0} to {19}
                            // that match the twenty arguments below in order.
                            var message = "{0}: {1}\r\n" +
                                          "{2}: {3}\r\n" +
                                          "{4}: {5}\r\n" +
                                          "{6}: {7}\r\n" +
                                          "{8}: {9}\r\n" +
                                          "{10}: {11}\r\n" +
                                          "{12}: {13}\r\n" +
                                          "{14}: {15}\r\n" +
                                          "{16}: {17}\r\n" +
                                          "{18}: {19}";

                            // Each enum setting is converted to its integer through GetHashCode,
                            // mapped to its description by EnumHelper and then translated. The two
                            // flags become translated Yes or No; a value that is not true shows
                            // No.
                            message = string.Format(message,
                                LanguageHelper.GetText("OutlookFolder"), tag.LocalSrc,
                                LanguageHelper.GetText("DisplayName"), tag.RemoteDisplayName,
                                LanguageHelper.GetText("Username"), tag.Username,
                                LanguageHelper.GetText("FolderType") , LanguageHelper.GetText((EnumHelper.GetDescription(typeof(EnumDavFolderType), tag.FolderType.GetHashCode()))),
                                LanguageHelper.GetText("TransferType"), LanguageHelper.GetText((EnumHelper.GetDescription(typeof(EnumTransferType), tag.TransferType.GetHashCode()))),
                                LanguageHelper.GetText("ConflictResolution"), LanguageHelper.GetText((EnumHelper.GetDescription(typeof(EnumConflictResolution), tag.ConflictResolution.GetHashCode()))),
                                LanguageHelper.GetText("EnableReminderForPastEvents"), (tag.EnableReminderForPastEvents == true ? LanguageHelper.GetText("Yes") : LanguageHelper.GetText("No")),
                                LanguageHelper.GetText("EnableAbnormalityCheck"), (tag.EnableAbnormalityCheck == true ? LanguageHelper.GetText("Yes") : LanguageHelper.GetText("No")),
                                LanguageHelper.GetText("DaysToSyncInPast"), tag.DaysToSyncInPast,
                                LanguageHelper.GetText("DaysToSyncInFuture"), tag.DaysToSyncInFuture
                                );

                            UIHelper.ShowDialogMessageBox(message, MessageType.Information, MessageBoxMode.Information);
                            break;
                        }
                    case "Items":
                        {
                            // Opens the per-item history for this run as a modal dialog, so this
                            // form waits until it is closed.
                            frmSyncItemHistory frm = new frmSyncItemHistory(tag);
                            frm.ShowDialog();
                            frm.Dispose();
                            break;
                        }

                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Container that owns the ErrorProvider and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        /// <summary>
        /// Filled only by FillSyncHistory; it is created hidden and docked to fill panel1.
        /// </summary>
        private DataGridView gridSyncLogs;
        private Label lblOutlookFolder;
        private Label lblFolderType;
        private ComboBox cmbFolderType;
        private Label lblDate;
        private Button btnSearch;
        private DateTimePicker dateSyncDate;
        private Label lblTransferType;
        private ComboBox cmbTransferType;
        /// <summary>
        /// Starts checked, so a fresh form passes ValidateFields with only the date filter set.
        /// </summary>
        private CheckBox checkDate;
        /// <summary>
        /// Starts disabled and is enabled only while Create, Update or Delete is ticked.
        /// </summary>
        private TextBox txtTitle;
        private Label lblTitle;
        private Label lblFilter;
        private CheckBox checkCreate;
        private CheckBox checkDelete;
        private ComboBox cmbOutlookFolder;
        private ComboBox cmbDisplayName;
        private Label lblDisplayName;
        /// <summary>
        /// Marks the three main filter controls when ValidateFields finds none of them set.
        /// </summary>
        private ErrorProvider errorProvider;
        private CheckBox checkError;
        private CheckBox checkUpdate;

        /// <summary>
        /// Disposes the component container, and with it the ErrorProvider, before the base form
        /// disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the grid, Search button and check box events
        /// to the handlers above. Layout is suspended while properties are set and resumed at the
        /// end, so the form lays itself out only once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSyncHistory));
            this.panel1 = new Panel();
            this.gridSyncLogs = new DataGridView();
            this.lblOutlookFolder = new Label();
            this.lblFolderType = new Label();
            this.cmbFolderType = new ComboBox();
            this.lblDate = new Label();
            this.btnSearch = new Button();
            this.dateSyncDate = new DateTimePicker();
            this.lblTransferType = new Label();
            this.cmbTransferType = new ComboBox();
            this.checkDate = new CheckBox();
            this.txtTitle = new TextBox();
            this.lblTitle = new Label();
            this.lblFilter = new Label();
            this.checkCreate = new CheckBox();
            this.checkDelete = new CheckBox();
            this.cmbOutlookFolder = new ComboBox();
            this.cmbDisplayName = new ComboBox();
            this.lblDisplayName = new Label();
            this.errorProvider = new ErrorProvider(this.components);
            this.checkError = new CheckBox();
            this.checkUpdate = new CheckBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.gridSyncLogs).BeginInit();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridSyncLogs);
            this.panel1.Location = new Point(15, 118);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(841, 328);
            this.panel1.TabIndex = 17;
            // 
            // gridSyncLogs
            // 
            this.gridSyncLogs.AllowUserToAddRows = false;
            this.gridSyncLogs.AllowUserToDeleteRows = false;
            this.gridSyncLogs.BackgroundColor = Color.White;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = Color.White;
            columnHeadersStyle.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            columnHeadersStyle.ForeColor = Color.Black;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.gridSyncLogs.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.gridSyncLogs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.SeaShell;
            defaultCellStyle.Font = new Font("Segoe UI", 8.25f);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridSyncLogs.DefaultCellStyle = defaultCellStyle;
            this.gridSyncLogs.Dock = DockStyle.Fill;
            this.gridSyncLogs.EnableHeadersVisualStyles = false;
            this.gridSyncLogs.GridColor = Color.LightGray;
            this.gridSyncLogs.Location = new Point(0, 0);
            this.gridSyncLogs.Name = "gridSyncLogs";
            this.gridSyncLogs.RowHeadersVisible = false;
            this.gridSyncLogs.Size = new Size(841, 328);
            this.gridSyncLogs.TabIndex = 18;
            this.gridSyncLogs.Visible = false;
            this.gridSyncLogs.CellClick += new DataGridViewCellEventHandler(this.gridSyncLogs_CellClick);
            this.gridSyncLogs.CellMouseEnter += new DataGridViewCellEventHandler(this.gridSyncLogs_CellMouseEnter);
            // 
            // lblOutlookFolder
            // 
            this.lblOutlookFolder.AutoSize = true;
            this.lblOutlookFolder.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblOutlookFolder.ForeColor = Color.Black;
            this.lblOutlookFolder.Location = new Point(12, 12);
            this.lblOutlookFolder.Name = "lblOutlookFolder";
            this.lblOutlookFolder.Size = new Size(85, 13);
            this.lblOutlookFolder.TabIndex = 0;
            this.lblOutlookFolder.Text = "Outlook Folder";
            // 
            // lblFolderType
            // 
            this.lblFolderType.AutoSize = true;
            this.lblFolderType.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblFolderType.ForeColor = Color.Black;
            this.lblFolderType.Location = new Point(438, 12);
            this.lblFolderType.Name = "lblFolderType";
            this.lblFolderType.Size = new Size(68, 13);
            this.lblFolderType.TabIndex = 9;
            this.lblFolderType.Text = "Folder Type";
            // 
            // cmbFolderType
            // 
            this.cmbFolderType.BackColor = Color.LightGray;
            this.cmbFolderType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFolderType.FlatStyle = FlatStyle.Flat;
            this.cmbFolderType.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.cmbFolderType.Location = new Point(576, 7);
            this.cmbFolderType.Name = "cmbFolderType";
            this.cmbFolderType.Size = new Size(250, 21);
            this.cmbFolderType.TabIndex = 10;
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblDate.ForeColor = Color.Black;
            this.lblDate.Location = new Point(438, 64);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new Size(31, 13);
            this.lblDate.TabIndex = 13;
            this.lblDate.Text = "Date";
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = Color.FromArgb(2, 175, 238);
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatAppearance.MouseDownBackColor = Color.FromArgb(234, 105, 7);
            this.btnSearch.FlatAppearance.MouseOverBackColor = Color.FromArgb(44, 62, 80);
            this.btnSearch.FlatStyle = FlatStyle.Flat;
            this.btnSearch.Font = new Font("Segoe UI", 9.75f);
            this.btnSearch.ForeColor = Color.White;
            this.btnSearch.Location = new Point(578, 87);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(248, 25);
            this.btnSearch.TabIndex = 16;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // dateSyncDate
            // 
            this.dateSyncDate.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.dateSyncDate.Location = new Point(599, 59);
            this.dateSyncDate.Name = "dateSyncDate";
            this.dateSyncDate.Size = new Size(227, 22);
            this.dateSyncDate.TabIndex = 15;
            // 
            // lblTransferType
            // 
            this.lblTransferType.AutoSize = true;
            this.lblTransferType.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblTransferType.ForeColor = Color.Black;
            this.lblTransferType.Location = new Point(438, 37);
            this.lblTransferType.Name = "lblTransferType";
            this.lblTransferType.Size = new Size(77, 13);
            this.lblTransferType.TabIndex = 11;
            this.lblTransferType.Text = "Transfer Type";
            // 
            // cmbTransferType
            // 
            this.cmbTransferType.BackColor = Color.LightGray;
            this.cmbTransferType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTransferType.FlatStyle = FlatStyle.Flat;
            this.cmbTransferType.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.cmbTransferType.Location = new Point(576, 32);
            this.cmbTransferType.Name = "cmbTransferType";
            this.cmbTransferType.Size = new Size(250, 21);
            this.cmbTransferType.TabIndex = 12;
            // 
            // checkDate
            // 
            this.checkDate.AutoSize = true;
            this.checkDate.Checked = true;
            this.checkDate.CheckState = CheckState.Checked;
            this.checkDate.Location = new Point(578, 63);
            this.checkDate.Name = "checkDate";
            this.checkDate.Size = new Size(15, 14);
            this.checkDate.TabIndex = 14;
            this.checkDate.UseVisualStyleBackColor = true;
            this.checkDate.CheckedChanged += new EventHandler(this.checkDate_CheckedChanged);
            // 
            // txtTitle
            // 
            this.txtTitle.Enabled = false;
            this.txtTitle.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.txtTitle.Location = new Point(115, 86);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(250, 22);
            this.txtTitle.TabIndex = 8;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblTitle.ForeColor = Color.Black;
            this.lblTitle.Location = new Point(12, 91);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(29, 13);
            this.lblTitle.TabIndex = 7;
            this.lblTitle.Text = "Title";
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblFilter.ForeColor = Color.Black;
            this.lblFilter.Location = new Point(12, 65);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new Size(33, 13);
            this.lblFilter.TabIndex = 4;
            this.lblFilter.Text = "Filter";
            // 
            // checkCreate
            // 
            this.checkCreate.AutoSize = true;
            this.checkCreate.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.checkCreate.Location = new Point(115, 62);
            this.checkCreate.Name = "checkCreate";
            this.checkCreate.Size = new Size(59, 17);
            this.checkCreate.TabIndex = 5;
            this.checkCreate.Text = "Create";
            this.checkCreate.UseVisualStyleBackColor = true;
            this.checkCreate.CheckedChanged += new EventHandler(this.checkCreate_CheckedChanged);
            // 
            // checkDelete
            // 
            this.checkDelete.AutoSize = true;
            this.checkDelete.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.checkDelete.Location = new Point(250, 62);
            this.checkDelete.Name = "checkDelete";
            this.checkDelete.Size = new Size(59, 17);
            this.checkDelete.TabIndex = 6;
            this.checkDelete.Text = "Delete";
            this.checkDelete.UseVisualStyleBackColor = true;
            this.checkDelete.CheckedChanged += new EventHandler(this.checkDelete_CheckedChanged);
            // 
            // cmbOutlookFolder
            // 
            this.cmbOutlookFolder.BackColor = Color.LightGray;
            this.cmbOutlookFolder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbOutlookFolder.FlatStyle = FlatStyle.Flat;
            this.cmbOutlookFolder.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.cmbOutlookFolder.Location = new Point(115, 7);
            this.cmbOutlookFolder.Name = "cmbOutlookFolder";
            this.cmbOutlookFolder.Size = new Size(250, 21);
            this.cmbOutlookFolder.TabIndex = 1;
            // 
            // cmbDisplayName
            // 
            this.cmbDisplayName.BackColor = Color.LightGray;
            this.cmbDisplayName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDisplayName.FlatStyle = FlatStyle.Flat;
            this.cmbDisplayName.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.cmbDisplayName.Location = new Point(115, 32);
            this.cmbDisplayName.Name = "cmbDisplayName";
            this.cmbDisplayName.Size = new Size(250, 21);
            this.cmbDisplayName.TabIndex = 3;
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblDisplayName.ForeColor = Color.Black;
            this.lblDisplayName.Location = new Point(12, 37);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new Size(79, 13);
            this.lblDisplayName.TabIndex = 2;
            this.lblDisplayName.Text = "Display Name";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // checkError
            // 
            this.checkError.AutoSize = true;
            this.checkError.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.checkError.Location = new Point(315, 62);
            this.checkError.Name = "checkError";
            this.checkError.Size = new Size(51, 17);
            this.checkError.TabIndex = 18;
            this.checkError.Text = "Error";
            this.checkError.UseVisualStyleBackColor = true;
            // 
            // checkUpdate
            // 
            this.checkUpdate.AutoSize = true;
            this.checkUpdate.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.checkUpdate.Location = new Point(180, 62);
            this.checkUpdate.Name = "checkUpdate";
            this.checkUpdate.Size = new Size(64, 17);
            this.checkUpdate.TabIndex = 19;
            this.checkUpdate.Text = "Update";
            this.checkUpdate.UseVisualStyleBackColor = true;
            this.checkUpdate.CheckedChanged += new EventHandler(this.checkUpdate_CheckedChanged);
            // 
            // frmSyncHistory
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(873, 458);
            this.Controls.Add(this.checkUpdate);
            this.Controls.Add(this.checkError);
            this.Controls.Add(this.cmbDisplayName);
            this.Controls.Add(this.lblDisplayName);
            this.Controls.Add(this.cmbOutlookFolder);
            this.Controls.Add(this.checkDelete);
            this.Controls.Add(this.checkCreate);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.checkDate);
            this.Controls.Add(this.lblTransferType);
            this.Controls.Add(this.cmbTransferType);
            this.Controls.Add(this.dateSyncDate);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.cmbFolderType);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblFolderType);
            this.Controls.Add(this.lblOutlookFolder);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmSyncHistory";
            this.Text = "frmSyncHistory";
            this.Controls.SetChildIndex(this.lblOutlookFolder, 0);
            this.Controls.SetChildIndex(this.lblFolderType, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.cmbFolderType, 0);
            this.Controls.SetChildIndex(this.lblDate, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.dateSyncDate, 0);
            this.Controls.SetChildIndex(this.cmbTransferType, 0);
            this.Controls.SetChildIndex(this.lblTransferType, 0);
            this.Controls.SetChildIndex(this.checkDate, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.txtTitle, 0);
            this.Controls.SetChildIndex(this.lblFilter, 0);
            this.Controls.SetChildIndex(this.checkCreate, 0);
            this.Controls.SetChildIndex(this.checkDelete, 0);
            this.Controls.SetChildIndex(this.cmbOutlookFolder, 0);
            this.Controls.SetChildIndex(this.lblDisplayName, 0);
            this.Controls.SetChildIndex(this.cmbDisplayName, 0);
            this.Controls.SetChildIndex(this.checkError, 0);
            this.Controls.SetChildIndex(this.checkUpdate, 0);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.gridSyncLogs).EndInit();
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}

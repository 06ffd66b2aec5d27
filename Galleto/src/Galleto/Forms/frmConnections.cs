/*
 * Shows the saved folder links in a grid, filters them by the filter boxes above it, and acts on
 * the row a user clicks. The links are read once from the database and cached in Connections.
 * Every filter change rebuilds the whole grid from that cache through FillConnections, and each
 * grid row keeps its FolderListEntity in Tag. The click handler reads that entity back to open the
 * history or edit dialog, start a sync, or delete the link and its transfer log. Deleting clears
 * the cache, so the next rebuild reads the database again.
 */
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galleto.Forms
{
    /// <summary>
    /// the connections form
    /// </summary>
    public partial class frmConnections : GalletoForm
    {
        #region Props
        /// <summary>
        /// Cache behind Connections; null means the links have not been read yet or must be read
        /// again.
        /// </summary>
        private List<FolderListEntity> connections;

        /// <summary>
        /// gets the connections object
        /// </summary>
        private List<FolderListEntity> Connections
        {
            get
            {
                // Loads lazily, so assigning null from FillConnections or from a delete forces a
                // fresh database read on the next access. The SQL ordering is later replaced by
                // the sort in FillConnections.
                if (connections == null)
                    connections = new FolderListModuleOperations().ReadAll("ORDER BY folder_type");

                return connections;
            }
            set { connections = value; }
        }

        /// <summary>
        /// Localized title text of this form, taken from the language file.
        /// </summary>
        public override string FormName
        {
            get { return LanguageHelper.GetText("Connections"); }
        }
        #endregion

        #region Constructors
        public frmConnections()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both combo boxes are filled before the first FillConnections call, because that call
            // reads their SelectedValue to decide whether to filter.
            UIHelper.PopulateEnumComboboxItems(cmbFolderType, typeof(EnumDavFolderType));
            UIHelper.PopulateEnumComboboxItems(cmbTransferType, typeof(EnumTransferType));
            FillConnections();
        }

        /// <summary>
        /// translates the control depending on the language file
        /// </summary>
        public override void TranslateControlNames()
        {
            base.TranslateControlNames();

            //static stuff
            lblOutlookFolderLabel.Text = LanguageHelper.GetText("OutlookFolder");
            lblDisplayName.Text = LanguageHelper.GetText("DisplayName");
            lblFolderType.Text = LanguageHelper.GetText("FolderType");
            lblTransferType.Text = LanguageHelper.GetText("TransferType");
        }
        #endregion

        #region Grid

        /// <summary>
        /// fills the connections
        /// </summary>
        /// <param name="refreshConnections">indicates wheter to refresh</param>
        public void FillConnections(bool refreshConnections = false)
        {
            // Passing true clears the cache, so the getter below reloads every link from the
            // database before filtering.
            if (refreshConnections)
                Connections = null;

            List<FolderListEntity> connectionList = null;
            // Case-insensitive substring match on both text boxes. An empty box matches every row,
            // because Contains("") is true, and a null LocalSrc or RemoteDisplayName counts as
            // empty. For example, "inb" matches "Inbox" but not "Sent".
            var query = Connections.Where(row =>
                        (row.LocalSrc ?? "").ToLower().Contains(txtOutlookFolder.Text.ToLower())
                        && (row.RemoteDisplayName ?? "").ToLower().Contains(txtDisplayName.Text.ToLower())
                    );

            // A null SelectedValue means no transfer type is chosen, so no filter is added.
            // Otherwise the entity's enum is compared by its numeric value through GetHashCode
            // with the value cast to int.
            if (cmbTransferType.SelectedValue != null)
                query = query.Where(row => row.TransferType.GetHashCode() == (int)cmbTransferType.SelectedValue);

            // Same numeric comparison as above, for the folder type combo box.
            if (cmbFolderType.SelectedValue != null)
                query = query.Where(row =>
                    row.FolderType.GetHashCode() == (int)cmbFolderType.SelectedValue
                );

            // Enumerable.OrderBy is a stable sort and each call re-sorts the whole sequence. The
            // last key, TransferType, therefore decides the order, and FolderType, LocalSrc and
            // RemoteDisplayName only break ties, in that order.
            query = query.OrderBy(row => row.RemoteDisplayName).OrderBy(row => row.LocalSrc).OrderBy(row => row.FolderType).OrderBy(row => row.TransferType);

            // When nothing matches, connectionList stays null, so the grid below gets its columns
            // but no rows.
            if (query.Any())
                connectionList = query.ToList();

            gridConnections.Visible = true;
            gridConnections.BorderStyle = BorderStyle.None;
            gridConnections.AutoGenerateColumns = false;
            // Columns and rows are dropped and rebuilt on every call, so the column set and the
            // row indexes used below always start from zero.
            gridConnections.Columns.Clear();
            gridConnections.Rows.Clear();

            //add text columns
            DataGridViewTextBoxColumn colFolderType = new DataGridViewTextBoxColumn { DataPropertyName = "FolderType", HeaderText = LanguageHelper.GetText("Type"), Name = "FolderType", Width = 100 };
            DataGridViewTextBoxColumn colOutlookFolder = new DataGridViewTextBoxColumn { DataPropertyName = "OutlookFolder", HeaderText = LanguageHelper.GetText("OutlookFolder"), Name = "OutlookFolder", Width = 130 };
            DataGridViewTextBoxColumn colDisplayName = new DataGridViewTextBoxColumn { DataPropertyName = "DisplayName", HeaderText = LanguageHelper.GetText("DisplayName"), Name = "DisplayName", Width = 140 };
            DataGridViewTextBoxColumn colFolderURL = new DataGridViewTextBoxColumn { DataPropertyName = "FolderURL", HeaderText = LanguageHelper.GetText("DavFolderUrl"), Name = "FolderURL", Width = 200 };
            DataGridViewTextBoxColumn colTransferType = new DataGridViewTextBoxColumn { DataPropertyName = "TransferType", HeaderText = LanguageHelper.GetText("TransferType"), Name = "TransferType", Width = 110 };

            //create picture columns
            DataGridViewImageColumn colConnectivity = new DataGridViewImageColumn { Name = "Connectivity", HeaderText = "", Width = 30 };
            // The action columns carry their icon as the column image. A cell shows it unless a
            // cell value below replaces it.
            DataGridViewImageColumn colSync = new DataGridViewImageColumn { Name = "Sync", HeaderText = "", Width = 30, Image = Properties.Resources.refresh };
            DataGridViewImageColumn colHistory = new DataGridViewImageColumn { Name = "History", HeaderText = "", Width = 30, Image = Properties.Resources.info };
            DataGridViewImageColumn colEdit = new DataGridViewImageColumn { Name = "Edit", HeaderText = "", Width = 30, Image = Properties.Resources.edit };
            DataGridViewImageColumn colDelete = new DataGridViewImageColumn { Name = "Delete", HeaderText = "", Width = 30, Image = Properties.Resources.delete };

            gridConnections.Columns.Add(colFolderType);
            gridConnections.Columns.Add(colOutlookFolder);
            gridConnections.Columns.Add(colDisplayName);
            gridConnections.Columns.Add(colFolderURL);
            gridConnections.Columns.Add(colTransferType);
            gridConnections.Columns.Add(colConnectivity);

            gridConnections.Columns.Add(colSync);
            gridConnections.Columns.Add(colHistory);
            gridConnections.Columns.Add(colEdit);
            gridConnections.Columns.Add(colDelete);


            // Rows are added one at a time and then filled by column name and index i. This holds
            // because the designer sets AllowUserToAddRows to false, so no blank new row shifts
            // the indexes.
            if (connectionList != null)
            {
                int i = 0;
                foreach (FolderListEntity il in connectionList)
                {

                    DataGridViewRow row = new DataGridViewRow();
                    // The entity travels with the row, which is how gridConnections_CellClick
                    // finds the link a click belongs to.
                    row.Tag = il;

                    gridConnections.Rows.Add(row);
                    gridConnections["OutlookFolder", i].Value = il.LocalSrc;
                    gridConnections["DisplayName", i].Value = il.RemoteDisplayName;
                    // The shown type texts come from the enum's description, run through the
                    // language file, not from the raw enum name.
                    gridConnections["TransferType", i].Value = LanguageHelper.GetText(EnumHelper.GetDescription(typeof(EnumTransferType), il.TransferType.GetHashCode()));
                    gridConnections["FolderType", i].Value = LanguageHelper.GetText(EnumHelper.GetDescription(typeof(EnumDavFolderType), il.FolderType.GetHashCode()));
                    gridConnections["FolderURL", i].Value = il.RemoteSrc;

                    // Only links that are not TwoWay get a status icon. A failed link shows its
                    // ErrorCause as tooltip, which the Connectivity click case shows again in a
                    // message box.
                    if (il.TransferType != EnumTransferType.TwoWaySync)
                    {
                        if (il.ErrorState == true)
                        {
                            gridConnections["Connectivity", i].Value = Properties.Resources.fail;
                            gridConnections["Connectivity", i].ToolTipText = il.ErrorCause;
                        }
                        else
                        {
                            gridConnections["Connectivity", i].Value = Properties.Resources.success;
                            gridConnections["Connectivity", i].ToolTipText = LanguageHelper.GetText("Connectivity"); ;
                        }
                    }
                    else
                    {
                        // A 1x1 bitmap fills the cell so TwoWay rows show no status icon. Their
                        // tooltip stays unset, so a click on this cell does nothing.
                        gridConnections["Connectivity", i].Value = new Bitmap(1, 1);
                    }

                    if (il.TransferType == EnumTransferType.TwoWaySync)
                    {
                        // Overrides the column's refresh icon so TwoWay rows show no sync button.
                        // The Sync click case refuses TwoWay links separately.
                        gridConnections["Sync", i].Value = new Bitmap(1, 1);
                    }

                    gridConnections["Sync", i].ToolTipText = LanguageHelper.GetText("Sync");
                    gridConnections["History", i].ToolTipText = LanguageHelper.GetText("History");
                    gridConnections["Edit", i].ToolTipText = LanguageHelper.GetText("Edit");
                    gridConnections["Delete", i].ToolTipText = LanguageHelper.GetText("Delete");

                    var currentRow = gridConnections.Rows[i];
                    // Read-only rows keep a click on any cell from starting an edit in the grid.
                    currentRow.ReadOnly = true;

                    i++;
                }
                // Grows by 25 per row on top of 40. For example, 3 links give 40 + 75 = 115.
                gridConnections.Height = 40 + (connectionList.Count * 25);

            }
        }
        #endregion

        #region Events

        /// <summary>
        /// handles the table cell mouse enter
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event args</param>
        private void gridConnections_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Negative indexes belong to header cells, which get no cursor change.
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    DataGridView dataGridView = sender as DataGridView;

                    // Only image columns act on click, so only they get the hand cursor.
                    if (dataGridView.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn))
                        dataGridView.Cursor = Cursors.Hand;
                    else
                        dataGridView.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, autoDispose: true);
            }

        }

        /// <summary>
        /// handles the table cell click
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event args</param>
        private async void gridConnections_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks have a negative index and are ignored, which also keeps
                // Rows[e.RowIndex] in range.
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    //get affected data grid
                    DataGridView dataGridView = sender as DataGridView;

                    //get the current row
                    DataGridViewRow row = dataGridView.Rows[e.RowIndex];

                    //get current entity
                    FolderListEntity entity = (FolderListEntity)row.Tag;

                    //check cell click type
                    switch (dataGridView.Columns[e.ColumnIndex].Name)
                    {
                        case "History":
                            {
                                // Modal dialog, so the handler waits here until the history window
                                // is closed.
                                using (frmSyncHistory frmHistory = new frmSyncHistory(entity.LocalSrc))
                                    frmHistory.ShowDialog();
                            }
                            break;
                        case "Edit":
                            {
                                // Passes this form along with the link being edited, and blocks
                                // until the edit dialog is closed.
                                using (frmEditConnection editDialog = new frmEditConnection(this, entity))
                                    editDialog.ShowDialog();
                            }
                            break;
                        case "Delete":
                            // Deleting is refused while GlobalVariable.SyncStarted is set, and a
                            // warning is shown instead.
                            if (!GlobalVariable.SyncStarted)
                            {
                                // Nothing is deleted unless the user answers Yes. A link whose Id
                                // is null throws at Id.Value, and the catch below shows that
                                // error.
                                if (UIHelper.ShowDialogMessageBox("ConfirmDeleteMessage", MessageType.Confirmation, MessageBoxMode.YesNo).FormDialogResult == DialogResult.Yes)
                                {
                                    //delete
                                    new TransferLogModuleOperations().DeleteByFolder(entity.Id.Value);
                                    new FolderListModuleOperations().Delete(entity.Id.Value);

                                    //remove row from list
                                    dataGridView.Rows.Remove(row);

                                    // Clears the cache so the deleted link does not return when
                                    // the next filter change rebuilds the grid.
                                    Connections = null;
                                }
                            }
                            else
                                UIHelper.ShowDialogMessageBox("WaitForActiveSyncToEnd", MessageType.Warning, MessageBoxMode.Information);
                            break;
                        case "Sync":
                            // The sync is awaited inside the try, so an error from
                            // SyncHelper.StartSync reaches the catch below and is shown to the
                            // user.
                            if (entity.TransferType != EnumTransferType.TwoWaySync)
                                await SyncHelper.StartSync(entity);
                            break;
                        case "Connectivity":
                            // The tooltip holds either the ErrorCause or the "Connectivity" text.
                            // An empty or missing tooltip, as on TwoWay rows, shows no message.
                            if (!string.IsNullOrWhiteSpace(row.Cells["Connectivity"].ToolTipText))
                            {
                                UIHelper.ShowDialogMessageBox(row.Cells["Connectivity"].ToolTipText, MessageType.Information, MessageBoxMode.Information);
                            }
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, autoDispose: true);
            }

        }
        #endregion

        #region Filter
        /// <summary>
        /// Every key stroke rebuilds the grid from the cache without a database read.
        /// </summary>
        private void txtOutlookFolder_TextChanged(object sender, EventArgs e)
        {
            try
            {
                FillConnections();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, autoDispose: true);
            }
        }

        private void txtDisplayName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                FillConnections();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, autoDispose: true);
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only when the user picks an item, not when the code sets
        /// the selection, so filling the combo box in OnLoad does not trigger a rebuild.
        /// </summary>
        private void cmbFolderType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                FillConnections();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, autoDispose: true);
            }
        }

        private void cmbTransferType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                FillConnections();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex, autoDispose: true);
            }
        }
        #endregion
    }
}

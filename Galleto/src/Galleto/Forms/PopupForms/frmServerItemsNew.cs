/*
 * Shows the items of one remote calendar or contact folder in a grid and lets the user export,
 * delete or upload items. Either constructor builds the IDavClient once, and the load handler
 * awaits FillServerItems to list items within the day window and mark each as synced or not from
 * the transfer log. Clicks on the image columns use the item kept in the row's Tag. Export fetches
 * content into a field that the save dialog's FileOk handler then writes, while the import
 * button's open dialog uploads the chosen file in its FileOk handler and reloads the grid.
 */
using Galleto.Dav.Client.Clients;
using Galleto.Dav.Client.Interfaces;
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Helpers;
using Galleto.Properties;
using Galleto.Types;
using Galleto.Types.CustomTypes;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galleto.Forms.PopupForms
{
    public class frmServerItemsNew : GalletoForm
    {
        EnumDavFolderType folderType;
        /// <summary>
        /// Together with daysToSyncInFuture, sets the date window passed to GetItemsAsync each time
        /// the grid is filled.
        /// </summary>
        int daysToSyncInPast;
        int daysToSyncInFuture;
        /// <summary>
        /// Set by the Export click before the save dialog opens and read by saveFileDialog_FileOk,
        /// so it always holds the content of the last exported item.
        /// </summary>
        string selectedItemContent;
        /// <summary>
        /// Created once in the constructor and used for listing, fetching, deleting and uploading.
        /// </summary>
        IDavClient httpClient;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView gridServerItems;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Localized caption of this form, the same text used as the title prefix.
        /// </summary>
        public override string FormName
        {
            get
            {
                return LanguageHelper.GetText("ServerItems");
            }
        }

        /// <summary>
        /// Builds the client from explicit connection values; when the day arguments are omitted
        /// the window is 60 days back and 120 days ahead.
        /// </summary>
        public frmServerItemsNew(
            EnumDavFolderType folderType,
            Uri folderUrl,
            string username,
            string password,
            int daysToSyncInPast = 60,
            int daysToSyncInFuture = 120)
            : base()
        {
            InitializeComponent();
            this.Text = LanguageHelper.GetText("ServerItems");
            this.folderType = folderType;
            this.daysToSyncInPast = daysToSyncInPast;
            this.daysToSyncInFuture = daysToSyncInFuture;
            // Uses the application-wide proxy, unlike the entity constructor, which uses the
            // folder's own proxy.
            httpClient = Dav.Client.HttpDavClientFactory.GetClient(folderType, folderUrl, username, password, userAgent:GlobalVariable.UserAgent, proxy: WebHelper.Instance.AppProxy);
        }
        /// <summary>
        /// Reads connection settings from a stored folder entry; its FolderType and day fields must
        /// be set, since their Value is read directly.
        /// </summary>
        public frmServerItemsNew(
            FolderListEntity entity)
            : base()
        {
            InitializeComponent();
            this.Text = LanguageHelper.GetText("ServerItems");
            folderType = entity.FolderType.Value;
            daysToSyncInPast = entity.DaysToSyncInPast.Value;
            daysToSyncInFuture = entity.DaysToSyncInFuture.Value;
            // The stored password is decrypted here before it is handed to the client.
            httpClient = Dav.Client.HttpDavClientFactory.GetClient(folderType, entity.RemoteSrc, entity.Username,EncryptionHelper.Decrypt(entity.Password), userAgent:GlobalVariable.UserAgent, proxy: entity.FolderProxy);
        }

        /// <summary>
        /// The override is async void, so the try/catch here is the only place load errors are
        /// handled; base.OnLoad runs first and the grid fills after the form has started loading.
        /// </summary>
        protected async override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                ProcessingGif.Visible = true;
                await FillServerItems();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
            finally
            {
                // Runs on success and failure alike, so the busy indicator never stays on after a
                // failed listing.
                ProcessingGif.Visible = false;
            }
        }

        public override void TranslateControlNames()
        {
            base.TranslateControlNames();
            // The base translation runs first, then the import button gets its localized caption.
            this.btnImport.Text = LanguageHelper.GetText("ImportToServer");
        }

        /// <summary>
        /// Rebuilds the grid from scratch; clearing columns as well as rows lets it run again after
        /// an upload without doubling the columns.
        /// </summary>
        async System.Threading.Tasks.Task FillServerItems()
        {
            gridServerItems.Columns.Clear();
            gridServerItems.Rows.Clear();
            gridServerItems.BorderStyle = BorderStyle.None;
            var remoteItems = await httpClient.GetItemsAsync(folderType, daysToSyncInPast, daysToSyncInFuture);

            // The title shows the item count, for example the ServerItems text followed by " (12)"
            // when twelve items come back.
            this.Text = LanguageHelper.GetText("ServerItems") + string.Format(" ({0})", remoteItems.Count);


            var colFileName = new DataGridViewTextBoxColumn();
            colFileName.DataPropertyName = "filename";
            colFileName.HeaderText = LanguageHelper.GetText("Filename");
            colFileName.Name = "filename";
            colFileName.Width = 250;

            var colSyncStatus = new DataGridViewTextBoxColumn();
            colSyncStatus.DataPropertyName = "syncStatus";
            colSyncStatus.HeaderText = LanguageHelper.GetText("Synced");
            colSyncStatus.Name = "syncStatus";
            colSyncStatus.Width = 100;

            var colRemoteAddress = new DataGridViewTextBoxColumn();
            colRemoteAddress.DataPropertyName = "remoteAddress";
            colRemoteAddress.HeaderText = LanguageHelper.GetText("Address");
            colRemoteAddress.Name = "remoteAddress";
            colRemoteAddress.Width = 350;

            var colExport = new DataGridViewImageColumn();
            colExport.HeaderText = "";
            colExport.Name = "Export";
            colExport.Width = 30;
            colExport.Image = Resources.export;

            var colDelete = new DataGridViewImageColumn();
            colDelete.HeaderText = "";
            colDelete.Name = "Delete";
            colDelete.Width = 30;
            colDelete.Image = Resources.delete;

            gridServerItems.Columns.Add(colFileName);
            gridServerItems.Columns.Add(colSyncStatus);
            gridServerItems.Columns.Add(colRemoteAddress);
            gridServerItems.Columns.Add(colExport);
            gridServerItems.Columns.Add(colDelete);

            // Each item costs one transfer-log lookup by filename; an item counts as synced when
            // any log entry shares its filename, whatever its address.
            foreach (var remoteItem in remoteItems)
            {
                string syncStatus = string.Empty;
                List<TransferLogEntity> transferLogList = new TransferLogModuleOperations().SearchByFilename(remoteItem.Filename);
                if (transferLogList != null && transferLogList.Count > 0)
                {
                    syncStatus = LanguageHelper.GetText("Yes");
                }
                else
                {
                    syncStatus = LanguageHelper.GetText("No");
                }
                // Values go into the first three columns in order: filename, status, address. The
                // two image columns show their column's image.
                int rowIndex = gridServerItems.Rows.Add(remoteItem.Filename, syncStatus, remoteItem.Address.OriginalString);
                // The Tag keeps the whole item so the click handler can reach its Address and
                // Etag.
                gridServerItems.Rows[rowIndex].Tag = remoteItem;
                gridServerItems["Export", rowIndex].ToolTipText = LanguageHelper.GetText("ExportItem");
                gridServerItems["Delete", rowIndex].ToolTipText = LanguageHelper.GetText("DeleteItem");
            }
        }

        /// <summary>
        /// Uploads, reloads the grid, then confirms, so the message appears only after the new item
        /// is listed. Errors are handled here because callers of this async void method cannot
        /// catch them after the first await.
        /// </summary>
        async void ImportToServer(string filePath)
        {
            try
            {
                await this.httpClient.UploadItemAsync(this.folderType, filePath, filename: Path.GetFileName(filePath));
                await this.FillServerItems();
                UIHelper.ShowDialogMessageBox("FileImported", MessageType.Information, MessageBoxMode.Information);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Shows a hand cursor over the export and delete image cells and the default cursor
        /// elsewhere.
        /// </summary>
        private void gridServerItems_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report -1 for the row or column index; these are ignored.
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                var curGrid = sender as DataGridView;
                if (curGrid.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn))
                {
                    this.gridServerItems.Cursor = Cursors.Hand;
                }
                else
                {
                    this.gridServerItems.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Dispatches clicks on image cells by column name. Clicks on text cells only read the row
        /// and do nothing else.
        /// </summary>
        private async void gridServerItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                var dataGridView = sender as DataGridView;
                var row = dataGridView.Rows[e.RowIndex];
                // The Tag was set in FillServerItems, so every data row carries its item.
                var remoteItem = (DavItem)row.Tag;
                var filename = row.Cells["filename"].Value;
                if (dataGridView.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn))
                {
                    // These names must match the Name values given to the image columns in
                    // FillServerItems.
                    switch (dataGridView.Columns[e.ColumnIndex].Name)
                    {
                        case "Delete":
                            var result = UIHelper.ShowDialogMessageBox("ConfirmDeleteMessage", MessageType.Confirmation, MessageBoxMode.YesNo).FormDialogResult;
                            if (result.HasValue && result == DialogResult.Yes)
                            {
                                // The row is removed only after the delete finishes without an
                                // exception, so a failed delete leaves it listed. The Etag passed
                                // is the one recorded when the grid was last filled.
                                await httpClient.DeleteItemAsync(remoteItem.Address, remoteItem.Etag);
                                dataGridView.Rows.Remove(row);
                            }
                            break;
                        case "Export":
                            // Any folder type other than Contacts is treated as a calendar.
                            if (folderType != EnumDavFolderType.Contact)
                            {
                                this.saveFileDialog.Filter = "Calendar File (*.ics)|*.ics";

                            }
                            else
                            {
                                this.saveFileDialog.Filter = "Contact File (*.vcf)|*.vcf";
                            }
                            // The content is fetched before the dialog opens, and the FileOk
                            // handler writes it to disk.
                            this.selectedItemContent =await  httpClient.GetItemContentAsync(remoteItem.Address);
                            // With a null filename the content is still fetched, but no dialog is
                            // shown.
                            if (filename != null)
                            {
                                // Suggests the item's filename unescaped, for example "my%20event.ics"
                                // becomes "my event.ics".
                                this.saveFileDialog.FileName = Uri.UnescapeDataString(filename.ToString());
                                this.saveFileDialog.ShowDialog();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// FileOk fires only when the user confirms a path. The stored content is then written with
        /// File.WriteAllText's default UTF-8 encoding, replacing any existing file.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                File.WriteAllText(this.saveFileDialog.FileName, this.selectedItemContent);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Picks the file filter from the folder type, then opens the dialog. The upload itself
        /// happens in openFileDialog_FileOk.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                if (folderType != EnumDavFolderType.Contact)
                {
                    this.openFileDialog.Filter = "File (*.ics)|*.ics";

                }
                else
                {
                    this.openFileDialog.Filter = "File (*.vcf)|*.vcf";
                }
                this.openFileDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                // ImportToServer returns to this handler at its first await and reports its own
                // upload errors.
                ImportToServer(openFileDialog.FileName);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the import button and the grid panel and wires the dialog, button and grid
        /// handlers. The grid's columns are created at runtime by FillServerItems.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmServerItemsNew));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnImport = new System.Windows.Forms.Button();
            this.gridServerItems = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridServerItems)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.FromArgb(2, 175, 238);
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(234, 105, 7);
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(44, 62, 80);
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnImport.ForeColor = System.Drawing.Color.White;
            this.btnImport.Location = new System.Drawing.Point(12, 12);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(179, 25);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // gridServerItems
            // 
            this.gridServerItems.AllowUserToAddRows = false;
            this.gridServerItems.AllowUserToDeleteRows = false;
            this.gridServerItems.BackgroundColor = System.Drawing.Color.White;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.White;
            headerCellStyle.Font = new System.Drawing.Font("Georgia", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.Color.Black;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridServerItems.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.gridServerItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.Color.SeaShell;
            defaultCellStyle.Font = new System.Drawing.Font("Georgia", 8.25F);
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridServerItems.DefaultCellStyle = defaultCellStyle;
            this.gridServerItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridServerItems.EnableHeadersVisualStyles = false;
            this.gridServerItems.GridColor = System.Drawing.Color.LightGray;
            this.gridServerItems.Location = new System.Drawing.Point(0, 0);
            this.gridServerItems.Name = "gridServerItems";
            this.gridServerItems.RowHeadersVisible = false;
            this.gridServerItems.Size = new System.Drawing.Size(854, 398);
            this.gridServerItems.TabIndex = 1;
            this.gridServerItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridServerItems_CellClick);
            this.gridServerItems.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridServerItems_CellMouseEnter);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridServerItems);
            this.panel1.Location = new System.Drawing.Point(12, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(854, 398);
            this.panel1.TabIndex = 39;
            // 
            // frmServerItemsNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(878, 453);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmServerItemsNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormServerItems";
            this.Controls.SetChildIndex(this.btnImport, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridServerItems)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Lists the calendar or contact items of one folder, fetched through the shared Outlook client
 * singleton, in a grid with one row per item plus an export and a delete image column. OnLoad
 * calls FillOutlookItems, which rebuilds columns and rows from scratch, so the import path can
 * call it again to refresh. Image-column clicks drive export through the save dialog and delete
 * after a yes/no confirmation. The save dialog's Tag carries the uid to its FileOk handler. Every
 * client call is awaited, and failures are shown through ExceptionHelper instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Helpers;
using Galleto.Properties;
using Galleto.Types.CustomTypes;
using Galleto.Types.Entities;
using Galleto.Types.Enums;

namespace Galleto.Forms.PopupForms
{
    public class frmOutlookItemsNew : GalletoForm
    {

        /// <summary>
        /// Folder type and folder name are passed unchanged to every client call; only Contact is
        /// tested, and every other type is handled as calendar.
        /// </summary>
        private EnumDavFolderType folderType;
        private string outlookFolder;
        /// <summary>
        /// Day window handed to GetFolderItemsAsync; the constructor defaults are 60 days back and
        /// 120 days ahead.
        /// </summary>
        private int daysToSyncInPast;
        private int daysToSyncInFuture;

        private IContainer components = null;
        private DataGridView gridOutlookItems;
        private SaveFileDialog saveFileDialog;
        private Button btnImport;
        private OpenFileDialog openFileDialog;
        private Panel panel1;

        public override string FormName
        {
            get
            {
                return LanguageHelper.GetText("OutlookItems");
            }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the grid, dialogs and button that
        /// the later methods use; the title set here is replaced once the item count is known.
        /// </summary>
        public frmOutlookItemsNew(EnumDavFolderType folderType, string outlookFolder, int daysToSyncInPast = 60, int daysToSyncInFuture = 120)
        {
            InitializeComponent();

            this.Text = LanguageHelper.GetText("OutlookItems");

            this.folderType = folderType;
            this.outlookFolder = outlookFolder;
            this.daysToSyncInPast = daysToSyncInPast;
            this.daysToSyncInFuture = daysToSyncInFuture;
        }

        /// <summary>
        /// As an async void override, nothing outside can observe its exceptions, so the try/catch
        /// here is the only place a failed load is reported; the finally hides the busy indicator
        /// whether the fill succeeds or throws.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                ProcessingGif.Visible = true;
                await FillOutlookItems();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
            finally
            {
                ProcessingGif.Visible = false;
            }
        }

        public override void TranslateControlNames()
        {
            base.TranslateControlNames();
            this.btnImport.Text = LanguageHelper.GetText("ImportToOutlook");
        }

        /// <summary>
        /// Clearing both Columns and Rows first lets this run again after an import without
        /// duplicating columns or rows.
        /// </summary>
        private async Task FillOutlookItems()
        {
            List<OutlookItem> list = null;

            gridOutlookItems.Columns.Clear();
            gridOutlookItems.Rows.Clear();
            gridOutlookItems.BorderStyle = System.Windows.Forms.BorderStyle.None;

            list = await OutlookClientHelper.Instance.OutlookClient.GetFolderItemsAsync(folderType, outlookFolder, daysToSyncInPast, daysToSyncInFuture);

            // The title shows the item count, e.g. 12 items gives the localized title followed by
            // " (12)"; an empty list gives " (0)" and no rows.
            this.Text = LanguageHelper.GetText("OutlookItems") + string.Format(" ({0})", list.Count);

            // Column Names matter: CellClick reads the uid through the "uid" name and switches on
            // the "Export" and "Delete" names of the image columns.
            DataGridViewTextBoxColumn colUid = new DataGridViewTextBoxColumn();
            colUid.DataPropertyName = "uid";
            colUid.HeaderText = "UID";
            colUid.Name = "uid";
            colUid.Width = 200;

            DataGridViewTextBoxColumn colTitle = new DataGridViewTextBoxColumn();
            colTitle.DataPropertyName = "title";
            colTitle.HeaderText = LanguageHelper.GetText("Title");
            colTitle.Name = "title";
            colTitle.Width = 200;

            DataGridViewTextBoxColumn colSyncStatus = new DataGridViewTextBoxColumn();
            colSyncStatus.DataPropertyName = "syncStatus";
            colSyncStatus.HeaderText = LanguageHelper.GetText("Synced");
            colSyncStatus.Name = "syncStatus";
            colSyncStatus.Width = 70;

            DataGridViewTextBoxColumn colLastModified = new DataGridViewTextBoxColumn();
            colLastModified.DataPropertyName = "lastModified";
            colLastModified.HeaderText = LanguageHelper.GetText("LastModified");
            colLastModified.Name = "lastModified";
            colLastModified.Width = 150;

            DataGridViewImageColumn colExport = new DataGridViewImageColumn();
            colExport.HeaderText = "";
            colExport.Name = "Export";
            colExport.Width = 30;
            colExport.Image = Resources.export;

            DataGridViewImageColumn colDelete = new DataGridViewImageColumn();
            colDelete.HeaderText = "";
            colDelete.Name = "Delete";
            colDelete.Width = 30;
            colDelete.Image = Resources.delete;


            // Insertion order fixes the column positions that Rows.Add fills positionally below.
            this.gridOutlookItems.Columns.Add(colUid);
            this.gridOutlookItems.Columns.Add(colTitle);
            this.gridOutlookItems.Columns.Add(colSyncStatus);
            this.gridOutlookItems.Columns.Add(colLastModified);
            this.gridOutlookItems.Columns.Add(colExport);
            this.gridOutlookItems.Columns.Add(colDelete);

            foreach (OutlookItem item in list)
            {
                string strSynced = string.Empty;

                // One transfer-log search by uid per listed item; any matching entry marks the row
                // as synced ("Yes"), a null or empty result as "No".
                List<TransferLogEntity> transferLogs = new TransferLogModuleOperations().SearchByUid(item.Uid);

                if (transferLogs != null && transferLogs.Count > 0)
                {
                    strSynced = LanguageHelper.GetText("Yes");
                }
                else
                {
                    strSynced = LanguageHelper.GetText("No");
                }

                // The four values fill uid, title, syncStatus and lastModified in that order; the
                // two image cells take the column's Image, and Add returns the new row's index
                // used to set their tooltips.
                int gridRowIdx = this.gridOutlookItems.Rows.Add(
                        item.Uid,
                        item.Title,
                        strSynced,
                        item.LastModified);
                this.gridOutlookItems["Export", gridRowIdx].ToolTipText = LanguageHelper.GetText("ExportItem");
                this.gridOutlookItems["Delete", gridRowIdx].ToolTipText = LanguageHelper.GetText("DeleteItem");
            }
        }

        /// <summary>
        /// Shows a hand cursor over the clickable image columns and the default cursor elsewhere.
        /// </summary>
        private void gridOutlookItems_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report a row index of -1, so header hovers leave the cursor
                // unchanged.
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }

                DataGridView grid = sender as DataGridView;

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
        /// Handles clicks on the Export and Delete columns of a row; clicks on text cells only read
        /// the uid and do nothing else.
        /// </summary>
        private async void gridOutlookItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks arrive with a negative index and are ignored before any row
                // lookup.
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }

                DataGridView grid = sender as DataGridView;
                DataGridViewRow row = grid.Rows[e.RowIndex];
                // The uid is read from the row's own cell, so it stays correct after other rows
                // are removed.
                string uid = row.Cells["uid"].Value.ToString();

                if (grid.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewImageColumn))
                {
                    switch (grid.Columns[e.ColumnIndex].Name)
                    {
                        case "Export":
                            // Any non-Contact folder is exported as an .ics calendar file;
                            // contacts become .vcf.
                            if (folderType != EnumDavFolderType.Contact)
                            {
                                this.saveFileDialog.Filter = "Calendar File (*.ics)|*.ics";
                            }
                            else
                            {
                                this.saveFileDialog.Filter = "Contact File (*.vcf)|*.vcf";
                            }

                            // FileOk fires while ShowDialog is running and only sees the dialog,
                            // so Tag is how the uid reaches saveFileDialog_FileOk.
                            this.saveFileDialog.Tag = uid;
                            // Percent-encodes characters not allowed unescaped in a URI data
                            // string, e.g. a uid "a/b@c" becomes the suggested name "a%2Fb%40c".
                            string filename = Uri.EscapeDataString(uid);
                            this.saveFileDialog.FileName = filename;
                            this.saveFileDialog.ShowDialog();
                            break;


                        case "Delete":
                            var dialogResult = UIHelper.ShowDialogMessageBox("ConfirmDeleteMessage", MessageType.Confirmation, MessageBoxMode.YesNo).FormDialogResult;

                            // The row is removed only after the awaited delete returns; if it
                            // throws, the row stays and the error is shown.
                            if (dialogResult == DialogResult.Yes)
                            {
                                await OutlookClientHelper.Instance.OutlookClient.DeleteItemAsync(uid, folderType, outlookFolder);
                                grid.Rows.Remove(row);
                            }
                            break;

                        default:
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
        /// Runs when the user confirms a target file; being async void, control returns to the
        /// dialog at the first await, so the dialog closes while the export is still running.
        /// </summary>
        private async void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                await OutlookClientHelper.Instance.OutlookClient.ExportItemAsync((string)saveFileDialog.Tag, folderType, outlookFolder, saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Picks the same .ics or .vcf filter rule as export; the actual import happens in
        /// openFileDialog_FileOk.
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

        /// <summary>
        /// After a successful import and the confirmation message, the whole grid is rebuilt so the
        /// new item and its sync status appear; a failed import skips both.
        /// </summary>
        private async void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                await OutlookClientHelper.Instance.OutlookClient.ImportItemAsync(this.openFileDialog.FileName, folderType, outlookFolder);
                UIHelper.ShowDialogMessageBox("FileImported", MessageType.Information, MessageBoxMode.Information);
                await this.FillOutlookItems();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, placing the grid docked to fill a panel below the import button, and
        /// wires the grid, dialog and button events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOutlookItemsNew));
            this.gridOutlookItems = new System.Windows.Forms.DataGridView();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnImport = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridOutlookItems)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridOutlookItems
            // 
            this.gridOutlookItems.AllowUserToAddRows = false;
            this.gridOutlookItems.AllowUserToDeleteRows = false;
            this.gridOutlookItems.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Georgia", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridOutlookItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridOutlookItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.SeaShell;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Georgia", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridOutlookItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridOutlookItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOutlookItems.EnableHeadersVisualStyles = false;
            this.gridOutlookItems.GridColor = System.Drawing.Color.LightGray;
            this.gridOutlookItems.Location = new System.Drawing.Point(0, 0);
            this.gridOutlookItems.Name = "gridOutlookItems";
            this.gridOutlookItems.RowHeadersVisible = false;
            this.gridOutlookItems.Size = new System.Drawing.Size(854, 398);
            this.gridOutlookItems.TabIndex = 1;
            this.gridOutlookItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridOutlookItems_CellClick);
            this.gridOutlookItems.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridOutlookItems_CellMouseEnter);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(175)))), ((int)(((byte)(238)))));
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(105)))), ((int)(((byte)(7)))));
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnImport.ForeColor = System.Drawing.Color.White;
            this.btnImport.Location = new System.Drawing.Point(12, 12);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(192, 25);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridOutlookItems);
            this.panel1.Location = new System.Drawing.Point(12, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(854, 398);
            this.panel1.TabIndex = 41;
            // 
            // frmOutlookItemsNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(878, 453);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmOutlookItemsNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormOutlookItems";
            this.Controls.SetChildIndex(this.btnImport, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridOutlookItems)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

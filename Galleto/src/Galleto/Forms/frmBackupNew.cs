/*
 * Lists every stored sync connection in a grid and backs up the ticked ones. OnLoad builds the
 * columns and one row per connection, and keeps each connection entity in its row's Tag so the
 * click and backup handlers can read it back. Each backup button gathers the ticked entities, asks
 * for a parent folder, names a new time-stamped subfolder and awaits BackupOutlook, BackupDav, or
 * BackupOutlook followed by BackupDav. Both backup methods write one numbered file per item and
 * add to one shared XML index that maps each file number to the item's UID. The index is saved as
 * backup.outdav only after the last folder is done.
 */
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.Dav.Client;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Outlook.Client.Interfaces;
using Galleto.Types;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galleto.Forms
{
    public partial class frmBackupNew : GalletoForm
    {
        #region Variables
        /// <summary>
        /// Caption text for the form, looked up through LanguageHelper each time it is read, so it
        /// follows the current language.
        /// </summary>
        public override string FormName
        {
            get
            {
                return LanguageHelper.GetText("Backup");
            }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// InitializeComponent creates the buttons, grid and folder dialog and wires their events;
        /// the grid columns are built later in OnLoad.
        /// </summary>
        public frmBackupNew()
        {
            InitializeComponent();         
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The grid is rebuilt every time the form loads. This happens after base.OnLoad has
            // run.
            FillConnections();                  
        }
        #endregion


        #region Overrides
        public override void TranslateControlNames()
        {
            // The base texts are set first, then the three button captions are replaced with their
            // localized strings.
            base.TranslateControlNames();
            btnBackupOutlook.Text = LanguageHelper.GetText("BackupOutlook");
            btnBackupDavServer.Text = LanguageHelper.GetText("BackupDav");
            btnBackupAll.Text = LanguageHelper.GetText("BackupAll");
        }
        #endregion


        #region Methods
        /// <summary>
        /// Rebuilds the whole grid: it clears the columns, adds six fixed columns in display order,
        /// then adds one row per stored connection, ordered by folder type. Cells are set by column
        /// name, so the column Name values here must match the names used by
        /// gridConnections_CellClick and the backup handlers ("Select", "OutlookFolder",
        /// "OutlookItems", "ServerItems"). The refreshConnections argument is not read.
        /// </summary>
        public void FillConnections(bool refreshConnections = false)
        {
            gridConnections.Visible = true;
            gridConnections.BorderStyle = BorderStyle.None;
            gridConnections.AutoGenerateColumns = false;
            gridConnections.Columns.Clear();

            // Tick box that the backup handlers read. An unticked or never-touched cell holds
            // null, which those handlers treat as not selected.
            var columnSelect = new DataGridViewCheckBoxColumn();
            columnSelect.DataPropertyName = "Select";
            columnSelect.HeaderText = "";
            columnSelect.Name = "Select";
            columnSelect.Width = 30;

            var columnType = new DataGridViewTextBoxColumn();
            columnType.DataPropertyName = "FolderType";
            columnType.HeaderText = LanguageHelper.GetText("Type");
            columnType.Name = "FolderType";
            columnType.Width = 150;

            var columnOutlookFolder = new DataGridViewTextBoxColumn();
            columnOutlookFolder.DataPropertyName = "OutlookFolder";
            columnOutlookFolder.HeaderText = LanguageHelper.GetText("OutlookFolder");
            columnOutlookFolder.Name = "OutlookFolder";
            columnOutlookFolder.Width = 200;

            var columnDisplayName = new DataGridViewTextBoxColumn();
            columnDisplayName.DataPropertyName = "DisplayName";
            columnDisplayName.HeaderText = LanguageHelper.GetText("DisplayName");
            columnDisplayName.Name = "DisplayName";
            columnDisplayName.Width = 200;
            
            // The two image columns act as buttons. Their Name values are what
            // gridConnections_CellClick switches on, and being DataGridViewImageColumn is what
            // makes gridConnections_CellMouseEnter show the hand cursor.
            var columnOutlookItems = new DataGridViewImageColumn();
            columnOutlookItems.HeaderText = "";
            columnOutlookItems.Name = "OutlookItems";
            columnOutlookItems.Width = 30;
            columnOutlookItems.Image = Properties.Resources.outlook;

            var columnServerItems = new DataGridViewImageColumn();
            columnServerItems.HeaderText = "";
            columnServerItems.Name = "ServerItems";
            columnServerItems.Width = 30;
            columnServerItems.Image = Properties.Resources.server;

            gridConnections.Columns.Add(columnSelect);
            gridConnections.Columns.Add(columnType);
            gridConnections.Columns.Add(columnOutlookFolder);
            gridConnections.Columns.Add(columnDisplayName);
            gridConnections.Columns.Add(columnOutlookItems);
            gridConnections.Columns.Add(columnServerItems);
            
            // If ReadAll returns null, the grid keeps its empty columns and its height is left as
            // it was.
            var lstFolders = new FolderListModuleOperations().ReadAll("ORDER BY folder_type");
            if (lstFolders != null)
            {
                var rowCount = 0;
                foreach (var entity in lstFolders)
                {
                    var row = new DataGridViewRow();
                    // The entity stored in Tag is the only link from a row back to its connection;
                    // the click and backup handlers cast Tag to FolderListEntity.
                    row.Tag = entity;
                    gridConnections.Rows.Add(row);

                    // rowCount is the index of the row just added, so the cells of the new row can
                    // be addressed by column name and index.
                    gridConnections["OutlookFolder", rowCount].Value = entity.LocalSrc;
                    gridConnections["DisplayName", rowCount].Value = entity.RemoteDisplayName;
                    // An enum's GetHashCode returns its numeric value, so the folder type is
                    // passed to EnumHelper as a number.
                    gridConnections["FolderType", rowCount].Value = EnumHelper.GetEnumValue(typeof(EnumDavFolderType), entity.FolderType.GetHashCode());

                    gridConnections.Rows[rowCount].DefaultCellStyle.BackColor = Color.SeaShell;

                    gridConnections["OutlookItems", rowCount].ToolTipText = LanguageHelper.GetText("OutlookItems");
                    gridConnections["ServerItems", rowCount].ToolTipText = LanguageHelper.GetText("ServerItems");
                    rowCount++;
                }
                // The height grows 25 pixels per row on top of 40 for the header: for example, 4
                // connections give 40 + 4 × 25 = 140.
                gridConnections.Height = 40 + (lstFolders.Count * 25);
            }            
        }

        /// <summary>
        /// Exports the local items of each connection to
        /// path\outlook\&lt;folder&gt;\&lt;n&gt;&lt;ext&gt; and builds the outlook part of the
        /// index. With backupServer set, it hands the unfinished index to BackupDav, which adds the
        /// dav part, closes the index and writes it. Otherwise it closes and writes the index here.
        /// An exception stops the loop and leaves any files already written, but backup.outdav is
        /// not created.
        /// </summary>
        private async Task BackupOutlook(List<FolderListEntity> listFolder, string path, bool backupServer = false)
        {           
            var backupXml = new StringBuilder("<backup><outlook>");
           
            // Directory.CreateDirectory also creates missing parent folders, so this call creates
            // the time-stamped backup folder itself.
            Directory.CreateDirectory(Path.Combine(path, "outlook"));
            
            foreach (var connection in listFolder)
            {
                backupXml.Append("<folder>");

                // The folder name is LocalSrc with every "* " turned into "!# ", then "_" and the
                // folder type name. For example, "* Work" of type Contact gives "!# Work_Contact".
                // BackupDav builds the same name, so the outlook and dav copies of one connection
                // share a folder name.
                var safeSourceFolder = connection.LocalSrc.Replace("* ", "!# ");
                var safeSeparator = "_";
                var safeDstFolderName = safeSourceFolder + safeSeparator + connection.FolderType.Value;
                var ext = string.Empty;

                Directory.CreateDirectory(Path.Combine(path, "outlook", safeDstFolderName));

                // .Value throws if DaysToSyncInPast, DaysToSyncInFuture or FolderType is empty;
                // the exception reaches the button handler's catch.
                var lstItems = await OutlookClientHelper.Instance.OutlookClient.GetFolderItemsAsync(connection.FolderType.Value, connection.LocalSrc, connection.DaysToSyncInPast.Value, connection.DaysToSyncInFuture.Value);

                // Calendar and task items are written as .ics, contacts as .vcf. Any other folder
                // type gets no extension and no <type> element.
                if (connection.FolderType == EnumDavFolderType.Calendar)
                {
                    ext = ".ics";
                    backupXml.Append("<type>calendar</type>");
                }
                else if(connection.FolderType == EnumDavFolderType.Task)
                {
                    ext = ".ics";
                    backupXml.Append("<type>task</type>");
                }
                else if(connection.FolderType == EnumDavFolderType.Contact)
                {
                    ext = ".vcf";
                    backupXml.Append("<type>contact</type>");
                }

                backupXml.Append("<src>");
                backupXml.Append(SecurityElement.Escape(connection.LocalSrc));                
                backupXml.Append("</src><dst>");
                backupXml.Append(SecurityElement.Escape(safeDstFolderName));                
                backupXml.Append("</dst>");

                // Item files are numbered from 1 within each folder, and the index records which
                // UID each number holds. For example, the third item is saved as 3.ics with
                // <name>3</name>.
                var counter = 1;                
                foreach (var item in lstItems)
                {
                    backupXml.Append("<item><name>");
                    backupXml.Append(counter);
                    backupXml.Append("</name><uid>");
                    backupXml.Append(SecurityElement.Escape(item.Uid));
                    backupXml.Append("</uid></item>");

                    // Each item is exported straight to its numbered file path, one await at a
                    // time, in the order the list was returned.
                    await OutlookClientHelper.Instance.OutlookClient.ExportItemAsync(item.Uid, connection.FolderType.Value, connection.LocalSrc, Path.Combine(path, "outlook", safeDstFolderName, counter + ext));                    
                    counter++;
                }                
                backupXml.Append("</folder>");
            }
            backupXml.Append("</outlook>");
            // The index so far ends with </outlook> and has no </backup>, so BackupDav must append
            // the rest before the file is written.
            if (backupServer)
            {
                await BackupDav(listFolder, path, backupXml);
            }
            else
            {
                backupXml.Append("</backup>");                
                File.WriteAllText(Path.Combine(path, "backup.outdav"), backupXml.ToString());
                UIHelper.ShowDialogMessageBox("BackupSuccess", MessageType.Information, Galleto.Forms.PopupForms.MessageBoxMode.Information);
            }
        }

        /// <summary>
        /// Downloads each connection's server items into
        /// path\dav\&lt;folder&gt;\&lt;n&gt;&lt;ext&gt; and appends a &lt;dav&gt; section to the
        /// index. If backupXml is null, a new index is started with &lt;backup&gt;; otherwise it
        /// continues the one passed in from BackupOutlook. It always closes the index, writes
        /// backup.outdav into path and shows the success message.
        /// </summary>
        private async Task BackupDav(List<FolderListEntity> listFolder, string path, StringBuilder backupXml = null)
        {
            if(backupXml == null)
            {
                backupXml = new StringBuilder("<backup>");
            }
            backupXml.Append("<dav>");
            
            Directory.CreateDirectory(Path.Combine(path, "dav"));
            
            foreach (var connection in listFolder)
            {
                backupXml.Append("<folder>");
                var safeSourceFolder = connection.LocalSrc.Replace("* ", "!# ");
                var safeSeparator = "_";
                var safeDstFolderName = safeSourceFolder + safeSeparator + connection.FolderType.Value;

                Directory.CreateDirectory(Path.Combine(path, "dav", safeDstFolderName));

                var ext = string.Empty;

                if (connection.FolderType == EnumDavFolderType.Calendar)
                {
                    backupXml.Append("<type>calendar</type>");
                    ext = ".ics";
                }
                else if (connection.FolderType == EnumDavFolderType.Task)
                {
                    backupXml.Append("<type>task</type>");
                    ext = ".ics";
                }
                else if(connection.FolderType == EnumDavFolderType.Contact)
                {
                    backupXml.Append("<type>contact</type>");
                    ext = ".vcf";
                }

                // A separate client is created for each connection, using its remote address, user
                // name, decrypted stored password, the shared user agent and the connection's
                // proxy setting.
                var httpClient = HttpDavClientFactory.GetClient(connection.FolderType.Value, connection.RemoteSrc, connection.Username, EncryptionHelper.Decrypt(connection.Password), GlobalVariable.UserAgent, connection.FolderProxy);                
                // Only the item list comes back here; each item's body is fetched separately in
                // the loop below, one request per item.
                var remoteItems = await httpClient.GetItemsAsync(connection.FolderType.Value, connection.DaysToSyncInPast.Value, connection.DaysToSyncInFuture.Value, false);

                backupXml.Append("<src>");
                // The source recorded for the server copy is the remote address exactly as
                // originally written. The local copy records LocalSrc instead.
                backupXml.Append(SecurityElement.Escape(connection.RemoteSrc.OriginalString));
                backupXml.Append("</src><dst>");
                backupXml.Append(SecurityElement.Escape(safeDstFolderName));
                backupXml.Append("</dst>");

                var counter = 1;
                foreach (var remoteItem in remoteItems)
                {
                    var content = await httpClient.GetItemContentAsync(remoteItem.Address);
                    // The UID is read from the downloaded content itself. The index also keeps the
                    // server file name, which the local section has no equivalent for.
                    var uidOfRemoteItem = ItemContentHelper.GetPropertyValueOfItem(content, "UID:", true);

                    backupXml.Append("<item><name>");
                    backupXml.Append(counter);
                    backupXml.Append("</name><uid>");
                    backupXml.Append(SecurityElement.Escape(uidOfRemoteItem));   
                    backupXml.Append("</uid><filename>");
                    backupXml.Append(SecurityElement.Escape(remoteItem.Filename));
                    backupXml.Append("</filename></item>");

                    // The content is saved exactly as received from the server, under the same
                    // counter-based name pattern as the local export.
                    File.WriteAllText(Path.Combine(path, "dav", safeDstFolderName, counter + ext), content);                    
                    counter++;
                }                
                backupXml.Append("</folder>");
            }
            backupXml.Append("</dav></backup>");
            File.WriteAllText(Path.Combine(path, "backup.outdav"), backupXml.ToString());
            UIHelper.ShowDialogMessageBox("BackupSuccess", MessageType.Information, Galleto.Forms.PopupForms.MessageBoxMode.Information);
        }
        #endregion


        #region Events
        private void gridConnections_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Negative indices mean a header cell, which gets no cursor change.
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }
                var grid = sender as DataGridView;
                // Only the two icon columns are image columns, so the hand cursor appears just
                // over the cells that open item lists.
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
        /// Opens a modal item list for the clicked row's connection when one of the two icon
        /// columns is clicked. Clicks on other columns fall through the switch and do nothing here.
        /// </summary>
        private void gridConnections_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0)
                {
                    return;
                }

                var grid = sender as DataGridView;
                var connection = (FolderListEntity)grid.Rows[e.RowIndex].Tag;                

                switch (grid.Columns[e.ColumnIndex].Name)
                {
                    case "ServerItems":
                        var frmServerItems = new PopupForms.frmServerItemsNew(connection);
                        frmServerItems.ShowDialog();
                        frmServerItems.Dispose();
                        break;
                    case "OutlookItems":
                        // The folder passed is the text shown in the row's OutlookFolder cell,
                        // which FillConnections filled from the same entity's LocalSrc.
                        var frmOutlookItems = new PopupForms.frmOutlookItemsNew(connection.FolderType.Value, grid["OutlookFolder", e.RowIndex].Value.ToString(), connection.DaysToSyncInPast.Value, connection.DaysToSyncInFuture.Value);
                        frmOutlookItems.ShowDialog();
                        frmOutlookItems.Dispose();
                        break;
                }               
                
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Backs up only the local items of the ticked connections. Being async void, it must catch
        /// every exception itself; the finally block hides the progress image whether the backup
        /// succeeds, fails, or the dialog is cancelled.
        /// </summary>
        private async void btnBackupOutlook_Click(object sender, EventArgs e)
        {
            try
            {
                var listOfSelectedRows = new List<FolderListEntity>();

                foreach (DataGridViewRow row in gridConnections.Rows)
                {
                    // The cast to bool? makes a null cell (never ticked) compare as false instead
                    // of throwing.
                    if ((bool?)row.Cells["Select"].Value == true)
                    {
                        listOfSelectedRows.Add((FolderListEntity)row.Tag);
                    }
                }

                if (listOfSelectedRows.Count < 1)
                {
                   UIHelper.ShowDialogMessageBox("PleaseSelectConnection", MessageType.Warning, Galleto.Forms.PopupForms.MessageBoxMode.Information);                    
                   return;
                }

                if (folderBrowserBackup.ShowDialog() == DialogResult.OK)
                {
                    // The new folder is named Backup_ followed by year, month and day, a dash,
                    // then hour, minute and second, each at least two digits. For example, month 3
                    // becomes "03". The path is only a name here; BackupOutlook creates the
                    // folder.
                    var backupPath = Path.Combine(folderBrowserBackup.SelectedPath, "Backup_" + DateTime.Now.Year.ToString("d2") + DateTime.Now.Month.ToString("d2") + DateTime.Now.Day.ToString("d2") + "-" + DateTime.Now.Hour.ToString("d2") + DateTime.Now.Minute.ToString("d2") + DateTime.Now.Second.ToString("d2") + ".outdav");

                    // The progress image is shown only once a folder has been chosen, and it stays
                    // visible while the backup is awaited.
                    ProcessingGif.Visible = true;
                    await BackupOutlook(listOfSelectedRows, backupPath);
                }                                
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

        /// <summary>
        /// Backs up only the server copies of the ticked connections. Selection, folder naming and
        /// error handling are the same as in the local backup handler.
        /// </summary>
        private async void btnBackupDavServer_Click(object sender, EventArgs e)
        {
            try
            {
                var listOfSelectedRows = new List<FolderListEntity>();

                foreach (DataGridViewRow row in gridConnections.Rows)
                {
                    if ((bool?)row.Cells["Select"].Value == true)
                    {
                        listOfSelectedRows.Add((FolderListEntity)row.Tag);
                    }
                }

                if (listOfSelectedRows.Count < 1)
                {
                    UIHelper.ShowDialogMessageBox("PleaseSelectConnection", MessageType.Warning, Galleto.Forms.PopupForms.MessageBoxMode.Information);
                    return;
                }

                if (folderBrowserBackup.ShowDialog() == DialogResult.OK)
                {
                    var backupPath = Path.Combine(folderBrowserBackup.SelectedPath, "Backup_" + DateTime.Now.Year.ToString("d2") + DateTime.Now.Month.ToString("d2") + DateTime.Now.Day.ToString("d2") + "-" + DateTime.Now.Hour.ToString("d2") + DateTime.Now.Minute.ToString("d2") + DateTime.Now.Second.ToString("d2") + ".outdav");

                    ProcessingGif.Visible = true;
                    // No index is passed, so BackupDav starts a new one with only a <dav> section.
                    await BackupDav(listOfSelectedRows, backupPath);
                }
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

        /// <summary>
        /// Backs up both copies into one folder. BackupOutlook runs first and, with backupServer
        /// true, passes its index to BackupDav. The result is a single backup.outdav holding an
        /// &lt;outlook&gt; section followed by a &lt;dav&gt; section.
        /// </summary>
        private async void btnBackupAll_Click(object sender, EventArgs e)
        {
            try
            {
                var listOfSelectedRows = new List<FolderListEntity>();

                foreach (DataGridViewRow row in gridConnections.Rows)
                {
                    if ((bool?)row.Cells["Select"].Value == true)
                    {
                        listOfSelectedRows.Add((FolderListEntity)row.Tag);
                    }
                }

                if (listOfSelectedRows.Count < 1)
                {
                    UIHelper.ShowDialogMessageBox("PleaseSelectConnection", MessageType.Warning, Galleto.Forms.PopupForms.MessageBoxMode.Information);
                    return;
                }

                if (folderBrowserBackup.ShowDialog() == DialogResult.OK)
                {
                    var backupPath = Path.Combine(folderBrowserBackup.SelectedPath, "Backup_" + DateTime.Now.Year.ToString("d2") + DateTime.Now.Month.ToString("d2") + DateTime.Now.Day.ToString("d2") + "-" + DateTime.Now.Hour.ToString("d2") + DateTime.Now.Minute.ToString("d2") + DateTime.Now.Second.ToString("d2") + ".outdav");

                    ProcessingGif.Visible = true;
                    await BackupOutlook(listOfSelectedRows, backupPath, true);
                }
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
        #endregion
    }
}

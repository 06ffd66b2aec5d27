/*
 * Drives the server-item, Outlook-item and backup screens on the window thread. Items are brought
 * in through each screen's file-open handler and written out through its save handler; the dialogs
 * themselves are closed, and their FileOk handlers are called with a chosen path. The two item
 * tests share one import, export and delete routine, then reopen the screen to show the deletion
 * was kept. The backup test seeds one item on each side of a connection whose folder name needs
 * XML escaping, backs up only that connection, and checks the index and item files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galleto.Dav.Tests;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Types.Enums;
using Xunit;
using static Galleto.Forms.Tests.Screens;

namespace Galleto.Forms.Tests
{
    // frmServerItemsNew, frmOutlookItemsNew and frmBackupNew against Radicale and the Outlook store stand-in
    [Collection("Screens")]
    public class ItemScreensTests : IClassFixture<RadicaleFixture>
    {
        /// <summary>
        /// One fixture instance for this class; its address book and calendar URLs hold the items.
        /// </summary>
        private readonly RadicaleFixture server;

        public ItemScreensTests(RadicaleFixture server)
        {
            this.server = server;
        }

        // the file chosen in the open dialog is imported and listed
        private static List<string> Import(Form form, string gridName, string file)
        {
            // The dialog is never shown: its FileName is set and the screen's FileOk handler is
            // called, as the dialog would call it after a choice.
            var open = Get<OpenFileDialog>(form, "openFileDialog");
            // The row count before importing; the import is done when one more row appears.
            int count = Get<DataGridView>(form, gridName).Rows.Count;
            open.FileName = file;
            return Drive(() => Call(form, "openFileDialog_FileOk", open, new CancelEventArgs()), () => Get<DataGridView>(form, gridName).Rows.Count == count + 1);
        }

        // import a file, list it, export it, delete it: the same four jobs on both item screens
        private static void ImportListExportDelete(Form form, string gridName, string uid, EnumDavFolderType type)
        {
            var grid = Get<DataGridView>(form, gridName);
            var save = Get<SaveFileDialog>(form, "saveFileDialog");

            // ItemFile writes a vCard or iCalendar file for the uid under the temporary folder;
            // importing must produce only the FileImported message.
            Assert.Equal(new[] { LanguageHelper.GetText("FileImported") }, Import(form, gridName, ItemFile(type, uid)));
            // The title ends with the item count in brackets.
            Assert.EndsWith("(1)", form.Text);

            // the save dialog is closed; the path is then given as the dialog gives it
            bool asked = false;
            // Export opens the save dialog; onForm notes that a non-message window appeared and
            // returns false, so Drive closes it. A message box leaves asked false, and Drive
            // answers it Yes.
            Drive(() => Click(form, gridName + "_CellClick", grid, "Export", 0), () => asked, dialog => { asked = !(dialog is frmDialogBox); return false; });
            // The chosen path is then handed to the FileOk handler as the dialog would.
            save.FileName = Path.Combine(Root, uid + "-export");
            // Done when the exported file exists and is not empty.
            Drive(() => Call(form, "saveFileDialog_FileOk", save, new CancelEventArgs()), () => File.Exists(save.FileName) && new FileInfo(save.FileName).Length > 0);
            Assert.Contains("UID:" + uid, File.ReadAllText(save.FileName));

            // Delete asks for confirmation, which Drive answers Yes; done when the grid is empty.
            Assert.Equal(new[] { LanguageHelper.GetText("ConfirmDeleteMessage") }, Drive(() => Click(form, gridName + "_CellClick", grid, "Delete", 0), () => grid.Rows.Count == 0));
        }

        [Fact]
        public void ServerItemsImportListExportDelete()
        {
            OnUi(() =>
            {
                var connection = Connection(server.AddressbookUrl, EnumDavFolderType.Contact, "Contacts");
                using (var form = Open(new frmServerItemsNew(connection)))
                {
                    // Works against the fixture's address book as a contacts connection.
                    ImportListExportDelete(form, "gridServerItems", "server-contact", EnumDavFolderType.Contact);
                }
                // A fresh screen reads the server again, so (0) proves the delete reached the
                // server.
                using (var form = Open(new frmServerItemsNew(connection)))
                    Assert.EndsWith("(0)", form.Text);
            });
        }

        [Fact]
        public void OutlookItemsImportListExportDelete()
        {
            OnUi(() =>
            {
                using (var form = Open(new frmOutlookItemsNew(EnumDavFolderType.Calendar, GlobalVariable.DefaultCalendar)))
                {
                    ImportListExportDelete(form, "gridOutlookItems", "outlook-event", EnumDavFolderType.Calendar);
                }
                // The reopened screen reloads the default calendar, showing the deletion was kept
                // in the store.
                using (var form = Open(new frmOutlookItemsNew(EnumDavFolderType.Calendar, GlobalVariable.DefaultCalendar)))
                    Assert.EndsWith("(0)", form.Text);
            });
        }

        [Fact]
        public void BackupOfTickedConnectionsFromBothSides()
        {
            OnUi(() =>
            {
                // The ampersand in the folder name tests XML escaping in the backup index.
                var calendar = Connection(server.CalendarUrl, EnumDavFolderType.Calendar, "Team & Work");
                // The Outlook folder must exist before items can be imported into it.
                OutlookClientHelper.Instance.OutlookClient.CreateFolder("Team & Work", EnumDavFolderType.Calendar);
                using (var outlook = Open(new frmOutlookItemsNew(EnumDavFolderType.Calendar, "Team & Work")))
                    Import(outlook, "gridOutlookItems", ItemFile(EnumDavFolderType.Calendar, "in-outlook"));
                using (var upload = Open(new frmServerItemsNew(calendar)))
                    Import(upload, "gridServerItems", ItemFile(EnumDavFolderType.Calendar, "on-server"));
                string target = Path.Combine(Root, "backups");
                Directory.CreateDirectory(target);

                using (var form = Open(new frmBackupNew()))
                {
                    var grid = Get<DataGridView>(form, "gridConnections");
                    // With nothing ticked, the modal warning appears during the click itself and
                    // is answered inside its own loop, so done can hold at once.
                    Assert.Equal(new[] { LanguageHelper.GetText("PleaseSelectConnection") }, Drive(() => Call(form, "btnBackupAll_Click", null, EventArgs.Empty), () => true));

                    foreach (DataGridViewRow row in grid.Rows)
                        row.Cells["Select"].Value = ((Types.Entities.FolderListEntity)row.Tag).Id == calendar.Id;
                    Get<FolderBrowserDialog>(form, "folderBrowserBackup").SelectedPath = target;
                    // The folder browser is answered through onForm; done when a backup.outdav
                    // file exists somewhere under the target and the screen is no longer busy.
                    var messages = Drive(() => Call(form, "btnBackupAll_Click", null, EventArgs.Empty), () => Directory.GetFiles(target, "backup.outdav", SearchOption.AllDirectories).Any() && !Busy(form), browser =>
                    {
                        // Message boxes get null and fall through to Drive, which answers them Yes
                        // and records their text. Any other window is accepted through its OK
                        // button, or closed by Drive when it has none.
                        var ok = browser is frmDialogBox ? null : browser.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                        ok?.PerformClick();
                        return ok != null;
                    });
                    Assert.Equal(new[] { LanguageHelper.GetText("BackupSuccess") }, messages);
                }

                // Single fails unless the run made exactly one folder under the target.
                string backup = Directory.GetDirectories(target).Single();
                string index = File.ReadAllText(Path.Combine(backup, "backup.outdav"));
                // names are written escaped: the index is well-formed XML
                Assert.Equal("Team & Work", System.Xml.Linq.XDocument.Parse(index).Root.Element("outlook").Element("folder").Element("src").Value);
                // The destination folder name is the source name plus _Calendar, and items are
                // numbered from 1.
                Assert.Contains("<outlook><folder><type>calendar</type><src>Team &amp; Work</src><dst>Team &amp; Work_Calendar</dst><item><name>1</name><uid>in-outlook</uid></item></folder></outlook>", index);
                // The server side is listed under dav, with the connection's URL as its source.
                Assert.Contains("<dav><folder><type>calendar</type><src>" + server.CalendarUrl + "</src>", index);
                Assert.Contains("UID:in-outlook", File.ReadAllText(Path.Combine(backup, "outlook", "Team & Work_Calendar", "1.ics")));
                // Each side's items are written under its own subfolder, in the folder named by
                // dst.
                Assert.Contains("UID:on-server", File.ReadAllText(Path.Combine(backup, "dav", "Team & Work_Calendar", "1.ics")));
            });
        }
    }
}

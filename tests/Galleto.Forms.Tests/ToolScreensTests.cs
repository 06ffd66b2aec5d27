/*
 * Drives the settings, sync history, item history, log and about screens on the window thread. It
 * checks what they store in, or read from, the shared database, the log and the clipboard. The
 * settings test saves every field through the save handler, reads the stored row back, and opens a
 * new main window to see the saved SSL/TLS switches applied. The history test writes its own sync
 * runs and item logs, then checks the history screen's filters and summary. It also checks the
 * item history screen's action filters and its export of deleted content. The log test writes
 * through SyncLogger and follows the viewer's timer, context menu and full-screen switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Galleto.Database.Modules;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.License.CAM.PublicHelpers;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Xunit;
using static Galleto.Forms.Tests.Screens;

namespace Galleto.Forms.Tests
{
    // frmSettingsNew, frmSyncHistory, frmSyncItemHistory, frmLog and frmAbout
    [Collection("Screens")]
    public class ToolScreensTests
    {
        /// <summary>
        /// Needs no server fixture; it touches only the local database, the store folder and the
        /// windows.
        /// </summary>
        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            OnUi(() =>
            {
                // A folder under the store directory is offered as a profile, which the choice of
                // Second profile below relies on.
                Directory.CreateDirectory(Path.Combine(Root, "outlook", "Second profile"));
                using (var form = Open(new frmSettingsNew()))
                {
                    // The language list is bound to the enum's integer values.
                    Get<ComboBox>(form, "cmbLanguage").SelectedValue = (int)EnumLanguage.German;
                    Get<CheckBox>(form, "cboxEnableUpdateCheck").Checked = false;
                    Get<NumericUpDown>(form, "numSyncInterval").Value = 15;
                    Get<NumericUpDown>(form, "numSyncHistoryCleanInterval").Value = 14;
                    Get<TextBox>(form, "txtConnectivityCheckUrl").Text = "http://127.0.0.1:9/check";
                    // Choosing the custom proxy is stored with the system proxy off, as asserted
                    // below.
                    Get<CheckBox>(form, "cboxCustomProxy").Checked = true;
                    Get<TextBox>(form, "txtProxyAddress").Text = "proxy.example.test";
                    Get<TextBox>(form, "txtProxyPort").Text = "3128";
                    Get<TextBox>(form, "txtProxyUsername").Text = "ada";
                    // Only TLS 1.0 is switched off; 1.1 and 1.2 are left as they are and read back
                    // as on.
                    Get<CheckBox>(form, "cboxEnableTLS10").Checked = false;
                    Get<ComboBox>(form, "cmbMapiProfiles").SelectedValue = "Second profile";

                    // The save shows its message box modally during the handler; Drive answers it
                    // in that loop, so done holds at once.
                    var messages = Drive(() => Call(form, "btnSave_Click", null, EventArgs.Empty), () => true);
                    // A single box shows both texts joined by a full stop and a space.
                    Assert.Equal(new[] { LanguageHelper.GetText("SettingsUpdated") + ". " + LanguageHelper.GetText("RestartApplicationMessage") }, messages);
                    // The form keeps the saved values on screen after saving.
                    Assert.Equal(15, Get<NumericUpDown>(form, "numSyncInterval").Value);
                    Assert.Equal((int)EnumLanguage.German, Get<ComboBox>(form, "cmbLanguage").SelectedValue);
                }

                // Single fails unless the settings table holds exactly one row.
                var saved = new SettingsModuleOperations().ReadAll().Single();
                Assert.Equal(EnumLanguage.German, saved.Lang);
                Assert.False(saved.EnableUpdateCheck);
                // The interval of 15 is stored as text; 900000 is 15 × 60 × 1000, the 15 minutes
                // in milliseconds.
                Assert.Equal("900000", saved.SyncTime);
                Assert.Equal(14, saved.SyncHistoryCleanInterval);
                Assert.Equal("http://127.0.0.1:9/check", saved.ConnectivityCheckUrl);
                Assert.True(saved.UseCustomProxy);
                Assert.False(saved.UseSystemProxy);
                // The port typed as text comes back as the number 3128.
                Assert.Equal(new object[] { "proxy.example.test", 3128, "ada" }, new object[] { saved.ProxyAddress, saved.ProxyPort, saved.ProxyUsername });
                Assert.Equal(new bool?[] { false, true, true }, new[] { saved.EnableTLS10, saved.EnableTLS11, saved.EnableTLS12 });
                Assert.Equal("Second profile", saved.MapiProfile);
                // Not set by the test; the tray icon is stored as on.
                Assert.True(saved.IsTrayIcon);

                // the main window applies the saved SSL/TLS switches at start
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                // The protocol was forced to TLS 1.0 alone just before, so finding 1.1 and 1.2
                // without 1.0 shows the new main window applied the saved switches.
                using (Open(new frmMain()))
                    Assert.Equal(SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
            });
        }

        [Fact]
        public void SyncHistorySearchesAndItemHistoryExportsDeletedContent()
        {
            OnUi(() =>
            {
                var runs = new SyncLogModuleOperations();
                var folders = new SyncFolderLogModuleOperations();
                var items = new SyncItemLogModuleOperations();
                // Each call stores a run and one folder log under it. The folder's local source is
                // the name plus " folder", and its display name is the name.
                Func<string, SyncFolderLogEntity> folderRun = name => folders.Insert(new SyncFolderLogEntity
                {
                    SyncLogId = runs.Insert(new SyncLogEntity { StartDate = DateTime.Now.AddMinutes(-1), EndDate = DateTime.Now }).Id,
                    LocalSrc = name + " folder", RemoteSrc = new Uri("http://127.0.0.1:9/" + name + "/"), RemoteDisplayName = name,
                    FolderType = EnumDavFolderType.Calendar, TransferType = EnumTransferType.TwoWaySync, StartDate = DateTime.Now.AddMinutes(-1), EndDate = DateTime.Now, ErrorState = false
                });
                var history = folderRun("History");
                var quiet = folderRun("Quiet");
                // Content of a deleted item, kept on its log row so item history can export it.
                string deleted = "BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nUID:gone\r\nSUMMARY:Breakfast\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
                // The History folder gets three items: created in Outlook, created on the server,
                // and deleted in Outlook.
                foreach (var item in new[] { Tuple.Create("lunch", EnumSyncAction.CreateLocal, (string)null), Tuple.Create("dinner", EnumSyncAction.CreateRemote, (string)null), Tuple.Create("gone", EnumSyncAction.DeleteLocal, deleted) })
                    items.Insert(new SyncItemLogEntity { SyncFolderLogId = history.Id, Uid = item.Item1, Title = item.Item1, SyncAction = item.Item2, DeletedItemContent = item.Item3, StartDate = DateTime.Now, EndDate = DateTime.Now, ErrorState = false });
                // Quiet gets only an update on the server, so the delete filter below leaves it
                // out.
                items.Insert(new SyncItemLogEntity { SyncFolderLogId = quiet.Id, Uid = "tea", Title = "tea", SyncAction = EnumSyncAction.UpdateRemote, StartDate = DateTime.Now, EndDate = DateTime.Now, ErrorState = false });

                // opened for one connection, as frmConnections opens it
                using (var form = Open(new frmSyncHistory("History folder")))
                {
                    var grid = Get<DataGridView>(form, "gridSyncLogs");
                    // Given a local source, the screen lists only that folder's runs.
                    Assert.Equal("History", grid.Rows.Cast<DataGridViewRow>().Single().Cells["DisplayName"].Value);
                    // CreateLocal and DeleteLocal count on the Outlook side (1 Delete,1 Create);
                    // CreateRemote counts on the server side (1 Create).
                    Assert.Equal("Outlook(1 Delete,1 Create)Server(1 Create)", grid["Summary", 0].Value);
                }

                using (var form = Open(new frmSyncHistory()))
                {
                    var grid = Get<DataGridView>(form, "gridSyncLogs");
                    // Reads the rows again on each call, since every search rebuilds the grid.
                    var names = new Func<IEnumerable<object>>(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["DisplayName"].Value));
                    var date = Get<CheckBox>(form, "checkDate");
                    var displayName = Get<ComboBox>(form, "cmbDisplayName");

                    date.Checked = true;
                    Get<DateTimePicker>(form, "dateSyncDate").Value = DateTime.Today;
                    Call(form, "btnSearch_Click", null, EventArgs.Empty);
                    // Both runs must appear among today's; runs left by other tests in the shared
                    // database may also be listed.
                    Assert.Subset(new HashSet<object>(names()), new HashSet<object> { "History", "Quiet" });

                    date.Checked = false;
                    displayName.SelectedIndex = displayName.FindStringExact("Quiet");
                    Call(form, "btnSearch_Click", null, EventArgs.Empty);
                    // The name filter alone leaves only the Quiet run.
                    Assert.Equal(new object[] { "Quiet" }, names());

                    // Back to the first name entry; with the date filter and the delete filter,
                    // only folders with a deletion remain.
                    displayName.SelectedIndex = 0;
                    date.Checked = true;
                    Get<CheckBox>(form, "checkDelete").Checked = true;
                    Call(form, "btnSearch_Click", null, EventArgs.Empty);
                    Assert.DoesNotContain("Quiet", names());
                    int row = names().ToList().IndexOf("History");

                    SyncFolderLogEntity shown = null;
                    // Items opens the item history modally; onForm takes its private folder log
                    // and closes it.
                    Drive(() => Click(form, "gridSyncLogs_CellClick", grid, "Items", row), () => shown != null, itemHistory =>
                    {
                        shown = Get<SyncFolderLogEntity>(itemHistory, "syncFolderLog");
                        itemHistory.Close();
                        return true;
                    });
                    Assert.Equal(history.Id, shown.Id);
                }

                using (var form = Open(new frmSyncItemHistory(history)))
                {
                    var grid = Get<DataGridView>(form, "gridSyncItemLogs");
                    Func<IEnumerable<object>> uids = () => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["UID"].Value).OrderBy(u => u);
                    // Sorted, because the grid's own order is not what is being tested.
                    Assert.Equal(new object[] { "dinner", "gone", "lunch" }, uids());
                    Get<CheckBox>(form, "checkDelete").Checked = true;
                    // The delete box alone narrows the list to the deleted item.
                    Assert.Equal(new object[] { "gone" }, uids());
                    Get<CheckBox>(form, "checkCreate").Checked = true;
                    // Ticking create as well brings both created items back, so the ticked actions
                    // add up rather than narrow further.
                    Assert.Equal(new object[] { "dinner", "gone", "lunch" }, uids());

                    int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["UID"].Value == "gone").Index;
                    var save = Get<SaveFileDialog>(form, "saveFileDialog");
                    // Export suggests the uid as the file name before the dialog, which Drive
                    // closes, is shown.
                    Drive(() => Click(form, "gridSyncItemLogs_CellClick", grid, "Export", row), () => save.FileName == "gone");
                    save.FileName = Path.Combine(Root, "gone.ics");
                    Call(form, "saveFileDialog_FileOk", save, new CancelEventArgs());
                    // The export writes the stored deleted content unchanged.
                    Assert.Equal(deleted, File.ReadAllText(save.FileName));
                }
            });
        }

        [Fact]
        public void LogViewerCopiesClearsGoesFullScreenAndAboutShowsLicence()
        {
            OnUi(() =>
            {
                // With this flag set, the viewer is expected to show what SyncLogger writes, as
                // the checks below assume.
                GlobalVariable.IsSyncLogForm = true;
                SyncLogger.Instance.Log("a line of the sync log");
                using (var form = Open(new frmLog()))
                {
                    // the log is shown as the window opens, and again when it grows
                    var text = Get<TextBox>(form, "txtLog");
                    Assert.Contains("a line of the sync log", text.Text);
                    SyncLogger.Instance.Log("a later line");
                    // The later line is shown by the viewer's refresh, so messages are pumped
                    // until it arrives.
                    Drive(() => { }, () => text.Text.Contains("a later line"));

                    // the log's timer may still show a fresh read, which moves the caret to the end: select and
                    // right-click until Copy is offered
                    Drive(() => { }, () =>
                    {
                        // Selects the six characters of "a line", the text copied below.
                        text.Select(text.Text.IndexOf("a line of the sync log"), 6);
                        // A right click through the handler sets whether Copy is enabled, which it
                        // only is while the selection holds.
                        Call(form, "txtLog_MouseDown", text, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                        return Get<ToolStripMenuItem>(form, "cmCopy").Enabled;
                    });
                    Call(form, "cmCopy_Click", null, EventArgs.Empty);
                    // The clipboard holds exactly the six selected characters.
                    Assert.Equal("a line", Clipboard.GetText());

                    Call(form, "cmFullScreen_Click", null, EventArgs.Empty);
                    // Full screen is applied to the main window, not to the log screen.
                    Assert.Equal(FormBorderStyle.None, main.MainForm.FormBorderStyle);
                    // Going full screen makes the normal-screen entry available.
                    Assert.True(Get<ToolStripMenuItem>(form, "cmNormalScreen").Available);
                    Call(form, "cmNormalScreen_Click", null, EventArgs.Empty);
                    Assert.Equal(FormBorderStyle.Sizable, main.MainForm.FormBorderStyle);

                    Call(form, "cmClearLog_Click", null, EventArgs.Empty);
                    // The box empties once the viewer shows the cleared log.
                    Drive(() => { }, () => text.Text == "");
                    SyncLogger.Instance.Log("after clearing");
                    // The log now starts with the new entry's level, so nothing from before the
                    // clearing is left.
                    Assert.StartsWith("INFO", LoggingHelper.GetSyncLogs(), StringComparison.Ordinal);
                }

                using (var form = Open(new frmAbout()))
                {
                    string about = Get<TextBox>(form, "txtProductData").Text;
                    // Product name and version revision, separated by two spaces.
                    Assert.Contains(GlobalVariable.ShortProductName + "  " + GlobalVariable.ProductVersionRevision, about);
                    Assert.Contains(MachineKeyHelper.CryptedMachineKey, about);
                    // The host name comes from the GALLETO_CAM_HOST variable that Screens sets
                    // before startup.
                    Assert.Contains(LicenseHelper.CamHostname, about);
                }
            });
        }
    }
}

/*
 * Drives the connection screens on the window thread against the fixture's DAV server and checks
 * the results in the program's database and Outlook store. The new-connection test picks a
 * provider preset and saves credentials for it. It then searches the server root for folders and
 * saves one folder through the modal edit screen. It also searches a single folder address and
 * tries a wrong password. The list test seeds two connections and a transfer log, then filters,
 * edits, opens history and deletes through the grid's cell handler. Both tests depend on the
 * shared database and windows that Screens sets up once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galleto.Database.Modules;
using Galleto.Dav.Tests;
using Galleto.Helpers;
using Galleto.Types.CustomTypes;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using Xunit;
using static Galleto.Forms.Tests.Screens;

namespace Galleto.Forms.Tests
{
    // frmNewConnection, frmEditConnection and frmConnections against Radicale and the Outlook store stand-in
    [Collection("Screens")]
    public class ConnectionScreensTests : IClassFixture<RadicaleFixture>
    {
        /// <summary>
        /// One fixture instance per test class, so the server and its collections outlive each
        /// test.
        /// </summary>
        private readonly RadicaleFixture server;

        public ConnectionScreensTests(RadicaleFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void NewConnectionDiscoversTestsAndSavesFolders()
        {
            // Runs on the window thread; an assertion failure inside is rethrown on the test
            // thread.
            OnUi(() =>
            {
                MakeTaskList(server, "tasks");
                using (var form = Open(new frmNewConnection()))
                {
                    var servers = Get<ComboBox>(form, "cmbDavServers");
                    var url = Get<TextBox>(form, "txtUrl");
                    var password = Get<TextBox>(form, "txtPassword");
                    var grid = Get<DataGridView>(form, "gridFolders");
                    // The search counts as finished once the busy picture hides, so Drive keeps
                    // pumping messages until Busy is false.
                    Action<string> connect = text => Drive(() => { url.Text = text; Call(form, "btnConnect_Click", null, EventArgs.Empty); }, () => !Busy(form));

                    // provider preset, then the remembered address and credentials
                    servers.SelectedIndex = servers.FindStringExact("Baikal - Caldav");
                    // Choosing a provider first fills in its template address.
                    Assert.Equal("https://server.domain.com/cal.php/calendars/", url.Text);
                    // Overwrites the preset with the fixture's own root and login before saving
                    // them against that provider.
                    url.Text = server.Root.ToString();
                    Get<TextBox>(form, "txtUsername").Text = RadicaleFixture.User;
                    password.Text = RadicaleFixture.Password;
                    Call(form, "btnSaveConfiguration_Click", null, EventArgs.Empty);
                    // Moving to the first entry and back reloads the provider, which now shows the
                    // saved address and password instead of the template.
                    servers.SelectedIndex = 0;
                    servers.SelectedIndex = servers.FindStringExact("Baikal - Caldav");
                    Assert.Equal(server.Root.ToString(), url.Text);
                    Assert.Equal(RadicaleFixture.Password, password.Text);

                    // the server root: calendars, task lists and address books
                    connect(server.Root.ToString());
                    // Every row's Tag holds the DavFolder it lists; the cast throws if any row
                    // carries something else.
                    var found = grid.Rows.Cast<DataGridViewRow>().Select(r => (DavFolder)r.Tag).ToList();
                    Assert.Contains(found, f => f.FolderType == EnumDavFolderType.Calendar && f.DisplayName == "Work" && f.FolderURL == server.CalendarUrl);
                    Assert.Contains(found, f => f.FolderType == EnumDavFolderType.Task && f.DisplayName == "Todo");
                    Assert.Contains(found, f => f.FolderType == EnumDavFolderType.Contact && f.DisplayName == "People");

                    // saved through frmEditConnection into a new Outlook folder
                    int row = found.FindIndex(f => f.FolderType == EnumDavFolderType.Calendar);
                    // SaveFolder opens the edit screen modally; onForm fills it in and returns
                    // true so Drive leaves it open. The job is done when the row's Tag turns into
                    // the saved FolderListEntity.
                    Drive(() => Click(form, "gridFolders_CellClick", grid, "SaveFolder", row), () => grid.Rows[row].Tag is FolderListEntity, edit =>
                    {
                        // The name typed here is not yet a folder; saving creates it, as the store
                        // check below shows.
                        Get<ComboBox>(edit, "cmbOutlookFolder").Text = "Server work";
                        Get<Button>(edit, "btnSave").PerformClick();
                        return true;
                    });
                    // Single fails if the save produced no connection for this server URL and
                    // folder name, or more than one.
                    var saved = new FolderListModuleOperations().ReadAll().Single(c => c.RemoteSrc == server.CalendarUrl && c.LocalSrc == "Server work");
                    Assert.Equal(EnumDavFolderType.Calendar, saved.FolderType);
                    // The provider comes from the chosen preset, not from what the server is.
                    Assert.Equal(EnumDavProvider.Baikal, saved.DavProvider);
                    // The password is stored encrypted; decrypting it must give back what was
                    // typed.
                    Assert.Equal(RadicaleFixture.Password, EncryptionHelper.Decrypt(saved.Password));
                    // it syncs through the proxy that the settings gave the search
                    Assert.Equal(new bool?[] { SettingsHelper.Settings.UseSystemProxy == true, SettingsHelper.Settings.UseCustomProxy == true }, new[] { saved.UseSystemProxy, saved.UseCustomProxy });
                    Assert.Contains("Server work", OutlookClientHelper.Instance.OutlookClient.GetFolderNames(EnumDavFolderType.Calendar));
                    Assert.Equal("Server work", grid["OutlookFolder", row].Value);

                    // one folder address is tested as it is
                    connect(server.AddressbookUrl.ToString());
                    // A folder's own address is not searched below, so exactly one row comes back.
                    Assert.Equal("People", grid.Rows.Cast<DataGridViewRow>().Single().Cells["DisplayName"].Value);

                    password.Text = "wrong";
                    // The address field still holds the address book URL; only the password
                    // changes, and Drive answers the error box Yes and returns its text.
                    var messages = Drive(() => { Call(form, "btnConnect_Click", null, EventArgs.Empty); }, () => !Busy(form));
                    Assert.Equal(new[] { LanguageHelper.GetText("ConnectionFailedAtSearch") }, messages);
                }
            });
        }

        [Fact]
        public void ConnectionsListEditsShowsHistoryAndDeletes()
        {
            OnUi(() =>
            {
                // The helper always inserts ErrorState false, so the error flags are set
                // afterwards and written with Update.
                var failed = Connection(new Uri(server.Root, "/galleto/list-a/"), EnumDavFolderType.Contact, "Contacts", EnumTransferType.OneWaySyncDownloadFromServer);
                failed.ErrorState = true;
                failed.ErrorCause = "401 Unauthorized";
                new FolderListModuleOperations().Update(failed);
                // RemoteDisplayName carries a random six-character suffix, so filtering by it
                // matches this connection alone.
                var other = Connection(new Uri(server.Root, "/galleto/list-b/"), EnumDavFolderType.Calendar, "Calendar");
                // A transfer log row tied to the failing connection, used to check that deleting
                // the connection removes its logs.
                new TransferLogModuleOperations().Insert(new TransferLogEntity { Uid = "a", Filename = "a.vcf", FolderListId = failed.Id, TransferToLocal = true });

                using (var form = Open(new frmConnections()))
                {
                    var grid = Get<DataGridView>(form, "gridConnections");
                    // Looks up the row index by Id on each call, because filtering and reloading
                    // reorder and rebuild the rows.
                    Func<FolderListEntity, int> row = c => grid.Rows.Cast<DataGridViewRow>().Single(r => ((FolderListEntity)r.Tag).Id == c.Id).Index;
                    // A connection in error shows its cause as the tooltip of the Connectivity
                    // cell.
                    Assert.Equal("401 Unauthorized", grid["Connectivity", row(failed)].ToolTipText);

                    Get<TextBox>(form, "txtDisplayName").Text = other.RemoteDisplayName;
                    Assert.Equal(other.Id, ((FolderListEntity)grid.Rows.Cast<DataGridViewRow>().Single().Tag).Id);
                    // Clearing the filter brings every row back, so row() can find the failing
                    // connection again.
                    Get<TextBox>(form, "txtDisplayName").Text = "";

                    // The grid is reloaded after the modal edit screen saves, so its row shows the
                    // new name.
                    Drive(() => Click(form, "gridConnections_CellClick", grid, "Edit", row(other)), () => grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["DisplayName"].Value == "Renamed"), edit =>
                    {
                        Get<TextBox>(edit, "txtDisplayName").Text = "Renamed";
                        Get<NumericUpDown>(edit, "numDaysToSyncInPast").Value = 10;
                        Get<Button>(edit, "btnSave").PerformClick();
                        return true;
                    });
                    // Reads the database rather than the grid, to prove the edit was stored.
                    var edited = new FolderListModuleOperations().Read(other.Id.Value);
                    Assert.Equal("Renamed", edited.RemoteDisplayName);
                    Assert.Equal(10, edited.DaysToSyncInPast);

                    string historyOf = null;
                    // History opens a modal screen; onForm reads its private folder name and
                    // closes it. That name is the connection's Outlook folder (LocalSrc), not its
                    // display name.
                    Drive(() => Click(form, "gridConnections_CellClick", grid, "History", row(failed)), () => historyOf != null, history =>
                    {
                        historyOf = Get<string>(history, "outlookFolderName");
                        history.Close();
                        return true;
                    });
                    Assert.Equal("Contacts", historyOf);

                    int count = grid.Rows.Count;
                    // Drive answers the delete confirmation Yes; the confirmation must be the only
                    // message, and the grid must lose exactly one row.
                    Assert.Equal(new[] { LanguageHelper.GetText("ConfirmDeleteMessage") }, Drive(() => Click(form, "gridConnections_CellClick", grid, "Delete", row(failed)), () => grid.Rows.Count == count - 1));
                    Assert.Null(new FolderListModuleOperations().Read(failed.Id.Value));
                    // Deleting a connection also deletes its transfer log rows.
                    Assert.Empty(new TransferLogModuleOperations().SearchByFolder(failed.Id.Value));
                }
            });
        }
    }
}

/*
 * Runs full synchronisations between OutlookClient on a temporary store and a Radicale server from
 * RadicaleFixture, with the database in the same temporary folder. Connection stores a folder
 * connection, and Sync runs SyncEngineV2 for one connection or all of them while recording status
 * callbacks. OnServer and InOutlook make changes on either side. Local, Remote, TransferLog and
 * History read back both sides, the transfer_log rows and the last run's log rows. The tests cover
 * first two-way syncs, later creations, changes and deletions, one-way connections and conflict
 * resolution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.Dav.Client;
using Galleto.Dav.Tests;
using Galleto.Outlook.Client.Clients;
using Galleto.Outlook.Client.Interfaces;
using Galleto.SyncV2;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using Galleto.Types.Interfaces;
using Xunit;

namespace Galleto.Sync.Tests
{
    // Galleto.SyncV2: SyncEngineV2 run as SyncHelper runs it once the licence check has passed, on the Outlook
    // stand-in (store in a temporary folder), Radicale and a temporary database
    public class SyncEngineTests : IDisposable
    {
        private const string Calendar = "* Default Calendar Folder";

        /// <summary>
        /// The store, the database and the temp folders all live here, and Dispose deletes the lot.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galleto-sync-" + Guid.NewGuid().ToString("N"));
        private readonly RadicaleFixture server = new RadicaleFixture();
        private readonly IOutlookClient outlook;
        /// <summary>
        /// Status lines as "message name order/count", checked by the first test.
        /// </summary>
        private readonly List<string> status = new List<string>();

        public SyncEngineTests()
        {
            Environment.SetEnvironmentVariable("GALLETO_OUTLOOK_STORE", Path.Combine(dir, "store"));
            outlook = new OutlookClient();
            outlook.Logon(null);
            // Points the static connection string at this test's database before any module is
            // used.
            DbVariables.ConnectionString = "Data Source=" + Path.Combine(dir, "galleto.sqlite") + "; Version=3;";
            // Creates a table for every concrete IEntity class in the entities' assembly.
            foreach (var type in typeof(IEntity).Assembly.GetTypes().Where(t => typeof(IEntity).IsAssignableFrom(t) && t.IsClass))
                new DbHelper().CheckTableAndColumns(type);
            // SyncHelper.CheckTempFiles
            Directory.CreateDirectory(Path.Combine(dir, "tmp", "l"));
            Directory.CreateDirectory(Path.Combine(dir, "tmp", "r"));
            Directory.SetCurrentDirectory(Path.Combine(dir, "tmp"));
        }

        public void Dispose()
        {
            // Leaves the folder first so it can be deleted.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            server.Dispose();
            Directory.Delete(dir, true);
        }

        private FolderListEntity Connection(EnumDavFolderType type, string outlookFolder, EnumTransferType transfer, EnumConflictResolution? conflict = null)
        {
            // Insert returns the stored connection with its Id, which TransferLog and History use.
            // The password is stored encrypted. The 30-day window each way matches the window
            // Local and Remote read.
            return new FolderListModuleOperations().Insert(new FolderListEntity
            {
                LocalSrc = outlookFolder, RemoteSrc = type == EnumDavFolderType.Contact ? server.AddressbookUrl : server.CalendarUrl,
                RemoteDisplayName = type.ToString(), Username = RadicaleFixture.User, Password = EncryptionHelper.Encrypt(RadicaleFixture.Password),
                FolderType = type, TransferType = transfer, ConflictResolution = conflict, SyncedBefore = false,
                EnableAbnormalityCheck = true, DaysToSyncInPast = 30, DaysToSyncInFuture = 30
            });
        }

        // As SyncHelper.Run calls it
        private Task Sync(FolderListEntity folder = null)
        {
            // A null folder runs every stored connection; each status callback is kept as one
            // line.
            return new SyncEngineV2().Run(folder, (message, name, order, count) => status.Add($"{message} {name} {order}/{count}"),
                "GalleTo tests", outlook, dir, "GalleTo/1.0", true);
        }

        private string Write(EnumDavFolderType type, string uid, string title)
        {
            // One day ahead, inside the 30-day window; events and tasks get the same start and end
            // time.
            string at = DateTime.UtcNow.AddDays(1).ToString("yyyyMMdd'T'HHmmss'Z'");
            string text = type == EnumDavFolderType.Contact
                ? $"BEGIN:VCARD\r\nVERSION:3.0\r\nUID:{uid}\r\nFN:{title}\r\nN:{title};;;;\r\nEND:VCARD\r\n"
                : type == EnumDavFolderType.Task
                ? $"BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Test//EN\r\nBEGIN:VTODO\r\nUID:{uid}\r\nSUMMARY:{title}\r\nDTSTART:{at}\r\nDUE:{at}\r\nEND:VTODO\r\nEND:VCALENDAR\r\n"
                : $"BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Test//EN\r\nBEGIN:VEVENT\r\nUID:{uid}\r\nSUMMARY:{title}\r\nDTSTART:{at}\r\nDTEND:{at}\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            string file = Path.Combine(dir, uid + (type == EnumDavFolderType.Contact ? ".vcf" : ".ics"));
            File.WriteAllText(file, text);
            return file;
        }

        private Galleto.Dav.Client.Interfaces.IDavClient Dav(EnumDavFolderType type)
        {
            return HttpDavClientFactory.GetClient(type, type == EnumDavFolderType.Contact ? server.AddressbookUrl : server.CalendarUrl,
                RadicaleFixture.User, RadicaleFixture.Password, "GalleTo tests", null);
        }

        // A user's change in Outlook (its times are cut to the second, so a change comes a second after the sync)
        private async Task InOutlook(EnumDavFolderType type, string folder, string uid, string title)
        {
            await Task.Delay(1000);
            await outlook.ImportItemAsync(Write(type, uid, title), type, folder, uid, false);
        }

        // Created, or changed over the current etag
        private async Task OnServer(EnumDavFolderType type, string uid, string title)
        {
            // Looks the UID up among the server's items. If found, the item is overwritten at its
            // address and etag; if not, it is uploaded as new.
            var item = (await Dav(type).GetItemsAsync(type, 30, 30, true)).FirstOrDefault(i => i.Uid == uid);
            await Dav(type).UploadItemAsync(type, Write(type, uid, title), item?.Address, uid, item == null, item?.Etag);
        }

        // "uid title" of each item on either side
        private async Task<string[]> Local(EnumDavFolderType type, string folder)
        {
            return (await outlook.GetFolderItemsAsync(type, folder, 30, 30)).Select(i => i.Uid + " " + i.Title).OrderBy(s => s).ToArray();
        }

        private async Task<string[]> Remote(EnumDavFolderType type)
        {
            var list = new List<string>();
            foreach (var item in await Dav(type).GetItemsAsync(type, 30, 30, true))
                list.Add(item.Uid + " " + ItemContentHelper.GetItemTitle(type, await Dav(type).GetItemContentAsync(item.Address)));
            return list.OrderBy(s => s).ToArray();
        }

        // transfer_log rows of the connection: "uid filename", and "outdated" where the etag is not the server item's
        private async Task<string[]> TransferLog(FolderListEntity folder)
        {
            var rows = new TransferLogModuleOperations().SearchByFolder(folder.Id.Value);
            var remote = await Dav(folder.FolderType.Value).GetItemsAsync(folder.FolderType.Value, 30, 30, true);
            // Single requires each row's filename to be on the server exactly once. A row whose
            // etag differs from the server item's is marked outdated, as happens when a server
            // change was never downloaded.
            return rows.Select(r => r.Uid + " " + r.Filename + (remote.Single(i => i.Filename == r.Filename).Etag == r.Etag ? "" : " outdated")).OrderBy(s => s).ToArray();
        }

        // The last run's history: one sync_folder_log row for each connection, and "action uid" of its sync_item_log rows
        private string[] History(int folders)
        {
            // The run with the highest Id is the last. It must have an end date, one folder log
            // per connection, and no error state on any folder or item row.
            var run = new SyncLogModuleOperations().ReadAll().OrderBy(l => l.Id).Last();
            Assert.NotNull(run.EndDate);
            var folderLogs = new SyncFolderLogModuleOperations().SearchBySyncLogId(run.Id.Value);
            Assert.Equal(folders, folderLogs.Count);
            Assert.All(folderLogs, f => Assert.NotEqual(true, f.ErrorState));
            var items = folderLogs.SelectMany(f => new SyncItemLogModuleOperations().SearchBySyncFolderLogId(f.Id.Value)).ToList();
            Assert.All(items, i => Assert.NotEqual(true, i.ErrorState));
            return items.Select(i => i.SyncAction + " " + i.Uid).OrderBy(s => s).ToArray();
        }

        [Fact]
        public async Task FirstTwoWaySyncCopiesItemsBothWays()
        {
            var folders = new[] { EnumDavFolderType.Calendar, EnumDavFolderType.Task, EnumDavFolderType.Contact };
            foreach (var type in folders)
            {
                string local = "* Default " + (type == EnumDavFolderType.Task ? "Task" : type.ToString()) + " Folder";
                Connection(type, local, EnumTransferType.TwoWaySync);
                await outlook.ImportItemAsync(Write(type, "outlook-" + type, "From Outlook"), type, local, "outlook-" + type, false);
                await OnServer(type, "server-" + type, "From server");
            }
            // the server's contact gets a photo line with a parameter but neither TYPE nor ENCODING
            string card = Write(EnumDavFolderType.Contact, "server-Contact", "From server");
            // After the sync to Outlook and an export, this photo line is expected back with
            // TYPE=JPEG and ENCODING=b added.
            File.WriteAllText(card, File.ReadAllText(card).Replace("END:VCARD", "PHOTO;VALUE=uri:http://example.com/me.jpg\r\nEND:VCARD"));
            var contact = (await Dav(EnumDavFolderType.Contact).GetItemsAsync(EnumDavFolderType.Contact, 30, 30, true)).Single();
            // Overwrites the server's contact, at its current etag, with the version carrying the
            // photo.
            await Dav(EnumDavFolderType.Contact).UploadItemAsync(EnumDavFolderType.Contact, card, contact.Address, contact.Uid, false, contact.Etag);

            // One run covers all three connections.
            await Sync();

            foreach (var type in folders)
            {
                string local = "* Default " + (type == EnumDavFolderType.Task ? "Task" : type.ToString()) + " Folder";
                var both = new[] { "outlook-" + type + " From Outlook", "server-" + type + " From server" };
                Assert.Equal(both, await Local(type, local));
                Assert.Equal(both, await Remote(type));
                string ext = type == EnumDavFolderType.Contact ? ".vcf" : ".ics";
                // Filenames are the UID plus .ics or .vcf, for items from either side.
                Assert.Equal(new[] { $"outlook-{type} outlook-{type}{ext}", $"server-{type} server-{type}{ext}" },
                    await TransferLog(new FolderListModuleOperations().ReadAll().Single(f => f.FolderType == type)));
            }
            // Each connection creates its server item locally and its Outlook item on the server.
            Assert.Equal(folders.SelectMany(t => new[] { "CreateLocal server-" + t, "CreateRemote outlook-" + t }).OrderBy(s => s), History(3));
            // The upload step's status names the Outlook folder and the download step's names the
            // remote display name, each as 1 of 1.
            Assert.Contains("SyncingToDavServer * Default Calendar Folder 1/1", status);
            Assert.Contains("SyncingToOutlook Contact 1/1", status);
            await outlook.ExportItemAsync("server-Contact", EnumDavFolderType.Contact, "* Default Contact Folder", card);
            Assert.Contains("PHOTO;TYPE=JPEG;ENCODING=b;VALUE=uri:http://example.com/me.jpg", File.ReadAllText(card));
        }

        [Fact]
        public async Task LaterCreationsChangesAndDeletionsOnEachSideReachTheOther()
        {
            var folder = Connection(EnumDavFolderType.Calendar, Calendar, EnumTransferType.TwoWaySync);
            foreach (string uid in new[] { "o1@example.com", "o2" })
                await outlook.ImportItemAsync(Write(EnumDavFolderType.Calendar, uid, "New"), EnumDavFolderType.Calendar, Calendar, uid, false);
            foreach (string uid in new[] { "s1", "s2" })
                await OnServer(EnumDavFolderType.Calendar, uid, "New");
            // The first sync links all four items; the changes below are judged against this
            // state.
            await Sync(folder);

            await InOutlook(EnumDavFolderType.Calendar, Calendar, "o1@example.com", "Changed in Outlook");
            await OnServer(EnumDavFolderType.Calendar, "s1", "Changed on server");
            await outlook.DeleteItemAsync("o2", EnumDavFolderType.Calendar, Calendar);
            await outlook.ImportItemAsync(Write(EnumDavFolderType.Calendar, "o3", "New"), EnumDavFolderType.Calendar, Calendar, "o3", false);
            await OnServer(EnumDavFolderType.Calendar, "s3", "New");
            var s2 = (await Dav(EnumDavFolderType.Calendar).GetItemsAsync(EnumDavFolderType.Calendar, 30, 30, true)).Single(i => i.Uid == "s2");
            await Dav(EnumDavFolderType.Calendar).DeleteItemAsync(s2.Address, s2.Etag);
            // Re-read, so the engine gets the connection as stored after the first sync rather
            // than the entity Connection returned.
            await Sync(new FolderListModuleOperations().Read(folder.Id.Value));

            var expected = new[] { "o1@example.com Changed in Outlook", "o3 New", "s1 Changed on server", "s3 New" };
            Assert.Equal(expected, await Local(EnumDavFolderType.Calendar, Calendar));
            Assert.Equal(expected, await Remote(EnumDavFolderType.Calendar));
            // The UID containing "@" is stored with the filename o1%40example.ics.
            Assert.Equal(new[] { "o1@example.com o1%40example.ics", "o3 o3.ics", "s1 s1.ics", "s3 s3.ics" }, await TransferLog(folder));
            // Each change becomes one action. o2 deleted in Outlook gives DeleteRemote and s2
            // deleted on the server gives DeleteLocal. The two edits give UpdateRemote and
            // UpdateLocal, and the new items give the two creations.
            Assert.Equal(new[] { "CreateLocal s3", "CreateRemote o3", "DeleteLocal s2", "DeleteRemote o2", "UpdateLocal s1", "UpdateRemote o1@example.com" }, History(1));
        }

        // Each side's item, and a change on the source side after the first sync: only the source's reach the other side
        [Theory]
        [InlineData(EnumTransferType.OneWaySyncDownloadFromServer, new[] { "o1 From Outlook", "s1 Changed" }, new[] { "s1 From server" }, "s1 s1.ics")]
        [InlineData(EnumTransferType.OneWaySyncUploadToServer, new[] { "o1 From Outlook" }, new[] { "o1 Changed", "s1 From server" }, "o1 o1.ics outdated")]
        public async Task OneWayConnectionCopiesOneWayOnly(EnumTransferType transfer, string[] local, string[] remote, string row)
        {
            // Download only: o1 stays only in Outlook and the Outlook change to s1 is not
            // uploaded. Upload only: s1 stays only on the server and the server change to o1 is
            // not downloaded, so its transfer_log row is outdated.
            var folder = Connection(EnumDavFolderType.Calendar, Calendar, transfer);
            await outlook.ImportItemAsync(Write(EnumDavFolderType.Calendar, "o1", "From Outlook"), EnumDavFolderType.Calendar, Calendar, "o1", false);
            await OnServer(EnumDavFolderType.Calendar, "s1", "From server");
            await Sync();
            if (transfer == EnumTransferType.OneWaySyncDownloadFromServer)
                await InOutlook(EnumDavFolderType.Calendar, Calendar, "s1", "Changed");
            else
                await OnServer(EnumDavFolderType.Calendar, "o1", "Changed");
            await Sync();

            Assert.Equal(local, await Local(EnumDavFolderType.Calendar, Calendar));
            Assert.Equal(remote, await Remote(EnumDavFolderType.Calendar));
            Assert.Equal(new[] { row }, await TransferLog(folder));
            // Neither run logs any item action for a one-way connection here, so the last run's
            // history is empty.
            Assert.Empty(History(1));
        }

        [Theory]
        [InlineData(EnumConflictResolution.OutlookWins, "Changed in Outlook", "UpdateRemote o1")]
        [InlineData(EnumConflictResolution.ServerWins, "Changed on server", "UpdateLocal o1")]
        public async Task ConflictFollowsTheConnectionSetting(EnumConflictResolution resolution, string winner, string action)
        {
            var folder = Connection(EnumDavFolderType.Calendar, Calendar, EnumTransferType.TwoWaySync, resolution);
            await outlook.ImportItemAsync(Write(EnumDavFolderType.Calendar, "o1", "New"), EnumDavFolderType.Calendar, Calendar, "o1", false);
            // The first sync uploads o1, so both sides hold it before the conflicting edits.
            await Sync();
            await InOutlook(EnumDavFolderType.Calendar, Calendar, "o1", "Changed in Outlook");
            await OnServer(EnumDavFolderType.Calendar, "o1", "Changed on server");
            // Both sides have changed since the last sync, so the connection's resolution picks
            // the winner, which overwrites the other side.
            await Sync();

            Assert.Equal(new[] { "o1 " + winner }, await Local(EnumDavFolderType.Calendar, Calendar));
            Assert.Equal(new[] { "o1 " + winner }, await Remote(EnumDavFolderType.Calendar));
            // After the conflict the row is current: its etag matches the server item's.
            Assert.Equal(new[] { "o1 o1.ics" }, await TransferLog(folder));
            Assert.Equal(new[] { action }, History(1));
        }
    }
}

/*
 * Exercises the database modules against a new SQLite file for each test. xUnit creates a fresh
 * instance per test. The constructor points the static DbVariables.ConnectionString at a uniquely
 * named temp file and has DbHelper create the table for each of the six entities used; Dispose
 * deletes the file. Each test writes through a module class and reads back to check what
 * round-trips: the settings row, folder connections, transfer log searches, columns added to an
 * older table, and sync history with its search.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Galleto.Database;
using Galleto.Database.Modules;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Xunit;

namespace Galleto.Library.Tests
{
    // Galleto.Database: the modules on a temporary SQLite file, as the program points DbVariables.ConnectionString at its file
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// A GUID file name keeps each test's database apart from every other run.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sqlite");

        public DatabaseTests()
        {
            // Set before the tables are checked, because DbHelper and the modules below work on
            // whatever this static string names.
            DbVariables.ConnectionString = "Data Source=" + file + "; Version=3;";
            foreach (var type in new[] { typeof(SettingsEntity), typeof(FolderListEntity), typeof(TransferLogEntity),
                typeof(SyncLogEntity), typeof(SyncFolderLogEntity), typeof(SyncItemLogEntity) })
            {
                // Creates the entity's table or adds its missing columns; the tests below depend
                // on all six tables existing.
                new DbHelper().CheckTableAndColumns(type);
            }
        }

        public void Dispose()
        {
            // Removes the database file after each test.
            File.Delete(file);
        }

        [Fact]
        public void SettingsRowIsSavedAndReplaced()
        {
            var settings = new SettingsModuleOperations();
            settings.Insert(new SettingsEntity { Lang = EnumLanguage.German, SyncTime = "300000", EnableTLS12 = true });
            // Updating replaces the one settings row: after an insert and an update, ReadAll still
            // finds a single row holding the updated values.
            settings.Update(new SettingsEntity { Lang = EnumLanguage.French, SyncTime = "600000", ConnectivityCheckUrl = "http://127.0.0.1/" });

            var all = settings.ReadAll();
            Assert.Single(all);
            // The settings row is read with id 0.
            var read = settings.Read(0);
            Assert.Equal(EnumLanguage.French, read.Lang);
            Assert.Equal("600000", read.SyncTime);
            Assert.Equal("http://127.0.0.1/", read.ConnectivityCheckUrl);
        }

        [Fact]
        public void FolderListIsInsertedReadUpdatedAndDeleted()
        {
            var folders = new FolderListModuleOperations();
            var folder = folders.Insert(new FolderListEntity
            {
                LocalSrc = "Calendar", RemoteSrc = new Uri("http://127.0.0.1:5232/user/calendar/"), Username = "user",
                FolderType = EnumDavFolderType.Calendar, TransferType = EnumTransferType.TwoWaySync, SyncedBefore = false, DaysToSyncInPast = 60
            });
            // Insert returns the entity with the Id the database gave it, which the calls below
            // use.
            Assert.NotNull(folder.Id);

            folder.TransferType = EnumTransferType.OneWaySyncDownloadFromServer;
            folder.Ctag = "ctag-2";
            folders.Update(folder);
            // Reading back checks that the Uri, the enum and the nullable fields all round-trip.
            var read = folders.Read(folder.Id.Value);
            Assert.Equal(new Uri("http://127.0.0.1:5232/user/calendar/"), read.RemoteSrc);
            Assert.Equal(EnumTransferType.OneWaySyncDownloadFromServer, read.TransferType);
            Assert.Equal("ctag-2", read.Ctag);
            Assert.Equal(false, read.SyncedBefore);
            Assert.Equal(60, read.DaysToSyncInPast);
            // a "+" in the folder's address stays a "+"
            var plus = folders.Insert(new FolderListEntity { LocalSrc = "Tasks", RemoteSrc = new Uri("http://127.0.0.1:5232/user+work/tasks/"), FolderType = EnumDavFolderType.Task });
            Assert.Equal(new Uri("http://127.0.0.1:5232/user+work/tasks/"), folders.Read(plus.Id.Value).RemoteSrc);
            folders.Delete(plus.Id.Value);

            folders.Delete(folder.Id.Value);
            // Reading a deleted id gives null rather than throwing.
            Assert.Null(folders.Read(folder.Id.Value));
            Assert.Empty(folders.ReadAll());
        }

        [Fact]
        public void TransferLogIsSearchedByUidFolderAndFilename()
        {
            var log = new TransferLogModuleOperations();
            var modified = new DateTime(2024, 5, 6, 7, 8, 9);
            log.Insert(new TransferLogEntity { Uid = "uid-1", Etag = "e1", FolderListId = 1, Filename = "a.ics", LastModified = modified, TransferToLocal = true });
            log.Insert(new TransferLogEntity { Uid = "uid-1", Etag = "e2", FolderListId = 2, Filename = "b.ics" });
            log.Insert(new TransferLogEntity { Uid = "uid-2", Etag = "e3", FolderListId = 1, Filename = "c.ics" });

            // Two rows share uid-1 across folders 1 and 2; narrowing the search to folder 1 leaves
            // one row.
            Assert.Equal(2, log.SearchByUid("uid-1").Count);
            var one = Assert.Single(log.SearchByUidAndFolder("uid-1", 1));
            // The stored time is compared exactly after the round trip.
            Assert.Equal(modified, one.LastModified);
            Assert.Equal(true, one.TransferToLocal);
            // Folder 1 holds a.ics and c.ics; only c.ics matches, and it belongs to uid-2.
            Assert.Equal("uid-2", Assert.Single(log.SearchByFolderAndFilename(1, "c.ics")).Uid);
            Assert.Equal("e2", Assert.Single(log.SearchByFilename("b.ics")).Etag);

            one.Etag = "e1b";
            log.Update(one);
            Assert.Equal("e1b", log.Read(one.Id.Value).Etag);

            // Deleting by folder removes the a.ics and c.ics rows and leaves folder 2's b.ics.
            log.DeleteByFolder(1);
            Assert.Empty(log.SearchByFolder(1));
            Assert.Single(log.SearchByFolder(2));
        }

        [Fact]
        public void MissingColumnsAreAddedToAnOlderTable()
        {
            using (var connection = new SQLiteConnection(DbVariables.ConnectionString))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // Replaces transfer_log with a two-column table, so CheckTableAndColumns has
                    // to add the missing columns before Insert can write Filename.
                    cmd.CommandText = "DROP TABLE transfer_log; CREATE TABLE transfer_log (id INTEGER NOT NULL, uid TEXT, PRIMARY KEY(id))";
                    cmd.ExecuteNonQuery();
                }
            }
            new DbHelper().CheckTableAndColumns(typeof(TransferLogEntity));

            var log = new TransferLogModuleOperations();
            log.Insert(new TransferLogEntity { Uid = "uid-1", Filename = "a.ics" });
            // Searching on an added column shows it exists and was written.
            Assert.Equal("uid-1", Assert.Single(log.SearchByFilename("a.ics")).Uid);
        }

        [Fact]
        public void SyncHistoryIsWrittenAndSearched()
        {
            var runs = new SyncLogModuleOperations();
            var folderLogs = new SyncFolderLogModuleOperations();
            var itemLogs = new SyncItemLogModuleOperations();
            var start = new DateTime(2024, 5, 6, 10, 0, 0);

            // Insert returns the run with its Id, which the folder log below refers to.
            var run = runs.Insert(new SyncLogEntity { StartDate = start });
            run.EndDate = start.AddMinutes(1);
            runs.Update(run);
            runs.Insert(new SyncLogEntity { StartDate = start.AddHours(1) }); // a run that synced no folder
            var folderLog = folderLogs.Insert(new SyncFolderLogEntity
            {
                SyncLogId = run.Id, LocalSrc = "Calendar", RemoteSrc = new Uri("http://127.0.0.1:5232/user/calendar/"),
                RemoteDisplayName = "Work", FolderType = EnumDavFolderType.Calendar, TransferType = EnumTransferType.TwoWaySync, StartDate = start
            });
            itemLogs.Insert(new SyncItemLogEntity { SyncFolderLogId = folderLog.Id, Uid = "uid-1", Title = "Meeting", SyncAction = EnumSyncAction.CreateLocal });
            itemLogs.Insert(new SyncItemLogEntity { SyncFolderLogId = folderLog.Id, Uid = "uid-2", Title = "Lunch", SyncAction = EnumSyncAction.UpdateRemote, ErrorState = true });

            Assert.Equal(start.AddMinutes(1), runs.Read(run.Id.Value).EndDate);
            Assert.Equal("Work", Assert.Single(folderLogs.SearchBySyncLogId(run.Id.Value)).RemoteDisplayName);
            Assert.Equal(2, itemLogs.SearchBySyncFolderLogId(folderLog.Id.Value).Count);
            // One row per distinct local folder; there is only one folder log here.
            Assert.Equal("Calendar", Assert.Single(folderLogs.ReadDistinctOutlookFolder()).LocalSrc);

            // Only the fifth argument, the run's day, is set, with every flag false. The first
            // run's folder log is found, and its counts come from its item logs: one CreateLocal
            // and one UpdateRemote.
            var found = Assert.Single(folderLogs.Search(null, null, null, null, start.Date, null, false, false, false, false));
            Assert.Equal(folderLog.Id, found.Id);
            Assert.Equal(1, found.ItemCountCreatedOnLocal);
            Assert.Equal(1, found.ItemCountUpdatedOnRemote);
            // Filtering by folder, display name, type, transfer type and the item title "Lunch",
            // with the first and last flags set, still matches the single folder log.
            Assert.Single(folderLogs.Search("Calendar", "Work", EnumDavFolderType.Calendar, EnumTransferType.TwoWaySync, null, "Lunch", true, false, false, true));
            // With only the third flag set, nothing matches here.
            Assert.Empty(folderLogs.Search(null, null, null, null, null, null, false, false, true, false));

            // Deleting by folder log removes both item rows.
            itemLogs.DeleteSyncFolderLogs(folderLog.Id.Value);
            Assert.Empty(itemLogs.SearchBySyncFolderLogId(folderLog.Id.Value));
        }
    }
}

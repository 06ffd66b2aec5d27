/*
 * Drives OutlookClient against a store in a temporary folder named by the GALLETO_OUTLOOK_STORE
 * variable. Each test imports iCalendar or vCard files made by Write, then lists, exports or
 * deletes them and checks UIDs, titles and dates. A fresh instance per test sets the variable and
 * logs on, and Dispose deletes the folder. The tests cover replacing an item by its sync UID, the
 * UIDs given to items imported without one, and the date window used when listing folder items.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galleto.Outlook.Client.Clients;
using Galleto.Outlook.Client.Interfaces;
using Galleto.Types.Enums;
using Xunit;

namespace Galleto.Outlook.Tests
{
    // Galleto.Outlook.Client: OutlookClient on the Outlook stand-in, with its store in a temporary folder
    public class OutlookClientTests : IDisposable
    {
        /// <summary>
        /// The default folders' names as the client addresses them.
        /// </summary>
        private const string Calendar = "* Default Calendar Folder";
        private const string Tasks = "* Default Task Folder";

        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly IOutlookClient client;

        public OutlookClientTests()
        {
            // Set before OutlookClient is created, pointing it at a store inside this test's
            // folder.
            Environment.SetEnvironmentVariable("GALLETO_OUTLOOK_STORE", Path.Combine(dir, "store"));
            client = new OutlookClient();
            client.Logon(null);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // An event or task at that time (a task without time has no dates), or a contact
        private string Write(EnumDavFolderType type, string uid, string title, DateTime? at = null)
        {
            // Times are written in UTC with the Z suffix; without at, the item gets no start line
            // and no end line.
            string start = at.HasValue ? "DTSTART:" + at.Value.ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\n" : "";
            // Tasks take DUE and events DTEND, one hour after the start.
            string end = at.HasValue ? (type == EnumDavFolderType.Task ? "DUE:" : "DTEND:") + at.Value.AddHours(1).ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\n" : "";
            string component = type == EnumDavFolderType.Task ? "VTODO" : "VEVENT";
            string text = type == EnumDavFolderType.Contact
                ? "BEGIN:VCARD\r\nVERSION:3.0\r\nUID:" + uid + "\r\nFN:" + title + "\r\nN:" + title + ";;;;\r\nEND:VCARD\r\n"
                : "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Test//EN\r\nBEGIN:" + component + "\r\nUID:" + uid + "\r\nSUMMARY:" + title + "\r\n" + start + end + "END:" + component + "\r\nEND:VCALENDAR\r\n";
            // A random file name in the test folder; Dispose removes it with everything else.
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N"));
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void ProfilesAreListed()
        {
            Assert.Equal(new[] { "Outlook" }, client.GetMapiProfiles());
            Assert.True(client.OutlookSession.LoggedOn);
        }

        [Theory]
        [InlineData(EnumDavFolderType.Calendar, Calendar)]
        [InlineData(EnumDavFolderType.Task, Tasks)]
        [InlineData(EnumDavFolderType.Contact, "* Default Contact Folder")]
        [InlineData(EnumDavFolderType.Calendar, "Work")]
        public async Task ItemIsImportedListedReplacedExportedAndDeleted(EnumDavFolderType type, string folder)
        {
            // Only the custom folder has to be created; the default folders are there after logon.
            if (folder == "Work") ((OutlookClient)client).CreateFolder(folder, type);
            // One day ahead falls inside the 7-day window read back below.
            DateTime at = DateTime.UtcNow.AddDays(1);
            await client.ImportItemAsync(Write(type, "uid-1", "First", at), type, folder, "uid-1", false);
            // Importing with the same sync UID replaces the first item rather than adding a
            // second. The returned time must equal the item's listed last-modified time.
            DateTime second = await client.ImportItemAsync(Write(type, "uid-1", "Second", at), type, folder, "uid-1", false);

            // The window covers 7 days back and 7 days ahead of now.
            var item = Assert.Single(await client.GetFolderItemsAsync(type, folder, 7, 7));
            Assert.Equal("uid-1", item.Uid);
            Assert.Equal("Second", item.Title);
            Assert.Equal(second, item.LastModified);

            string exported = Path.Combine(dir, "exported");
            await client.ExportItemAsync("uid-1", type, folder, exported);
            string text = File.ReadAllText(exported);
            Assert.Contains("UID:uid-1", text);
            Assert.Contains(type == EnumDavFolderType.Contact ? "FN:Second" : "SUMMARY:Second", text);
            // Contacts have no date, so their export is only checked to close its card. Other
            // types must keep DTSTART at the imported time, to the second.
            Assert.Contains(type == EnumDavFolderType.Contact ? "END:VCARD" : "DTSTART:" + at.ToString("yyyyMMdd'T'HHmmss'Z'"), text);

            await client.DeleteItemAsync("uid-1", type, folder);
            Assert.Empty(await client.GetFolderItemsAsync(type, folder, 7, 7));
        }

        [Fact]
        public async Task ItemsWithoutUidAreStampedAndADuplicateUidIsRenamed()
        {
            // imported as the Outlook items window does: no sync UID
            string file = Write(EnumDavFolderType.Calendar, "same", "Event", DateTime.UtcNow);
            // No sync UID is passed, so the client assigns one. The same file imported twice must
            // still give two items with distinct UIDs, one of them keeping "same".
            await client.ImportItemAsync(file, EnumDavFolderType.Calendar, Calendar);
            await client.ImportItemAsync(file, EnumDavFolderType.Calendar, Calendar);
            await client.ImportItemAsync(Write(EnumDavFolderType.Task, "task", "Task"), EnumDavFolderType.Task, Tasks);

            var events = (await client.GetFolderItemsAsync(EnumDavFolderType.Calendar, Calendar, 7, 7)).Select(i => i.Uid).OrderBy(u => u).ToList();
            var task = Assert.Single(await client.GetFolderItemsAsync(EnumDavFolderType.Task, Tasks, 7, 7)).Uid;

            Assert.Contains("same", events);
            Assert.Equal(2, events.Distinct().Count());
            // The task's UID from its file is not kept by this import.
            Assert.NotEqual("task", task);
            // Listing again gives the same UIDs, so the assigned ones are stored and not made up
            // for each listing.
            Assert.Equal(events, (await client.GetFolderItemsAsync(EnumDavFolderType.Calendar, Calendar, 7, 7)).Select(i => i.Uid).OrderBy(u => u));
            Assert.Equal(task, Assert.Single(await client.GetFolderItemsAsync(EnumDavFolderType.Task, Tasks, 7, 7)).Uid);
        }

        [Fact]
        public async Task FolderItemsAreThoseOfTheDateWindow()
        {
            // Items go 10 days back, 2 days ahead and 40 days ahead. They are listed below with a
            // window of 5 days back and 30 ahead, so only the 2-day items are inside.
            foreach (int days in new[] { -10, 2, 40 })
            {
                await client.ImportItemAsync(Write(EnumDavFolderType.Calendar, "event" + days, "Event", DateTime.UtcNow.AddDays(days)), EnumDavFolderType.Calendar, Calendar, "event" + days);
                await client.ImportItemAsync(Write(EnumDavFolderType.Task, "task" + days, "Task", DateTime.UtcNow.AddDays(days)), EnumDavFolderType.Task, Tasks, "task" + days);
            }
            // A task with no dates is still listed with the window's tasks.
            await client.ImportItemAsync(Write(EnumDavFolderType.Task, "undated", "Task"), EnumDavFolderType.Task, Tasks, "undated");
            // a task that started before the window and has no due date is outside it
            string started = Write(EnumDavFolderType.Task, "started", "Task", DateTime.UtcNow.AddDays(-40));
            // Removes the DUE line, leaving only the start 40 days back.
            File.WriteAllText(started, Regex.Replace(File.ReadAllText(started), "DUE:.*\r\n", ""));
            await client.ImportItemAsync(started, EnumDavFolderType.Task, Tasks, "started");

            Assert.Equal(new[] { "event2" }, (await client.GetFolderItemsAsync(EnumDavFolderType.Calendar, Calendar, 5, 30)).Select(i => i.Uid));
            // task2 and undated match; task-10, task40 and started fall outside the window.
            Assert.Equal(new[] { "task2", "undated" }, (await client.GetFolderItemsAsync(EnumDavFolderType.Task, Tasks, 5, 30)).Select(i => i.Uid).OrderBy(u => u));
        }
    }
}

/*
 * Integration tests for the DAV clients made by HttpDavClientFactory, run against one Radicale
 * server that RadicaleFixture starts and shares among all tests in the class. The first test
 * checks the connection with the right password and with a wrong one. The second searches from the
 * server root and expects the fixture's Work calendar and People address book. The theory takes
 * one event and one contact through upload, listing, update and delete, and checks that a stale
 * ETag makes both update and delete fail. Because the collections are shared, each item is deleted
 * at the end and the collection is checked to be empty again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Galleto.Dav.Client;
using Galleto.Types.Enums;
using Xunit;

namespace Galleto.Dav.Tests
{
    /// <summary>
    /// The DAV jobs through HttpDavClientFactory's clients against Radicale.
    /// </summary>
    public class DavClientTests : IClassFixture<RadicaleFixture>
    {
        private readonly RadicaleFixture server;

        public DavClientTests(RadicaleFixture server)
        {
            this.server = server;
        }

        [Fact]
        public async Task TestConnection_RightAndWrongPassword()
        {
            var calendar = await HttpDavClientFactory.GetClient(EnumDavFolderType.Calendar, server.CalendarUrl, RadicaleFixture.User, RadicaleFixture.Password, "GalleTo", null).TestConnectionAsync();
            Assert.True(calendar.IsResourceValid);
            Assert.True(calendar.IsAccessSupported);
            Assert.False(calendar.IsReadOnly);
            Assert.True(calendar.DoesFolderSupportReportQuery);

            var contacts = await HttpDavClientFactory.GetClient(EnumDavFolderType.Contact, server.AddressbookUrl, RadicaleFixture.User, RadicaleFixture.Password, "GalleTo", null).TestConnectionAsync();
            Assert.True(contacts.IsResourceValid);
            Assert.True(contacts.IsAccessSupported);
            Assert.False(contacts.IsReadOnly);

            var refused = await HttpDavClientFactory.GetClient(EnumDavFolderType.Calendar, server.CalendarUrl, RadicaleFixture.User, "wrong", "GalleTo", null).TestConnectionAsync();
            // NotEqual(true, …) passes on false, and also on null if the property allows it, so a
            // refused login may show up as either.
            Assert.NotEqual(true, refused.IsResourceValid);
        }

        [Fact]
        public async Task SearchRemoteFolders_FromServerRoot_FindsCalendarAndAddressbook()
        {
            var calendars = await HttpDavClientFactory.GetClient(EnumDavFolderType.Calendar, server.Root, RadicaleFixture.User, RadicaleFixture.Password, "GalleTo", null).SearchRemoteFoldersAsync();
            var addressbooks = await HttpDavClientFactory.GetClient(EnumDavFolderType.Contact, server.Root, RadicaleFixture.User, RadicaleFixture.Password, "GalleTo", null).SearchRemoteFoldersAsync();

            Assert.Contains(calendars, f => f.FolderType == EnumDavFolderType.Calendar && f.FolderURL == server.CalendarUrl && f.DisplayName == "Work");
            // The same calendar URL is expected a second time, listed as a Task folder.
            Assert.Contains(calendars, f => f.FolderType == EnumDavFolderType.Task && f.FolderURL == server.CalendarUrl);
            // The fixture makes exactly one address book, so exactly one folder must come back.
            var addressbook = Assert.Single(addressbooks);
            Assert.Equal(EnumDavFolderType.Contact, addressbook.FolderType);
            Assert.Equal(server.AddressbookUrl, addressbook.FolderURL);
            Assert.Equal("People", addressbook.DisplayName);
        }

        [Theory]
        [InlineData(EnumDavFolderType.Calendar)]
        [InlineData(EnumDavFolderType.Contact)]
        public async Task Items_CreateListUpdateDelete_GuardedByEtags(EnumDavFolderType type)
        {
            // The culture is saved so the finally block can restore it for the tests that run
            // afterwards.
            var culture = CultureInfo.CurrentCulture;
            // the REPORT time range must not follow the user's calendar (Thai years are 543 ahead)
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            // GetTempFileName creates an empty file; its body is rewritten before each upload, and
            // the file is removed in finally.
            string file = Path.GetTempFileName();
            try
            {
                var url = type == EnumDavFolderType.Contact ? server.AddressbookUrl : server.CalendarUrl;
                var client = HttpDavClientFactory.GetClient(type, url, RadicaleFixture.User, RadicaleFixture.Password, "GalleTo", null);
                string uid = Guid.NewGuid().ToString();

                File.WriteAllText(file, Content(type, uid, "First"));
                // The first upload creates the item under the given file name and returns the ETag
                // the server gave it.
                string etag = await client.UploadItemAsync(type, file, filename: uid + ".tmp");
                // Once the item exists, uploading the same UID again with the fifth argument true
                // must throw a WebException.
                await Assert.ThrowsAsync<WebException>(() => client.UploadItemAsync(type, file, null, uid, true, null));

                // The event starts one day ahead (see Content), which must fall within the range
                // the two 30s give. Single also requires the collection to hold nothing but this
                // item.
                var item = Assert.Single(await client.GetItemsAsync(type, 30, 30, true));
                Assert.Equal(uid, item.Uid);
                Assert.Equal(etag, item.Etag);

                File.WriteAllText(file, Content(type, uid, "Second"));
                // The update sends the item's address and its current ETag, and must get back a
                // different ETag.
                string newEtag = await client.UploadItemAsync(type, file, item.Address, uid, false, etag);
                Assert.NotEqual(etag, newEtag);
                Assert.Contains("Second", await client.GetItemContentAsync(item.Address));
                // After the update the first ETag is stale, so updating or deleting with it must
                // both be refused.
                await Assert.ThrowsAsync<WebException>(() => client.UploadItemAsync(type, file, item.Address, uid, false, etag));
                await Assert.ThrowsAsync<WebException>(() => client.DeleteItemAsync(item.Address, etag));

                await client.DeleteItemAsync(item.Address, newEtag);
                Assert.Empty(await client.GetItemsAsync(type, 30, 30));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        /// <summary>
        /// Builds either a vCard 3.0 with UID, FN and N, or a VEVENT that starts 24 hours from now
        /// in UTC and lasts one hour. The times are formatted in the invariant culture, so the
        /// th-TH culture the theory sets does not change the years written.
        /// </summary>
        private static string Content(EnumDavFolderType type, string uid, string name)
        {
            if (type == EnumDavFolderType.Contact)
                return $"BEGIN:VCARD\r\nVERSION:3.0\r\nUID:{uid}\r\nFN:{name}\r\nN:{name};;;;\r\nEND:VCARD\r\n";

            string start = DateTime.UtcNow.AddDays(1).ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            string end = DateTime.UtcNow.AddDays(1).AddHours(1).ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            // DTSTAMP reuses the start time, because the test only needs it to be a valid UTC
            // time.
            return $"BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//GalleTo//Tests//EN\r\nBEGIN:VEVENT\r\nUID:{uid}\r\nDTSTAMP:{start}\r\n"
                + $"DTSTART:{start}\r\nDTEND:{end}\r\nSUMMARY:{name}\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
        }
    }
}

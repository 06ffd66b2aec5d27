/*
 * Implements the same client contract through the Independentsoft WebDAV library, sending every
 * call through WebdavConnectionProvider instead of building DAV XML requests itself. Items are
 * recognised by an .ics or .vcf ending, and item contents pass through a temporary file. Uploads
 * hand the create-or-update choice and the version tag to the provider. Each call reads the
 * connection properties at the moment it runs.
 */
using Independentsoft.Webdav;
using Galleto.Dav.Client.DavRequests;
using Galleto.Dav.Client.Helpers;
using Galleto.Dav.Client.Interfaces;
using Galleto.Dav.Client.Providers;
using Galleto.Logger;
using Galleto.Types.CustomTypes;
using Galleto.Types.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Galleto.Dav.Client.Clients
{
    [Obsolete]
    public partial class WebdavClient : IDavClient
    {
        public Uri Url { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public string UserAgent { get; set; }
        public System.Net.WebProxy Proxy { get; set; }

        public WebdavClient(Uri url, String username, String password, String userAgent, System.Net.WebProxy proxy)
        {
            this.Url = url;
            this.Username = username;
            this.Password = password;
            this.UserAgent = userAgent;
            this.Proxy = proxy;
        }

        public async Task<List<DavItem>> GetItemsAsync(EnumDavFolderType folderType, int daysToSyncInPast, int daysToSyncInFuture,
            Boolean includeUIDs = false)
        {
            var items = new List<DavItem>();
            var responseItems = await new WebdavConnectionProvider().ListAsync(this.Url, this.Username, this.Password,
                    this.UserAgent, this.Proxy);

            if (responseItems != null && responseItems.Length > 0)
            {
                foreach (ResourceInfo item in responseItems)
                {
                    // Only calendar and contact files count as items, so other resources in the
                    // listing are skipped. The etag is taken from the GetETag property that the
                    // listing returns.
                    if (item.Address.EndsWith(".ics") || item.Address.EndsWith(".vcf"))
                    {
                        Uri uri = new Uri(item.Address);
                        // The escape characters should be removed and escaped as spaces are not handled with aws webdav servers
                        string filename = Uri.EscapeDataString(Path.GetFileName(uri.LocalPath));
                        string etag = item.Properties[DavProperty.GetETag].Value;

                        items.Add(new DavItem() { Address = uri, Filename = filename, Etag = etag });
                    }
                }
            }
            return items;
        }

        public async Task<String> GetItemContentAsync(Uri itemUrl)
        {
            var result = String.Empty;

            String tempFile;
            // The download goes to a uniquely named file in the temp folder. It is read with its
            // encoding detected from any byte order mark, and deleted afterwards.
            var filePath = tempFile = Path.GetTempPath() + Guid.NewGuid().ToString() + ".temp";
            filePath = tempFile;
            try
            {
                await new WebdavConnectionProvider().DownloadAsync(itemUrl, this.Username, this.Password,
                    this.UserAgent, this.Proxy, filePath);

                using (StreamReader streamReader = new StreamReader(filePath, true))
                {
                    result = streamReader.ReadToEnd();
                    streamReader.Dispose();
                }
            }
            finally
            {
                File.Delete(filePath);
            }

            return result;
        }

        public async Task<String> UploadItemAsync(EnumDavFolderType folderType, string filePath, Uri itemUrl, String filename, Boolean? isCreate, String etag)
        {
            // AddressBook folders get .vcf and text/vcard; every other folder type is treated as a
            // calendar with .ics and text/calendar.
            var fileExtension = (folderType == EnumDavFolderType.AddressBook) ? ".vcf" : ".ics";

            if (itemUrl == null)
            {
                itemUrl = DavHelper.CombineUris(this.Url, Path.GetFileNameWithoutExtension(filename) + fileExtension);
            }

            var contentType = (folderType == EnumDavFolderType.AddressBook) ? "text/vcard; charset=utf-8" : "text/calendar; charset=utf-8";
            // Both the folder URL and the item URL go to the provider, along with isCreate and
            // etag unchanged, and the provider's result is returned as is.
            var providerResult = await new WebdavConnectionProvider().UploadAsync(this.Url, itemUrl, this.Username, this.Password,
                this.UserAgent, this.Proxy, contentType, filePath, isCreate, etag);

            return providerResult;
        }

        public async Task DeleteItemAsync(Uri itemUrl, String etag)
        {
            await new WebdavConnectionProvider().DeleteAsync(itemUrl, this.Username, this.Password,
                this.UserAgent, this.Proxy);
        }

        /// <summary>
        /// Returns true only when the existence check completes with status 207 (Multi-Status). Any
        /// exception, or any other status, yields false.
        /// </summary>
        Boolean IsFolderResourceValid()
        {
            try
            {
                Resource res = new WebdavConnectionProvider().GetWebdavResource(Url, Username, Password,
                UserAgent, Proxy);

                res.Exists();

                if (res.HttpWebResponse.StatusCode == (System.Net.HttpStatusCode)207)
                {
                    return true;
                }
            }
            catch { }        
            return false;
        }
    }
}

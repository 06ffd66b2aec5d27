/*
 * Implements the HTTP side of the DAV client contract that calendar and address book clients
 * share. Subclasses supply the file extension, the content type and the folder checks. This base
 * class sends every request through a new HttpConnectionProvider and reads the multistatus XML
 * replies with XPath. Each call reads the connection settings from the public properties when it
 * runs, so no other state is kept between requests. Item writes rely on version tags: uploads send
 * If-None-Match or If-Match and return the server's new tag, and deletes send the caller's tag in
 * If-Match. Every XPath query depends on the D, C, A and E prefixes registered in
 * GetXmlNamespaceManager.
 */
using Galleto.Dav.Client.DavRequests;
using Galleto.Dav.Client.Helpers;
using Galleto.Dav.Client.Interfaces;
using Galleto.Dav.Client.Providers;
using Galleto.Dav.Client.WebdavRequests;
using Galleto.Logger;
using Galleto.Types.CustomTypes;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using Galleto.Types.Internal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;

namespace Galleto.Dav.Client.Clients
{
    public abstract class HttpClient : IDavClient
    {
        protected abstract String ResponseDataType { get; }
        /// <summary>
        /// Must include the leading dot, because it is appended to a bare file name to build new
        /// item URLs ("event" + ".ics"). It is also the suffix that decides which hrefs in a
        /// listing count as items.
        /// </summary>
        protected abstract String FileExtension { get; }
        /// <summary>
        /// Sent as the Content-Type of every PUT in UploadItemAsync.
        /// </summary>
        protected abstract string ContentType { get;}
        protected abstract Uri AutoDiscoveryUrl { get; }

        public Uri Url { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String UserAgent { get; set; }
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Stores the connection settings without checking them. Each request reads these
        /// properties when it is sent, so changing Url or the credentials later affects every
        /// following call.
        /// </summary>
        public HttpClient(Uri url, String username, String password, String userAgent, IWebProxy proxy)
        {
            this.Url = url;
            this.Username = username;
            this.Password = password;
            this.UserAgent = userAgent;
            this.Proxy = proxy;
        }

        protected abstract Task<Boolean> IsFolderResourceValid();
        protected abstract Task<Boolean> IsAccessSupported();
        protected abstract Task<Boolean> DoesFolderSupportReportQuery();

        public abstract Task<DavFolderConnection> TestConnectionAsync();
        public abstract Task<List<DavFolder>> SearchRemoteFoldersAsync(Boolean autoDiscover = false);
        public abstract Task<List<DavItem>> GetItemsAsync(EnumDavFolderType folderType, int daysToSyncInPast, int daysToSyncInFuture,
            Boolean includeUIDs = false);

        /// <summary>
        /// Asks for the folder's displayname property and returns its text. It returns an empty
        /// string when the reply has no such element or the element is empty; request and XML
        /// errors are not caught here and reach the caller.
        /// </summary>
        public async Task<String> GetFolderDisplaynameAsync()
        {
            var result = String.Empty;

            HttpConnectionProvider connectionProvider = new HttpConnectionProvider();
            var responseDoc = await connectionProvider.GetHttpResponseXml(this.Url, this.Username, this.Password,
                this.Proxy, this.UserAgent, new DisplaynameDavRequest(), false, null);
            var xmlNamespaceManager = this.GetXmlNamespaceManager(responseDoc);

            var node = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:displayname",
                xmlNamespaceManager);

            if (node != null && !String.IsNullOrEmpty(node.InnerText))
            {
                result = node.InnerText;
            }

            return result;
        }

        public async Task<int?> GetFolderHexaColorAsync()
        {
            // This fallback is returned when the reply has no calendar-color element or when
            // anything fails, so this method never actually returns null.
            var result = -8355712;

            try
            {
                var responseDoc = await new HttpConnectionProvider().GetHttpResponseXml(this.Url, Username, Password, this.Proxy, UserAgent,
                    new CalendarColorDavRequest(), false, null);
                var xmlNamespaceManager = this.GetXmlNamespaceManager(responseDoc);

                var node = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/E:calendar-color",
                    xmlNamespaceManager);

                if (node != null)
                {
                    // A malformed value makes HexToColor throw, and the catch below turns that
                    // into the fallback.
                    result = this.HexToColor(node.InnerText);
                }
            }
            catch(Exception ex)
            {
                AppLogger.Instance.LogException(ex);
            }
            return result;
        }

        public async Task SetFolderHexaColorAsync(int argb)
        {
            try
            {
                // Moves the alpha byte from the top to the bottom to get RRGGBBAA. For argb
                // 0x11223344, argb << 8 is 0x22334400, the top byte is 0x11, and the result is
                // "22334411". For negative values the & 255 strips the sign bits that >> 24
                // carries in, and Convert.ToString prints two's complement digits.
                string hex = Convert.ToString(argb << 8 | (255 & (argb >> 24)), 16);
                // Padding keeps leading zero bytes: argb 1 gives "100", which is sent as
                // "#00000100". HexToColor reads this layout back into the same ARGB value.
                string color = $"#{hex.PadLeft(8, '0')}";
                (await new HttpConnectionProvider().GetHttpResponse(this.Url, Username, Password, this.Proxy, UserAgent,
                    new CalendarColorSetDavRequest() { NewColorHex = color }, false, null)).Close();
            }
            catch(Exception ex)
            {
                // Failures are logged and swallowed, so the caller cannot tell whether the colour
                // changed.
                AppLogger.Instance.Log("Could not change folder color");
                AppLogger.Instance.LogException(ex);
            }      
        }

        /// <summary>
        /// A plain GET of one item whose body is returned as text; exceptions from the provider are
        /// not caught here.
        /// </summary>
        public async Task<String> GetItemContentAsync(Uri itemUrl)
        {
            Dictionary<String, String> headers = new Dictionary<string, string> {{"Translate", "f"}};
            var result = await new HttpConnectionProvider().GetHttpResponseString(itemUrl, this.Username, this.Password,
                this.Proxy, this.UserAgent, "GET", null, null, null, null, false, headers);

            return result;
        }

        /// <summary>
        /// Sends the file with PUT and returns the server's new etag. The conditional header,
        /// chosen from isCreate and etag, decides whether the server may only create the item, must
        /// match an existing version, or is given no condition.
        /// </summary>
        public async Task<String> UploadItemAsync(EnumDavFolderType folderType, string filePath, Uri itemUrl = null, String filename = null, Boolean? isCreate = null, String etag = null)
        {
            String etagResult = null;
            var headers = new Dictionary<string, string>();


            if (itemUrl == null)
            {
                // Without an item URL, the name is filename's stem plus FileExtension under the
                // folder URL; for example "abc.tmp" becomes "abc.ics" when FileExtension is
                // ".ics".
                itemUrl = DavHelper.CombineUris(this.Url, Path.GetFileNameWithoutExtension(filename) + this.FileExtension);
            }

            // true means create only (If-None-Match: *). null lets the existence probe decide: a
            // missing item is created with If-None-Match, while an existing one falls through both
            // branches and is overwritten with no condition. false means update only, guarded by
            // If-Match. Because of the short-circuit, ItemExists is called only when isCreate is
            // null.
            if (isCreate == true || (isCreate != false && !await this.ItemExists(itemUrl)))
            {
                headers.Add("If-None-Match", "*");
            }
            else if (isCreate == false)
            {
                if (String.IsNullOrEmpty(etag))
                {
                    // Thrown before any request is sent.
                    throw new Exception("Etag can not be null");
                }
                headers.Add("If-Match", etag);
            }

            // Added in every case, after the conditional header has been chosen.
            headers.Add("Translate", "f");                  
            using var response = await new HttpConnectionProvider().GetHttpResponse(itemUrl, this.Username, this.Password, this.Proxy, this.UserAgent,
                "PUT", this.ContentType, null, filePath, null, false, headers);

            // Only 201, 204 and 200 count as success.
            if (response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NoContent && response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Can not upload to server. Status code: " + response.StatusCode);
            }

            // When the PUT reply carries no Etag header, a separate getetag property request is
            // made. If that also yields nothing, the method throws even though the upload already
            // happened.
            etagResult = response.GetResponseHeader("Etag");
            if (String.IsNullOrEmpty(etagResult))
            {
                ActiveLogger.Instance.Log("Cannot get etag from response header. Sending getetag request...", LogLevel.Warning);
                var xml = await new HttpConnectionProvider().GetHttpResponseXml(itemUrl, Username, Password, Proxy, UserAgent, new GetEtagDavRequest(), false);

                var namespaceManager = GetXmlNamespaceManager(xml);
                var getEtagNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:getetag", namespaceManager);

                if (getEtagNode == null || String.IsNullOrEmpty(getEtagNode.InnerText))
                {
                    throw new Exception("Cannot get etag from response header");
                }
                etagResult = getEtagNode.InnerText;
            }

            return etagResult;
        }


        public async Task DeleteItemAsync(Uri itemUrl, string etag)
        {
            // The delete only succeeds if the caller's tag still matches on the server. Any status
            // other than 204, 200 or 202 becomes an exception.
            var headers = new Dictionary<string, string>() { { "If-Match", etag } };
            using var response = await new HttpConnectionProvider().GetHttpResponse(itemUrl, this.Username, this.Password, this.Proxy, this.UserAgent,
                "DELETE", null, null, null, null, false, headers);

            if (!response.StatusCode.Equals(HttpStatusCode.NoContent) && !response.StatusCode.Equals(HttpStatusCode.OK)
                && !response.StatusCode.Equals(HttpStatusCode.Accepted))
            {
                throw new Exception("Item can not be deleted!");
            }
        }

        /// <summary>
        /// Reads the current user's privileges on Url and returns true when writing looks
        /// impossible.
        /// </summary>
        protected async Task<Boolean> IsFolderReadOnly()
        {
            var xml = await new HttpConnectionProvider().GetHttpResponseXml(this.Url, this.Username, this.Password, this.Proxy,
                this.UserAgent, new CurrentUserPrivilegeSetDavRequest(), false);

            var xmlNamespaceManager = this.GetXmlNamespaceManager(xml);
            var writeNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-privilege-set/D:privilege/D:write",
                xmlNamespaceManager);
            var writeContentNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-privilege-set/D:privilege/D:write-content",
                xmlNamespaceManager);
            var bindNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-privilege-set/D:privilege/D:bind",
                xmlNamespaceManager);
            var unbindNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-privilege-set/D:privilege/D:unbind",
                xmlNamespaceManager);
            var allNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-privilege-set/D:privilege/D:all",
                xmlNamespaceManager);

            // The all or the write privilege on its own means writable. Otherwise the folder
            // counts as writable only when write-content, bind and unbind are all present; for
            // example, write-content plus bind without unbind gives read-only.
            if (allNode != null || writeNode != null)
            {
                return false;
            }

            return writeContentNode == null || bindNode == null || unbindNode == null;
        }

        /// <summary>
        /// Registers the prefixes used by every XPath in this class: D for WebDAV, C for CalDAV, A
        /// for CardDAV, and E for the namespace that holds calendar-color. The manager is built
        /// over the given document's name table.
        /// </summary>
        protected XmlNamespaceManager GetXmlNamespaceManager(XmlDocument doc)
        {
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(doc.NameTable);
            xmlnsManager.AddNamespace("D", "DAV:");
            xmlnsManager.AddNamespace("C", "urn:ietf:params:xml:ns:caldav");
            xmlnsManager.AddNamespace("A", "urn:ietf:params:xml:ns:carddav");
            xmlnsManager.AddNamespace("E", "http://apple.com/ns/ical/");
            return xmlnsManager;
        }

        /// <summary>
        /// Returns a list of DavItem from an XML doc
        /// </summary>
        protected async Task<List<DavItem>> GetItemsListFromResponseXml(Uri url, String username, String password, XmlDocument doc, Boolean includeUIDs = false)
        {
            XmlNamespaceManager xmlnsManager = this.GetXmlNamespaceManager(doc);
            XmlNodeList xnList = doc.SelectNodes("/D:multistatus/D:response", xmlnsManager);
            List<DavItem> listDavItems = new List<DavItem>(xnList.Count);

            if (xnList != null && xnList.Count > 0)
            {
                for (int i = 0; i < xnList.Count; i++)
                {
                    var hrefNode = xnList[i].SelectSingleNode("D:href", xmlnsManager);
                    // Only hrefs ending in FileExtension are kept, so other entries in the listing
                    // are skipped. For example, href "/cal/my%20event.ics" resolves against url to
                    // a Uri whose LocalPath ends in "my event.ics", and the stored Filename is
                    // escaped again to "my%20event.ics".
                    if (hrefNode != null && !String.IsNullOrEmpty(hrefNode.InnerText) && hrefNode.InnerText.EndsWith(this.FileExtension))
                    {
                        // Href subpath can contain the base path and should be removed
                        Uri uri = new Uri(url, hrefNode.InnerText);
                        // The escape characters should be removed and escaped as spaces are not handled with aws webdav servers
                        string filename = Uri.EscapeDataString(Path.GetFileName(uri.LocalPath));

                        String etag = String.Empty;
                        var getEtagNode = xnList[i].SelectSingleNode("D:propstat/D:prop/D:getetag", xmlnsManager);

                        if (getEtagNode != null && !String.IsNullOrEmpty(getEtagNode.InnerText))
                        {
                            etag = getEtagNode.InnerText;
                        }
                        listDavItems.Add(new DavItem() { Address = uri, Filename = filename, Etag = etag });

                        // Each UID costs one GET of the item body, awaited one after another
                        // inside the loop, so listing time grows with the number of items. Last()
                        // is the item that was just added.
                        if(includeUIDs)
                        {
                            var content = await this.GetItemContentAsync(uri);
                            String uid = ItemContentHelper.GetPropertyValueOfItem(content, "UID:", true);
                            listDavItems.Last().Uid = uid;
                        }
                    }
                }
            }

            return listDavItems;
        }

        /// <summary>
        /// Parses "#RRGGBB" or "#RRGGBBAA" into an ARGB int; any length other than 8 keeps alpha at
        /// 255, so "#FF0000" gives 0xFFFF0000. An empty string after removing '#' returns the
        /// fallback. Fewer than six digits or non-hex characters throw after the failure is logged.
        /// </summary>
        protected int HexToColor(String hex)
        {
            var argb = -8355712;

            try
            {
                hex = hex.Replace("#", "");

                if(!String.IsNullOrEmpty(hex))
                {
                    byte a = 255, r = 255, g = 255, b = 255;

                    r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                    g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                    b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

                    if (hex.Length == 8)
                    {
                        a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                    }

                    // When a is 128 or more, a << 24 sets the sign bit, so such colours come out
                    // as negative ints.
                    argb = (a << 24 | r << 16 | g << 8 | b);
                }
            }
            catch(Exception)
            {
                AppLogger.Instance.Log("Cannot convert hex to color");
                throw;
            }

            return argb;
        }

        /// <summary>
        /// Sends OPTIONS to url and looks for option among the comma-separated tokens of every DAV
        /// response header, trimmed and compared without case. For example, the header "1, 2,
        /// calendar-access" matches "Calendar-Access" but not "calendar".
        /// </summary>
        protected async Task<Boolean> HasOption(Uri url, String username, String password, String option)
        {
            var response = await new HttpConnectionProvider()
                .GetHttpResponseHeaders(url, username, password, this.Proxy, this.UserAgent,
                    "OPTIONS", "application/xml", "", null, 0, false, null);

            var headerValues = response.GetValues("DAV");
            return headerValues != null && headerValues.Length > 0 && headerValues.Any(value => value.Split(',').Select(o => o.Trim()).Any(op => String.Compare(op, option, StringComparison.OrdinalIgnoreCase) == 0));
        }

        /// <summary>
        /// Maps the resourcetype children of the reply to flags: a reply with both collection and
        /// calendar gives Calendar | Collection. None is kept only when none of the three is
        /// found.
        /// </summary>
        protected async Task<EnumDavFolderResourceType> GetFolderResourceType(Uri url, String username, String password)
        {
            var xml = await new HttpConnectionProvider().GetHttpResponseXml(url, username, password, this.Proxy, this.UserAgent, new AllPropDavRequest(), false);
            var xmlNamespaceManager = GetXmlNamespaceManager(xml);

            var addressBookNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:resourcetype/A:addressbook", xmlNamespaceManager);
            var calendarNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:resourcetype/C:calendar", xmlNamespaceManager);
            var collectionNode = xml.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:resourcetype/D:collection", xmlNamespaceManager);

            var result = EnumDavFolderResourceType.None;
            result |= (addressBookNode != null) ? EnumDavFolderResourceType.Addressbook : EnumDavFolderResourceType.None;
            result |= (calendarNode != null) ? EnumDavFolderResourceType.Calendar : EnumDavFolderResourceType.None;
            result |= (collectionNode != null) ? EnumDavFolderResourceType.Collection : EnumDavFolderResourceType.None;

            if (result.HasFlag(EnumDavFolderResourceType.Calendar) || result.HasFlag(EnumDavFolderResourceType.Collection) || result.HasFlag(EnumDavFolderResourceType.Addressbook))
            {
                result &= ~EnumDavFolderResourceType.None;
            }
            return result;
        }

        /// <summary>
        /// Checks whether the supported-report-set lists a given report. reportSetNamespace must be
        /// one of the prefixes registered in GetXmlNamespaceManager, such as C for a CalDAV report,
        /// or the XPath evaluation throws.
        /// </summary>
        protected async Task<Boolean> HasSupportedReportSet(Uri url, String username, String password, String reportSetNamespace, String reportSet)
        {
            var responseDoc = await new HttpConnectionProvider().GetHttpResponseXml(url, username, password, this.Proxy, this.UserAgent, new SupportedReportSetDavRequest(), false);
            XmlNamespaceManager xmlnsManager = this.GetXmlNamespaceManager(responseDoc);
            var supportedReportNode = responseDoc.SelectSingleNode($"/D:multistatus/D:response/D:propstat/D:prop/D:supported-report-set/D:supported-report/D:report/{reportSetNamespace}:{reportSet}",
                xmlnsManager);
            return supportedReportNode != null;
        }

        /// <summary>
        /// Finds the node that names the user's principal. It tries current-user-principal, then
        /// principal-URL, and then the same two properties at the path taken from
        /// principal-collection-set. It can return null when all of these are missing.
        /// </summary>
        protected async Task<XmlNode> GetCurrentUserPrincipal(Uri url, String username, String password)
        {
            var responseDoc = await new HttpConnectionProvider().GetHttpResponseXml(url, username, password, this.Proxy, this.UserAgent, new CurrentUserPrincipalDavRequest(), false);
            XmlNamespaceManager xmlnsManager = this.GetXmlNamespaceManager(responseDoc);

            var userPrincipalNode = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-principal", xmlnsManager);
            if (userPrincipalNode == null || String.IsNullOrEmpty(userPrincipalNode.InnerText))
            {
                // try <principal-URL/> for the case <current-user-principal/> is missing
                userPrincipalNode = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:principal-URL", xmlnsManager);
            }

            // Mixing up user and calendar paths is a common mistake, especially for hosted servers which use /.well-known/caldav to access calendars.
            // Try to repair such broken server configuration by using the PrincipalCollectionSetDavRequest instead
            if ((userPrincipalNode == null || String.IsNullOrEmpty(userPrincipalNode.InnerText)))
            {
                responseDoc =
                    await new HttpConnectionProvider().GetHttpResponseXml(url, username, password,
                        this.Proxy, this.UserAgent, new PrincipalCollectionSetDavRequest(), false);

                var principalCollectionSetNode = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:principal-collection-set", xmlnsManager);
                // When there is no principal-collection-set, the request is repeated at url's own
                // path and query.
                var relativePathToPrincipal = principalCollectionSetNode != null ? principalCollectionSetNode.InnerText : url.PathAndQuery;

                responseDoc =
                   await new HttpConnectionProvider().GetHttpResponseXml(DavHelper.CombineUris(url, relativePathToPrincipal, true), username, password,
                       this.Proxy, this.UserAgent, new CurrentUserPrincipalDavRequest(), false);

                xmlnsManager = GetXmlNamespaceManager(responseDoc);

                // retry the <current-user-principal/> check
                userPrincipalNode = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:current-user-principal", xmlnsManager);
                if (userPrincipalNode == null)
                {
                    // retry with <principal-URL/>
                    userPrincipalNode = responseDoc.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/D:principal-URL", xmlnsManager);
                }
            }

            return userPrincipalNode;
        }


        #region Helper methods
        /// <summary>
        /// Probes url with a DAV request and treats only a 404 reply as absence; any successful
        /// reply means the item exists. Every other failure, including a WebException that has no
        /// response, is rethrown to the caller.
        /// </summary>
        protected async Task<Boolean> ItemExists(Uri url)
        {
            var result = true;
            try
            {
                var httpConnectionProvider = new HttpConnectionProvider();
                using var responseMessage = await httpConnectionProvider.GetHttpResponse(url, this.Username, this.Password, this.Proxy, this.UserAgent,
                    new GetLastModifiedDateDavRequest(), false);
            }
            catch (WebException ex)
            {
                if (ex.Response == null)
                {
                    throw;
                }

                if (!((HttpWebResponse)ex.Response).StatusCode.Equals(HttpStatusCode.NotFound))
                {
                    throw;
                }

                result = false;
            }
            catch(Exception)
            {
                throw;
            }

            return result;
        }
        #endregion
    }
}

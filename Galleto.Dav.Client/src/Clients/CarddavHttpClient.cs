/*
 * Implements the address-book side of the shared WebDAV client. It supplies the vCard element
 * name, file extension, content type and well-known discovery path that the base class works with.
 * It also fills in the connection test, folder search and item download. Folder search walks three
 * lookups: the current user principal, then its addressbook-home-set, then the list of collections
 * under that home, keeping only collections whose resource type is addressbook. The connection
 * test logs and swallows every error, while the search and download turn 404, 401 and 405 server
 * replies into GalletoException messages and rethrow everything else.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading.Tasks;
using Galleto.Dav.Client.Helpers;
using System.Net;
using Galleto.Dav.Client.DavRequests;
using Galleto.Dav.Client.Interfaces;
using Galleto.Dav.Client.Providers;
using Galleto.Types.Enums;
using Galleto.Types.CustomTypes;
using Galleto.Types.Exceptions;

namespace Galleto.Dav.Client.Clients
{
    public class CarddavHttpClient : HttpClient, IDavClient
    {
        /// <summary>
        /// address-data is the CardDAV element that carries each contact's vCard text in a
        /// multistatus reply.
        /// </summary>
        protected override string ResponseDataType => "address-data";
        protected override string FileExtension => ".vcf";
        protected override string ContentType => "text/vcard; charset=utf-8";
        /// <summary>
        /// GetLeftPart(UriPartial.Authority) keeps only the scheme, host and port of Url, so any
        /// path on the configured address is dropped before /.well-known/carddav is appended.
        /// </summary>
        protected override Uri AutoDiscoveryUrl => new Uri($"{Url.GetLeftPart(UriPartial.Authority)}/.well-known/carddav");

        public CarddavHttpClient(Uri url, string username, string password, string userAgent, IWebProxy proxy ) : base(url, username, password, userAgent, proxy)
        {
        }

        /// <summary>
        /// Method returns true if server url returning correct resource type
        /// </summary>
        protected override async Task<bool> IsFolderResourceValid()
        {
            // HasFlag tests only the Addressbook bit, so a resource that reports other types as
            // well still counts as valid.
            EnumDavFolderResourceType folderResourceType = await GetFolderResourceType(Url, Username, Password);
            return folderResourceType.HasFlag(EnumDavFolderResourceType.Addressbook);
        }

        /// <summary>
        /// Method returns true if server supports addressbook access
        /// </summary>
        /// <returns></returns>
        protected override async Task<bool> IsAccessSupported()
        {
            // The probe always targets the configured Url, never the auto-discovery address.
            return await HasOption(Url, Username, Password, "addressbook");
        }

        protected override async Task<bool> DoesFolderSupportReportQuery()
        {
            // "A" is the prefix under which addressbook-query is looked for in the folder's
            // supported report set.
            return await HasSupportedReportSet(Url, Username, Password, "A", "addressbook-query");
        }

        public override async Task<DavFolderConnection> TestConnectionAsync()
        {
            // Any exception in the probes below is logged and the partly filled object is still
            // returned, so callers see unset flags instead of an exception.
            DavFolderConnection conn = new DavFolderConnection();
            try
            {
                conn.IsResourceValid = await IsFolderResourceValid();


                // Access and read-only checks run only for a valid addressbook; for any other
                // resource those fields keep the values a new DavFolderConnection starts with.
                if (conn.IsResourceValid == true)
                {
                    conn.IsAccessSupported = await IsAccessSupported();
                    conn.IsReadOnly = await IsFolderReadOnly();
                }
            }
            catch (Exception ex)
            {
                ActiveLogger.Instance.LogException(ex);
            }
            return conn;
        }


        /// <summary>
        /// Method searches folders on carddav server. First method gets current principal then goes trough explicit addressbook urls.
        /// </summary>
        /// <param name="autoDiscover">Use the autoDiscoveryUrl if true</param>
        /// <returns></returns>
        public override async Task<List<DavFolder>> SearchRemoteFoldersAsync(bool autoDiscover = false)
        {
            List<DavFolder> folders = new List<DavFolder>();

            try
            {

                // davUrl is the base that every server-supplied path below is combined with; it
                // is also the address the principal is looked up against.
                Uri davUrl = autoDiscover ? AutoDiscoveryUrl : Url;
                HttpConnectionProvider prov = new HttpConnectionProvider();

                // Get supported url collections for current-user-principal
                XmlNode principal = await GetCurrentUserPrincipal(davUrl, Username, Password);

                // The principal is looked up against davUrl, so the discovery address is used when
                // autoDiscover is true; a missing or empty principal ends the search with an empty list.
                if (principal != null && !string.IsNullOrEmpty(principal.InnerText))
                {

                    // get home url
                    XmlDocument xd = await prov.GetHttpResponseXml(DavHelper.CombineUris(davUrl, principal.InnerText, true, false),
                        Username,
                        Password, Proxy, UserAgent, new AddressbookHomeSetDavRequest());

                    // Get addressbook-home-set
                    XmlNode homeset = xd.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/A:addressbook-home-set", GetXmlNamespaceManager(xd));
                    // Without a home set nothing more is requested and the empty list is returned.
                    if (homeset != null && !string.IsNullOrEmpty(homeset.InnerText))
                    {

                        XmlDocument cards = await prov.GetHttpResponseXml(DavHelper.CombineUris(davUrl, homeset.InnerText, true, false), Username, Password, Proxy, UserAgent, new AddressbookListDavRequest());
                        XmlNamespaceManager ns = GetXmlNamespaceManager(cards);
                        // Each response element describes one collection under the home set, which
                        // may include the home set itself; the resourcetype test further down
                        // drops anything that is not an addressbook.
                        XmlNodeList ndl = cards.SelectNodes("/D:multistatus/D:response", ns);
                        foreach (XmlElement node in ndl)
                        {
                            // The type is fixed up front because every folder kept here is an
                            // address book, and no colour is ever read for contacts.
                            DavFolder folder = new DavFolder() { FolderType = EnumDavFolderType.Contact };

                            // get folder url
                            XmlNode xfolderurl = node.SelectSingleNode("D:href", ns);
                            // Responses without an href are skipped entirely, even if they carry a
                            // display name.
                            if (xfolderurl != null && !string.IsNullOrEmpty(xfolderurl.InnerText))
                            {
                                // get folder desplay name
                                XmlNode xfolderdisplayname = node.SelectSingleNode("D:propstat/D:prop/D:displayname", ns);
                                if (xfolderdisplayname != null && !string.IsNullOrEmpty(xfolderdisplayname.InnerText))
                                {
                                    folder.DisplayName = xfolderdisplayname.InnerText;
                                }

                                // try to combine uri, sometimes server returns url paths with some formatting errors - very fucked up server side coding
                                if (DavHelper.IsAbsoluteUrl(xfolderurl.InnerText))
                                {
                                    // An absolute href is reduced to its path and query, so the
                                    // folder always points at davUrl's host rather than whatever
                                    // host the server echoed back.
                                    folder.FolderURL = DavHelper.CombineUris(davUrl, (new Uri(xfolderurl.InnerText)).PathAndQuery, true, true);
                                }
                                else
                                {
                                    folder.FolderURL = DavHelper.CombineUris(davUrl, xfolderurl.InnerText, true, true);
                                }

                                // add folder only if it is an addressbook

                                if (node.SelectSingleNode("D:propstat/D:prop/D:resourcetype/A:addressbook", ns)!=null)
                                {
                                    
                                    folders.Add(folder);
                                }
                            }
                        }
                    }
                }

                return folders;
            }
            catch (WebException ex)
            {

                // A rethrow from this catch is not caught by the general catch below, so
                // WebExceptions are logged exactly once, here.
                AppLogger.Instance.LogException(ex);
                HttpWebResponse resp = ex.Response as HttpWebResponse;
                if (resp != null)
                {
                    switch (resp.StatusCode)
                    {
                        case HttpStatusCode.NotFound:
                            throw new GalletoException("Url not found. Please check the server Url.", "UrlNotFoundMessage", true);
                        case HttpStatusCode.Unauthorized:
                            throw new GalletoException("Can not authorized. Please check the username and password.", "UnauthorizedMessage", true);
                        case HttpStatusCode.MethodNotAllowed:
                            throw new GalletoException("Enable PROPFIND http method on server", "HttpPROPFINDnotEnabled", true);
                        default:
                            // throw; rethrows the original WebException with its stack trace
                            // intact for any other status code.
                            throw;
                    }
                }
                else
                {
                    // A WebException with no HTTP response, such as a failed name lookup or a
                    // timeout, is passed on unchanged.
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Other failures, such as XML parsing errors or a malformed absolute href rejected
                // by new Uri, are logged and rethrown unchanged.
                AppLogger.Instance.LogException(ex);
                throw;
            }

        }


        public override async Task<List<DavItem>> GetItemsAsync(EnumDavFolderType folderType, int daysToSyncInPast, int daysToSyncInFuture, bool includeUIDs = false)
        {
            try
            {
                // Get server response as xml
                HttpConnectionProvider prov = new HttpConnectionProvider();
                // The whole address book is fetched in one request to the configured Url, and the
                // XML is handed to the base-class parser along with includeUIDs.
                XmlDocument xdoc = await prov.GetHttpResponseXml(Url, Username, Password, Proxy, UserAgent, new AddressbookItemsDavRequest(), true);
                // Parse xml response
                return await GetItemsListFromResponseXml(Url, Username, Password, xdoc, includeUIDs);
            }
            catch (WebException ex)
            {
                // Unlike the folder search, this path logs nothing before mapping the status code.
                HttpWebResponse resp = ex.Response as HttpWebResponse;
                if (resp != null)
                {
                    switch (resp.StatusCode)
                    {
                        case HttpStatusCode.NotFound:
                            throw new GalletoException("Url not found. Please check the server Url.", "UrlNotFoundMessage", true);
                        case HttpStatusCode.Unauthorized:
                            throw new GalletoException("Can not authorized. Please check the username and password.", "UnauthorizedMessage", true);
                        case HttpStatusCode.MethodNotAllowed:
                            throw new GalletoException("Enable PROPFIND http method on server", "HttpPROPFINDnotEnabled", true);
                        default:
                            throw;
                    }
                }
                else
                {
                    throw;
                }
            }
        }
    }
}

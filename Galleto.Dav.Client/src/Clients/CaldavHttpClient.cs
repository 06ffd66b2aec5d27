/*
 * Implements the calendar side of the shared WebDAV client. It supplies the iCalendar element
 * name, file extension, content type and well-known caldav path for the base class. The connection
 * test adds a check that the folder supports the calendar-query report. Folder search follows the
 * same chain as for address books: principal, then calendar-home-set, then the collections under
 * it. It then reads each calendar's supported component set to decide whether it holds events,
 * tasks or both, and splits a mixed calendar into two folders. Item download sends one calendar
 * query filtered by component type and a day window, then passes the reply to the base-class
 * parser.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading.Tasks;
using Galleto.Dav.Client.Helpers;
using Galleto.Types.Enums;
using Galleto.Types.CustomTypes;
using Galleto.Types.Exceptions;
using System.Net;
using Galleto.Dav.Client.DavRequests;
using Galleto.Dav.Client.Interfaces;
using Galleto.Dav.Client.Providers;

namespace Galleto.Dav.Client.Clients
{
    /// <summary>
    /// Implementation og http caldav client. 
    /// </summary>
    public class CaldavHttpClient : HttpClient, IDavClient
    {
        /// <summary>
        /// calendar-data is the CalDAV element that carries each item's iCalendar text in a
        /// multistatus reply.
        /// </summary>
        protected override string ResponseDataType => "calendar-data";
        protected override string FileExtension => ".ics";
        protected override string ContentType => "text/calendar; charset=utf-8";
        /// <summary>
        /// Only the scheme, host and port of Url survive here, so any path on the configured
        /// address is replaced by /.well-known/caldav.
        /// </summary>
        protected override Uri AutoDiscoveryUrl => new Uri($"{Url.GetLeftPart(UriPartial.Authority)}/.well-known/caldav");

        public CaldavHttpClient(Uri url, string username, string password, string userAgent, IWebProxy proxy) : base(url, username, password, userAgent, proxy)
        {
        }

        /// <summary>
        /// Method returns true if server url returning correct resource type
        /// </summary>
        protected override async Task<bool> IsFolderResourceValid()
        {
            EnumDavFolderResourceType folderResourceType = await GetFolderResourceType(Url, Username, Password);
            // Only the Calendar bit is tested, so a resource with extra types still passes.
            return folderResourceType.HasFlag(EnumDavFolderResourceType.Calendar);
        }

        /// <summary>
        /// Method returns true if server supports calendar access
        /// </summary>
        /// <returns></returns>
        protected override async Task<bool> IsAccessSupported()
        {
            // calendar-access is the option a CalDAV server advertises; it is checked against the
            // configured Url only.
            return  await HasOption(Url, Username, Password , "calendar-access");
        }

        protected override async Task<bool> DoesFolderSupportReportQuery()
        {
            // "C" is the namespace prefix under which calendar-query is looked for in the folder's
            // supported report set.
            return await HasSupportedReportSet(Url, Username, Password, "C", "calendar-query");
        }

        /// <summary>
        /// Method returns DavFolderConnection class indicating is server connected in specific Url supports all caldav features and url string 
        /// </summary>
        public override async Task<DavFolderConnection> TestConnectionAsync()
        {
            // Whatever probe throws is logged and stops the later probes, so the returned object
            // can be only partly filled.
            DavFolderConnection conn = new DavFolderConnection();
            try
            {
                conn.IsResourceValid = await IsFolderResourceValid();
                

                // The three follow-up probes run only when the URL is a calendar; this client
                // alone fills DoesFolderSupportReportQuery.
                if (conn.IsResourceValid == true)
                {
                    conn.IsAccessSupported = await IsAccessSupported();
                    conn.IsReadOnly = await IsFolderReadOnly();
                    conn.DoesFolderSupportReportQuery = await DoesFolderSupportReportQuery();                
                }
            }
            catch (Exception ex)
            {
                ActiveLogger.Instance.LogException(ex);
            }
            return conn;
        }
        
        /// <summary>
        /// Method searches folders on caldav server. First method gets current principal then goes trough explicit calendar urls.
        /// Caldav server can support vtodo, vevent or both.
        /// </summary>
        /// <param name="autoDiscover">Use the autoDiscoveryUrl if true</param>
        /// <returns></returns>
        public override async Task<List<DavFolder>> SearchRemoteFoldersAsync(bool autoDiscover = false)
        {
            List<DavFolder> folders = new List<DavFolder>();

            try
            {
                
                // Every href and home path below is combined with davUrl, so auto-discovery
                // changes the host and port the folder URLs end up with.
                Uri davUrl = autoDiscover ? AutoDiscoveryUrl : Url;
                HttpConnectionProvider prov = new HttpConnectionProvider();
                
                // Get supported url collections for current-user-principal
                XmlNode principal = await GetCurrentUserPrincipal(davUrl, Username, Password);

                // The principal is requested from davUrl, so autoDiscover applies to it; no
                // principal means an empty result.
                if(principal != null && !string.IsNullOrEmpty(principal.InnerText))
                {

                    // get home url
                    XmlDocument xd = await prov.GetHttpResponseXml(DavHelper.CombineUris(davUrl, principal.InnerText, true, false),
                        Username,
                        Password, Proxy, UserAgent, new CalendarHomeSetDavRequest());

                    // Get calendar-home-set
                    XmlNode homeset = xd.SelectSingleNode("/D:multistatus/D:response/D:propstat/D:prop/C:calendar-home-set", GetXmlNamespaceManager(xd));
                    // A missing or empty calendar-home-set also yields an empty list without
                    // further requests.
                    if(homeset!= null && !string.IsNullOrEmpty(homeset.InnerText))
                    {
                        
                        XmlDocument cals = await prov.GetHttpResponseXml(DavHelper.CombineUris(davUrl, homeset.InnerText, true, false), Username, Password, Proxy , UserAgent, new CalendarListDavRequest());
                        XmlNamespaceManager ns = GetXmlNamespaceManager(cals);
                        // Each response is one collection under the home set; only those whose
                        // resourcetype contains a calendar element go on to be classified.
                        XmlNodeList ndl = cals.SelectNodes("/D:multistatus/D:response", ns);
                        foreach(XmlElement node in ndl)
                        {
                            // FolderType is left unset here because it is decided only after the
                            // component set has been read.
                            DavFolder folder = new DavFolder();

                            // get folder url
                            XmlNode xfolderurl = node.SelectSingleNode("D:href", ns);
                            // Entries without an href are ignored even if they have a name.
                            if(xfolderurl!=null && !string.IsNullOrEmpty(xfolderurl.InnerText))
                            {
                                // get folder desplay name
                                XmlNode xfolderdisplayname = node.SelectSingleNode("D:propstat/D:prop/D:displayname", ns);
                                if(xfolderdisplayname!=null && !string.IsNullOrEmpty(xfolderdisplayname.InnerText))
                                {
                                    folder.DisplayName = xfolderdisplayname.InnerText;
                                }

                                // try to combine uri, sometimes server returns url paths with some formatting errors - very fucked up server side coding
                                if (DavHelper.IsAbsoluteUrl(xfolderurl.InnerText))
                                {
                                    // An absolute href is cut down to path and query so the folder
                                    // always points at davUrl's host.
                                    folder.FolderURL = DavHelper.CombineUris(davUrl ,(new Uri(xfolderurl.InnerText)).PathAndQuery,true,true);
                                }
                                else
                                {
                                    folder.FolderURL = DavHelper.CombineUris(davUrl, xfolderurl.InnerText, true, true);
                                }

                                // get calendar type, dataevent,todo or both
                                
                                if (node.SelectSingleNode("D:propstat/D:prop/D:resourcetype/C:calendar", ns)!=null)
                                {
                                    // Both flags start false and are switched on by the component
                                    // names found; a calendar listing VEVENT and VTODO sets both.
                                    bool todo = false;
                                    bool dataevent = false;
                                    // get supported calendar types
                                    XmlNodeList xfoldercompset =node.SelectNodes("D:propstat/D:prop/C:supported-calendar-component-set/C:comp", ns);
                                    // When the server sends no component set, both flags stay
                                    // false and none of the three add branches below matches, so
                                    // the calendar is not listed.
                                    if (xfoldercompset != null && xfoldercompset.Count > 0)
                                    {
                                        foreach (XmlNode xComponentSet in xfoldercompset)
                                        {
                                            // comp elements without a name, or with an empty one,
                                            // are skipped; names are compared in lower case, so
                                            // VEVENT and vevent both match.
                                            if (xComponentSet.Attributes["name"] != null && !string.IsNullOrEmpty(xComponentSet.Attributes["name"].Value))
                                            {
                                                if (xComponentSet.Attributes["name"].Value.ToLower() == "vtodo")
                                                {
                                                    todo = true;
                                                }

                                                if (xComponentSet.Attributes["name"].Value.ToLower() == "vevent")
                                                {
                                                    dataevent = true;
                                                }
                                            }
                                        }
                                    }
                                    // get folder color
                                    XmlNode fldcolor = node.SelectSingleNode("D:propstat/D:prop/E:calendar-color", ns);
                                    // The colour text is passed as-is to HexToColor and is read
                                    // only for calendars that passed the resourcetype check.
                                    if(fldcolor!=null)
                                    {
                                        folder.Color = HexToColor(fldcolor.InnerText);
                                    }

                                    // add folder
                                    if (todo && !dataevent)
                                    {
                                        // Only VTODO was found, so the collection is listed as a
                                        // task folder.
                                        folder.FolderType = EnumDavFolderType.Task;
                                        folders.Add(folder);
                                    }
                                    else if (!todo && dataevent)
                                    {
                                        // Only VEVENT was found, so the collection is listed as an
                                        // event calendar.
                                        folder.FolderType = EnumDavFolderType.Calendar;
                                        folders.Add(folder);
                                    }
                                    else if (todo && dataevent)
                                    {
                                        // if server caldav server supports todo and event create 2 separate folders
                                        folder.FolderType = EnumDavFolderType.Calendar;
                                        // A mixed collection is first added as an event calendar.
                                        folders.Add(folder);
                                        // A second, separate DavFolder copies the URL, name and
                                        // colour, so both entries point at the same server
                                        // collection but can be changed on their own.
                                        DavFolder tasks_folder = new DavFolder();
                                        tasks_folder.DisplayName = folder.DisplayName;
                                        tasks_folder.FolderURL = folder.FolderURL;
                                        tasks_folder.FolderType = EnumDavFolderType.Task;
                                        tasks_folder.Color = folder.Color;
                                        folders.Add(tasks_folder);
                                    }      
                                    
                                }
                            }
                        }
                    }
                }

                // The list can hold more entries than the server returned collections, because
                // mixed calendars appear twice.
                return folders;
            }
            catch (WebException ex)
            {

                // Only this catch logs a WebException; rethrows from it skip the general catch
                // below.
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
                            // Folder search reports a 405 as PROPFIND being disabled, while item
                            // download below reports it as REPORT.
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
            catch (Exception ex)
            {
                // Non-web failures such as XML errors or a malformed href are logged and rethrown
                // as they are.
                AppLogger.Instance.LogException(ex);
                throw;
            }
            
        }


        /// <summary>
        /// folderType picks the component filter: Calendar fetches VEVENT items and Tasks fetches
        /// VTODO, each with the same past and future day counts.
        /// </summary>
        public override async Task<List<DavItem>> GetItemsAsync(EnumDavFolderType folderType, int daysToSyncInPast, int daysToSyncInFuture, bool includeUIDs = false)
        {
            try
            {
                // xdoc is assigned by exactly one of the two branches for the Calendar and Tasks
                // folder types.
                XmlDocument xdoc = null; 
                // Get server response as xml
                HttpConnectionProvider prov = new HttpConnectionProvider();
                if (folderType == EnumDavFolderType.Calendar)
                {
                     // The day counts go unchanged into the request; for example, 30 and 90 ask
                     // for events in a window of 30 days back and 90 days ahead.
                     xdoc = await prov.GetHttpResponseXml(Url, Username, Password, Proxy, UserAgent, new CalendarItemsDavRequest { ItemType = "VEVENT", DaysToSyncInPast = daysToSyncInPast,DaysToSyncInFuture = daysToSyncInFuture }, true);
                    
                }
                else if (folderType == EnumDavFolderType.Task)
                {
                    xdoc = await prov.GetHttpResponseXml(Url, Username, Password, Proxy, UserAgent, new CalendarItemsDavRequest { ItemType = "VTODO", DaysToSyncInPast = daysToSyncInPast, DaysToSyncInFuture = daysToSyncInFuture }, true);
                    
                }
                  // Parse xml response
                return await GetItemsListFromResponseXml(Url, Username, Password, xdoc, includeUIDs);
            }
            catch (WebException ex)
            {
                // Nothing is logged here; 404 and 401 get the same messages as in the folder
                // search, and 405 names the REPORT method.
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
                            throw new GalletoException("Enable REPORT http method on server", "HttpREPORTnotEnabled", true);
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

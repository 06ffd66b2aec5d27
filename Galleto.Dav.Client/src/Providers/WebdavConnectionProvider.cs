/*
 * Wraps a WebDAV library's Resource object to delete, upload, download and list items.
 * GetWebdavResource builds a fresh session with Basic and Digest credentials for each call, and
 * each async method runs the library's blocking calls inside Task.Run on a new provider instance.
 * Upload chooses a conditional header from isCreate and the ETag and returns the new ETag. The
 * list path refuses to list when the server clock is more than two days off.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using Independentsoft.Webdav;

using Galleto.Dav.Client.Helpers;
using Galleto.Dav.Client.Interfaces.Providers;
using Galleto.Logger;

namespace Galleto.Dav.Client.Providers
{
    /// <summary>
    /// Initializes a session to create a webdav resource object
    /// </summary>
    public class WebdavConnectionProvider : IWebdavConnectionProvider
    {
        /// <summary>
        /// Both Basic and Digest are registered for the same URL, so either challenge can be
        /// answered. Timeout is 50000 ms, and Address is the absolute form of the URL.
        /// </summary>
        public Resource GetWebdavResource(Uri url, String username, String password,String userAgent, WebProxy proxy)
        {
            WebdavSession session = null;

            NetworkCredential credential = new NetworkCredential(username, password);
            CredentialCache credentialCache = new CredentialCache();
            credentialCache.Add(url, "Basic", credential);
            credentialCache.Add(url, "Digest", credential);

            if (proxy == null)
            {
                session = new WebdavSession(credentialCache);
            }
            else
            {
                session = new WebdavSession(credentialCache, proxy);
            }

            return new Resource(session)
            {
                Timeout = 50000,
                UserAgent = userAgent,
                Address = url.AbsoluteUri
            };

        }

        /// <summary>
        /// Deletes the resource at the URL; any exception from the library faults the returned
        /// task.
        /// </summary>
        public Task DeleteAsync(Uri url, string username, string password, string userAgent, WebProxy proxy)
        {
            return Task.Run(() =>
            {
                var resource = new WebdavConnectionProvider().GetWebdavResource(
                                url, username, password, userAgent, proxy);
                resource.Delete(url.AbsoluteUri);
            });
        }

        /// <summary>
        /// Uploads filePath to itemUrl and returns the ETag the server assigns. The resource for
        /// the upload is built for folderUrl, while the upload target and the ETag lookup use
        /// itemUrl.
        /// </summary>
        public Task<string> UploadAsync(Uri folderUrl, Uri itemUrl, string username, string password, string userAgent,
                WebProxy proxy, string contentType, string filePath, bool? isCreate, string etag)
        {
            return Task.Run(() =>
            {
                string etagUploaded = null;
                string[] requestHeaders = new string[0];
                Resource resource = new WebdavConnectionProvider().GetWebdavResource(
                        folderUrl, username, password, userAgent, proxy);

                // With isCreate null, Exists is called on the folder-based resource, and
                // If-None-Match:* is sent only when it reports false; otherwise the upload carries
                // no condition.
                if (!isCreate.HasValue)
                {
                    if (!resource.Exists())
                    {
                        requestHeaders = new string[] { "If-None-Match:*" };
                    }
                }
                else
                {
                    if (isCreate == true)
                    {
                        // If-None-Match:* makes the server refuse the upload when the item already
                        // exists.
                        requestHeaders = new string[] { "If-None-Match:*" };
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(etag))
                            throw new Exception("Etag can not be null");

                        // If-Match makes the server refuse the update unless the stored ETag still
                        // equals this one, so an empty ETag is rejected before any request is
                        // sent.
                        requestHeaders = new string[] { "If-Match:" + etag };
                    }
                }

                resource.ContentType = contentType;
                resource.RequestHeader = requestHeaders;
                resource.Upload(itemUrl.AbsoluteUri, filePath);

                // Only 201 Created and 204 No Content count as success, so a 200 OK reply also
                // throws here.
                if (resource.HttpWebResponse.StatusCode != HttpStatusCode.Created
                     && resource.HttpWebResponse.StatusCode != HttpStatusCode.NoContent)
                {
                    throw new Exception("Can not upload to server. Status code: " + (int)resource.HttpWebResponse.StatusCode);
                }

                etagUploaded = resource.HttpWebResponse.GetResponseHeader("Etag");

                // When the reply carries no ETag, a second PROPFIND for DAV:getetag on itemUrl is
                // made, and the method throws if that property is also absent.
                if (string.IsNullOrEmpty(etagUploaded))
                {
                    ActiveLogger.Instance.Log("Cannot get etag from response header. Re-Sending..", LogLevel.Debug);


                    var etagProp = new WebdavConnectionProvider().GetWebdavResource(
                        itemUrl, username, password, userAgent, proxy).GetProperty(
                            itemUrl.AbsoluteUri, new PropertyName("getetag", "DAV:"));
                    if (etagProp != null)
                    {
                        etagUploaded = etagProp.Value;
                    }
                    else
                    {
                        throw new Exception("Cannot get etag from response header");
                    }
                }

                return etagUploaded;
            });
        }

        /// <summary>
        /// Downloads the item at itemUrl to filePath on a pool thread.
        /// </summary>
        public Task DownloadAsync(Uri itemUrl, string username, string password, string userAgent, WebProxy proxy, string filePath)
        {
            return Task.Run(() =>
            {
                var resource = new WebdavConnectionProvider().GetWebdavResource(
                            itemUrl, username, password, userAgent, proxy);
                resource.Download(itemUrl.AbsoluteUri, filePath);
            });
        }

        /// <summary>
        /// Returns null, not an empty array, when the URL does not exist. Otherwise it lists the
        /// children with only the ETag property requested.
        /// </summary>
        public Task<ResourceInfo[]> ListAsync(Uri url, string username, string password, string userAgent, WebProxy proxy)
        {
            return Task.Run(() =>
            {
                ResourceInfo[] items = null;

                var resource = new WebdavConnectionProvider().GetWebdavResource(
                            url, username, password, userAgent, proxy);
                if (resource.Exists())
                {
                    // The date check uses the response left by the Exists call, so the skew test
                    // costs no extra request.
                    if (!DavHelper.VerifyResponseDate(resource.HttpWebResponse))
                    {
                        throw new Exception("Timezone difference detected between local. Server Date: "
                                + resource.HttpWebResponse.Headers["Date"]);
                    }
                    items = resource.List(url.AbsoluteUri, new PropertyName[] { DavProperty.GetETag });
                }

                return items;
            });
        }
    }
}

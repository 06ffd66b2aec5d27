/*
 * Declares WebDAV operations: fetching a resource, deleting, uploading, downloading and listing.
 * Like the HTTP provider, each call carries its own credentials, user agent and proxy.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Independentsoft.Webdav;

namespace Galleto.Dav.Client.Interfaces.Providers
{
	public interface IWebdavConnectionProvider
	{
		Resource GetWebdavResource(Uri url, string username, string password, string userAgent, WebProxy proxy);

		Task DeleteAsync(Uri url, string username, string password, string userAgent, WebProxy proxy);

		/// <summary>
		/// Takes both the containing folder URL and the item URL, plus a local file path for the
		/// content.
		/// </summary>
		Task<string> UploadAsync(Uri folderUrl, Uri itemUrl, string username, string password, string userAgent, WebProxy proxy, string contentType, string filePath, bool? isCreate, string etag);
		
		Task DownloadAsync(Uri url, string username, string password, string userAgent, WebProxy proxy, string filePath);
		
		Task<ResourceInfo[]> ListAsync(Uri url, string username, string password, string userAgent, WebProxy proxy);
	}
}

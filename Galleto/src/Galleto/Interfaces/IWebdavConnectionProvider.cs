/*
 * Fetches a WebDAV resource from a URL, given server credentials, a user agent and optional proxy
 * settings.
 */
using Independentsoft.Webdav;

namespace Galleto.Interfaces
{
    public interface IWebdavConnectionProvider
    {
        Resource GetWebdavResource(string url, string davServerUsername, string davServerPassword, string userAgent, string proxyAddress = null, int? proxyPort = null, string proxyUsername = null, string proxyPassword = null);
    }
}

/*
 * Fetches an HTTP response body as a string, given a username and password, proxy settings, and an
 * optional method, content type, body and headers.
 */
using System.Collections.Generic;

namespace Galleto.Interfaces
{
    public interface IHttpConnectionProvider
    {
        string GetHttpResponse(string address, string username, string password, string proxyAddress, int? proxyPort, string proxyUsername, string proxyPassword, string userAgent = null, string method = null, string contentType = null, string content = null, List<string> headers = null);
    }
}

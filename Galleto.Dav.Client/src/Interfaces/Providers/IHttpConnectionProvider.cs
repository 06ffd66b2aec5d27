/*
 * Declares a contract for sending HTTP requests and getting back the body as a string, an XML
 * document, the whole response, or just the headers. Each call takes its own URL, credentials,
 * proxy and user agent, so the contract itself holds no connection state.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Xml;

namespace Galleto.Dav.Client.Interfaces.Providers
{
	public interface IHttpConnectionProvider
	{
		Task<string> GetHttpResponseString(Uri url, string username, string password, IWebProxy webProxy, string userAgent = null, string method = null, string contentType = null, string content = null, string filename = null, int? depth = null, bool verifyDate = false, Dictionary<string, string> additionalHeaders = null);
		/// <summary>
		/// Unlike the string and header variants, which take method, content type, body, file name
		/// and depth as separate optional parameters, this and GetHttpResponse take them bundled in
		/// an IDavRequest.
		/// </summary>
		Task<XmlDocument> GetHttpResponseXml(Uri url, string username, string password, IWebProxy webProxy, string userAgent, IDavRequest davRequest, bool verifyDate = false, Dictionary<string, string> additionalHeaders = null);
		Task<HttpWebResponse> GetHttpResponse(Uri url, string username, string password, IWebProxy webProxy, string userAgent, IDavRequest davRequest, bool verifyDate = false, Dictionary<string, string> additionalHeaders = null);
		Task<WebHeaderCollection> GetHttpResponseHeaders(Uri url, string username, string password, IWebProxy webProxy, string userAgent = null, string method = null, string contentType = null, string content = null, string filename = null, int? depth = null, bool verifyDate = false, Dictionary<string, string> additionalHeaders = null);
	}
}

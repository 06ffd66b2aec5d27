/*
 * Sends a single HTTP request with HttpWebRequest and returns the response raw, as a UTF-8 string,
 * as parsed XML or as headers only. Every overload goes through the first GetHttpResponse, which
 * sets credentials, method, Depth, extra headers and the body from a string or a file, and can
 * reject responses whose Date is more than two days off local time. The IDavRequest overloads copy
 * Method, ContentType, RequestBody and Depth from the request object and never send a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

using Galleto.Dav.Client.Helpers;
using Galleto.Dav.Client.Interfaces;
using Galleto.Dav.Client.Interfaces.Providers;

namespace Galleto.Dav.Client.Providers
{
    public class HttpConnectionProvider : IHttpConnectionProvider
    {
        /// <summary>
        /// Builds and sends the request; the caller owns the returned response and must dispose it.
        /// Error status codes surface as a WebException thrown by GetResponseAsync, not as a
        /// returned response.
        /// </summary>
        public async Task<HttpWebResponse> GetHttpResponse(Uri url, String username, String password, IWebProxy webProxy,
                            String userAgent = null, String method = null, String contentType = null, String content = null, String filename = null,
                            int? depth = null, Boolean verifyDate = false, Dictionary<String, String> additionalHeaders = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = userAgent;
            // The timeout is in milliseconds, so 50000 is 50 seconds.
            request.Timeout = 50000;
            // Disabling Expect: 100-continue sends the body at once instead of waiting for an
            // interim reply from the server.
            request.ServicePoint.Expect100Continue = false;
            request.KeepAlive = true;

            // Without a username no credentials are attached, and the request goes out
            // anonymously.
            if (!string.IsNullOrEmpty(username))
            {
                var credentials = new NetworkCredential(username, password);
                var credentialsCache = new CredentialCache();
                // Only the Basic scheme is registered, for this URL prefix, and PreAuthenticate
                // lets later requests to the same prefix send the header without waiting for a
                // challenge.
                credentialsCache.Add(url, "Basic", credentials);
                request.Credentials = credentialsCache;
                request.PreAuthenticate = true;
            }
            request.Proxy = webProxy;

            if (!string.IsNullOrEmpty(method))
                request.Method = method;

            // Depth.ToString on the nullable gives the plain number, for example "1".
            if (depth.HasValue)
                request.Headers.Add("Depth", depth.ToString());

            if (additionalHeaders != null && additionalHeaders.Count > 0)
            {
                foreach (var header in additionalHeaders)
                {
                    // Headers with an empty or null value are skipped rather than sent empty.
                    if (!String.IsNullOrEmpty(header.Value))
                        request.Headers.Add(header.Key, header.Value);
                }
            }

            if (!string.IsNullOrEmpty(contentType))
                request.ContentType = contentType;

            // When both are given, a string body wins over a file. ContentLength must be set
            // before the request stream is opened.
            if (!string.IsNullOrEmpty(content))
            {
                Byte[] contentBytes = Encoding.UTF8.GetBytes(content);
                request.ContentLength = contentBytes.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(contentBytes, 0, contentBytes.Length);        
            }
            else if (!string.IsNullOrEmpty(filename))
            { 
                Stream stream;

                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The file is streamed in 8192-byte chunks, and its length is declared up
                    // front so the body need not be buffered in memory.
                    request.ContentLength = fs.Length;
                    using (stream = request.GetRequestStream())
                    {
                        Byte[] buffer = new Byte[8192];
                        int bytesRead;

                        while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, bytesRead);
                            stream.Flush();
                        }
                    }
                }
            }

            // The response is received before the date check, so a failed check closes it before
            // throwing.
            var response = (HttpWebResponse)await request.GetResponseAsync();
            if (verifyDate 
                && !DavHelper.VerifyResponseDate(response))
            {
                response.Close();
                throw new Exception("Timezone difference detected between local machine and server. Server Date: "
                        + response.Headers["Date"]);
            }

            return response;
        }

        public async Task<HttpWebResponse> GetHttpResponse(Uri url, String username, String password,
                    IWebProxy webProxy, String userAgent, IDavRequest davRequest, Boolean verifyDate = false, Dictionary<string, string> additionalHeaders = null)
        {
            // Forwards the request object's values with no filename, so only RequestBody can
            // supply the body.
            return await GetHttpResponse(url, username, password, webProxy,
                    userAgent, davRequest.Method, davRequest.ContentType, davRequest.RequestBody, null, davRequest.Depth, verifyDate,
                    additionalHeaders);
        }

        public async Task<String> GetHttpResponseString(Uri url, String username, String password, IWebProxy webProxy, 
                    String userAgent = null, String method = null, String contentType = null, String content = null, String filename = null,
                    int? depth = null, Boolean verifyDate = false, Dictionary<string, string> additionalHeaders = null)
        {
            // Returns the body decoded as UTF-8, with the reading done by StreamToString.
            var httpResponse = await GetHttpResponse(url, username, password, webProxy,
                userAgent, method, contentType, content, filename, depth, verifyDate, additionalHeaders);
            return StreamToString(httpResponse);
        }

        public async Task<XmlDocument> GetHttpResponseXml(Uri url, String username, String password, IWebProxy webProxy,
                    String userAgent, IDavRequest davRequest, Boolean verifyDate = false,
                    Dictionary<String, String> additionalHeaders = null)
        {
            var httpResponse = await GetHttpResponse(url, username, password, webProxy,
                userAgent, davRequest.Method, davRequest.ContentType, davRequest.RequestBody, null, davRequest.Depth,
                verifyDate, additionalHeaders);
            // Passing true selects the strict parse path, which rejects characters that are
            // invalid in XML.
            return StreamToXml(httpResponse, true);
        }

        /// <summary>
        /// Sends the request and disposes the response, returning only its header collection.
        /// </summary>
        public async Task<WebHeaderCollection> GetHttpResponseHeaders(Uri url, String username, String password, IWebProxy webProxy,
                    String userAgent = null, String method = null, String contentType = null, String content = null, String filename = null,
                    int? depth = null, Boolean verifyDate = false, Dictionary<String, String> additionalHeaders = null)
        {
            var httpResponse = await GetHttpResponse(url, username, password, webProxy,
                userAgent, method, contentType, content, filename, depth, verifyDate, additionalHeaders);
            using (httpResponse)
                return httpResponse.Headers;
        }

        /// <summary>
        /// Reads the whole body into memory and disposes the stream and reader.
        /// </summary>
        private String StreamToString(HttpWebResponse httpResponse)
        {
            using (var stream = httpResponse.GetResponseStream())
            {
                using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Loads the body into an XmlDocument with XmlResolver set to null, so external DTDs and
        /// entities are not fetched. When checkCharacters is false, a reader with CheckCharacters
        /// off accepts characters that strict parsing would reject.
        /// </summary>
        private XmlDocument StreamToXml(HttpWebResponse httpResponse, Boolean checkCharacters)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;

            using (var stream = httpResponse.GetResponseStream())
            {
                // This StreamReader overload still honours a byte order mark, but otherwise
                // decodes as UTF-8 whatever charset the response declares.
                using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    if (checkCharacters)
                    {
                        xmlDocument.Load(streamReader);
                        return xmlDocument;
                    }

                    var xmlReaderSettings = new XmlReaderSettings();
                    xmlReaderSettings.CheckCharacters = false;
                    using (var reader = XmlReader.Create(streamReader, xmlReaderSettings))
                    {
                        xmlDocument.Load(reader);
                        return xmlDocument;
                    }
                }
            }
        }
    }
}

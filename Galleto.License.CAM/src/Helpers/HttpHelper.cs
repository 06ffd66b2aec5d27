/*
 * Posts an XML body over HTTP and returns the reply body as text. Each attempt builds a fresh POST
 * request with an XML content type and a UTF-8 body, optionally routed through a proxy, then reads
 * the whole response stream. A WebException leads to a one-second pause and a single further
 * attempt.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Threading;

namespace Galleto.License.CAM.Helpers
{
    internal static class HttpHelper
    {
        /// <summary>
        /// Total attempts, not extra retries: with 2, one failed attempt is followed by a
        /// one-second wait and one final attempt.
        /// </summary>
        private const int numberOfRetries = 2;
        private const int delayOnRetry = 1000;
 
        public static string CallWebApiMethod(string xmlRequest, string url, string proxyAddress, int? proxyPort, string proxyUsername, string proxyPassword)
        {
            // Try to respect retry rules
            for (int i = 1; i <= numberOfRetries; i++)
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);

                    var postData = Encoding.UTF8.GetBytes(xmlRequest);
                    request.Method = "POST";
                    request.ContentType = "application/xml";
                    // Byte count of the UTF-8 encoding, which exceeds the character count for
                    // non-ASCII text.
                    request.ContentLength = postData.Length;

                    // Proxy if it is to be used
                    if (!string.IsNullOrEmpty(proxyAddress))
                    {
                        var proxy = proxyPort.HasValue ? new WebProxy(proxyAddress, proxyPort.Value) : new WebProxy(proxyAddress);

                        proxy.BypassProxyOnLocal = true;

                        // A proxy with no password is also supported
                        if (!string.IsNullOrEmpty(proxyUsername) || !string.IsNullOrEmpty(proxyPassword))
                        {
                            proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                        }

                        request.Proxy = proxy;
                    }

                    using (var stream = request.GetRequestStream()) stream.Write(postData, 0, postData.Length);

                    var response = (HttpWebResponse)request.GetResponse();

                    var stream2 = response.GetResponseStream();

                    var reader2 = new StreamReader(stream2);

                    string resp = reader2.ReadToEnd();

                    reader2.Close();

                    stream2.Close();

                    return resp;
                }
                catch (WebException)
                {
                    // Only WebException is caught. On the last attempt it is rethrown with its
                    // original stack; any other exception escapes at once without a retry.
                    if (i == numberOfRetries) throw;

                    System.Threading.Thread.Sleep(delayOnRetry);
                }
            }

            // Reached only if numberOfRetries is below 1, since every attempt either returns or,
            // on the last one, rethrows.
            throw new Exception("Unable to access CAM");
        }
    }
}

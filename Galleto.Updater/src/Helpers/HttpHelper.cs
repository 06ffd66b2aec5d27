/*
 * Downloads XML over HTTP, optionally through a proxy built from the given address, port and
 * credentials, and parses the response into an XmlDocument.
 */
using System.Xml;
using System.Net;
using System.IO;

namespace Galleto.Updater.Helpers
{
    public static class HttpHelper
    {
        public static XmlDocument GetDataFromUrl(string url, string proxyAddress, int? proxyPort, string proxyUsername, string proxyPassword)
        {
            var document = new XmlDocument();
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(url);

            if(!string.IsNullOrEmpty(proxyAddress))
            {
                // Without a port, the address string is used as the whole proxy URI.
                var proxy = proxyPort.HasValue ? new WebProxy(proxyAddress, proxyPort.Value) : new WebProxy(proxyAddress);
                proxy.BypassProxyOnLocal = true;

                // Either part being present is enough to attach credentials.
                if(!string.IsNullOrEmpty(proxyUsername) || !string.IsNullOrEmpty(proxyPassword))
                {
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                }

                httpWebRequest.Proxy = proxy;
            }

            using (var response = (httpWebRequest.GetResponse() as HttpWebResponse))
            {
                using (var stream = response.GetResponseStream())
                {
                    var reader = new XmlTextReader(stream);
                    // A null resolver keeps the reader from fetching external DTDs or entities
                    // named in the response.
                    reader.XmlResolver = null;
                    document.Load(reader);
                }

            }

            return document;
        }
    }
}

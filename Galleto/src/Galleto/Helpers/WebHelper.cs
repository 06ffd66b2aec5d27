using System;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;

namespace Galleto.Helpers
{
    public class WebHelper
    {
        private static readonly WebHelper instance = new WebHelper();

        /// <summary>
        /// Gets the WebHelper instance
        /// </summary>
        public static WebHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the proxy the settings ask for: the custom proxy, the system proxy, or none
        /// </summary>
        public IWebProxy AppProxy
        {
            get
            {
                var settings = SettingsHelper.Settings;
                if (settings.UseCustomProxy == true && !string.IsNullOrWhiteSpace(settings.ProxyAddress))
                {
                    return CreateProxy(settings.ProxyAddress, settings.ProxyPort, settings.ProxyUsername, settings.ProxyPassword);
                }

                return settings.UseSystemProxy == true ? WebRequest.GetSystemWebProxy() : null;
            }
        }

        public static bool InternetConnectionAvailable(string proxyAddress, Nullable<int> proxyPort, string proxyUsername, string proxyPassword)
        {
            var proxy = string.IsNullOrEmpty(proxyAddress) ? null : CreateProxy(proxyAddress, proxyPort, proxyUsername, proxyPassword);
            return Instance.InternetConnectionAvailable(proxy, null).Result;
        }

        /// <summary>
        /// A proxy at the address, bypassed for local addresses, with credentials when a username or password is given
        /// </summary>
        private static WebProxy CreateProxy(string address, int? port, string username, string password)
        {
            var proxy = port.HasValue ? new WebProxy(address, port.Value) : new WebProxy(address);
            proxy.BypassProxyOnLocal = true;
            if (!string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(password))
            {
                proxy.Credentials = new NetworkCredential(username, password);
            }
            return proxy;
        }

        /// <summary>
        /// Checks the settings' connectivity URL through the application proxy
        /// </summary>
        public Task<bool> InternetConnectionAvailable()
        {
            return InternetConnectionAvailable(AppProxy, SettingsHelper.Settings.ConnectivityCheckUrl);
        }

        /// <summary>
        /// True when the URL answers through the given proxy, whatever the HTTP status, unless the proxy refuses the credentials
        /// </summary>
        public async Task<bool> InternetConnectionAvailable(IWebProxy proxy, string url)
        {
            try
            {
                var request = WebRequest.CreateHttp(string.IsNullOrWhiteSpace(url) ? GlobalVariable.ConnectivityCheckUrl : url);
                request.Method = "HEAD";
                request.Timeout = 15000;
                request.Proxy = proxy;
                using (await request.GetResponseAsync())
                {
                    return true;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                ex.Response.Dispose();
                return ((HttpWebResponse)ex.Response).StatusCode != HttpStatusCode.ProxyAuthenticationRequired;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the SSL/TLS settings to every HTTPS connection of the program
        /// </summary>
        public void ConfigureServicePointManager(bool? disableCertificateValidation, bool? enableSSL3, bool? enableTLS10, bool? enableTLS11, bool? enableTLS12)
        {
            SecurityProtocolType protocols = 0;
            if (enableSSL3 == true) { protocols |= SecurityProtocolType.Ssl3; }
            if (enableTLS10 == true) { protocols |= SecurityProtocolType.Tls; }
            if (enableTLS11 == true) { protocols |= SecurityProtocolType.Tls11; }
            if (enableTLS12 == true) { protocols |= SecurityProtocolType.Tls12; }
            if (protocols != 0)
            {
                ServicePointManager.SecurityProtocol = protocols;
            }

            ServicePointManager.ServerCertificateValidationCallback = disableCertificateValidation == true
                ? (RemoteCertificateValidationCallback)((sender, certificate, chain, errors) => true)
                : null;
        }
    }
}

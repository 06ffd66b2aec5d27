using System;
using Microsoft.Win32;
using Galleto.Providers;
using Galleto.Interfaces;

namespace Galleto.Helpers
{
    public static class WebHelper
    {
        public static bool InternetConnectionAvaliable(string proxyAddress, Nullable<int> proxyPort, string proxyUsername, string proxyPassword)
        {
            try
            {
                IHttpConnectionProvider httpConnection = new HttpConnectionProvider();
                httpConnection.GetHttpResponse("http://www.google.com", null, null,
                    proxyAddress, proxyPort, proxyUsername, proxyPassword,
                    null, null, null, null, null);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

/*
 * Chooses the DAV client for a folder type: Contact gets a CardDAV client, and every other value,
 * null included, gets a CalDAV client. All connection arguments are passed through unchanged.
 */
using System;
using System.Net;

using Galleto.Dav.Client.Clients;
using Galleto.Dav.Client.Interfaces;
using Galleto.Types.Enums;

namespace Galleto.Dav.Client
{
    public static class HttpDavClientFactory
    {
        public static IDavClient GetClient(EnumDavFolderType? type, Uri url, String username, String password, 
            String userAgent, IWebProxy proxy)
        {
            // A null type fails this test and falls to the CalDAV branch.
            if (type == EnumDavFolderType.Contact)
            {
                return new CarddavHttpClient(url, username, password, userAgent, proxy);
            }
            else
            {
                return new CaldavHttpClient(url, username, password, userAgent, proxy);
            }
        }
    }
}

/*
 * Builds a PROPFIND request asking the target URL for its CardDAV addressbook-home-set property.
 * The connection provider reads the four members to set the HTTP method, the Depth header, the
 * body and the Content-Type.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    internal class AddressbookHomeSetDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPFIND"; }
        }

        /// <summary>
        /// Depth 0 limits the query to the requested URL itself, so the reply holds one response
        /// entry and none for children.
        /// </summary>
        public int Depth
        {
            get { return 0; }
        }

        public string RequestBody
        {
            get
            {
                string content = @"<?xml version='1.0'?>
                        <D:propfind xmlns:D=""DAV:"" xmlns:A=""urn:ietf:params:xml:ns:carddav"">
                          <D:prop>
                            <A:addressbook-home-set/>
                          </D:prop>
                        </D:propfind>
                 ";

                return content;
            }
        }

        public string ContentType
        {
            get { return "application/xml"; }
        }
    }

}

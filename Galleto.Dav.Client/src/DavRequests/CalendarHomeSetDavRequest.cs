/*
 * Builds a Depth 0 PROPFIND for the CalDAV calendar-home-set property of the target URL, in the
 * urn:ietf:params:xml:ns:caldav namespace. The reply holds the URL from which calendar collections
 * can then be listed.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    /// <summary>
    /// Specifies the URL for any calendar collections
    /// </summary>
    internal class CalendarHomeSetDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPFIND"; }
        }

        /// <summary>
        /// Depth 0 asks only about the requested URL and does not descend into its members.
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
                        <D:propfind xmlns:D=""DAV:"" xmlns:C=""urn:ietf:params:xml:ns:caldav"">
                          <D:prop>
                            <C:calendar-home-set/>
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

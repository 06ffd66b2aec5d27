/*
 * Builds a Depth 1 PROPFIND that lists the members of a calendar home with resourcetype,
 * displayname, calendar-color and supported-calendar-component-set. This gives each child's kind,
 * name, colour and accepted component types in one round trip.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    internal class CalendarListDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPFIND"; }
        }

        public int Depth
        {
            get { return 1; }
        }

        public string RequestBody
        {
            get
            {
                // Three namespaces are declared because the requested properties come from the
                // DAV, CalDAV and Apple iCal vocabularies.
                string content = @"<?xml version='1.0'?>
                        <D:propfind xmlns:D=""DAV:"" xmlns:C=""urn:ietf:params:xml:ns:caldav"" xmlns:E=""http://apple.com/ns/ical/"">
                          <D:prop>
                              <D:resourcetype />
                              <D:displayname />
                              <E:calendar-color />
                              <C:supported-calendar-component-set />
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

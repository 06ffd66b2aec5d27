/*
 * Builds a CalDAV calendar-query REPORT that returns the getetag of every item whose component,
 * nested under VCALENDAR, matches ItemType and falls inside a time window. The window is computed
 * from the current UTC time each time RequestBody is read, so two reads can give different bodies.
 */
using System;
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    internal class CalendarItemsDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "REPORT"; }
        }

        public int Depth
        {
            get { return 1; }
        }

        /// <summary>
        /// Fills the inner comp-filter name attribute; a null value formats as an empty name.
        /// </summary>
        public string ItemType { get; set; }

        public int DaysToSyncInPast { get; set; }

        public int DaysToSyncInFuture { get; set; }

        public string RequestBody
        {
            get
            {
                var content = @"<?xml version='1.0' encoding='utf-8' ?>
                    <C:calendar-query xmlns:D=""DAV:"" xmlns:C=""urn:ietf:params:xml:ns:caldav"">
                        <D:prop>
                            <D:getetag />
                        </D:prop>
                        <C:filter>
                            <C:comp-filter name=""VCALENDAR"">
                                <C:comp-filter name=""{0}"">
                                  <C:time-range start=""{1}"" end=""{2}""/>
                                </C:comp-filter>
                            </C:comp-filter>
                        </C:filter>
                    </C:calendar-query>";

                // The fixed T000000Z in the format truncates both bounds to UTC midnight. With
                // DaysToSyncInPast 7 and DaysToSyncInFuture 30, start is midnight 7 days back and
                // end is midnight 31 days ahead, so the +1 keeps all of day 30 in range.
                return string.Format(content, ItemType,
                    DateTime.UtcNow.AddDays(-DaysToSyncInPast).ToString("yyyyMMddT000000Z", System.Globalization.CultureInfo.InvariantCulture),
                    DateTime.UtcNow.AddDays(DaysToSyncInFuture + 1).ToString("yyyyMMddT000000Z", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public string ContentType
        {
            get { return "application/xml; charset=utf-8"; }
        }
    }
}

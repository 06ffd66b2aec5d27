/*
 * Builds a PROPPATCH that sets the calendar-color property on one resource to NewColorHex. The
 * body is formatted each time RequestBody is read, so the colour must be assigned before the
 * provider takes the body.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    internal class CalendarColorSetDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPPATCH"; }
        }

        public int Depth
        {
            get { return 0; }
        }

        /// <summary>
        /// Placed into the element text exactly as given, and a null value formats as an empty
        /// calendar-color element.
        /// </summary>
        public string NewColorHex { get; set; }

        public string RequestBody
        {
            get
            {
                // The set block replaces any calendar-color value already stored on the resource.
                string content = string.Format(@"<?xml version='1.0'?>
                      <D:propertyupdate xmlns:D=""DAV:"" xmlns:E=""http://apple.com/ns/ical/"">
                        <D:set>
                          <D:prop>
                              <E:calendar-color >{0}</E:calendar-color>
                          </D:prop>
                        </D:set>
                      </D:propertyupdate>", NewColorHex);

                return content;
            }
        }

        public string ContentType
        {
            get { return "application/xml"; }
        }
    }
}

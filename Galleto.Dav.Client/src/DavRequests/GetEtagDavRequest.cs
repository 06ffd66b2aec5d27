/*
 * Builds a Depth 0 PROPFIND for the getetag of one resource. AddressbookItemsDavRequest sends the
 * same body at Depth 1 to cover the items of a collection.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    internal class GetEtagDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPFIND"; }
        }

        /// <summary>
        /// Depth 0 returns only the entity tag of the requested URL.
        /// </summary>
        public int Depth
        {
            get { return 0; }
        }

        public string RequestBody
        {
            get
            {
                string content = @"<?xml version='1.0' encoding='utf-8' ?>
                         <D:propfind xmlns:D=""DAV:"">
                           <D:prop>
                             <D:getetag/>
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

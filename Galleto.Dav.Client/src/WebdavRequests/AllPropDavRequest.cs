/*
 * Builds a Depth 0 PROPFIND with allprop, asking the target resource for every live and dead
 * property the server chooses to return in a single reply.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.WebdavRequests
{
    internal class AllPropDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPFIND"; }
        }

        public int Depth
        {
            // Depth 0 keeps allprop to the one resource, which limits the size of the reply.
            get { return 0; }
        }

        public string RequestBody
        {
            get
            {
                string content = @"<?xml version='1.0'?>
                        <D:propfind xmlns:D=""DAV:"">
                            <D:allprop/>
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

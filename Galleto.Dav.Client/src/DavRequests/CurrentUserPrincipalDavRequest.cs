/*
 * Builds a Depth 0 PROPFIND that asks the target URL for principal-collection-set,
 * current-user-principal, principal-URL and resourcetype together, so one request returns every
 * principal-related location the server reports for it.
 */
using Galleto.Dav.Client.Interfaces;

namespace Galleto.Dav.Client.DavRequests
{
    internal class CurrentUserPrincipalDavRequest : IDavRequest
    {
        public string Method
        {
            get { return "PROPFIND"; }
        }

        public int Depth
        {
            // Depth 0 keeps the reply to the single requested resource.
            get { return 0; }
        }

        public string RequestBody
        {
            get
            {
                string content = @"<?xml version='1.0'?>
                        <D:propfind xmlns:D=""DAV:"">
                          <D:prop>
                            <D:principal-collection-set/>
                            <D:current-user-principal/>
                            <D:principal-URL/>
                            <D:resourcetype/>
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

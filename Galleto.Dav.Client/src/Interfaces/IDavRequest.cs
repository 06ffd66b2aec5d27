/*
 * Describes one DAV request: HTTP method, body, content type and depth.
 */
using System;

namespace Galleto.Dav.Client.Interfaces
{
    public interface IDavRequest
    {
        String Method { get; }
        String RequestBody { get; }
        String ContentType { get; }
        int Depth { get; }
    }
}

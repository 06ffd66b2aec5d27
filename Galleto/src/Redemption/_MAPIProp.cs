/*
 * An imported COM interface, known only by its GUID, with no members.
 */
using System.Runtime.InteropServices;

namespace Redemption
{
    [Guid("1A9FAE21-0E3A-4B4E-8B0C-7F6B3E4A9D01")]
    [ComImport]
    public interface _MAPIProp
    {
    }
}

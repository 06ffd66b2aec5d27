/*
 * Lists profile names: how many there are, the name at a given index passed as a VARIANT, and the
 * name of the default profile.
 */
using System.Runtime.InteropServices;

namespace Redemption
{
    [Guid("5C3E9F70-8A41-4D2C-B6E7-1F0D9A2C4B04")]
    [ComImport]
    public interface IRDOProfiles
    {
        int Count
        {
            [DispId(0x1)]
            get;
        }

        [DispId(0x2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

        string DefaultProfileName
        {
            [DispId(0x3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}

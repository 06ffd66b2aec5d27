/*
 * Declares a COM interface over a Redemption message store. It reaches folders either by a default
 * folder kind or by entry ID with optional flags.
 */
using System.Runtime.InteropServices;

namespace Redemption
{
    [Guid("1EDC0526-2A75-4DBC-B532-B3402B699B1B")]
    [ComImport]
    public interface IRDOStore : _MAPIProp
    {
        [DispId(105)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOFolder GetDefaultFolder([In] rdoDefaultFolders FolderType);

        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOFolder GetFolderFromID([In][MarshalAs(UnmanagedType.BStr)] string EntryID, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Flags);
    }
}

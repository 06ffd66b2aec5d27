/*
 * Declares the Redemption folder: a read-only entry ID, a name that can be read or set, and the
 * folder's item and subfolder collections, reached for example through
 * IRDOSession.GetDefaultFolder.
 */
using System.Runtime.InteropServices;

namespace Redemption
{
    /// <summary>
    /// Its members are laid out after the members inherited from _MAPIProp.
    /// </summary>
    [Guid("ED3BEBE5-4B5F-4C1E-9E3B-2D1B8C7E5A02")]
    [ComImport]
    public interface IRDOFolder : _MAPIProp
    {
        string EntryID
        {
            [DispId(0x3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        string Name
        {
            [DispId(0x5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x5)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Items returns the RDOItems wrapper, whose Find and Restrict take a filter string.
        /// </summary>
        RDOItems Items
        {
            [DispId(0xa)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        RDOFolders Folders
        {
            [DispId(0xb)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}

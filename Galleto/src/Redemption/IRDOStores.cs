/*
 * COM interface for a collection of stores: DefaultStore (dispatch ID 4) returns one store and
 * UnwrapStore (dispatch ID 8) maps a given store to another.
 */
using System.Runtime.InteropServices;

namespace Redemption
{
    [Guid("B7A14E0C-31D2-4F6B-9C55-6E2A8D4F3B03")]
    [ComImport]
    public interface IRDOStores
    {
        RDOStore DefaultStore
        {
            [DispId(0x4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOStore UnwrapStore([In][MarshalAs(UnmanagedType.Interface)] RDOStore Store);
    }
}

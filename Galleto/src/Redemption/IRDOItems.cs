/*
 * Describes a folder's item collection: its count, adding a new item, enumerating it with foreach,
 * and searching it with a filter string, either for one item with Find or for a narrowed
 * collection with Restrict.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace Redemption
{
    [Guid("F8408EB8-6B65-4704-810C-29795E67C0DD")]
    [ComImport]
    [DefaultMember("_Item")]
    public interface IRDOItems : IEnumerable
    {
        int Count
        {
            [DispId(1)]
            get;
        }



        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOMail Add([Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);



        /// <summary>
        /// DispId -4 is the standard COM new-enum ID; the custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator, and new hides IEnumerable.GetEnumerator so foreach
        /// uses this one.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();



        [DispId(0x6002000e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOMail Find([In][MarshalAs(UnmanagedType.BStr)] string Filter);

        [DispId(0x60020010)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOItems Restrict([In][MarshalAs(UnmanagedType.BStr)] string Filter);
    }
}

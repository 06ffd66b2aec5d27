/*
 * Declares a COM collection of Redemption folders. It can add a folder by name, return the last
 * folder, look one up by a VARIANT index and be enumerated with foreach.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Redemption
{
    [ComImport, Guid("E7707B13-1256-4BB0-A1AB-A59F1B6EEF9C")]
    public interface IRDOFolders : IEnumerable
    {
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOFolder Add([In][MarshalAs(UnmanagedType.BStr)] string Name,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);


        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOFolder GetLast();



        /// <summary>
        /// The index is an object marshalled as a VARIANT, so the COM side decides which key kinds
        /// it accepts; DispId 0 marks this as the default member.
        /// </summary>
        [IndexerName("_Item")]
        RDOFolder this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }


        /// <summary>
        /// DispId -4 is the standard COM enumerator ID. The custom marshaler wraps the returned
        /// enumerator as a .NET IEnumerator, and new hides the IEnumerable version.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}

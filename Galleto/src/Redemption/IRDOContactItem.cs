/*
 * Declares a COM interface over a Redemption contact item. It adds Save and Import to the
 * inherited mail members. It redeclares modification time, received-by name and SaveAs with the
 * same dispatch IDs as the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Redemption
{
    [Guid("DA18E730-205D-4CED-9E61-4DBBC35D2EE5")]
    [ComImport]
    [DefaultMember("Subject")]
    public interface IRDOContactItem : IRDOMail, _MAPIProp
    {
        [DispId(0x6)]
        void Save();

        DateTime LastModificationTime
        {
            [DispId(0x1d)]
            get;
        }
        string ReceivedByName
        {
            [DispId(0x26)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x26)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// Import and SaveAs take a file path plus an optional format argument marshalled as a
        /// VARIANT.
        /// </summary>
        [DispId(0x47)]
        void Import([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0x48)]
        void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);
    }
}

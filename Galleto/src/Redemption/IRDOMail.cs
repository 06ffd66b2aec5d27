/*
 * Declares the base COM interface for Redemption message items, which the appointment, contact and
 * task interfaces extend. It exposes a read-only modification time, a read-write received-by name,
 * SaveAs and Delete.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Redemption
{
    [Guid("D85047E0-7767-4D48-86B6-28BDB5728ABB")]
    [ComImport]
    [DefaultMember("Subject")]
    public interface IRDOMail : _MAPIProp
    {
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

        [DispId(0x48)]
        void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);
        /// <summary>
        /// Delete takes optional flags as a VARIANT; leaving them out passes a missing-argument
        /// marker.
        /// </summary>
        [DispId(0x37)]
        void Delete([Optional][In][MarshalAs(UnmanagedType.Struct)] object DeleteFlags);
    }
}

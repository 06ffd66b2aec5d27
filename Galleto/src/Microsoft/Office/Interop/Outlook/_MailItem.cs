/*
 * Declares a minimal COM view of an Outlook mail item. It has read-write subject, recipient line
 * and HTML body properties, each marshalled as a BSTR. It also has a Display method.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    [ComImport]
    [Guid("00063034-0000-0000-C000-000000000046")]
    public interface _MailItem
    {
        string Subject { [return: MarshalAs(UnmanagedType.BStr)] [DispId(55)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] [DispId(55)] set; }
        /// <summary>
        /// Modal is an object marshalled as a VARIANT and may be omitted, in which case a
        /// missing-argument marker is passed.
        /// </summary>
        [DispId(61606)]
        void Display([Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Modal);
        string HTMLBody { [return: MarshalAs(UnmanagedType.BStr)] [DispId(62468)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] [DispId(62468)] set; }
        string To { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3588)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] [DispId(3588)] set; }
    }
}

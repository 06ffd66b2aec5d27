/*
 * Declares a COM interface over a Redemption appointment item. It extends the mail interface with
 * Save, Import, a reminder flag, a global appointment ID and a UTC start time. It also redeclares
 * modification time, received-by name and SaveAs with the same dispatch IDs as the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Redemption
{
    [Guid("4959BA11-F9D0-4E57-AA7E-125636EEE44A")]
    [ComImport]
    [DefaultMember("Subject")]
    public interface IRDOAppointmentItem : IRDOMail, _MAPIProp
    {
        [DispId(0x6)]
        void Save();

        /// <summary>
        /// LastModificationTime has only a getter, so it cannot be set through this interface.
        /// </summary>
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



        bool ReminderSet
        {
            [DispId(0x2d)]
            get;
            [DispId(0x2d)]
            [param: In]
            set;
        }



        /// <summary>
        /// Import and SaveAs take a file path plus an optional format argument marshalled as a
        /// VARIANT; omitting Type passes a missing-argument marker.
        /// </summary>
        [DispId(0x47)]
        void Import([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0x48)]
        void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);

        /// <summary>
        /// RedemptionHelper reads this first to identify a calendar item and guards the read with a
        /// catch.
        /// </summary>
        string GlobalAppointmentID
        {
            [DispId(1610874899)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874899)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }


        DateTime StartUTC
        {
            [DispId(1610874952)]
            get;
            [DispId(1610874952)]
            [param: In]
            set;
        }
    }
}

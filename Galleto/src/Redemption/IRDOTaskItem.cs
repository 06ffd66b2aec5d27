/*
 * Declares a COM interface over a Redemption task item. It extends the mail interface with Save,
 * Import, a reminder flag and a start date. It redeclares modification time, received-by name and
 * SaveAs with the same dispatch IDs as the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Redemption
{
    [Guid("19C7D2A9-DCF8-4459-A142-11AC87397917")]
    [ComImport]
    [DefaultMember("Subject")]
    public interface IRDOTaskItem : IRDOMail, _MAPIProp
    {
        /// <summary>
        /// Save uses dispatch ID 6, the same as the appointment and contact interfaces.
        /// </summary>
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
        /// ReminderSet shares dispatch ID 0x2d with the appointment interface's property of the
        /// same name.
        /// </summary>
        bool ReminderSet
        {
            [DispId(0x2d)]
            get;
            [DispId(0x2d)]
            [param: In]
            set;
        }
        [DispId(0x47)]
        void Import([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0x48)]
        void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type);



        /// <summary>
        /// The getter and setter share one dispatch ID, as every read-write property in these
        /// interfaces does.
        /// </summary>
        DateTime StartDate
        {
            [DispId(1610874912)]
            get;
            [DispId(1610874912)]
            [param: In]
            set;
        }
    }
}

/*
 * Declares the Redemption session: Logon opens a session, LoggedOn reports whether one is open,
 * Stores, Profiles and GetDefaultFolder lead from it to stores, profile names and standard
 * folders, and Logoff closes it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Redemption
{
    /// <summary>
    /// With no InterfaceType attribute this binds as a dual interface, so calls go through vtable
    /// slots in declaration order; moving or inserting a member shifts every later slot.
    /// </summary>
    [ComImport]
    [Guid("E54C5168-AA8C-405F-9C14-A4037302BD9D")]
    public interface IRDOSession
    {
        bool LoggedOn
        {
            [DispId(2)]
            get;
        }



        /// <summary>
        /// Every Logon argument is an optional VARIANT, so C# callers may omit any of them and
        /// Type.Missing is passed in its place.
        /// </summary>
        [DispId(4)]
        void Logon(
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object ProfileName,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object Password,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object ShowDialog,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object NewSession,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object ParentWindowHandle,
            [Optional][In][MarshalAs(UnmanagedType.Struct)] object NoMail);



        RDOStores Stores
        {
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }



        RDOProfiles Profiles
        {
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RDOFolder GetDefaultFolder([In] rdoDefaultFolders FolderType);
        [DispId(18)]
        void Logoff();





        /// <summary>
        /// The getter and setter share one DispId, marking them as the two halves of one COM
        /// property.
        /// </summary>
        bool MAPITimeoutShort
        {
            [DispId(1610743856)]
            get;
            [DispId(1610743856)]
            [param: In]
            set;
        }

    }

}

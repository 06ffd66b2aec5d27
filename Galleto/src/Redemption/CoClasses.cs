/*
 * Pairs each Redemption COM interface with a creatable class through CoClass, so C# code can write
 * new RDOSession() and similar and get an object typed as the interface. Each wrapper adds no
 * members and reuses the GUID of the interface it extends, so every call goes straight to that
 * interface's declarations.
 */
using System.Runtime.InteropServices;

namespace Redemption
{
    /// <summary>
    /// new RDOSession() builds an RDOSessionClass instance; each wrapper below follows the same
    /// pattern with its own class.
    /// </summary>
    [Guid("E54C5168-AA8C-405F-9C14-A4037302BD9D")]
    [ComImport]
    [CoClass(typeof(RDOSessionClass))]
    public interface RDOSession : IRDOSession
    {
    }

    [Guid("5C3E9F70-8A41-4D2C-B6E7-1F0D9A2C4B04")]
    [ComImport]
    [CoClass(typeof(RDOProfilesClass))]
    public interface RDOProfiles : IRDOProfiles
    {
    }

    [Guid("B7A14E0C-31D2-4F6B-9C55-6E2A8D4F3B03")]
    [ComImport]
    [CoClass(typeof(RDOStoresClass))]
    public interface RDOStores : IRDOStores
    {
    }

    [Guid("1EDC0526-2A75-4DBC-B532-B3402B699B1B")]
    [ComImport]
    [CoClass(typeof(RDOStoreClass))]
    public interface RDOStore : IRDOStore
    {
    }

    [Guid("ED3BEBE5-4B5F-4C1E-9E3B-2D1B8C7E5A02")]
    [ComImport]
    [CoClass(typeof(RDOFolderClass))]
    public interface RDOFolder : IRDOFolder
    {
    }

    [Guid("E7707B13-1256-4BB0-A1AB-A59F1B6EEF9C")]
    [ComImport]
    [CoClass(typeof(RDOFoldersClass))]
    public interface RDOFolders : IRDOFolders
    {
    }

    [Guid("F8408EB8-6B65-4704-810C-29795E67C0DD")]
    [ComImport]
    [CoClass(typeof(RDOItemsClass))]
    public interface RDOItems : IRDOItems
    {
    }

    /// <summary>
    /// RDOMail is the type that IRDOItems.Add and Find hand back.
    /// </summary>
    [Guid("D85047E0-7767-4D48-86B6-28BDB5728ABB")]
    [ComImport]
    [CoClass(typeof(RDOMailClass))]
    public interface RDOMail : IRDOMail
    {
    }

    [Guid("4959BA11-F9D0-4E57-AA7E-125636EEE44A")]
    [ComImport]
    [CoClass(typeof(RDOAppointmentItemClass))]
    public interface RDOAppointmentItem : IRDOAppointmentItem
    {
    }

    [Guid("19C7D2A9-DCF8-4459-A142-11AC87397917")]
    [ComImport]
    [CoClass(typeof(RDOTaskItemClass))]
    public interface RDOTaskItem : IRDOTaskItem
    {
    }

    [Guid("DA18E730-205D-4CED-9E61-4DBBC35D2EE5")]
    [ComImport]
    [CoClass(typeof(RDOContactItemClass))]
    public interface RDOContactItem : IRDOContactItem
    {
    }
}

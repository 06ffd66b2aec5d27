using System;

namespace Galleto.Types.Enums
{
    [Flags]
    public enum EnumDavFolderResourceType
    {
        /// <summary>
        /// No resource type is available.
        /// </summary>
        None = 1,
        /// <summary>
        ///Contacts folder
        /// </summary>
        Addressbook = 2,
        /// <summary>
        ///Calendar folder
        /// </summary>
        Calendar = 4,
        /// <summary>
        ///Additional information about folder.
        /// </summary>
        Collection = 8
    }
}

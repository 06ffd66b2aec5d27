/*
 * Actions a sync can take on an item, on the local, remote or database side. Zero is NoAction.
 */
using System;

namespace Galleto.Types.Enums
{
    public enum EnumSyncAction
    {
        NoAction = 0,
        /// <summary>
        /// obsolete
        /// </summary>
        [Obsolete]
        AddLocal = 1,
        /// <summary>
        /// obsolete
        /// </summary>
        [Obsolete]
        AddRemote = 2,
        /// <summary>
        /// Values 1 and 2 are obsolete; current actions run from 3 to 10.
        /// </summary>
        DeleteLocal = 3,
        DeleteRemote = 4,
        CreateLocal = 5,
        UpdateLocal = 6,
        CreateRemote = 7,
        UpdateRemote = 8,
        CreateDb = 9,
        DeleteDb = 10,
    }
}

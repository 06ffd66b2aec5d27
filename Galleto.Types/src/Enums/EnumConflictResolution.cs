using System.ComponentModel;

namespace Galleto.Types.Enums
{
    public enum EnumConflictResolution
    {
        /// <summary>
        /// MAPI wins while both server and MAPI exists, This way, users will not lose important data and updates of their events
        /// </summary>
        [Description("OutlookWins")]
        OutlookWins = 1,
        /// <summary>
        /// Synchronize items and ignore local events. That means it will override the changes made on Outlook.
        /// Remote wins while both server and MAPI exists
        /// </summary>
        [Description("ServerWins")]
        ServerWins = 2
    }
}

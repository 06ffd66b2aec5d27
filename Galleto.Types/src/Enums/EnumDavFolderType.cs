/*
 * Kinds of DAV folder (calendar, task or contact), each with a matching Description.
 */
using System.ComponentModel;

namespace Galleto.Types.Enums
{
    public enum EnumDavFolderType
    {
        [Description("Calendar")]
        Calendar = 1,
        [Description("Task")]
        Task = 2,
        [Description("Contact")]
        Contact = 3
    }
}

/*
 * Names the calendar, task and contact item kinds. Numbering starts at one, so a default zero
 * matches none of them.
 */
namespace Galleto.Enums
{
    public enum ItemType
    {
        Calendar = 1,
        Task = 2,
        Contact = 3
    }
}

/*
 * Item kinds, written by name into each stub item's ItemType header.
 */
namespace Redemption
{
    public enum rdoItemType
    {
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3
    }
}

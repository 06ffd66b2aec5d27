/*
 * The numbering jumps from 7 to 11, so these values must not be treated as a contiguous range.
 */
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Specifies an Outlook item type.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7,
        olMobileItemSMS = 11,
        olMobileItemMMS = 12
    }
}

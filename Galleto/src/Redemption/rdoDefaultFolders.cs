/*
 * Default folder kinds; the stub store names each subfolder by dropping the olFolder prefix.
 */
namespace Redemption
{
    public enum rdoDefaultFolders
    {
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderTasks = 13
    }
}

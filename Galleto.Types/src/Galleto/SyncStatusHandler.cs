/*
 * Callback signature for sync progress: message, folder name, item position and total count.
 */
namespace Galleto
{
    public delegate void SyncStatusHandler(string syncingMessage, string folderName, int itemOrder, int totalItemCount);
}

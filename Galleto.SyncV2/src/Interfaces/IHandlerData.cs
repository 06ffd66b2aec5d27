namespace Galleto.SyncV2.Interfaces
{
    /// <summary>
    /// Marker for the data a sync handler works on (SyncData, SyncFolderData, SyncItemData).
    /// </summary>
    public interface IHandlerData
    {
    }
}

/*
 * Opens and closes the log for one folder's sync and starts its item chain. Before processing, it
 * creates a sync folder log row that copies the folder's settings and links to the parent sync
 * log. Processing writes those settings to the debug log and clears a stored error flag. The
 * successor, GetFolderDBItemsHandler, is run to completion. Finalizing stamps the end date and
 * marks the folder as synced before.
 */
using System;
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Logger.Abstracts;
using Galleto.Types.Entities;
using Galleto.Types.Helpers;

namespace Galleto.SyncV2.Handlers
{
    class PrepareFoldersHandler : SyncHandler<SyncFolderData>
    {
        protected override void OnBeforeProcess()
        {
            base.OnBeforeProcess();

            // The log row copies the folder's settings as they are when this run starts, keeping
            // its own record of them separate from the folder row.
            HandlerData.SyncFolderLog = new SyncFolderLogEntity()
            {
                SyncLogId = HandlerData.SyncData.SyncLog.Id,
                ConflictResolution = HandlerData.DbFolder.ConflictResolution,
                FolderType = HandlerData.DbFolder.FolderType,
                LocalSrc = HandlerData.DbFolder.LocalSrc,
                RemoteDisplayName = HandlerData.DbFolder.RemoteDisplayName,
                RemoteSrc = HandlerData.DbFolder.RemoteSrc,
                StartDate = System.DateTime.Now,
                TransferType = HandlerData.DbFolder.TransferType,
                Username = HandlerData.DbFolder.Username,
                EnableReminderForPastEvents = HandlerData.DbFolder.EnableReminderForPastEvents,
                EnableAbnormalityCheck = HandlerData.DbFolder.EnableAbnormalityCheck,
                DaysToSyncInPast = HandlerData.DbFolder.DaysToSyncInPast,
                DaysToSyncInFuture = HandlerData.DbFolder.DaysToSyncInFuture
            };

            HandlerData.InsertLog();
        }

        protected override void OnProcess()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("Dav folder display name: ").AppendLine(HandlerData.DbFolder.RemoteDisplayName)
                .Append("Dav folder url: ").AppendLine(HandlerData.DbFolder.RemoteSrc.OriginalString)
                .Append("Dav folder username: ").AppendLine(HandlerData.DbFolder.Username)
                .Append("Outlook folder: ").AppendLine(HandlerData.DbFolder.LocalSrc)
                .Append("Transfer Type: ").AppendLine(EnumHelper.GetEnumValue(typeof(Galleto.Types.Enums.EnumTransferType), (int)HandlerData.DbFolder.TransferType.GetValueOrDefault()))
                .Append("Folder Type: ").AppendLine(EnumHelper.GetEnumValue(typeof(Galleto.Types.Enums.EnumDavFolderType), (int)HandlerData.DbFolder.FolderType.GetValueOrDefault()))
                .Append("Error exists: ").AppendLine((HandlerData.DbFolder.ErrorState == true) ? "yes" : "no");

            SyncLogger.Instance.Log(builder.ToString(), LogLevel.Debug);

            // A folder left in error state is reset at the start of this run.
            if (HandlerData.DbFolder.ErrorState == true)
            {
                HandlerData.SetErrorState(false);
            }
        }

        protected override void RunSuccessor()
        {
            new GetFolderDBItemsHandler() { HandlerData = HandlerData }.Run().Wait();
        }

        protected override void OnProcessFinalize()
        {
            HandlerData.SyncFolderLog.EndDate = System.DateTime.Now;
            HandlerData.UpdateLog();

            // SyncedBefore is written only while it is null or false, so after the first time it
            // is set, finalizing skips the database update.
            if (HandlerData.DbFolder.SyncedBefore != true)
            {
                HandlerData.DbFolder.SyncedBefore = true;
                HandlerData.OpFolder.Update(HandlerData.DbFolder);
            }
        }
    }
}

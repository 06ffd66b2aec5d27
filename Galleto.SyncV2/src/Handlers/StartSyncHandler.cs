/*
 * Opens a synchronization run. It inserts a sync log row with the start time, sets the process
 * working directory to the temp folder, then runs GetFoldersHandler and waits for it.
 * OnProcessFinalize stamps the end date and updates the log row even when a step failed.
 */
using System;
using Galleto.Database.Modules;
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Types.Entities;

namespace Galleto.SyncV2.Handlers
{
    internal class StartSyncHandler : SyncHandler<SyncData>
    {
        protected override void OnBeforeProcess()
        {
            base.OnBeforeProcess();

            HandlerData.SyncLog = new SyncLogEntity
            {
                StartDate = DateTime.Now
            };

            HandlerData.InsertSyncLog();
        }

        protected override void OnProcess()
        {
            // Changes the current directory for the whole process, not only for this handler.
            System.IO.Directory.SetCurrentDirectory(SyncSettings.Instance.TempFolderPath);
        }

        protected override void OnAfterProcess()
        {
            base.OnAfterProcess();

            SyncLogger.Instance.Log("Directory set: " + SyncSettings.Instance.TempFolderPath);
        }

        protected override void RunSuccessor()
        {
            new GetFoldersHandler
            {
                HandlerData = HandlerData

            }.Run().Wait();
        }

        protected override void OnProcessFinalize()
        {
            base.OnProcessFinalize();

            HandlerData.SyncLog.EndDate = DateTime.Now;

            new SyncLogModuleOperations().Update(HandlerData.SyncLog);

            SyncLogger.Instance.Log("Synchronization ended");
        }
    }
}

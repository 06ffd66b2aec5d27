/*
 * Starts and runs one sync pass between Outlook and DAV servers. StartSync checks the sync flag
 * and the license, then queues Run on a background task; Run lets only one pass proceed at a time
 * through a single-slot semaphore. Each pass switches the active log to the sync log, deletes sync
 * history older than the retention window, logs on to Outlook, clears the temp folders and hands
 * control to SyncEngineV2. The semaphore, the log type and the form's ended state are restored on
 * both success and failure.
 */
using Galleto.Database.Modules;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Galleto.SyncV2;

namespace Galleto.Helpers
{
    /// <summary>
    /// Sync helper class
    /// </summary>
    public static class SyncHelper
    {
        #region fields
        private static FolderListModuleOperations opFolder = new FolderListModuleOperations();
        /// <summary>
        /// One slot, taken without waiting in Run: a second Run started while a pass is still
        /// active gets no slot and returns without doing anything.
        /// </summary>
        private static SemaphoreSlim syncLock = new SemaphoreSlim(1, 1);
        #endregion

        #region methods
        /// <summary>
        /// Starts sync
        /// </summary>
        public static async Task StartSync(FolderListEntity folder = null)
        {
            if (GlobalVariable.SyncStarted == false)
            {
                await main.MainForm.CheckLicense();

                if (GlobalVariable.Lock == false)//license is not blocked
                {
                    // The task is not awaited, so StartSync returns once the pass is queued; a
                    // null folder means all folders are synced.
                    Task.Run(async () =>
                    {
                        await Run(folder);
                    });
                }
            }
        }

        /// <summary>
        /// Runs sync async 
        /// </summary>
        /// <param name="folder">Whether to synchronize whole or one folder</param>
        private static async Task Run(FolderListEntity folder)
        {
            // Wait(0) returns immediately, true only if the slot was free.
            if (syncLock.Wait(0))
            {
                try
                {
                    ActiveLogger.ActiveLogType = EnumLogType.Sync;

                    SyncLogger.Instance.Log("----------------SYNC STARTED----------------", LogLevel.Information);

                    if (folder != null)
                    {
                        SyncLogger.Instance.Log($"Sync a specific folder. Id: {folder.Id.Value}", LogLevel.Information);
                    }

                    RemoveOldSyncLogs();

                    main.MainForm.SyncStarted();

                    // Logon runs before the engine receives the same client, so the engine always
                    // works with a logged-on session for the configured profile.
                    OutlookClientHelper.Instance.OutlookClient.Logon(SettingsHelper.Settings.MapiProfile);

                    CheckTempFiles();
                    SyncLogger.Instance.Log("Sync engine V2 started", LogLevel.Information);
                    await new SyncEngineV2().Run(folder, main.MainForm.StatusHandler, GlobalVariable.UserAgent, OutlookClientHelper.Instance.OutlookClient, GlobalVariable.ApplicationDataPath, $"{GlobalVariable.ProductName}/{GlobalVariable.ProductVersionRevision}", SettingsHelper.Settings.EnableSyncHistory.Value);
                    SyncLogger.Instance.Log("Sync engine V2 ended", LogLevel.Information);

                    SyncLogger.Instance.Log("----------------SYNC ENDED----------------", LogLevel.Information);

                    // Released before SyncEnded, so by the time the form is told the pass has
                    // finished, a new pass can already take the slot.
                    syncLock.Release();

                    main.MainForm.SyncEnded();

                    ActiveLogger.ActiveLogType = EnumLogType.App;
                }
                catch (Exception ex)
                {
                    // Same cleanup as the success path, then the exception is logged and rethrown
                    // into the background task that runs Run.
                    syncLock.Release();
                    main.MainForm.SyncEnded();
                    ActiveLogger.ActiveLogType = EnumLogType.App;
                    SyncLogger.Instance.LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Removes old sync logs
        /// </summary>
        private static void RemoveOldSyncLogs()
        {
            SyncLogModuleOperations opLog = new SyncLogModuleOperations();
            SyncFolderLogModuleOperations opFolderLog = new SyncFolderLogModuleOperations();
            SyncItemLogModuleOperations opItemLog = new SyncItemLogModuleOperations();

            // Default retention is 7 days. With SyncHistoryCleanInterval = 30 the cutoff becomes
            // now minus 30 days; with 0 it is now, so every earlier log is deleted.
            var compareDate = DateTime.Now.AddDays(-7);

            if (SettingsHelper.Settings.SyncHistoryCleanInterval.HasValue)
            {
                compareDate = DateTime.Now.AddDays(SettingsHelper.Settings.SyncHistoryCleanInterval.Value * -1);
            }

            var syncLogs = opLog.ReadAll();

            if (syncLogs != null)
            {
                foreach (var s in syncLogs)
                {
                    if (s.StartDate < compareDate)
                    {
                        // Records are removed child first: item logs for a folder log, then that
                        // folder log, then the sync log.
                        var syncFolders = opFolderLog.SearchBySyncLogId(s.Id.Value);

                        if (syncFolders != null)
                        {
                            foreach (var f in syncFolders)
                            {
                                opItemLog.DeleteSyncFolderLogs(f.Id.Value);
                                opFolderLog.Delete(f.Id.Value);

                                AppLogger.Instance.Log($"Sync logs deleted. Outlook Folder: {f.LocalSrc}, Server Url: {f.RemoteSrc}, Start Date: {f.StartDate}", LogLevel.Information);
                            }

                            // Inside the non-null branch, so a sync log whose folder search
                            // returns null is kept.
                            opLog.Delete(s.Id.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks sync temp files
        /// </summary>
        private static void CheckTempFiles()
        {
            CreateAndEmptyFolder(GlobalVariable.TmpPath);
            CreateAndEmptyFolder(Path.Combine(GlobalVariable.TmpPath, "l"));
            CreateAndEmptyFolder(Path.Combine(GlobalVariable.TmpPath, "r"));
            // TmpPath must already exist here, which the call above guarantees; relative paths
            // used afterwards resolve under TmpPath.
            Directory.SetCurrentDirectory(GlobalVariable.TmpPath);
            CreateAndEmptyFolder(GlobalVariable.TmpRemoteContact);
            CreateAndEmptyFolder(GlobalVariable.TmpLocalContact);
            CreateAndEmptyFolder(GlobalVariable.TmpRemoteCalendar);
            CreateAndEmptyFolder(GlobalVariable.TmpLocalCalendar);
            CreateAndEmptyFolder(GlobalVariable.TmpRemoteTask);
            CreateAndEmptyFolder(GlobalVariable.TmpLocalTask);
            SyncLogger.Instance.Log("Sync temp files are checked", LogLevel.Information);
        }

        /// <summary>
        /// Creates folder if does not exist or empties it if exist.
        /// </summary>
        /// <param name="path">Folder path</param>
        private static void CreateAndEmptyFolder(string path)
        {
            // CreateDirectory also succeeds when the folder exists and returns it.
            var di = Directory.CreateDirectory(path);

            // Only files directly inside are deleted; subfolders are left, so emptying TmpPath
            // keeps its "l" and "r" subfolders.
            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }
        }
        #endregion
    }
}

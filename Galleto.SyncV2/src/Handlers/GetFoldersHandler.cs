/*
 * Chooses which folders to sync and runs the per-folder chain for each. With no folder given in
 * the sync data, it reads all folder rows; otherwise it uses only the given folder. Folders with a
 * Disabled transfer type are dropped. Each remaining folder gets its own SyncFolderData, linked to
 * the shared SyncData, and is run through PrepareFoldersHandler one after another.
 */
using Galleto.SyncV2.Abstracts;
using Galleto.SyncV2.Types;
using Galleto.Logger.Abstracts;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Database.Modules;
using System.Collections.Generic;
using System.Linq;

namespace Galleto.SyncV2.Handlers
{
    class GetFoldersHandler : SyncHandler<SyncData>
    {
        /// <summary>
        /// Set by OnProcess and read by RunSuccessor; it stays null if ReadAll returns null.
        /// </summary>
        private List<FolderListEntity> listDbFolder;

        protected override void OnProcess()
        {
            FolderListModuleOperations op = new FolderListModuleOperations();

            if (HandlerData.Folder == null)
            {
                SyncLogger.Instance.Log("Sync all active folders", LogLevel.Debug);

                this.listDbFolder = op.ReadAll();
            }
            else
            {
                SyncLogger.Instance.Log("Sync folder: " + HandlerData.Folder.DbFolder.LocalSrc, LogLevel.Debug);

                this.listDbFolder = new List<FolderListEntity>();
                this.listDbFolder.Add(HandlerData.Folder.DbFolder);
            }

            if (this.listDbFolder != null && this.listDbFolder.Count > 0)
            {
                // The filter also applies to a single requested folder, so a disabled folder is
                // skipped even when it is requested directly.
                this.listDbFolder = this.listDbFolder.Where(s => s.TransferType != EnumTransferType.Disabled).ToList();
            }
        }

        protected override void RunSuccessor()
        {
            if (this.listDbFolder != null)
            {
                foreach (var dbFolder in listDbFolder)
                {
                    new PrepareFoldersHandler()
                    {
                        HandlerData = new SyncFolderData()
                        {
                            DbFolder = dbFolder,
                            SyncData = HandlerData
                        }
                    }.Run().Wait();

                    // A full garbage collection and a wait for finalizers run after each folder
                    // finishes, before the next folder starts.
                    System.GC.Collect(); 
                    System.GC.WaitForPendingFinalizers();
                }
            }
        }
    }
}

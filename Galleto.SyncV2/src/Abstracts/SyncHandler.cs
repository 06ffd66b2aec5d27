/*
 * Runs one step of a chain of sync handlers over a shared data object of type T. Run calls the
 * hooks in a fixed order: OnBeforeProcess, OnProcess, the awaited OnProcessAsync, then
 * OnAfterProcess. It then calls RunSuccessor, which subclasses use to start the next handler with
 * the same HandlerData. An exception from any of these steps, including the successor chain, skips
 * the remaining steps, is logged and marks a folder or item error state, and OnProcessFinalize
 * runs in every case.
 */
using System;
using System.Threading.Tasks;
using Galleto.Logger;
using Galleto.SyncV2.Interfaces;
using Galleto.SyncV2.Types;
using Galleto.Types.Enums;

namespace Galleto.SyncV2.Abstracts
{
    public abstract class SyncHandler<T> where T : IHandlerData
    {
        public T HandlerData { get; set; }
        public string ModuleId { get; set; }

        public async Task Run()
        {
            var handlerName = this.GetType().Name;

            try
            {
                SyncLogger.Instance.ModuleLog(string.Format("- {0} started", handlerName).ToUpperInvariant(), ModuleId);

                OnBeforeProcess();

                OnProcess();

                await OnProcessAsync();

                OnAfterProcess();

                SyncLogger.Instance.ModuleLog(string.Format("- {0} ended", handlerName).ToUpperInvariant(), ModuleId);

                // This call sits inside the try, so a failing step never reaches the successor,
                // and exceptions thrown by the successor land in the catch below.
                this.RunSuccessor();
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.ModuleLog(string.Format("Exception occured at {0}.", handlerName), ModuleId, LogLevel.Error);
                SyncLogger.Instance.ModuleLogException(ex, ModuleId);

                // The error target is chosen by the simple type name of T: folder data marks only
                // the folder, while item data marks both its parent folder and the item. Any other
                // type, such as SyncData, is only logged.
                switch (typeof(T).Name)
                {
                    case "SyncFolderData":
                        {
                            (HandlerData as SyncFolderData).SetErrorState(true, ModuleId, ex.Message);
                            (HandlerData as SyncFolderData).SetLogErrorState(string.Format("Exception occured at {0}: {1}", handlerName, ex.Message), ModuleId);
                        }
                        break;

                    case "SyncItemData":
                        {
                            (HandlerData as SyncItemData).SyncFolderData.SetErrorState(true, ModuleId, ex.Message);
                            (HandlerData as SyncItemData).SyncFolderData.SetLogErrorState(string.Format("Exception occured at {0}: {1}", handlerName, ex.Message), ModuleId);

                            (HandlerData as SyncItemData).SetErrorState(true, ModuleId, ex.Message);
                            (HandlerData as SyncItemData).SetSyncItemLogErrorState(ex.Message, ModuleId);
                        }
                        break;
                }
            }
            finally
            {
                // Runs after success, after a handled exception, and also when the catch block
                // itself throws.
                OnProcessFinalize();
            }
        }

        protected virtual void OnBeforeProcess()
        {

        }

        protected virtual void OnProcess()
        {

        }

        protected virtual async Task OnProcessAsync()
        {

        }

        protected virtual void OnAfterProcess()
        {

        }

        protected virtual void RunSuccessor()
        {

        }

        protected virtual void OnProcessFinalize()
        {

        }
    }
}

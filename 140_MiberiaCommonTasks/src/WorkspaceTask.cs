/*
 * Adapts the generic container task to workspaces. The root container row, which has no parent, is
 * treated as a Workspace, child rows are treated as set containers, and items are handed over as
 * AST sources. Each sealed override first checks the request code stored in settings for its slot.
 * It then uses the cached item synchronously when one is present, or otherwise loads the item
 * asynchronously, before calling the matching virtual hook. Subclasses override those hooks, and
 * the request table is built from the runtime type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Common.Tasks;
using Miberia.Common.Tools;

namespace Miberia.Common.Tasks
{
    public abstract class WorkspaceTask : ContainerTask
    {
        protected WorkspaceTask(): base(enqueueContainersFirst: true) { }

        protected override int Priority { get => 0; }

        #region Request definition

        /// <summary>
        /// These are slot indexes into settings, and each is also the low part of a hook's request
        /// code; for example 0x90000000u | EndContainer gives 0x90000004u.
        /// </summary>
        const uint StartWorkspace = 0; 
        const uint StartContainer = 1;
        const uint ProcessItem    = 2;
        const uint UpdateItem     = 3;
        const uint EndContainer   = 4;
        const uint EndWorkspace   = 5;

        #endregion

        #region Methods that use the custom task request system

        /// <summary>
        /// The high bits group the hooks: start and end hooks use 0x9, item processing 0xA and item
        /// update 0x6. The sealed overrides compare settings against these bare high values.
        /// </summary>
        [Request(0x90000000u | StartWorkspace)]
        protected virtual Task<bool> StartWorkspaceAsync(Workspace workspace) { return SuccessfulTask; }

        [Request(0x90000000u | StartContainer)]
        protected virtual Task<bool> StartContainerAsync(ContainerRow containerRow, IItemContainer container) { return SuccessfulTask; }

        [Request(0xA0000000u | ProcessItem)]
        protected virtual Task ProcessItemAsync(Row itemRow, IAstSource item) { return SuccessfulTask; }

        /// <summary>
        /// The default returns null rather than a task; UpdateItemSlowAsync checks for null before
        /// awaiting.
        /// </summary>
        [Request(0x60000000u | UpdateItem)]
        protected virtual Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item) { return null; }

        [Request(0x90000000u | EndContainer)]
        protected virtual Task EndContainerAsync(ContainerRow containerRow, IItemContainer container) { return SuccessfulTask; }

        [Request(0x90000000u | EndWorkspace)]
        protected virtual Task EndWorkspaceAsync(Workspace workspace) { return SuccessfulTask; }

        protected override MethodRequests GetRequests()
        {
            // Passes the runtime type rather than typeof(WorkspaceTask), so a derived task is
            // described by its own type.
            return MethodRequests.Create(this.GetType(), 4);
        }

        #endregion

        #region ContainerTask methods

        protected sealed override Task<bool> StartContainerAsync(ContainerRow containerRow)
        {
            // A null parent marks the root row and selects the workspace slot; any other row
            // selects the container slot. If the stored code is not 0x90000000u, the start fails.
            if (settings[containerRow.parent == null ? StartWorkspace : StartContainer] != 0x90000000u)
                return FailedTask;

            if (containerRow.parent == null)
            {
                // A workspace as a virtual item
                if (containerRow.Ref.GetCachedItem<Workspace>() is {} workspace)
                    return StartWorkspaceAsync(workspace);

                // The workspace is not cached, so it is loaded asynchronously before the hook
                // runs.
                return Async(containerRow, this);
            }
            else
            {
                // A WorkspaceSet container
                if (containerRow.Ref.GetCachedItem<IItemContainer>() is {} container)
                    return StartContainerAsync(containerRow, container);

                return StartContainerSlowAsync(containerRow, this);
            }

            // A load that yields null reports false and skips StartWorkspaceAsync. The task's
            // exception handler and cancellation token are passed to the load.
            static async Task<Boolean> Async(ContainerRow container, WorkspaceTask task)
            {
                Workspace wks = await container.Ref.GetItemAsync<Workspace>(task.GetExceptionHandler(true), task.CancellationToken)
                                        .ConfigureAwait(continueOnCapturedContext: false);
                var success = wks != null;
                if (success)
                    success = await task.StartWorkspaceAsync(wks).ConfigureAwait(continueOnCapturedContext: false);
                return success;
            }
            // Mirrors the workspace path for set containers: a null container reports false
            // without calling the hook.
            static async Task<Boolean> StartContainerSlowAsync(ContainerRow containerRow, WorkspaceTask task)
            {
                var container = await containerRow.Ref.GetItemAsync<IItemContainer>(task.GetExceptionHandler(true), task.CancellationToken)
                                        .ConfigureAwait(continueOnCapturedContext: false);
                var success = container != null;
                if (success)
                    success = await task.StartContainerAsync(containerRow, container).ConfigureAwait(continueOnCapturedContext: false);
                return success;
            }
        }

        protected sealed override Task EndContainerAsync(ContainerRow containerRow)
        {
            // Slot selection works as in the start path but uses the end slots; a mismatch returns
            // FailedTask.
            if (settings[containerRow.parent == null ? EndWorkspace : EndContainer] != 0x90000000u)
                return FailedTask;

            if (containerRow.parent == null)
            {
                // A virtual workspace item
                if (containerRow.Ref.GetCachedItem<Workspace>() is {} workspace)
                    return EndWorkspaceAsync(workspace);

                return EndContainerSlowAsync(containerRow, this);
            }
            else
            {
                // A WorkspaceSet container
                if (containerRow.Ref.GetCachedItem<IItemContainer>() is {} container)
                    return EndContainerAsync(containerRow, container);

                return EndContainerSlowAsync2(containerRow, this);
            }

            // There is no result here, unlike the start path: a null workspace simply skips
            // EndWorkspaceAsync.
            static async Task EndContainerSlowAsync(ContainerRow container, WorkspaceTask task)
            {
                Workspace wks = await container.Ref.GetItemAsync<Workspace>(task.GetExceptionHandler(true), task.CancellationToken)
                                        .ConfigureAwait(continueOnCapturedContext: false);
                if (wks != null)
                    await task.EndWorkspaceAsync(wks).ConfigureAwait(continueOnCapturedContext: false);
            }
            static async Task EndContainerSlowAsync2(ContainerRow containerRow, WorkspaceTask task)
            {
                var container = await containerRow.Ref.GetItemAsync<IItemContainer>(task.GetExceptionHandler(true), task.CancellationToken)
                                        .ConfigureAwait(continueOnCapturedContext: false);
                if (container != null)
                    await task.EndContainerAsync(containerRow, container).ConfigureAwait(continueOnCapturedContext: false);
            }
        }
        protected sealed override Task ProcessItemAsync(Row itemRow)
        {
            // A mismatch here is not a failure: the item is skipped with an already completed
            // task.
            if (settings[ProcessItem] != 0xA0000000u)
                return Task.CompletedTask;

            if (itemRow.Ref.GetCachedItem<IAstSource>() is {} item)
            {
                return ProcessItemAsync(itemRow, item);
            }

            return ProcessItemSlowAsync(itemRow, this);
        }
        protected sealed override Task<RepositoryItemBuilder?> UpdateItemAsync(Row itemRow)
        {
            // A mismatch returns null instead of a task.
            if (settings[UpdateItem] != 0x60000000u)
                return null;

            if (itemRow.Ref.GetCachedItem<IAstSource>() is {} item)
            {
                return UpdateItemAsync(itemRow, item);
            }

            return UpdateItemSlowAsync(itemRow, this);
        }

        /// <summary>
        /// The loaded item is passed on even when the load returns null, so ProcessItemAsync
        /// overrides may receive null on this path.
        /// </summary>
        static async Task ProcessItemSlowAsync(Row itemRow, WorkspaceTask task)
        {
            var item = await itemRow.Ref.GetItemAsync<IAstSource>(task.GetExceptionHandler(true), task.CancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);

            await task.ProcessItemAsync(itemRow, item).ConfigureAwait(continueOnCapturedContext: false);
        }

        static async Task<RepositoryItemBuilder?> UpdateItemSlowAsync(Row itemRow, WorkspaceTask task)
        {
            var item = await itemRow.Ref.GetItemAsync<IAstSource>(task.GetExceptionHandler(true), task.CancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);
            // A null item calls DebuggerExt.BreakOrWaitAttach with this tag, then execution
            // continues with the null item.
            if (item == null)  DebuggerExt.BreakOrWaitAttach("SlowUpdateItemAsync");

            var updateTask = task.UpdateItemAsync(itemRow, item);
            // Awaiting a null task would throw a NullReferenceException, so a hook that returns
            // null directly yields a null builder.
            return updateTask == null ? null : await updateTask.ConfigureAwait(continueOnCapturedContext: false);
        }

        #endregion
    }
}

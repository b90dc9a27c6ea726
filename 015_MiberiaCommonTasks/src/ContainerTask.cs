/*
 * Walks a tree of repository containers and hands every child container and item to hooks that
 * derived tasks override, optionally rebuilding changed items and writing them back. ExecuteAsync
 * loads each input container and passes it to ProcessContainerAsync, which seeds a channel with a
 * root row and runs ProcessorCount workers reading rows from it. A container row queues its
 * children onto the same channel, and per-container counters decide which worker finishes a
 * container. Finishing runs EndContainerAsync, then UpdateParentAsync, then moves up to the
 * parent. Finishing the root completes the channel so the workers drain and stop. A partitioned
 * ForEachAsync helper for sequences and blocking collections closes the file.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.Tools;

namespace Miberia.Common.Tasks;

public abstract partial class ContainerTask : EFCustomTask
{
    /// <summary>
    /// Request bits read from settings.Global. The constructor requires Update or Readonly,
    /// ActionOnItem enables item enumeration and ActionOnContainer enables the
    /// Start/EndContainerAsync hooks.
    /// </summary>
    protected const uint Readonly = 0x8000_0000;
    protected const uint Update = 0x4000_0000;
    protected const uint ActionOnItem = 0x2000_0000;
    protected const uint ActionOnContainer = 0x1000_0000;
    /// <summary>
    /// The bit just below the four used here.
    /// </summary>
    protected const uint NextFlag = 0x0800_0000;

    [TaskParam(Name = "{TaskName}.Input", AltName = "InputContainers", Required = true)]
    private IEnumerable<string> containers;
    [TaskParam(Required = true)]
    private Lazy<RepositoryWorkingSet> workingSet;
    [TaskParam(Name = "{TaskName}.ContainerFilter")]
    private ItemFilter containerFilter;
    [TaskParam(Name = "{TaskName}.ItemFilter")]
    private ItemFilter itemFilter;
    [TaskParam(Name = "{TaskName}.ProcessorCount")]
    private int? processorCount;
    [TaskParam(Name = "{TaskName}.ItemMetadata", AltName = "ItemMetadata")]
    private ItemMetadata? itemMetadata;

    /// <summary>
    /// Fixed at construction from the Update bit; it decides whether builders are created,
    /// UpdateItemAsync is called and results are written back.
    /// </summary>
    private readonly bool canUpdate;
    /// <summary>
    /// Replaced with a new unbounded channel for each root container; every row of one tree goes
    /// through it and completing its writer is what ends the worker loops.
    /// </summary>
    private Channel<Row> channel;

    /// <summary>
    /// True puts child containers on the channel before items; false puts them after.
    /// </summary>
    private readonly bool enqueueContainersFirst;
    protected readonly MethodRequests settings;

    protected ItemFilter ItemFilter => this.itemFilter;
    protected int ProcessorCount => this.processorCount ?? Environment.ProcessorCount;

    protected abstract MethodRequests GetRequests();

    protected ContainerTask(bool enqueueContainersFirst)
        : this(null, false, enqueueContainersFirst)
    {
    }

    /// <summary>
    /// GetRequests is called here, before any derived constructor body has run, so an override must
    /// not depend on state that a derived constructor sets.
    /// </summary>
    protected ContainerTask(string name, bool isCancellable, bool enqueueContainersFirst)
        : base(name, isCancellable)
    {
        this.enqueueContainersFirst = enqueueContainersFirst;
        this.settings = this.GetRequests();

        this.canUpdate = (this.settings.Global & Update) != 0;
        if (!this.canUpdate && (this.settings.Global & Readonly) == 0)
            throw new InvalidOperationException("Task " + this.Name + " does not has Update nor Readonly requests.");
    }

    protected virtual Lazy<RepositoryWorkingSet> InitWorkingSet()
        => new Lazy<RepositoryWorkingSet>(() => new RepositoryWorkingSet());

    protected override async Task<bool> ExecuteAsync()
    {
        // A null task counts as success; a false result stops the run before anything is loaded.
        Task<bool>? beforeTask = this.BeforeProcessingAsync();
        if (beforeTask != null && !await beforeTask.ConfigureAwait(false))
            return false;

        Repository repo = this.Repository.Value;
        this.itemMetadata = this.SetupMetadata(this.itemMetadata ?? ItemMetadata.Empty);
        // One loader host is shared by every container in the run and is disposed when
        // ExecuteAsync returns.
        using var host = new LoaderHost(this.itemMetadata.Value, null);

        await this.workingSet.Value.ForEachAsync(
                    this.containers
                    , repo
                    , host
                    , this.GetExceptionHandler(false)
                    , this.CancellationToken

                    , static (containerFile, d, host, eh, ct)
                        => d.LoadContainerAsync(
                                containerFile
                                , host
                                , RetrieveFlags.All
                                , eh
                                , ct
                            )

                    , async (container, host) =>
                        (container as IItemContainer) is {} isContainer ? await ProcessContainerAsync(isContainer, host).ConfigureAwait(false) : null

                )
                .ConfigureAwait(false);

        // Cancellation reports failure and skips AfterProcessingAsync.
        if (this.CancellationToken.IsCancellationRequested)
            return false;

        Task<bool>? afterTask = this.AfterProcessingAsync();
        return afterTask == null || await afterTask.ConfigureAwait(false);
    }

    protected virtual ItemMetadata SetupMetadata(ItemMetadata imd) => imd;

    private async Task<RepositoryItemBuilder?> ProcessContainerAsync(IRepositoryItem container, LoaderHost host)
    {
        if (container is not IItemContainer)
            return null;

        RepositoryItem root = (RepositoryItem)container;
        // A builder exists only in update mode; UpdateParentAsync stores the root only when this
        // builder yields an item that differs from the original.
        RepositoryItemBuilder? rootBuilder = this.canUpdate ? root.ToBuilder() : null;

        this.channel = Channel.CreateUnbounded<Row>();
        var rootRow = new ContainerRow(
            this.Repository.Value.GetItemRef(root.Id, null)
            , rootBuilder
            , host
            , this
            );

        var ct = this.CancellationToken;
        // The root row is written before any worker starts, so the channel is never empty and open
        // when the workers begin.
        await this.channel.Writer.WriteAsync(rootRow, ct).ConfigureAwait(false);

        var reader = this.channel.Reader;

        // Every worker shares one reader and drains rows until CompleteContainerAsync completes
        // the writer for the root. WaitToReadAsync then returns false and the worker ends.
        Func<Task> worker = async () =>
        {
            while (await reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                while (reader.TryRead(out Row? row))
                {
                    await this.ProcessRowAsync(row).ConfigureAwait(false);
                }
            }
        };

        // Each worker runs on the thread pool. The root builder is returned only after every
        // worker has ended, that is after the whole tree is finished.
        int taskCount = this.ProcessorCount;
        var tasks = new Task[taskCount];
        for (int i = 0; i < taskCount; i++)
            tasks[i] = Task.Run(worker, ct);

        await Task.WhenAll(tasks).ConfigureAwait(false);
        return rootBuilder;
    }

    private async Task ProcessRowAsync(Row row)
    {
        // Spare child credits returned by the container overload. Zero means StartContainerAsync
        // declined the container or the call threw before returning.
        uint signalExcess = 0;
        ContainerRow? containerRow = null;

        try
        {
            if (row.IsContainer)
            {
                containerRow = (ContainerRow)row;
                signalExcess = await this.ProcessContainerAsync(containerRow).ConfigureAwait(false);
            }
            else
            {
                this.CreateItemData(row, row.Host);

                // In update mode a non-null builder from UpdateItemAsync is attached to the row
                // and merged into the parent's builder. A null task or null builder leaves the
                // item unchanged.
                if (this.canUpdate)
                {
                    Task<RepositoryItemBuilder?>? updateTask = this.UpdateItemAsync(row);
                    if (updateTask != null && await updateTask.ConfigureAwait(false) is { } rowBuilder)
                    {
                        row.ItemBuilder = rowBuilder;
                        await this.UpdateParentAsync(row).ConfigureAwait(false);
                    }
                }
                else
                {
                    // A null task from ProcessItemAsync counts as already done.
                    await (this.ProcessItemAsync(row) ?? Task.CompletedTask).ConfigureAwait(false);
                }
            }
        }
        catch (Exception e)
        {
            DebuggerExt.BreakOrWaitAttach("ProcessRowAsync");
            // Logged and reported to the handlers (an unhandled one marks the task faulted), but not
            // rethrown: the other rows go on, as ProcessRowAsync's callers expect.
            this.GetExceptionHandler(false)(this, e);
        }
        finally
        {
            // Completion bookkeeping runs whether or not processing threw, so a parent's pending
            // count still reaches zero after a failed child.
            try
            {
                if (containerRow != null)
                {
                    if (signalExcess > 0)
                    {
                        // Returning the spare credits brings pending to zero only if every queued
                        // child has already reported. Otherwise the last child to finish completes
                        // the container.
                        if (containerRow.SignalChildProcessed((int)signalExcess))
                            await this.CompleteContainerAsync(containerRow, false).ConfigureAwait(false);
                    }
                    else
                        await this.CompleteContainerAsync(containerRow, true).ConfigureAwait(false);
                }
                else if (row.parent.SignalChildProcessed(1))
                    await this.CompleteContainerAsync(row.parent, false).ConfigureAwait(false);
            }
            catch
            {
                // If completion itself throws, completing the writer lets the remaining workers
                // drain the channel and stop before the exception propagates.
                this.channel.Writer.Complete(null);
                throw;
            }
        }
    }

    private async Task<uint> ProcessContainerAsync(ContainerRow containerRow)
    {
        // The reference is fixed first, so the cached lookup below can succeed.
        await containerRow.FixAsync(this).ConfigureAwait(false);
        this.CreateContainerData(containerRow, containerRow.Host);

        var container = containerRow.Ref.GetCachedItem<IItemContainer>()
                        ?? await containerRow.Ref.GetItemAsync<IItemContainer>(
                                this.GetExceptionHandler(true)
                                , this.CancellationToken
                            ).ConfigureAwait(false);

        if ((this.settings.Global & ActionOnContainer) != 0)
        {
            if (!await this.StartContainerAsync(containerRow).ConfigureAwait(false))
                return 0;
        }

        int writeCount = 0;
        int signalCount = 0;

        // Credits are added to the parent's pending count in blocks of 512 ahead of the writes, so
        // children that finish early cannot bring it to zero mid-enumeration. Example: three
        // children give signalCount 512 and writeCount 3. 509 is returned, and the three child
        // signals plus the 509 bring pending to zero.
        void SignalBufferSize()
        {
            // A top-up happens when one credit or none is left. After the 511th write signalCount
            // becomes 1024, so at least two credits remain after every write.
            if ((signalCount - writeCount) <= 1)
            {
                containerRow.SignalChildQueued(512);
                signalCount += 512;
            }
        }

        async Task EnqueueAsync(Row childRow)
        {
            await this.channel.Writer.WriteAsync(childRow, this.CancellationToken).ConfigureAwait(false);
            writeCount++;
            SignalBufferSize();
        }

        // Held for the whole enumeration and released in the finally block even if enumeration
        // throws.
        var clt = container?.RequestDeferredCompletion() ?? default;
        try
        {
            IAsyncEnumerable<ItemRef> items;

            // Exactly one of the two container blocks runs, so at least one block of credits is
            // always added and the returned excess is positive on normal return.
            if (this.enqueueContainersFirst)
            {
                SignalBufferSize();
                // Child containers are listed as referenced refs filtered by containerFilter. Each
                // becomes a ContainerRow that will fix its ref when a worker processes it.
                items = container.GetRelatedItemsAsync(
                        RefState.Referenced
                        , container.ChildContainerRelations
                        , this.containerFilter
                        , containerRow.host
                        , this.GetExceptionHandler(false)
                        , this.CancellationToken
                    );

                await foreach (ItemRef containerItem in items.ConfigureAwait(false))
                {
                    await EnqueueAsync(new ContainerRow(
                                containerRow
                                , containerItem
                                , containerRow.host
                                , this
                            ))
                            .ConfigureAwait(false);
                }
            }

            if ((this.settings.Global & ActionOnItem) != 0)
            {
                // Items are listed as fixed refs filtered by itemFilter, after the container's
                // repository is set.
                SignalBufferSize();
                ((IRepositoryAwareObject)container).SetRepository(this.Repository.Value);
                items = container.GetRelatedItemsAsync(
                        RefState.Fixed
                        , container.ChildItemRelations
                        , this.itemFilter
                        , containerRow.host
                        , this.GetExceptionHandler(false)
                        , this.CancellationToken
                    );

                await foreach (ItemRef item in items.ConfigureAwait(false))
                {
                    // Pauses in the debugger when an item's accessor type name is plain
                    // "Accessor".
                    if (item.Accessor.GetType().Name == "Accessor")
                        DebuggerExt.BreakOrWaitAttach("BreakOnUnloadedAccessor");
                    await EnqueueAsync(new Row(containerRow, item))
                        .ConfigureAwait(false);
                }
            }

            if (!this.enqueueContainersFirst)
            {
                SignalBufferSize();
                items = container.GetRelatedItemsAsync(
                        RefState.Referenced
                        , container.ChildContainerRelations
                        , this.containerFilter
                        , containerRow.host
                        , this.GetExceptionHandler(false)
                        , this.CancellationToken
                    );

                await foreach (ItemRef containerItem in items.ConfigureAwait(false))
                {
                    await EnqueueAsync(new ContainerRow(
                                containerRow
                                , containerItem
                                , containerRow.host
                                , this
                            ))
                            .ConfigureAwait(false);
                }
            }
        }
        finally
        {
            clt.Release();
        }

        // The spare credits for ProcessRowAsync to return to the container; checked turns a
        // negative difference into an OverflowException.
        return checked((uint)signalCount - (uint)writeCount);
    }

    /// <summary>
    /// Walks up the tree. Each finished container signals its parent once, and the loop continues
    /// only while that signal is the one that brings the parent's pending count to zero.
    /// </summary>
    private async Task CompleteContainerAsync(ContainerRow container, bool containerSkipped)
    {
        bool processContainer = (this.settings.Global & ActionOnContainer) != 0;

        while(true)
        {
            ContainerRow? parent = container.parent;
            // For the root the writer is completed before its end hook and write-back run. Rows
            // already queued can still be read.
            if (parent == null)
                this.channel.Writer.Complete(null);

            if (processContainer && !containerSkipped)
                await this.EndContainerAsync(container).ConfigureAwait(false);
            if (this.canUpdate)
                await this.UpdateParentAsync(container).ConfigureAwait(false);

            // The skipped flag applies only to the first container; ancestors reached through the
            // loop were not skipped.
            containerSkipped = false;
            if (parent == null)
                return;

            container = parent;
            if (!container.SignalChildProcessed(1))
                return;
        }
    }

    protected virtual IEnumerable<ContainerItem>? GetExtraItems(IItemContainer container) => null;
    protected virtual IEnumerable<ContainerItem>? GetExtraContainers(IItemContainer container) => null;
    protected virtual ImmutableArray<ContainerItem.Relation> GetChildContainerRelations(IItemContainer container)
        => container.ChildContainerRelations;
    protected virtual ImmutableArray<ContainerItem.Relation> GetChildItemRelations(IItemContainer container)
        => container.ChildItemRelations;

    /// <summary>
    /// Builds the row's item from its builder. An unchanged result (same reference as the origin)
    /// is dropped. The root's result is stored in the repository under the origin id. Any other
    /// result is written into the parent's builder, which is created on first use.
    /// </summary>
    private async Task UpdateParentAsync(Row itemRow)
    {
        RepositoryItemBuilder? builder = itemRow.ItemBuilder;
        if (builder == null)
            return;

        ExceptionHandler eh = this.GetExceptionHandler(false);
        try
        {
            RepositoryItem newItem = await builder.BuildEffectiveAsync(eh, this.CancellationToken).ConfigureAwait(false);
            RepositoryItem origin = itemRow.ItemBuilder.Origin;
            if (ReferenceEquals(newItem, origin))
                return;

            if (itemRow.parent == null)
            {
                await this.Repository.Value.StoreAsync(newItem, origin.Id, eh, this.CancellationToken).ConfigureAwait(false);
            }
            else
            {
                var parentBuilder = (IItemContainerBuilder)await itemRow.parent.GetBuilderAsync(this).ConfigureAwait(false);
                await parentBuilder.UpdateAsync(origin.Id, builder, eh, this.CancellationToken).ConfigureAwait(false);
            }
        }
        catch (Exception e) when (eh(this, e))
        {
        }
    }

    protected partial class Row : IRefProxy
    {
        public readonly ContainerRow? parent;
        private ItemRef itemRef;
        private protected RepositoryItemBuilder? itemBuilder;
        private protected object? itemData;

        public ItemRef Ref => this.itemRef;
        public RepositoryItemBuilder? ItemBuilder 
        {
            get { return this.itemBuilder; }
            // A row's builder can be replaced but not cleared.
            internal set { this.itemBuilder = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Uses the cached item when present and otherwise loads it.
        /// </summary>
        public async ValueTask<T> GetItemAsync<T>(ContainerTask task) where T : class
            => this.itemRef.GetCachedItem<T>() is T item ? item
                : await this.itemRef.GetItemAsync<T>(task.GetExceptionHandler(true), task.CancellationToken).ConfigureAwait(false);

        /// <summary>
        /// The function pointer is passed on as a ulong.
        /// </summary>
        public unsafe Task<T> GetDataAsync<TContainer, T>(
                TContainer task
                , delegate*<object, ContainerTask, Task<(T, object?)>> func
            ) where TContainer : ContainerTask
            => this.GetDataAsync2<TContainer, T>(task, (ulong)func);

        internal virtual bool IsContainer => false;

        /// <summary>
        /// Item rows use their parent container's host; ContainerRow overrides this with its own.
        /// </summary>
        internal virtual LoaderHost? Host => this.parent?.Host;
        uint IRefProxy.Location => uint.MaxValue;
        /// <summary>
        /// Returns a reference to the stored field, so writes made through IRefProxy change this
        /// row's ref.
        /// </summary>
        ref ItemRef IRefProxy.GetRef() => ref this.itemRef;

        public Row(ContainerRow? parent, ItemRef itemRef)
        {
            this.parent = parent;
            this.itemRef = itemRef;
        }

        protected Row(ContainerRow? parent, ItemRef itemRef, RepositoryItemBuilder? itemBuilder)
        {
            this.parent = parent;
            this.itemRef = itemRef;
            this.itemBuilder = itemBuilder;
        }

        /// <summary>
        /// Already fixed refs return at once; otherwise the ref is fixed against the task's
        /// repository with this row as proxy.
        /// </summary>
        public Task FixAsync(ContainerTask task)
            => this.itemRef.IsFixed ? Task.CompletedTask : this.itemRef.FixAsync(this, task.Repository.Value, task.GetExceptionHandler(true));
    }

    protected class ContainerRow : Row
    {
        public readonly LoaderHost host;
        /// <summary>
        /// Pending is raised by blocks of credits and lowered by each child signal and by the
        /// returned spare credits. Processed counts the same signals and is not read in this class.
        /// </summary>
        private int childPending;
        private int childProcessed;

        internal override bool IsContainer => true;
        internal override LoaderHost Host => this.host;

        /// <summary>
        /// Creates the builder lazily. Concurrent callers may each build one, but CompareExchange
        /// keeps only the first and all of them return that one.
        /// </summary>
        public async ValueTask<RepositoryItemBuilder> GetBuilderAsync(ContainerTask task)
        {
            if (this.itemBuilder == null)
            {
                await this.FixAsync(task).ConfigureAwait(false);

                RepositoryItem item = await this.GetItemAsync<RepositoryItem>(task).ConfigureAwait(false);
                if (this.itemBuilder == null)
                    Interlocked.CompareExchange(ref this.itemBuilder, item.ToBuilder(), null);
            }

            return this.itemBuilder;
        }

        public ContainerRow(ItemRef root, RepositoryItemBuilder? rootBuilder, LoaderHost host, ContainerTask task)
            : base(null, root, rootBuilder)
        {
            this.host = host;
            this.itemData = task.CreateContainerData(this, host);
        }

        /// <summary>
        /// Child containers require a parent and start without a builder; one is created on demand
        /// when a child's changes need merging.
        /// </summary>
        public ContainerRow(ContainerRow? parent, ItemRef itemRef, LoaderHost host, ContainerTask task)
            : base(parent ?? throw new ArgumentNullException(nameof(parent)), itemRef, null)
        {
            this.host = host;
            this.itemData = task.CreateContainerData(this, host);
        }

        internal void SignalChildQueued(int count)
        {
            Interlocked.Add(ref this.childPending, count);
        }

        /// <summary>
        /// True only for the call that brings pending to zero, so exactly one caller completes the
        /// container.
        /// </summary>
        internal bool SignalChildProcessed(int count)
        {
            Interlocked.Add(ref this.childProcessed, count);
            return Interlocked.Add(ref this.childPending, -count) == 0;
        }
    }

    protected virtual void SetupHostDependencies(LoaderHost host)
    {
    }

    protected virtual Task<bool> BeforeProcessingAsync() => SuccessfulTask;
    protected virtual Task<bool> StartContainerAsync(ContainerRow containerRow) => SuccessfulTask;
    protected abstract Task<RepositoryItemBuilder?> UpdateItemAsync(Row itemRow);
    protected virtual Task ProcessItemAsync(Row itemRow) => SuccessfulTask;
    protected virtual Task EndContainerAsync(ContainerRow containerRow) => SuccessfulTask;
    protected virtual Task<bool> AfterProcessingAsync() => SuccessfulTask;

    protected virtual object? CreateItemData(Row item, LoaderHost host) => null;
    protected virtual object? CreateContainerData(ContainerRow container, LoaderHost host) => null;
}

public static class ContainerTaskExt
{
    /// <summary>
    /// Splits the sequence into partitionCount partitions, each run on its own thread-pool task. An
    /// exception from body ends that partition's loop and is discarded, so the returned task still
    /// completes successfully.
    /// </summary>
    public static Task ForEachAsync<T>(this IEnumerable<T> source, int partitionCount, Func<T, Task> body)
    {
        return Task.WhenAll(Partitioner.Create(source).GetPartitions(partitionCount).Select(partition => Task.Run(async delegate
        {
            try
            {
                using (partition)
                    while (partition.MoveNext())
                        await body(partition.Current).ConfigureAwait(false);
            }
            catch
            {
            }
        })));
    }

    /// <summary>
    /// Each partition takes items from the shared collection until it is marked complete and empty.
    /// Cancellation or an exception from body faults the returned task.
    /// </summary>
    public static Task ForEachAsync<T>(this BlockingCollection<T> source, int partitionCount, CancellationToken cancellationToken, Func<T, Task> body)
    {
        return Task.WhenAll(new BlockingCollectionPartitioner<T>(source, cancellationToken).GetPartitions(partitionCount)
                .Select(partition => Task.Run(async delegate {
                    using(partition)
                        while(partition.MoveNext())
                            await body(partition.Current).ConfigureAwait(false);
                }, cancellationToken)));
    }
}

internal class BlockingCollectionPartitioner<T> : Partitioner<T>
{
    private readonly BlockingCollection<T> collection;
    private readonly CancellationToken cancellationToken;

    internal BlockingCollectionPartitioner(BlockingCollection<T> collection, CancellationToken cancellationToken)
    {
        this.collection = collection;
        this.cancellationToken = cancellationToken;
    }

    public override bool SupportsDynamicPartitions => true;

    /// <summary>
    /// Every enumerator comes from the same consuming enumerable, so each item is removed from the
    /// collection once and reaches only one partition.
    /// </summary>
    public override IList<IEnumerator<T>> GetPartitions(int partitionCount)
    {
        var enumerable = this.GetDynamicPartitions();
        var enumerators = new IEnumerator<T>[partitionCount];
        for (int i = 0; i < partitionCount; i++)
            enumerators[i] = enumerable.GetEnumerator();
        return enumerators;
    }

    public override IEnumerable<T> GetDynamicPartitions() => this.collection.GetConsumingEnumerable(this.cancellationToken);
}

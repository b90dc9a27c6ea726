// Replaces Zenletia.Common.Store.ContainerItem (with ContainerItem.Relation and ContainerItem.Builder) of
// the maker's framework (not in the first commit): the base of repository items that hold other items
// (140 Workspace through ConsumerContainer). Its builder is asynchronous: the task engine (015
// ContainerTask) hands it each rebuilt child (IItemContainerBuilder.UpdateAsync, under the builder's
// lock) and builds the new container once all children are done. A container can be asked to defer its
// completion while a task lists its children (RequestDeferredCompletion / CompletionLockToken).
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>A repository item that holds references to other items, grouped by relations.</summary>
public abstract class ContainerItem : RepositoryItem, IItemContainer
{
    private int deferrals;
    private TaskCompletionSource released;

    protected ContainerItem()
    {
    }

    protected ContainerItem(string name)
        : base(name)
    {
    }

    public abstract ImmutableArray<Relation> ChildContainerRelations { get; }

    public abstract ImmutableArray<Relation> ChildItemRelations { get; }

    public abstract IAsyncEnumerable<ItemRef> GetRelatedItemsAsync(RefState state, ImmutableArray<Relation> relations, ItemFilter filter,
        LoaderHost host, ExceptionHandler exceptionHandler, CancellationToken cancellationToken);

    public abstract Task CompleteAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default);

    public CompletionLockToken RequestDeferredCompletion()
    {
        lock (this)
        {
            if (deferrals++ == 0)
                released = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        }
        return new CompletionLockToken(this);
    }

    internal void ReleaseDeferredCompletion()
    {
        TaskCompletionSource done = null;
        lock (this)
        {
            if (deferrals == 0)
                throw new InvalidOperationException("No deferred completion to release.");
            if (--deferrals == 0)
                (done, released) = (released, null);
        }
        done?.TrySetResult();
    }

    /// <summary>Waits until every deferred completion was released.</summary>
    protected Task WaitDeferralsAsync(CancellationToken cancellationToken)
    {
        lock (this)
            return released?.Task.WaitAsync(cancellationToken) ?? Task.CompletedTask;
    }

    protected sealed override RepositoryItemBuilder CreateBuilder() => CreateContainerBuilder();

    /// <summary>A builder that starts from this container.</summary>
    protected abstract Builder CreateContainerBuilder();

    /// <summary>A kind of children of a container.</summary>
    public abstract class Relation
    {
        private int initialized;

        /// <summary>The number that tells this kind of relation from the others.</summary>
        protected abstract long Class { get; }

        /// <summary>Prepares the relation before its first use.</summary>
        protected virtual void Initialize()
        {
        }

        internal void EnsureInitialized()
        {
            if (Interlocked.Exchange(ref initialized, 1) == 0)
                Initialize();
        }

        internal long GetClass() => Class;
    }

    /// <summary>The builder of a container: it takes the rebuilt children, then builds the new container.</summary>
    public abstract class Builder : RepositoryItemBuilder, IItemContainerBuilder
    {
        private readonly SemaphoreSlim gate = new(1);

        protected Builder(ContainerItem origin)
            : base(origin)
        {
        }

        protected override bool IsAsync => true;

        /// <summary>Puts the item <paramref name="updatedItem"/> builds in place of <paramref name="prevId"/>.</summary>
        protected abstract Task UpdateAsync(UniqueId prevId, RepositoryItemBuilder updatedItem, ExceptionHandler exceptionHandler, CancellationToken cancellationToken);

        protected virtual Task LockAsync(CancellationToken cancellationToken) => gate.WaitAsync(cancellationToken);

        protected virtual void UnLock() => gate.Release();

        async Task IItemContainerBuilder.UpdateAsync(UniqueId previousId, RepositoryItemBuilder builder, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            await LockAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await UpdateAsync(previousId, builder, exceptionHandler, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                UnLock();
            }
        }
    }
}

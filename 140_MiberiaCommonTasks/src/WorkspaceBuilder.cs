/*
 * Builds a new immutable Workspace from an existing one by gathering rebuilt child items.
 * UpdateSourceAsync builds each source, stores it in the repository if it changed, and records it
 * by name together with its relation. CreateNewItemAsync later merges those records into copies of
 * the origin's per-relation registries. A semaphore backs the LockAsync/UnLock pair, and the
 * builder counts as modified once any change has been recorded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Immutable;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Common.Tasks
{
    public class WorkspaceBuilder : ContainerItemBuilder
    {
        private readonly Repository repo;
        private readonly SemaphoreSlim lockObj = new SemaphoreSlim(1);
        /// <summary>
        /// Stays null until the first real change, so its null state is what IsModified reports;
        /// keys compare with the repository file system's filename comparer.
        /// </summary>
        private ConcurrentDictionary<string,(IItemRef,WorkspaceRelation)> changes;

        internal WorkspaceBuilder(Workspace origin, Repository repo)
            : base(origin)
        {
            this.repo = repo;
        }

        public Workspace Origin { get => (Workspace)base.origin; }

        protected override bool IsAsync
        {
            get => true;
        }

        public async Task UpdateSourceAsync(
            RepositoryItemBuilder source, WorkspaceRelation relation,
            ExceptionHandler exceptionHandler = default,
            CancellationToken cancellationToken = default
        )
        {
            var newSource = source.Build();

            // A build that returns the origin instance means nothing changed, so nothing is
            // recorded or stored.
            if(!ReferenceEquals(newSource, source.Origin)) {
                // CompareExchange installs the dictionary only if it is still null, so concurrent
                // first callers end up sharing one instance.
                if (changes == null)
                    Interlocked.CompareExchange(
                        ref changes,
                        new ConcurrentDictionary<string, (IItemRef, WorkspaceRelation)>(repo.FileSystem.FilenameComparer),
                        null
                    );
                // Keyed by name only: a second update of the same name replaces the earlier entry
                // and its relation.
                changes[source.Name] = (new ItemRef(newSource), relation);
                await repo.StoreAsync(newSource, exceptionHandler, cancellationToken).ConfigureAwait(false);
            }            
        }

        /// <summary>
        /// The base relation is cast, so it must actually be a WorkspaceRelation.
        /// </summary>
        protected override Task UpdateAsync(uint refId, RepositoryItemBuilder itemInstance, ItemRelation relation, ExceptionHandler exceptionHandler, CancellationToken cancellationToken) =>
            UpdateSourceAsync(itemInstance, (WorkspaceRelation)relation, exceptionHandler, cancellationToken);

        protected override Task LockAsync(CancellationToken cancellationToken)
        {
            return lockObj.WaitAsync(cancellationToken);
        }

        protected override void UnLock()
        {
            lockObj.Release();
        }

        protected override bool IsModified()
        {
            return changes != null;
        }

        protected override async Task<RepositoryItem> CreateNewItemAsync(ExceptionHandler exceptionHandler = default, CancellationToken cancellationToken = default)
        {
            var origin = Origin;

            // The origin is completed before its Values are read.
            await origin.CompleteAsync(exceptionHandler, cancellationToken).ConfigureAwait(false);

            var relRegistry = new Dictionary<WorkspaceRelation, ImmutableDictionary<string, IItemRef>.Builder>();

            var originRegistry = origin.Values;

            // Groups the changes by relation. For example, if the origin has relation R with {a,
            // b} and the changes are b' under R and c under S, the result is R = {a, b'} and S =
            // {c}.
            foreach(var change in changes)
            {
                var relation = change.Value.Item2;
                if (!relRegistry.TryGetValue(relation, out var tempRef))
                {
                    // Starts from the origin's existing entries for this relation so that
                    // unchanged items are kept. A relation the origin lacks gets an empty map with
                    // the filename comparer.
                    tempRef = originRegistry.TryGetValue(relation, out var registry) ?
                        registry.ToBuilder() :
                        ImmutableDictionary.CreateBuilder<string, IItemRef>(repo.FileSystem.FilenameComparer);
                    relRegistry.Add(relation, tempRef);
                }
                tempRef[change.Key] = change.Value.Item1;
            }
            // Relations without changes keep their original registries unchanged.
            var tempOrigin = originRegistry.ToBuilder();
            foreach(var change in relRegistry)
            {
                tempOrigin[change.Key] = change.Value.ToImmutable();
            }                
            return new Workspace(origin.Name, origin.Encoding, origin.IndentString, tempOrigin.ToImmutable(), origin);
        }
    }
}

/*
 * Gives a stored item entry a row id and its own mutual-exclusion lock. Version lookups go to the
 * SQLite storage, keyed by that row id.
 */
using Zenletia.Common.Store;
using static Zenletia.Common.Store.Storage;
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.Store
{
    class SqliteItemEntry : ItemEntry
    {
        private uint rowId;
        private SemaphoreSlim lck;

        internal SqliteItemEntry(Repository repo) : base(repo)
        {
        }

        internal uint RowId { get => rowId; }

        /// <summary>
        /// Records the row id that GetVersionInfo uses, then runs the base initialization.
        /// </summary>
        internal void Init(ItemKey.Token key, int versionCount, uint rowId)
        {
            this.rowId = rowId;
            Init(key, versionCount);
        }

        public override Task LockAsync(CancellationToken cancellationToken)
        {
            // The semaphore is created lazily. If two threads race here, CompareExchange keeps
            // only the first one, so every caller waits on the same single-slot semaphore.
            if (this.lck == null)
                Interlocked.CompareExchange(ref this.lck, new SemaphoreSlim(1), null);
            return this.lck.WaitAsync(cancellationToken);
        }

        public override void Lock()
        {
            if (this.lck == null)
                Interlocked.CompareExchange(ref this.lck, new SemaphoreSlim(1), null);
            this.lck.Wait();
        }

        /// <summary>
        /// Releases the slot taken by a prior Lock or LockAsync.
        /// </summary>
        public override void Unlock() => this.lck.Release();

        protected override bool GetVersionInfo(int version, out VersionInfo versionInfo) =>
            ((SqliteStorage)repo.storage).GetVersionInfo(this.rowId, version, out versionInfo);
    }
}

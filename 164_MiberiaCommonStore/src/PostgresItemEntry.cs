/*
 * Keeps a database row id alongside the base item entry and guards each entry with a lazily
 * created single-permit semaphore. Init should run before version lookups, which pass the row id
 * to the Postgres storage.
 */
using System.Threading;
using System.Threading.Tasks;
using Zenletia.Common.Store;
using static Zenletia.Common.Store.Storage;

namespace Miberia.Common.Store
{
    internal class PostgresItemEntry : ItemEntry
    {
        private long rowId;

        private SemaphoreSlim? gate; //NOSONAR

        internal PostgresItemEntry(Repository repo) : base(repo)
        {
        }

        internal long RowId => rowId;

        internal void Init(ItemKey.Token key, int versionCount, long rowId)
        {
            this.rowId = rowId;
            base.Init(key, versionCount);
        }

        public override Task LockAsync(CancellationToken cancellationToken)
        {
            // CompareExchange stores a semaphore only while the field is still null, so racing
            // first callers all wait on one instance.
            if (gate == null)
                Interlocked.CompareExchange(ref gate, new SemaphoreSlim(1), null);
            return gate.WaitAsync(cancellationToken);
        }

        public override void Lock()
        {
            if (gate == null)
                Interlocked.CompareExchange(ref gate, new SemaphoreSlim(1), null);
            gate.Wait();
        }

        /// <summary>
        /// Relies on an earlier Lock or LockAsync having created the semaphore.
        /// </summary>
        public override void Unlock() => gate!.Release();

        /// <summary>
        /// The repository's storage must be a PostgresStorage for this cast to succeed.
        /// </summary>
        protected override bool GetVersionInfo(int version, out VersionInfo versionInfo) =>
            ((PostgresStorage)repo.storage).GetVersionInfo(rowId, version, out versionInfo);
    }
}

/*
 * Holds the per-item state the file-system storage needs. It keeps the hashed item name that
 * begins every version file of the item, and a one-slot semaphore, created on first use, that lets
 * only one caller at a time work on the entry. Version lookups go to FileSystemStorage with that
 * hashed name.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.Store
{
    using Zenletia.Common.Store;
    using static Zenletia.Common.Store.Storage;

    class FileSystemItemEntry : ItemEntry
    {
        string shaName;
        SemaphoreSlim lck;

        internal FileSystemItemEntry(Storage storage) : base(storage)
        {
        }

        internal FileSystemItemEntry(Storage storage, string shaName) : base(storage) => this.shaName = shaName;

        internal string SHAName => shaName;

        internal void Init(int versionCount, string shaName, bool isUnnamed)
        {
            this.shaName = shaName;
            // Unnamed entries keep only the hashed name; the base Init with the version count is
            // skipped for them.
            if (!isUnnamed)
                Init(versionCount);
        }

        public override Task LockAsync(CancellationToken cancellationToken)
        {
            // CompareExchange installs only the first semaphore created by racing callers; the
            // others are discarded, so every waiter blocks on the same instance.
            if (lck is null)
                Interlocked.CompareExchange(ref lck, new SemaphoreSlim(1), default);
            return lck.WaitAsync(cancellationToken);

        }

        public override void Lock()
        {
            if (lck is null)
                Interlocked.CompareExchange(ref lck, new SemaphoreSlim(1), default);
            lck.Wait();
        }


        public override void Unlock() => lck.Release();

        protected override bool GetVersionInfo(int version, out VersionInfo itemInfo) =>
            ((FileSystemStorage)Storage).GetVersionInfo(shaName, version, out itemInfo);
    }
}

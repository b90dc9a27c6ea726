/*
 * Item entry for the in-memory storage that guards access with a single-slot semaphore and looks
 * up version info by its string Id.
 */
using Zenletia.Common.Store;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class MemoryItemEntry: ItemEntry
    {
        /// <summary>
        /// An initial and maximum count of one makes Lock and Unlock a non-reentrant mutex, so
        /// calling Lock twice without Unlock blocks.
        /// </summary>
        private readonly SemaphoreSlim lck = new SemaphoreSlim(1, 1);
        public MemoryItemEntry(Storage storage) :base(storage) { }
        public MemoryItemEntry(Storage storage, string id): base(storage) {
            Id = id;
        }

        public string Id { get; set; }

        public override void Lock()
        {
            lck.Wait();
        }

        public override Task LockAsync(CancellationToken cancellationToken)
        {
            return lck.WaitAsync(cancellationToken);
        }

        public override void Unlock()
        {
            lck.Release();
        }

        protected override bool GetVersionInfo(int version, out Storage.VersionInfo versionInfo)
        {
            // The version argument is ignored and the lookup depends only on Id. The cast assumes
            // the owning storage is a MemoryStorage.
            return ((MemoryStorage)Storage).GetVersionInfo(Id, out versionInfo);
        }
    }
}

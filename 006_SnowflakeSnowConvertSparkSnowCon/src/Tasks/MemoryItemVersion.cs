/*
 * Item version that reads and writes its repository item directly through the owning
 * MemoryStorage. Retrieval keys on the entry's string Id, while storing keys on the item's own Id.
 * The async variants run synchronously and return already-completed tasks.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class MemoryItemVersion: ItemVersion
    {
        public MemoryItemVersion(in Storage.VersionInfo versionInfo, ItemEntry itemEntry) : base(in versionInfo, itemEntry) { }

        public MemoryItemVersion(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry) : base(itemTask, version, lastWriteTime, itemEntry)
        {
        }
        public MemoryItemVersion(DateTime lastWriteTime) : base(lastWriteTime)
        {
        }

        /// <summary>
        /// Public wrapper so MemoryStorage.InitItemVersion can reach the protected Init.
        /// </summary>
        public void InitVersion(int version, ItemFlags flags, ItemEntry itemEntry)
        {
            Init(version, flags, itemEntry);
        }

        protected override IRepositoryItem Retrieve(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            // Returns null when no stored item's id string equals the entry's Id.
            return ((MemoryStorage)itemEntry.Storage).Retrieve(((MemoryItemEntry)itemEntry).Id);
        }

        protected override Task<IRepositoryItem> RetrieveAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            return Task.FromResult(Retrieve(exceptionHandler, cancellationToken));
        }

        protected override void StoreItem(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            ((MemoryStorage)itemEntry.Storage).Store(item, item.Id);
        }

        /// <summary>
        /// The store finishes before this returns, so the library's shared completed task is
        /// returned instead of new work.
        /// </summary>
        protected override Task StoreItemAsync(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            StoreItem(item, exceptionHandler, cancellationToken);
            return Repository.NullResultTask;
        }
    }
}

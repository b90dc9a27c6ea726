/*
 * Connects an item version to SQLite-backed storage. Each store or retrieve override casts the
 * entry's storage to SqliteStorage and hands it this version, with any sub-part versions,
 * exception handler and cancellation token. Single-item stores also pass the entry's row id, while
 * reads pass this version's Id. The casts need an entry whose type is SqliteItemEntry and whose
 * storage is a SqliteStorage, or they throw InvalidCastException.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Store.Storage;
using Zenletia.Common.Tools;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.Store 
{
    internal class SqliteItemVersion: ItemVersion {
        internal SqliteItemVersion(VersionInfo versionInfo, ItemEntry itemEntry)
            : base(ref versionInfo, itemEntry) {
        }
        internal SqliteItemVersion(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry)
            : base(itemTask, version, lastWriteTime, itemEntry) {
        }
        internal SqliteItemVersion(DateTime lastWriteTime): base(lastWriteTime) { }

        /// <summary>
        /// Reads the row id straight from the entry; a non-SQLite entry makes the cast throw.
        /// </summary>
        internal uint ItemNameRowId {
            get { return ((SqliteItemEntry)this.itemEntry).RowId; }
        }

        /// <summary>
        /// Forwards to the base Init with the same arguments, so callers in this assembly can set
        /// version, flags and entry.
        /// </summary>
        internal void Init(int version, ItemFlags flags, ItemEntry itemEntry) {
            base.Init(version, flags, itemEntry);
        }

        /// <summary>
        /// Passes the entry's row id together with this version, so the storage has both the item's
        /// row and the version to record.
        /// </summary>
        protected override void StoreItem(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken) {
            ((SqliteStorage)this.itemEntry.Storage).StoreItem(
                ((SqliteItemEntry)this.itemEntry).RowId,
                this,
                item,
                exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// No row id is passed here; the storage gets this version and the sub-part versions
        /// together.
        /// </summary>
        protected override void StoreWithParts(IRepositoryItem item,
            ExceptionHandler exceptionHandler, CancellationToken cancellationToken,
            IEnumerable<ItemVersion> itemSubPartsVersions)
        {
            ((SqliteStorage)this.itemEntry.Storage).StoreItemWithParts(
                this,
                item,
                exceptionHandler, cancellationToken,
                itemSubPartsVersions);
        }

        protected override Task StoreItemAsync(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken) {
            return ((SqliteStorage)this.itemEntry.Storage).StoreItemAsync(
                ((SqliteItemEntry)this.itemEntry).RowId,
                this,
                item,
                exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Looks the item up by this version's Id, not by the entry's row id.
        /// </summary>
        protected override IRepositoryItem Retrieve(ExceptionHandler exceptionHandler, CancellationToken cancellationToken) {
            return ((SqliteStorage)this.itemEntry.Storage).Retrieve(this.Id, exceptionHandler, cancellationToken);
        }

        protected override Task<IRepositoryItem> RetrieveAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken) {
            return ((SqliteStorage)this.itemEntry.Storage).RetrieveAsync(this.Id, exceptionHandler, cancellationToken);
        }
    }
}

/*
 * Ties one version of an item to the file-system storage: storing and retrieving are handed to
 * FileSystemStorage, keyed by the owning entry's SHAName plus this version's Id, Flags, Version
 * and LastWriteTime. Every call casts the entry to FileSystemItemEntry and its storage to
 * FileSystemStorage, so only entries created by that storage can be used. Failures other than
 * cancellation go to the caller's exception handler, which decides whether they are swallowed.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.Store
{
    using static Zenletia.Common.Store.Storage;

    class FileSystemItemVersion : ItemVersion
    {
        internal FileSystemItemVersion(VersionInfo versionInfo, ItemEntry itemEntry) : base(ref versionInfo, itemEntry)
        {
        }

        internal FileSystemItemVersion(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry) :
            base(itemTask, version, lastWriteTime, itemEntry)
        {
        }

        internal FileSystemItemVersion(DateTime lastWriteTime) : base(lastWriteTime)
        {
        }

        /// <summary>
        /// Used by FileSystemStorage.InitItemVersion, which passes the next free version number of
        /// the entry.
        /// </summary>
        internal void Init(int version, ItemFlags flags, ItemEntry itemEntry) => base.Init(version, flags, itemEntry);

        protected override void StoreItem(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            try
            {
                ((FileSystemStorage)itemEntry.Storage).Store(item, ((FileSystemItemEntry)itemEntry).SHAName, Flags, Version, LastWriteTime, cancellationToken);
                return;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown unchanged so it never reaches the exception handler.
                throw;
            }
            catch (Exception ex) when (exceptionHandler(this, ex.SetData(nameof(StoreItem), item.Name, default, RepositoryOperation.Store)))
            {
            }
        }

        /// <summary>
        /// The write runs synchronously on the calling thread; the returned task exists only to
        /// match the asynchronous signature.
        /// </summary>
        protected override Task StoreItemAsync(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            try
            {
                ((FileSystemStorage)itemEntry.Storage).Store(item, ((FileSystemItemEntry)itemEntry).SHAName, Flags, Version, LastWriteTime, cancellationToken);
                // If the filter below returns false, the exception is not caught here and
                // propagates to the caller.
                return Repository.NullResultTask;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex) when (exceptionHandler(this, ex.SetData(nameof(StoreItemAsync), item.Name, default, RepositoryOperation.Store)))
            {
            }
            return Repository.NullResultTask;
        }

        /// <summary>
        /// The file is found by the entry's hashed name together with this version's Id; the
        /// version number is not part of the lookup.
        /// </summary>
        protected override IRepositoryItem Retrieve(ExceptionHandler exceptionHandler, CancellationToken cancellationToken) =>
            ((FileSystemStorage)itemEntry.Storage).Retrieve(((FileSystemItemEntry)itemEntry).SHAName, Id, exceptionHandler, cancellationToken);

        protected override Task<IRepositoryItem> RetrieveAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken) =>
            ((FileSystemStorage)itemEntry.Storage).RetrieveAsync(((FileSystemItemEntry)itemEntry).SHAName, Id, exceptionHandler, cancellationToken);
    }
}

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.MemoryStorage;

[ExcludeFromCodeCoverage]
/// <summary>
/// Provides an item version implementation for the memory storage.
/// </summary>
public class MemoryItemVersion : ItemVersion
{
    /// <summary>
    /// Initializes an item version using existing version information.
    /// </summary>
    /// <param name="versionInfo">The version information previously associated with this item version.</param>
    /// <param name="itemEntry">The item entry whose container is the storage this item version belongs and will be synchronized with.</param>
    public MemoryItemVersion(in Storage.VersionInfo versionInfo, ItemEntry itemEntry)
        : base(in versionInfo, itemEntry)
    {
    }

    /// <summary>
    /// Initializes an instance for this type.
    /// </summary>
    /// <param name="itemTask">The retrieval task to register for this version.</param>
    /// <param name="version">The version number to this instance will correspond.</param>
    /// <param name="itemEntry">The item entry whose container is the storage this item version belongs and will be synchronized with.</param>
    public MemoryItemVersion(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry)
        : base(itemTask, version, lastWriteTime,  itemEntry)
    {
    }

    /// <summary>
    /// Initializes an instance for this type.
    /// </summary>
    /// <param name="lastWriteTime">The last write time thi version corresponds to.</param>
    public MemoryItemVersion(DateTime lastWriteTime)
        : base(lastWriteTime)
    {
    }

    /// <summary>
    /// Exposes the protected base Init so that MemoryStorage can initialise versions it created.
    /// </summary>
    public void InitVersion(int version, ItemFlags flags, ItemEntry itemEntry)
    {
        Init(version, flags, itemEntry);
    }

    /// <summary>
    /// Retrieves the item associated with this instance.
    /// </summary>
    /// <param name="exceptionHandler">The exception handler to use during this operation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for entry.</param>
    /// <returns>The item associated with this instance; or null if it could not be read for some reason.</returns>
    protected override IRepositoryItem Retrieve(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // Reads the current in-memory item by its entry's id, so every version of an entry returns
        // the same latest item.
        return ((MemoryStorage)itemEntry.Storage).Retrieve(((MemoryItemEntry)itemEntry).Id);
    }

    /// <summary>
    /// Asynchronously retrieves the item associated with this instance.
    /// </summary>
    /// <param name="exceptionHandler">The exception handler to use during this operation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while retrieving the item.</param>
    /// <returns>The item associated with this instance; or null if it could not be read for some reason.</returns>
    protected override Task<IRepositoryItem> RetrieveAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // The retrieval is synchronous and completes before a Task is returned.
        return Task.FromResult(Retrieve(exceptionHandler, cancellationToken));
    }

    /// <summary>
    /// Does nothing; the memory storage does not store items with their sub parts.
    /// </summary>
    /// <param name="item">The item to store.</param>
    /// <param name="exceptionHandler">The exception handler to use during this operation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while storing.</param>
    /// <param name="itemSubPartsVersions">The item sub-parts versions.</param>
    protected override void StoreWithParts(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken, IEnumerable<ItemVersion> itemSubPartsVersions)
    {
    }

    /// <summary>
    /// Stores the item associated with this version.
    /// </summary>
    /// <param name="item">The item to store.</param>
    /// <param name="exceptionHandler">The exception handler to use during this operation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while storing the item.</param>
    protected override void StoreItem(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        ((MemoryStorage)itemEntry.Storage).Store(item, item.Id);
    }

    /// <summary>
    /// Asynchronously stores the item associated with this version.
    /// </summary>
    /// <param name="item">The item to store.</param>
    /// <param name="exceptionHandler">The exception handler to use during the operation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while storing the item.</param>
    protected override Task StoreItemAsync(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // The write completes synchronously, and the shared completed task from Repository is
        // returned.
        StoreItem(item, exceptionHandler, cancellationToken);
        return Repository.NullResultTask;
    }
}

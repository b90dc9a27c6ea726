using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.MemoryStorage;

[ExcludeFromCodeCoverage]
/// <summary>
/// Provides an item entry for the memory storage.
/// Items are identified by an id.
/// </summary>
public class MemoryItemEntry : ItemEntry
{
    /// <summary>
    /// A single-slot semaphore gives exclusive, non-reentrant access, and it can be waited on
    /// asynchronously.
    /// </summary>
    private readonly SemaphoreSlim lck = new SemaphoreSlim(1, 1);

    /// <summary>
    /// Initializes an instance of this type associated with the specified storage.
    /// </summary>
    /// <param name="storage">The storage this entry instance belongs to.</param>
    public MemoryItemEntry(Storage storage)
        : base(storage)
    {
    }

    /// <summary>
    /// Initializes an instance of this type associated with the specified storage.
    /// </summary>
    /// <param name="storage">The storage this entry instance belongs to.</param>
    /// <param name="id">The id of the item this entry represents.</param>
    public MemoryItemEntry(Storage storage, string id)
        : base(storage)
    {
        this.Id = id;
    }

    /// <summary>
    /// Id of the item this entry corresponds to.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Blocks the current thread until it can enter this object.
    /// </summary>
    public override void Lock()
    {
        // A second Lock from the same thread before Unlock blocks forever, because the semaphore
        // does not track its owner.
        lck.Wait();
    }

    /// <summary>
    /// Blocks the current thread until it can enter this object.
    /// </summary>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for entry.</param>
    public override Task LockAsync(CancellationToken cancellationToken)
    {
        return lck.WaitAsync(cancellationToken);
    }

    /// <summary>
    /// Releases an exclusive lock on this object.
    /// </summary>
    public override void Unlock() => lck.Release();

    /// <summary>
    /// Gets the version information for the specified version.
    /// </summary>
    /// <param name="version">The version number to get information for.</param>
    /// <param name="versionInfo">Receives the version information.</param>
    /// <returns>true if the version information exists; otherwise false.</returns>
    protected override bool GetVersionInfo(int version, out Storage.VersionInfo versionInfo)
    {
        // Version information is looked up by the string id, so an entry created without an id
        // finds nothing.
        return ((MemoryStorage)Storage).GetVersionInfo(Id, out versionInfo);
    }
}

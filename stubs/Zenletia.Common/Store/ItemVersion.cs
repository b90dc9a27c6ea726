// Replaces Zenletia.Common.Store.ItemVersion of the maker's framework (not in the first commit): one
// stored (or to be stored) version of an item: its id, number, flags, write time and entry, and the item
// itself once known. Backends that keep data per version (057, the memory storages) override
// StoreItem/StoreItemAsync/StoreWithParts/Retrieve/RetrieveAsync; by default they go to the storage's
// Storage-level methods (164, 216).
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>A version of an item in a storage.</summary>
public abstract class ItemVersion
{
    /// <summary>The entry (item name) the version belongs to.</summary>
    protected ItemEntry itemEntry;

    private Task<IRepositoryItem> itemTask;
    private UniqueId id;
    private int version;
    private ItemFlags flags;
    private DateTime lastWriteTime;

    /// <summary>A stored version described by <paramref name="versionInfo"/>.</summary>
    protected ItemVersion(in Storage.VersionInfo versionInfo, ItemEntry itemEntry)
    {
        id = versionInfo.Id;
        version = versionInfo.Version;
        flags = versionInfo.Flags;
        lastWriteTime = versionInfo.LastWriteTime;
        this.itemEntry = itemEntry;
    }

    /// <summary>A version whose item <paramref name="itemTask"/> gives.</summary>
    protected ItemVersion(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry)
    {
        this.itemTask = itemTask;
        this.version = version;
        this.lastWriteTime = lastWriteTime;
        this.itemEntry = itemEntry;
        if (itemTask != null && itemTask.IsCompletedSuccessfully && itemTask.Result != null)
            id = itemTask.Result.Id;
    }

    /// <summary>A new version written at <paramref name="lastWriteTime"/>; <see cref="Init"/> completes it.</summary>
    protected ItemVersion(DateTime lastWriteTime)
    {
        this.lastWriteTime = lastWriteTime;
    }

    public UniqueId Id => id;

    public int Version => version;

    public ItemFlags Flags => flags;

    /// <summary>When the version was written.</summary>
    public DateTime LastWriteTime => lastWriteTime;

    /// <summary>When the version was written, in UTC.</summary>
    public DateTime versionLastWriteTimeUtc => lastWriteTime.Kind == DateTimeKind.Local ? lastWriteTime.ToUniversalTime() : lastWriteTime;

    /// <summary>The entry (item name) the version belongs to.</summary>
    public ItemEntry ItemEntry => itemEntry;

    /// <summary>Gives a new version its number, flags and entry.</summary>
    protected internal void Init(int version, ItemFlags flags, ItemEntry itemEntry)
    {
        this.version = version;
        this.flags = flags;
        this.itemEntry = itemEntry;
    }

    /// <summary>Makes <paramref name="item"/> the item of this version (its id becomes the version's).</summary>
    internal void SetItem(IRepositoryItem item)
    {
        itemTask = Task.FromResult(item);
        id = item.Id;
    }

    /// <summary>The item, when it is known (stored from or already read into this version).</summary>
    public T GetCachedItem<T>() where T : class
        => itemTask is { IsCompletedSuccessfully: true } ? itemTask.Result as T : null;

    /// <summary>The item, which must be known.</summary>
    public T GetCachedItemOrThrow<T>() where T : class
        => GetCachedItem<T>() ?? throw new InvalidOperationException($"The item of version {version} ({id}) of {itemEntry} is not loaded.");

    /// <summary>Writes <paramref name="item"/> as this version.</summary>
    protected internal virtual void StoreItem(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => itemEntry.Storage.StoreItem(this, item, exceptionHandler, cancellationToken);

    protected internal virtual Task StoreItemAsync(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => itemEntry.Storage.StoreItemAsync(this, item, exceptionHandler, cancellationToken);

    /// <summary>Writes <paramref name="item"/> as this version together with the versions of its parts.</summary>
    protected internal virtual void StoreWithParts(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken, IEnumerable<ItemVersion> itemSubPartsVersions)
        => itemEntry.Storage.StoreItems(this, itemSubPartsVersions, exceptionHandler, cancellationToken);

    /// <summary>Reads the item of this version (null when it cannot be read).</summary>
    protected internal virtual IRepositoryItem Retrieve(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => (IRepositoryItem)itemEntry.Storage.Retrieve(this, exceptionHandler, cancellationToken);

    protected internal virtual async Task<IRepositoryItem> RetrieveAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => (IRepositoryItem)await itemEntry.Storage.RetrieveAsync(this, exceptionHandler, cancellationToken).ConfigureAwait(false);

    /// <summary>The item: the known one, or the one read (and then kept).</summary>
    internal IRepositoryItem GetItem(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        if (GetCachedItem<IRepositoryItem>() is { } cached)
            return cached;
        var item = Retrieve(exceptionHandler, cancellationToken);
        return Adopt(item);
    }

    internal async Task<IRepositoryItem> GetItemAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        var task = itemTask;
        if (task != null)
        {
            var item = await task.ConfigureAwait(false);
            if (item != null)
                return item;
        }
        return Adopt(await RetrieveAsync(exceptionHandler, cancellationToken).ConfigureAwait(false));
    }

    private IRepositoryItem Adopt(IRepositoryItem item)
    {
        if (item == null)
            return null;
        // A read item is the stored version: it takes the version's id.
        if (item is RepositoryItem ri && !UniqueId.IsDefault(id))
            ri.Id = id;
        if (item is IRepositoryAwareObject aware && itemEntry?.Storage?.repo is { } repo)
            aware.SetRepository(repo);
        itemTask = Task.FromResult(item);
        return item;
    }

    public override string ToString() => $"{itemEntry}#{version} ({id})";
}

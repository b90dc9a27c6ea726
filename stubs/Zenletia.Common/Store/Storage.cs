// Replaces Zenletia.Common.Store.Storage (with VersionInfo, ItemInfo), ItemFlags, RepositoryOperation
// and ExceptionExtensions of the maker's framework (not in the first commit). A Storage is the backend
// of a Repository: it keeps the versions of the items (by name, or unnamed) and their serialized data.
// The backends of the tree give its overridable surface: 057 FileSystemStorage keeps data in its own
// ItemVersion subclass; 164 PostgresStorage and 216 SqliteStorage store and retrieve through the
// Storage-level StoreItem/StoreItems/Retrieve and name entries through ItemKey tokens; the memory
// storages of 006, 007 and 069 override the ItemVersion side too.
using System.ComponentModel.Composition.Hosting;
using Microsoft.Extensions.Logging;
using Miberia.Common.IO;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>How an item version is kept.</summary>
[Flags]
public enum ItemFlags : byte
{
    None = 0,
    /// <summary>The item has no name (it is reached only by id).</summary>
    Unnamed = 1,
    /// <summary>The item was loaded from a source (file) rather than produced by a task.</summary>
    Loaded = 2,
    /// <summary>The item is a part stored together with its container.</summary>
    Part = 4,
    /// <summary>The item is a container of other items.</summary>
    Container = 8,
}

/// <summary>What a repository was doing when an exception happened.</summary>
public enum RepositoryOperation
{
    Store,
    Retrieve,
    Deserialize,
    Load,
    Discard,
}

/// <summary>Puts what the repository was doing into an exception's data.</summary>
public static class ExceptionExtensions
{
    public const string Method = "Method";
    public const string ItemName = "ItemName";
    public const string ItemId = "ItemId";
    public const string Operation = "Operation";

    /// <summary>
    /// Records the method, the item name and id (when known) and the operation in
    /// <see cref="Exception.Data"/>; returns <paramref name="exception"/>.
    /// </summary>
    public static Exception SetData(this Exception exception, string method, string itemName, UniqueId id, RepositoryOperation operation)
    {
        var data = exception.Data;
        data[Method] = method;
        if (itemName != null)
            data[ItemName] = itemName;
        if (!UniqueId.IsDefault(id))
            data[ItemId] = id.ToString();
        data[Operation] = operation.ToString();
        return exception;
    }
}

/// <summary>The backend of a <see cref="Repository"/>.</summary>
public abstract partial class Storage : IDisposable
{
    /// <summary>The flags a container passes on to every part stored with it.</summary>
    protected const ItemFlags AllParts = ItemFlags.Loaded;

    protected readonly CompositionContainer container;
    protected readonly Dictionary<string, string> args;

    /// <summary>The repository the storage belongs to (set when the repository opens it).</summary>
    protected internal Repository repo;

    /// <summary>The file system of the repository.</summary>
    protected FileSystem fileSystem;

    /// <summary>The serializer items are written and read with.</summary>
    protected Serializer serializer;

    /// <summary>Called on every serializer context before an item is written or read.</summary>
    protected Action<SerializerContext> raiseInitContext;

    /// <summary>Called on every serializer context after an item was written or read.</summary>
    protected Action<SerializerContext> raiseDoneContext;

    /// <summary>Whether files are read with asynchronous I/O (argument "AsyncIO").</summary>
    protected bool useAsyncIO;

    private int disposed;

    /// <param name="container">The MEF container of the process (serializer delegates, settings).</param>
    /// <param name="args">The storage's settings (e.g. "Folder"); null is taken as none.</param>
    protected Storage(CompositionContainer container, Dictionary<string, string> args)
    {
        this.container = container;
        this.args = args ?? new Dictionary<string, string>();
        useAsyncIO = this.args.TryGetValue("AsyncIO", out var asyncIO) && bool.TryParse(asyncIO, out var b) && b;
    }

    /// <summary>Binds the storage to <paramref name="repository"/> and opens it.</summary>
    internal void Open(Repository repository)
    {
        repo = repository;
        fileSystem = repository.FileSystem;
        serializer = repository.Serializer;
        raiseInitContext = repository.RaiseInitContext;
        raiseDoneContext = repository.RaiseDoneContext;
        Init();
    }

    /// <summary>The logger of the storage (null without a logger factory).</summary>
    protected ILogger GetLogger() => repo?.LoggerFactory?.CreateLogger(GetType());

    /// <summary>The next version number of <paramref name="entry"/> (0 for the unnamed entry).</summary>
    protected int GetNextVersion(ItemEntry entry) => entry.InitDone ? entry.NextVersion() : 0;

    // ---- what every backend provides

    /// <summary>Opens the backend (creates folders, tables ...).</summary>
    protected abstract void Init();

    /// <summary>Closes the backend.</summary>
    protected abstract void DisposeImpl();

    /// <summary>Whether a version with id <paramref name="itemId"/> is stored.</summary>
    protected internal abstract bool Exists(UniqueId itemId);

    /// <summary>The name, key and version of the stored version <paramref name="itemId"/>.</summary>
    protected internal abstract bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo);

    /// <summary>The entry that holds the versions of items without a name.</summary>
    protected internal abstract ItemEntry GetUnnamedEntry();

    /// <summary>A new (not yet initialized) entry for a named item.</summary>
    protected internal abstract ItemEntry CreateItemEntry();

    /// <summary>Removes the stored version <paramref name="id"/>.</summary>
    public abstract void Discard(UniqueId id);

    // ---- what backends may provide

    /// <summary>
    /// The latest version of the item named <paramref name="name"/> among the loaded (keyed) ones
    /// when <paramref name="loaded"/>, else among those stored without a key. Backends that keep no
    /// index by name find nothing.
    /// </summary>
    protected internal virtual bool GetItemInfo(string name, bool loaded, out ItemInfo itemInfo)
    {
        itemInfo = default;
        return false;
    }

    /// <summary>Initializes <paramref name="entry"/> for the item named <paramref name="itemName"/> (once).</summary>
    protected internal virtual void InitImpl(ItemEntry entry, string itemName)
    {
        entry.Lock();
        try
        {
            if (!entry.InitDone)
                InitNamedEntry(entry.Key ?? entry.RequestedKey ?? new ItemKey.Token(itemName), entry);
        }
        finally
        {
            entry.Unlock();
        }
    }

    /// <summary>Initializes <paramref name="entry"/> for <paramref name="key"/> (its version count ...).</summary>
    protected internal virtual void InitNamedEntry(ItemKey.Token key, ItemEntry entry)
        => throw new NotSupportedException($"{GetType().Name} initializes its entries in InitImpl.");

    /// <summary>A version of a stored item, described by <paramref name="versionInfo"/>.</summary>
    protected internal virtual ItemVersion CreateItemVersion(VersionInfo versionInfo, ItemEntry itemEntry)
        => new StorageItemVersion(in versionInfo, itemEntry);

    /// <summary>A version whose item <paramref name="task"/> gives.</summary>
    protected internal virtual ItemVersion CreateItemVersion(Task<IRepositoryItem> task, int version, DateTime lastWriteTime, ItemEntry itemEntry)
        => new StorageItemVersion(task, version, lastWriteTime, itemEntry);

    /// <summary>A new version, to be initialized by <see cref="InitItemVersion"/> and stored.</summary>
    protected internal virtual ItemVersion CreateItemVersion(DateTime lastWriteTime)
        => new StorageItemVersion(lastWriteTime);

    /// <summary>Gives a new version its number, flags and entry.</summary>
    protected internal virtual void InitItemVersion(ItemVersion itemVersion, ItemFlags flags, ItemEntry itemEntry)
        => itemVersion.Init(GetNextVersion(itemEntry), flags, itemEntry);

    /// <summary>Stores <paramref name="item"/> as <paramref name="itemVersion"/> (backends that keep data per storage).</summary>
    protected internal virtual void StoreItem(ItemVersion itemVersion, IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => throw new NotSupportedException($"{GetType().Name} stores items through its item versions.");

    protected internal virtual Task StoreItemAsync(ItemVersion itemVersion, IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        StoreItem(itemVersion, item, exceptionHandler, cancellationToken);
        return Task.CompletedTask;
    }

    /// <summary>Stores a container and its parts (each version carries its item).</summary>
    protected internal virtual void StoreItems(ItemVersion container, IEnumerable<ItemVersion> parts, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        StoreItem(container, container.GetCachedItemOrThrow<IRepositoryItem>(), exceptionHandler, cancellationToken);
        foreach (var part in parts)
        {
            cancellationToken.ThrowIfCancellationRequested();
            StoreItem(part, part.GetCachedItemOrThrow<IRepositoryItem>(), exceptionHandler, cancellationToken);
        }
    }

    protected internal virtual Task StoreItemsAsync(ItemVersion container, IEnumerable<ItemVersion> parts, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        StoreItems(container, parts, exceptionHandler, cancellationToken);
        return Task.CompletedTask;
    }

    /// <summary>Reads the item of <paramref name="itemVersion"/> (null when it is not stored).</summary>
    protected internal virtual object Retrieve(ItemVersion itemVersion, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => throw new NotSupportedException($"{GetType().Name} retrieves items through its item versions.");

    protected internal virtual Task<object> RetrieveAsync(ItemVersion itemVersion, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        => Task.FromResult(Retrieve(itemVersion, exceptionHandler, cancellationToken));

    /// <summary>Copies what is stored to a snapshot kept under <paramref name="snapshotFolder"/>.</summary>
    public virtual void Checkpoint(string snapshotFolder)
        => throw new NotSupportedException($"{GetType().Name} keeps no checkpoints.");

    public void Dispose()
    {
        if (Interlocked.Exchange(ref disposed, 1) == 0)
        {
            DisposeImpl();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>The id, number, write time and flags of a stored version.</summary>
    public readonly struct VersionInfo
    {
        public VersionInfo(UniqueId id, int version, DateTime lastWriteTime, ItemFlags flags)
        {
            Id = id;
            Version = version;
            LastWriteTime = lastWriteTime;
            Flags = flags;
        }

        public UniqueId Id { get; }

        public int Version { get; }

        /// <summary>When the version was written (UTC).</summary>
        public DateTime LastWriteTime { get; }

        public ItemFlags Flags { get; }
    }

    /// <summary>A stored version with the name (and store key, for loaded items) of its item.</summary>
    public readonly struct ItemInfo
    {
        public ItemInfo(string name, VersionInfo versionInfo)
            : this(name, null, in versionInfo)
        {
        }

        public ItemInfo(string name, string key, in VersionInfo versionInfo)
        {
            Name = name;
            Key = key;
            VersionInfo = versionInfo;
        }

        /// <summary>The item's name (null or empty for unnamed items).</summary>
        public string Name { get; }

        /// <summary>The encoded store key of a loaded item, or null.</summary>
        public string Key { get; }

        public VersionInfo VersionInfo { get; }
    }

    /// <summary>The version a storage uses when it keeps the data itself (Storage-level store/retrieve).</summary>
    private sealed class StorageItemVersion : ItemVersion
    {
        public StorageItemVersion(in VersionInfo versionInfo, ItemEntry itemEntry)
            : base(in versionInfo, itemEntry)
        {
        }

        public StorageItemVersion(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry)
            : base(itemTask, version, lastWriteTime, itemEntry)
        {
        }

        public StorageItemVersion(DateTime lastWriteTime)
            : base(lastWriteTime)
        {
        }
    }
}

// Replaces Zenletia.Common.Store.Repository (with RetrieveFlags) of the maker's framework (not in the first
// commit): the store of items that tasks share. Items are kept by name as numbered versions (or unnamed,
// by id only) in a Storage backend chosen by name (015 EFCustomTask: "Miberia.Common.Store.PostgresStorage",
// or the default file-system storage) or given (the memory storages); they are written and read with the
// serializer made of the MEF container's ISerializerDelegate exports.
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Miberia.Common.IO;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>Where a retrieve looks for an item.</summary>
[Flags]
public enum RetrieveFlags
{
    /// <summary>Among the stored versions.</summary>
    Stored = 1,
    /// <summary>Loaded from its source by a loader provider.</summary>
    Loaded = 2,
    All = Stored | Loaded,
}

/// <summary>The items tasks share, kept in a <see cref="Storage"/>.</summary>
public partial class Repository : IDisposable
{
    /// <summary>The storage used when none is named.</summary>
    public const string DefaultStorage = "Miberia.Common.Store.FileSystemStorage";

    /// <summary>A completed task without result.</summary>
    public static readonly Task<IRepositoryItem> NullResultTask = Task.FromResult<IRepositoryItem>(null);

    /// <summary>The backend.</summary>
    public readonly Storage storage;

    private readonly ConcurrentDictionary<string, ItemEntry> entries = new(StringComparer.Ordinal);
    private readonly ConcurrentDictionary<UniqueId, ItemVersion> versions = new();
    private readonly bool ownsStorage;
    private int disposed;

    /// <summary>A repository over <paramref name="storage"/>.</summary>
    public Repository(CompositionContainer container, ILoggerFactory loggerFactory, Storage storage)
        : this(container, loggerFactory, storage, null)
    {
    }

    /// <summary>A repository over <paramref name="storage"/>, reaching files through <paramref name="fileSystem"/>.</summary>
    public Repository(CompositionContainer container, ILoggerFactory loggerFactory, Storage storage, FileSystem fileSystem)
    {
        Container = container;
        LoggerFactory = loggerFactory;
        FileSystem = fileSystem ?? FileSystem.GetInstance();
        Serializer = CreateSerializer(container);
        RegisterValueTypes();
        this.storage = storage ?? throw new ArgumentNullException(nameof(storage));
        storage.Open(this);
    }

    /// <summary>A repository in <paramref name="folder"/> kept by the storage named <paramref name="storageType"/>.</summary>
    public Repository(CompositionContainer container, ILoggerFactory loggerFactory, string folder, string storageType)
        : this(container, loggerFactory, folder, storageType, null)
    {
    }

    /// <summary>
    /// A repository in <paramref name="folder"/> kept by the storage named <paramref name="storageType"/> (a
    /// type name, or the name of the assembly that holds one; null: <see cref="DefaultStorage"/>), made with
    /// <paramref name="args"/> and "Folder" set to <paramref name="folder"/>. The folder may be given in the
    /// connection-string form the tasks pass ("&lt;folder&gt;;LoadedItemRetention=0;RestoreFrom=...": 120
    /// ConversionBeginTask, SessionDataBuilder): the part before the first ';' is the folder and each
    /// "Key=Value" after it is a storage setting.
    /// </summary>
    public Repository(CompositionContainer container, ILoggerFactory loggerFactory, string folder, string storageType, Dictionary<string, string> args)
    {
        Container = container;
        LoggerFactory = loggerFactory;
        FileSystem = FileSystem.GetInstance();
        Serializer = CreateSerializer(container);
        RegisterValueTypes();
        var storageArgs = args != null ? new Dictionary<string, string>(args) : new Dictionary<string, string>();
        if (folder != null && folder.IndexOf(';') >= 0)
        {
            var parts = folder.Split(';');
            folder = parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                var eq = parts[i].IndexOf('=');
                if (eq > 0)
                    storageArgs[parts[i].Substring(0, eq).Trim()] = parts[i].Substring(eq + 1).Trim();
            }
        }
        Folder = folder;
        if (folder != null)
            storageArgs["Folder"] = folder;
        storage = CreateStorage(storageType ?? DefaultStorage, container, storageArgs);
        ownsStorage = true;
        storage.Open(this);
    }

    public CompositionContainer Container { get; }

    public ILoggerFactory LoggerFactory { get; }

    public FileSystem FileSystem { get; }

    /// <summary>The folder the repository was opened in (null when given a storage).</summary>
    public string Folder { get; }

    internal Serializer Serializer { get; }

    /// <summary>Raised with every serializer context before an item is written or read.</summary>
    public event Action<SerializerContext> ContextInitializing;

    /// <summary>Raised with every serializer context after an item was written or read.</summary>
    public event Action<SerializerContext> ContextDone;

    internal void RaiseInitContext(SerializerContext ctx)
    {
        ctx.Repository = this;
        ContextInitializing?.Invoke(ctx);
    }

    internal void RaiseDoneContext(SerializerContext ctx) => ContextDone?.Invoke(ctx);

    private static Serializer CreateSerializer(CompositionContainer container)
    {
        if (container == null)
            return new Serializer(Array.Empty<ISerializerDelegate>());
        return container.GetExportedValueOrDefault<Serializer>() ?? new Serializer(container);
    }

    private static Storage CreateStorage(string storageType, CompositionContainer container, Dictionary<string, string> args)
    {
        var type = FindStorageType(storageType)
            ?? throw new InvalidOperationException($"Storage '{storageType}' not found.");
        var ctor = type.GetConstructor([typeof(CompositionContainer), typeof(Dictionary<string, string>)])
            ?? throw new InvalidOperationException($"Storage {type.FullName} has no constructor (CompositionContainer, Dictionary<string, string>).");
        try
        {
            return (Storage)ctor.Invoke([container, args]);
        }
        catch (TargetInvocationException ex) when (ex.InnerException != null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }

    private static Type FindStorageType(string name)
    {
        static Type Find(Assembly assembly, string name)
        {
            var type = assembly.GetType(name, false);
            if (type != null && typeof(Storage).IsAssignableFrom(type))
                return type;
            if (!string.Equals(assembly.GetName().Name, name, StringComparison.Ordinal))
                return null;
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            var storages = types.Where(t => !t.IsAbstract && typeof(Storage).IsAssignableFrom(t)).ToList();
            return storages.Count == 1 ? storages[0] : null;
        }

        var type = Type.GetType(name, false);
        if (type != null && typeof(Storage).IsAssignableFrom(type))
            return type;
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            if (Find(assembly, name) is { } t)
                return t;
        // The storage's assembly is named like the storage ("Miberia.Common.Store.PostgresStorage"), or
        // like its namespace prefix; try to load it from the application.
        for (var candidate = name; candidate.Length > 0; candidate = candidate.LastIndexOf('.') is var i and > 0 ? candidate[..i] : "")
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(new AssemblyName(candidate));
            }
            catch (Exception ex) when (ex is FileNotFoundException or FileLoadException or BadImageFormatException)
            {
                continue;
            }
            if (assembly.GetType(name, false) is { } t && typeof(Storage).IsAssignableFrom(t))
                return t;
            if (Find(assembly, name) is { } t2)
                return t2;
        }
        return null;
    }

    /// <summary>An exception handler that handles nothing.</summary>
    internal static ExceptionHandler OrRethrow(ExceptionHandler exceptionHandler) => exceptionHandler ?? Rethrow;

    private static bool Rethrow(object sender, Exception exception) => false;

    // ---- entries

    /// <summary>The entry of the item named <paramref name="name"/> (loaded from a source when <paramref name="key"/> is given), initialized.</summary>
    internal ItemEntry GetEntry(string name, ItemKey.Token key = null)
    {
        var entry = entries.GetOrAdd(key?.GetEncodedKey() == null ? name : key.ToString(), _ =>
        {
            var e = storage.CreateItemEntry();
            e.Name = name;
            e.RequestedKey = key;
            return e;
        });
        if (!entry.InitDone)
            storage.InitImpl(entry, name);
        return entry;
    }

    private ItemEntry GetEntry(IRepositoryItem item, out ItemFlags flags)
    {
        var name = item.GetItemName();
        if (string.IsNullOrEmpty(name))
        {
            flags = ItemFlags.Unnamed;
            return storage.GetUnnamedEntry();
        }
        flags = ItemFlags.None;
        return GetEntry(name);
    }

    private ItemVersion NewVersion(IRepositoryItem item, ItemEntry entry, ItemFlags flags)
    {
        var version = storage.CreateItemVersion(DateTime.UtcNow);
        storage.InitItemVersion(version, flags, entry);
        version.SetItem(item);
        return version;
    }

    private void Adopt(IRepositoryItem item, ItemVersion version)
    {
        versions[version.Id] = version;
        live.TryRemove(version.Id, out _);
        if (item is IRepositoryAwareObject aware)
            aware.SetRepository(this);
    }

    // ---- store

    /// <summary>Stores <paramref name="item"/> as the next version of its name (an item is stored once); gives its id.</summary>
    public UniqueId Store(IRepositoryItem item, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (versions.ContainsKey(item.Id))
            return item.Id;
        StoreParts(item, exceptionHandler, cancellationToken);
        var version = NewVersion(item, GetEntry(item, out var flags), flags);
        try
        {
            version.StoreItem(item, OrRethrow(exceptionHandler), cancellationToken);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (OrRethrow(exceptionHandler)(this, ex.SetData(nameof(Store), item.Name, item.Id, RepositoryOperation.Store)))
        {
            return default;
        }
        Adopt(item, version);
        return item.Id;
    }

    /// <summary>Stores <paramref name="item"/> as the next version of its name; gives its id.</summary>
    public async Task<UniqueId> StoreAsync(IRepositoryItem item, ExceptionHandler exceptionHandler = null, CancellationToken ct = default)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (versions.ContainsKey(item.Id))
            return item.Id;
        StoreParts(item, exceptionHandler, ct);
        var version = NewVersion(item, GetEntry(item, out var flags), flags);
        try
        {
            await version.StoreItemAsync(item, OrRethrow(exceptionHandler), ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (OrRethrow(exceptionHandler)(this, ex.SetData(nameof(StoreAsync), item.Name, item.Id, RepositoryOperation.Store)))
        {
            return default;
        }
        Adopt(item, version);
        return item.Id;
    }

    /// <summary>
    /// Stores <paramref name="item"/> as the version that follows <paramref name="previousId"/>: under
    /// the item's name, or the previous version's name when the item has none.
    /// </summary>
    public Task<UniqueId> StoreAsync(IRepositoryItem item, UniqueId previousId, ExceptionHandler exceptionHandler = null, CancellationToken ct = default)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (!string.IsNullOrEmpty(item.GetItemName()) || !TryGetInfo(previousId, out var info) || string.IsNullOrEmpty(info.Name))
            return StoreAsync(item, exceptionHandler, ct);
        return StoreUnderAsync(item, info.Name, exceptionHandler, ct);
    }

    /// <summary>Stores <paramref name="newItem"/> in place of <paramref name="previousId"/> (see <see cref="StoreAsync(IRepositoryItem, UniqueId, ExceptionHandler, CancellationToken)"/>).</summary>
    public Task SupersedeAsync(RepositoryItem newItem, UniqueId previousId, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => StoreAsync(newItem, previousId, exceptionHandler, cancellationToken);

    private async Task<UniqueId> StoreUnderAsync(IRepositoryItem item, string name, ExceptionHandler exceptionHandler, CancellationToken ct)
    {
        if (versions.ContainsKey(item.Id))
            return item.Id;
        StoreParts(item, exceptionHandler, ct);
        var version = NewVersion(item, GetEntry(name), ItemFlags.None);
        await version.StoreItemAsync(item, OrRethrow(exceptionHandler), ct).ConfigureAwait(false);
        Adopt(item, version);
        return item.Id;
    }

    /// <summary>Stores <paramref name="container"/> and its <paramref name="parts"/> together; gives the container's id.</summary>
    public UniqueId StoreWithParts(IRepositoryItem container, IEnumerable<IRepositoryItem> parts, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(container);
        var containerVersion = NewVersion(container, GetEntry(container, out var flags), flags | ItemFlags.Container);
        var partVersions = new List<(IRepositoryItem, ItemVersion)>();
        foreach (var part in parts ?? [])
        {
            if (versions.ContainsKey(part.Id))
                continue;
            var partVersion = NewVersion(part, GetEntry(part, out var partFlags), partFlags | ItemFlags.Part | (flags & ItemFlags.Loaded));
            partVersions.Add((part, partVersion));
        }
        var eh = OrRethrow(exceptionHandler);
        try
        {
            containerVersion.StoreWithParts(container, eh, cancellationToken, partVersions.Select(p => p.Item2).ToList());
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (eh(this, ex.SetData(nameof(StoreWithParts), container.Name, container.Id, RepositoryOperation.Store)))
        {
            return default;
        }
        Adopt(container, containerVersion);
        foreach (var (part, version) in partVersions)
            Adopt(part, version);
        return container.Id;
    }

    // ---- retrieve

    /// <summary>Version <paramref name="version"/> (-1: the latest) of the item named <paramref name="name"/>, or null.</summary>
    public IRepositoryItem Retrieve(string name, int version = -1, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => GetVersion(name, version)?.GetItem(OrRethrow(exceptionHandler), cancellationToken);

    /// <summary>The latest stored version of the item named <paramref name="name"/>, or null.</summary>
    public IRepositoryItem RetrieveStored(string name, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => Retrieve(name, -1, exceptionHandler, cancellationToken);

    /// <summary>
    /// The latest version of the item named <paramref name="name"/>: among the stored ones, and (with
    /// <see cref="RetrieveFlags.Loaded"/>) loaded from its source when none is stored; null when not found.
    /// </summary>
    public async Task<IRepositoryItem> RetrieveAsync(string name, RetrieveFlags flags = RetrieveFlags.All, ExceptionHandler exceptionHandler = null, CancellationToken ct = default)
    {
        var eh = OrRethrow(exceptionHandler);
        if ((flags & RetrieveFlags.Stored) != 0 && GetVersion(name, -1) is { } version
            && await version.GetItemAsync(eh, ct).ConfigureAwait(false) is { } item)
            return item;
        if ((flags & RetrieveFlags.Loaded) != 0)
            return await LoadAsync(name, null, eh, ct).ConfigureAwait(false);
        return null;
    }

    /// <summary>The stored version <paramref name="id"/>, or null.</summary>
    public IRepositoryItem Retrieve(UniqueId id, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => GetVersion(id)?.GetItem(OrRethrow(exceptionHandler), cancellationToken);

    /// <summary>The stored version <paramref name="id"/>, or null.</summary>
    public Task<IRepositoryItem> RetrieveAsync(UniqueId id, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => GetVersion(id)?.GetItemAsync(OrRethrow(exceptionHandler), cancellationToken) ?? NullResultTask;

    /// <summary>The latest version of the item whose version <paramref name="id"/> is, or null.</summary>
    public IRepositoryItem RetrieveLatest(UniqueId id, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        if (!TryGetInfo(id, out var info))
            return null;
        if (string.IsNullOrEmpty(info.Name) || (info.VersionInfo.Flags & ItemFlags.Unnamed) != 0)
            return Retrieve(id, exceptionHandler, cancellationToken);
        return Retrieve(info.Name, -1, exceptionHandler, cancellationToken);
    }

    /// <summary>Whether version <paramref name="id"/> is stored.</summary>
    public bool Exists(UniqueId id) => versions.ContainsKey(id) || storage.Exists(id);

    /// <summary>The number of versions of the item named <paramref name="name"/>.</summary>
    public int GetVersionCount(string name) => GetEntry(name).VersionCount;

    /// <summary>The name, key and version of the stored version <paramref name="id"/>.</summary>
    public bool TryGetInfo(UniqueId id, out Storage.ItemInfo info)
    {
        if (versions.TryGetValue(id, out var known))
        {
            info = new Storage.ItemInfo(known.ItemEntry?.Name, known.ItemEntry?.Key?.GetEncodedKey(),
                new Storage.VersionInfo(known.Id, known.Version, known.LastWriteTime, known.Flags));
            return true;
        }
        return storage.GetItemInfo(id, out info);
    }

    /// <summary>Removes the stored version <paramref name="id"/>.</summary>
    public void Discard(UniqueId id)
    {
        versions.TryRemove(id, out _);
        storage.Discard(id);
    }

    /// <summary>Copies what is stored to a snapshot under <paramref name="snapshotFolder"/>.</summary>
    public void Checkpoint(string snapshotFolder) => storage.Checkpoint(snapshotFolder);

    private ItemVersion GetVersion(string name, int version)
    {
        var entry = GetEntry(name);
        int v = version < 0 ? entry.VersionCount - 1 : version;
        if (v < 0 || v >= entry.VersionCount || !entry.GetVersionInfo(v, out var info))
            return null;
        return versions.GetOrAdd(info.Id, _ => storage.CreateItemVersion(info, entry));
    }

    internal ItemVersion GetVersion(UniqueId id)
    {
        if (UniqueId.IsDefault(id))
            return null;
        if (versions.TryGetValue(id, out var known))
            return known;
        if (!storage.GetItemInfo(id, out var info))
            return null;
        var entry = string.IsNullOrEmpty(info.Name) || (info.VersionInfo.Flags & ItemFlags.Unnamed) != 0
            ? storage.GetUnnamedEntry()
            : GetEntry(info.Name, info.Key != null ? new ItemKey.Token(info.Name, info.Key) : null);
        return versions.GetOrAdd(id, _ => storage.CreateItemVersion(info.VersionInfo, entry));
    }

    public void Dispose()
    {
        if (Interlocked.Exchange(ref disposed, 1) == 0 && ownsStorage)
            storage.Dispose();
    }
}

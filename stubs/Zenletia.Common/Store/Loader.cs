// Replaces the loading side of Zenletia.Common.Store (maker's framework, not in the first commit):
// LoaderProvider (MEF exports that load the items of some file extensions, optionally for one flavor:
// 140 WorkspaceLoaderProvider, the parsers' providers), IRepoLoader (what loads one item: Load/LoadAsync
// with a LoadContext, giving a LoaderResult), IItemSourceStore and FileSystemItemSourceStore (where the
// sources are read from), LoaderHost and ItemMetadata (settings per extension or path that loaders read,
// e.g. the workspace relations of 140 and the encodings and flavors that 120 and 006 add through
// ItemMetadata.Builder), and the static Loader helpers (Flavor, Encoding, GetEncoding).
using System.Collections;
using System.Collections.Immutable;
using Miberia.Common.IO;

namespace Zenletia.Common.Store;

/// <summary>Where the sources of loaded items are read from.</summary>
public interface IItemSourceStore
{
    /// <summary>The identity of the source of <paramref name="itemName"/> (null when it does not exist).</summary>
    ItemKey GetKey(string itemName, string flavor);

    /// <summary>Opens the source of <paramref name="itemName"/> for reading.</summary>
    Stream OpenRead(string itemName);
}

/// <summary>Sources that are files.</summary>
public sealed class FileSystemItemSourceStore : IItemSourceStore
{
    public static readonly FileSystemItemSourceStore Instance = new();

    private FileSystemItemSourceStore()
    {
    }

    public ItemKey GetKey(string itemName, string flavor)
    {
        var info = new FileInfo(itemName);
        return info.Exists ? new ItemKey(info.FullName, info.LastWriteTimeUtc, info.Length, flavor) : null;
    }

    public Stream OpenRead(string itemName)
        => FileSystem.GetInstance().OpenFileStream(itemName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan, false);
}

/// <summary>What a loader made: the item.</summary>
public readonly struct LoaderResult
{
    public LoaderResult(IRepositoryItem item)
    {
        Item = item;
    }

    public IRepositoryItem Item { get; }
}

/// <summary>What a loader is given: the repository, the host (metadata), the source store and the flavor.</summary>
public readonly struct LoadContext
{
    public readonly Repository repo;
    public readonly LoaderHost host;
    public readonly IItemSourceStore sourceStore;
    public readonly string flavor;

    public LoadContext(Repository repo, LoaderHost host, IItemSourceStore sourceStore, string flavor)
    {
        this.repo = repo;
        this.host = host;
        this.sourceStore = sourceStore;
        this.flavor = flavor;
    }
}

/// <summary>Loads one item from its source.</summary>
public interface IRepoLoader
{
    /// <summary>Where the loader reads its sources.</summary>
    IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

    /// <summary>Loads <paramref name="itemName"/>; false when it could not.</summary>
    bool Load(string itemName, in LoadContext context, out LoaderResult result);

    Task<LoaderResult> LoadAsync(string itemName, in LoadContext context);
}

/// <summary>Makes the loaders of the items of some extensions (a MEF export).</summary>
public abstract class LoaderProvider
{
    /// <summary>The extensions (with their dot) whose items the provider loads.</summary>
    protected abstract IEnumerable<string> SupportedExtensions { get; }

    /// <summary>The flavor the provider loads (null: the default one for its extensions).</summary>
    protected virtual string Flavor => null;

    /// <summary>Where the provider's loaders read their sources.</summary>
    public virtual IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

    /// <summary>The loader of <paramref name="itemName"/>.</summary>
    protected virtual IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        => CreateLoader(itemName, host, repo?.FileSystem ?? FileSystem.GetInstance());

    /// <summary>The loader of <paramref name="itemName"/>.</summary>
    protected virtual IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
        => throw new NotSupportedException($"{GetType().Name} makes no loaders.");

    internal IEnumerable<string> GetSupportedExtensions() => SupportedExtensions ?? [];

    internal string GetFlavor() => Flavor;

    internal IRepoLoader GetLoader(string itemName, Repository repo, LoaderHost host) => CreateLoader(itemName, repo, host);
}

/// <summary>Settings for items, each under a key (an id and the extension or path it applies to).</summary>
public readonly struct ItemMetadata
{
    private readonly ImmutableArray<(Key key, object value)> entries;

    private ItemMetadata(ImmutableArray<(Key, object)> entries)
    {
        this.entries = entries;
    }

    /// <summary>No settings.</summary>
    public static ItemMetadata Empty => new(ImmutableArray<(Key, object)>.Empty);

    /// <summary>The settings, in the order they were added.</summary>
    public ImmutableArray<(Key key, object value)> Entries => entries.IsDefault ? ImmutableArray<(Key, object)>.Empty : entries;

    /// <summary>
    /// The value of the last setting with id <paramref name="id"/> that applies to
    /// <paramref name="itemName"/>: one for its full path first, else one for its extension.
    /// </summary>
    public bool TryGetValue(string itemName, long id, out object value)
    {
        object byPath = null, byExtension = null;
        bool pathFound = false, extensionFound = false;
        foreach (var (key, v) in Entries)
        {
            if (key.Id != id || !key.Matches(itemName))
                continue;
            // A later setting for the same extension or path wins.
            if (key.IsExtension)
                (byExtension, extensionFound) = (v, true);
            else
                (byPath, pathFound) = (v, true);
        }
        value = pathFound ? byPath : byExtension;
        return pathFound || extensionFound;
    }

    /// <summary>The key of a setting: its id, and the extension (".sql") or path it applies to.</summary>
    public readonly struct Key : IEquatable<Key>
    {
        public Key(long id, string extensionOrPath)
        {
            Id = id;
            ExtensionOrPath = extensionOrPath ?? throw new ArgumentNullException(nameof(extensionOrPath));
        }

        public long Id { get; }

        public string ExtensionOrPath { get; }

        /// <summary>Whether the key applies to an extension (it starts with a dot and is no path).</summary>
        public bool IsExtension => ExtensionOrPath.StartsWith('.') && ExtensionOrPath.IndexOfAny(['/', '\\']) < 0;

        /// <summary>Whether the setting applies to <paramref name="itemName"/>.</summary>
        public bool Matches(string itemName)
        {
            if (itemName == null)
                return false;
            if (IsExtension)
                return string.Equals(Path.GetExtension(itemName), ExtensionOrPath, StringComparison.OrdinalIgnoreCase);
            return string.Equals(Path.GetFullPath(itemName), Path.GetFullPath(ExtensionOrPath), FileSystem.GetInstance().IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        public static implicit operator Key((long id, string extensionOrPath) key) => new(key.id, key.extensionOrPath);

        public bool Equals(Key other) => Id == other.Id && string.Equals(ExtensionOrPath, other.ExtensionOrPath, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is Key k && Equals(k);

        public override int GetHashCode() => HashCode.Combine(Id, StringComparer.OrdinalIgnoreCase.GetHashCode(ExtensionOrPath));

        public override string ToString() => $"{Id}:{ExtensionOrPath}";
    }

    /// <summary>Collects settings (a collection initializer can list them).</summary>
    public sealed class Builder : IEnumerable<(Key key, object value)>
    {
        private readonly ImmutableArray<(Key, object)>.Builder entries = ImmutableArray.CreateBuilder<(Key, object)>();

        public Builder()
        {
        }

        public Builder(ItemMetadata metadata)
        {
            entries.AddRange(metadata.Entries);
        }

        public void Add((Key key, object value) entry) => entries.Add(entry);

        public void Add(Key key, object value) => entries.Add((key, value));

        public void Add(Loader.Flavor flavor) => entries.Add(flavor);

        public void Add(Loader.Encoding encoding) => entries.Add(encoding);

        public ItemMetadata ToMetadata() => new(entries.ToImmutable());

        public static implicit operator ItemMetadata(Builder builder) => builder?.ToMetadata() ?? Empty;

        public IEnumerator<(Key key, object value)> GetEnumerator() => ((IEnumerable<(Key, object)>)entries).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

/// <summary>The settings in force while items load: its metadata, then its parent's.</summary>
public class LoaderHost : IDisposable
{
    private readonly LoaderHost parent;
    private int disposed;

    public LoaderHost(ItemMetadata metadata, LoaderHost parent)
    {
        Metadata = metadata;
        this.parent = parent;
    }

    public ItemMetadata Metadata { get; }

    public LoaderHost Parent => parent;

    /// <summary>The value of setting <paramref name="key"/> for <paramref name="itemName"/> (null when none).</summary>
    public object GetValue(string itemName, long key)
    {
        for (var host = this; host != null; host = host.parent)
            if (host.Metadata.TryGetValue(itemName, key, out var value))
                return value;
        return null;
    }

    public void Dispose()
    {
        if (Interlocked.Exchange(ref disposed, 1) == 0)
            Disposed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Raised when the host is disposed (loaders release what they keep for it).</summary>
    public event EventHandler Disposed;
}

/// <summary>The settings loaders read: flavors and encodings of sources.</summary>
public static class Loader
{
    /// <summary>The setting id of the flavor a source is loaded as.</summary>
    public const long FlavorKey = 637366503120537601L;

    /// <summary>The setting id of the text encoding of a source.</summary>
    public const long EncodingKey = 637366503120537602L;

    /// <summary>The encoding of <paramref name="itemName"/>'s source (UTF-8 when none is set).</summary>
    public static System.Text.Encoding GetEncoding(LoaderHost host, string itemName)
        => host?.GetValue(itemName, EncodingKey) as System.Text.Encoding ?? System.Text.Encoding.UTF8;

    /// <summary>The flavor <paramref name="itemName"/> is loaded as (null: the default).</summary>
    public static string GetFlavor(LoaderHost host, string itemName) => host?.GetValue(itemName, FlavorKey) as string;

    /// <summary>Loads the sources with <see cref="Extension"/> (or that path) as <see cref="Name"/>.</summary>
    public sealed class Flavor
    {
        public Flavor(string name, string extension)
        {
            Name = name;
            Extension = extension;
        }

        public string Name { get; }

        public string Extension { get; }

        public static implicit operator (ItemMetadata.Key, object)(Flavor flavor) => (new ItemMetadata.Key(FlavorKey, flavor.Extension), flavor.Name);
    }

    /// <summary>Reads the sources with <see cref="Extension"/> (or that path) in <see cref="Value"/>.</summary>
    public sealed class Encoding
    {
        public Encoding(System.Text.Encoding encoding, string extension)
        {
            Value = encoding;
            Extension = extension;
        }

        public System.Text.Encoding Value { get; }

        public string Extension { get; }

        public static implicit operator (ItemMetadata.Key, object)(Encoding encoding) => (new ItemMetadata.Key(EncodingKey, encoding.Extension), encoding.Value);
    }
}

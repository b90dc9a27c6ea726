// Replaces Zenletia.Common.Store.ItemEntry and ItemKey (with ItemKey.Token) of the maker's framework (not
// in the first commit). An entry stands for one item name in a storage: it knows how many versions the
// name has, hands out the next version number, serializes writers through Lock/LockAsync/Unlock and finds
// a version's id and flags (GetVersionInfo), as the entries of 057, 164, 216 and the memory storages do.
// An ItemKey is the identity of a loaded item's source (where it was read from and when); its Token, the
// item name with the encoded key, is what the SQL storages (164, 216) keep per name.
using System.Globalization;

namespace Zenletia.Common.Store;

/// <summary>The identity of the source a loaded item was read from.</summary>
public sealed class ItemKey
{
    public ItemKey(string source, DateTime lastWriteTime, long length, string flavor = null)
    {
        Source = source ?? throw new ArgumentNullException(nameof(source));
        LastWriteTime = lastWriteTime;
        Length = length;
        Flavor = flavor;
    }

    /// <summary>Where the source is (a full path, for files).</summary>
    public string Source { get; }

    /// <summary>When the source was last written (UTC).</summary>
    public DateTime LastWriteTime { get; }

    /// <summary>The length of the source.</summary>
    public long Length { get; }

    /// <summary>The flavor of the loader that read it (null: the default).</summary>
    public string Flavor { get; }

    /// <summary>The key as text: the same source, unchanged and read the same way, gives the same text.</summary>
    public string Encode() => string.Create(CultureInfo.InvariantCulture,
        $"{Flavor}|{LastWriteTime.ToUniversalTime().Ticks:X}|{Length:X}|{Source}");

    /// <summary>The token of the item named <paramref name="itemName"/> loaded from this source.</summary>
    public Token CreateToken(string itemName) => new Token(itemName, Encode());

    /// <summary>An item name, with the encoded key of its source when the item was loaded.</summary>
    public sealed class Token
    {
        private readonly string encodedKey;

        public Token(string name, string encodedKey = null)
        {
            Name = name;
            this.encodedKey = encodedKey;
        }

        /// <summary>The item's name.</summary>
        public string Name { get; }

        /// <summary>The encoded key, or null for an item stored by name only.</summary>
        public string GetEncodedKey() => encodedKey;

        /// <summary>Whether a row named <paramref name="name"/> under the same key is this very item.</summary>
        public bool SameConcreteItem(string name) => string.Equals(Name, name, StringComparison.Ordinal);

        public override string ToString() => encodedKey == null ? Name : Name + " [" + encodedKey + "]";
    }
}

/// <summary>The versions of one item name in a storage.</summary>
public abstract class ItemEntry
{
    /// <summary>The repository of the storage.</summary>
    protected readonly Repository repo;

    private int versionCount;
    private volatile bool initDone;

    protected ItemEntry(Storage storage)
    {
        Storage = storage ?? throw new ArgumentNullException(nameof(storage));
        repo = storage.repo;
    }

    protected ItemEntry(Repository repo)
    {
        this.repo = repo ?? throw new ArgumentNullException(nameof(repo));
        Storage = repo.storage;
    }

    /// <summary>The storage the entry belongs to.</summary>
    public Storage Storage { get; }

    /// <summary>Whether the version count was read from the storage.</summary>
    public bool InitDone => initDone;

    /// <summary>The key the entry was initialized with (null: by name, or not initialized).</summary>
    public ItemKey.Token Key { get; private set; }

    /// <summary>The key the repository asks the entry to be initialized with (loaded items).</summary>
    internal ItemKey.Token RequestedKey { get; set; }

    /// <summary>The name of the entry's item (null for the unnamed entry).</summary>
    public string Name { get; internal set; }

    /// <summary>The number of versions (one more than the highest version number).</summary>
    public int VersionCount => Volatile.Read(ref versionCount);

    /// <summary>Sets the number of stored versions; the entry is then initialized.</summary>
    protected void Init(int versionCount)
    {
        Volatile.Write(ref this.versionCount, versionCount);
        initDone = true;
    }

    /// <summary>Sets the key and the number of stored versions; the entry is then initialized.</summary>
    protected void Init(ItemKey.Token key, int versionCount)
    {
        Key = key;
        Init(versionCount);
    }

    /// <summary>Takes the next version number.</summary>
    internal int NextVersion() => Interlocked.Increment(ref versionCount) - 1;

    public abstract void Lock();

    public abstract Task LockAsync(CancellationToken cancellationToken);

    public abstract void Unlock();

    /// <summary>The id, write time and flags of version <paramref name="version"/>.</summary>
    protected internal abstract bool GetVersionInfo(int version, out Storage.VersionInfo versionInfo);

    public override string ToString() => Name ?? "(unnamed)";
}

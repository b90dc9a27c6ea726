using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.MemoryStorage;

/// <summary>
/// Items live in two dictionaries: metadata keyed by the string form of the id, and items keyed by
/// UniqueId.
/// </summary>
[ExcludeFromCodeCoverage]
/// <summary>
/// Provides a storage implementation that keeps items in memory.
/// </summary>
public class MemoryStorage : Storage
{
    private readonly IDictionary<string, ItemInfo> itemInfoRepo;

    /// <summary>
    /// Initializes an instance of this type.
    /// </summary>
    /// <param name="container">The container that will hold this instance.</param>
    /// <param name="args">The list of initial arguments to set this instance up. Can be empty except if specified in SupportedArguments static field. null is not valid.</param>
    /// <exception cref="InvalidRepositoryException">Thrown if the repository is invalid.</exception>
    public MemoryStorage(CompositionContainer container, Dictionary<string, string> args)
    : base(container, args)
    {
        this.itemInfoRepo = new Dictionary<string, ItemInfo>();
        RepositoryItems = new Dictionary<UniqueId, IRepositoryItem>();
    }

    public IDictionary<UniqueId, IRepositoryItem> RepositoryItems { get; private set; }

    /// <summary>
    /// Discards the item associated with the specified id.
    /// </summary>
    /// <param name="id">The unique id of the item to discard.</param>
    /// <exception cref="OperationCanceledException">Thrown if the operation was canceled</exception>
    public override void Discard(UniqueId id)
    {
        // Discarding a missing id does nothing; both maps are cleaned independently.
        if(this.itemInfoRepo.ContainsKey(id.ToString()))
        {
            itemInfoRepo.Remove(id.ToString());
        }
        if(this.RepositoryItems.ContainsKey(id))
        {
            RepositoryItems.Remove(id);
        }
    }

    internal IRepositoryItem Retrieve(string id)
    {
        // This is a linear scan comparing string forms; a miss produces the default key and
        // returns null.
        var key = RepositoryItems.Keys.FirstOrDefault(x => x.ToString() == id);
        if(key != default(UniqueId) && RepositoryItems.ContainsKey(key))
        {
            return RepositoryItems[key];
        }
        return null;
    }

    protected override ItemVersion CreateItemVersion(Storage.VersionInfo itemInfo, ItemEntry itemEntry)
    {
        return new MemoryItemVersion(in itemInfo, itemEntry);
    }

    protected override ItemVersion CreateItemVersion(Task<IRepositoryItem> task, int version, DateTime lastWriteTime, ItemEntry itemEntry)
    {
        return new MemoryItemVersion(task, version, lastWriteTime, itemEntry);
    }

    /// <summary>
    /// Indicates whether an item with the specified id exists for this storage.
    /// </summary>
    /// <param name="itemId">The unique identifier of the item.</param>
    /// <returns>true if the item exists, false otherwise.</returns>
    protected override bool Exists(UniqueId itemId) => this.itemInfoRepo.ContainsKey(itemId.ToString());

    protected override void DisposeImpl()
    {
    }

    /// <summary>
    /// When the id is unknown, versionInfo stays at its default value and false is returned.
    /// </summary>
    internal bool GetVersionInfo(string id, out VersionInfo versionInfo)
    {
        versionInfo = default;
        bool found = this.itemInfoRepo.TryGetValue(id, out ItemInfo info);
        if (found)
        {
            versionInfo = info.VersionInfo;
        }
        return found;
    }

    /// <summary>
    /// Stores the item under the id, adding it or overwriting any earlier item with that id.
    /// </summary>
    internal void Store(IRepositoryItem item, UniqueId id)
    {
        if (RepositoryItems.ContainsKey(id))
        {
            RepositoryItems[id] = item;
            return;
        }
        RepositoryItems.Add(id, item);
    }

    /// <summary>
    /// Retrieves information about the specified item id.
    /// </summary>
    /// <param name="itemId">The unique identifier of the item to get the information for.</param>
    /// <param name="itemInfo">Receives the item information.</param>
    /// <returns>true if the item exists, false otherwise.</returns>
    protected override bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo) => this.itemInfoRepo.TryGetValue(itemId.ToString(), out itemInfo);

    private MemoryItemEntry unnamedEntry;
    /// <summary>
    /// Gets an item entry that doesn't belong to any container in this instance. At implementation level, the callee is responsible
    /// to guarantee thread-safety.
    /// </summary>
    /// <returns>An item entry that doesn't belong to any container in this instance.</returns>
    protected override ItemEntry GetUnnamedEntry()
    {
        // Concurrent first calls may each build an entry, but CompareExchange publishes only the
        // first; later calls reuse it.
        if (this.unnamedEntry is null)
        {
            Interlocked.CompareExchange(ref this.unnamedEntry, new MemoryItemEntry(this, this.CreateId(string.Empty)), null);
        }

        return this.unnamedEntry;
    }

    protected override void Init()
    {
    }


    /// <summary>
    /// Creates a new <see cref="ItemEntry" /> instance associated with this object.
    /// </summary>
    /// <returns>The created entry.</returns>
    protected override ItemEntry CreateItemEntry()
    {
        return new MemoryItemEntry(this);
    }

    protected override void InitImpl(ItemEntry entry, string itemName)
    {
    }

    protected override ItemVersion CreateItemVersion(DateTime lastWriteTime)
    {
        return new MemoryItemVersion(lastWriteTime);
    }

    protected override void InitItemVersion(ItemVersion itemVersion, ItemFlags flags, ItemEntry itemEntry)
    {
        ((MemoryItemVersion)itemVersion).InitVersion(itemVersion.Version, flags, itemEntry);
    }

    /// <summary>
    /// Produces the SHA-256 of the UTF-8 text as 64 uppercase hex characters, with the dashes that
    /// BitConverter inserts removed.
    /// </summary>
    private string CreateId(string id)
    {
        using (SHA256 sha256 = SHA256.Create())
        {
            return BitConverter.ToString(sha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(id))).Replace("-", string.Empty);
        }
    }

}

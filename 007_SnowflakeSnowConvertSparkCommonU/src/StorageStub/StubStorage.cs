/*
 * An in-memory implementation of the storage base classes. StorageStub keeps items in
 * dictionaries, and the base class obtains entries and versions from it through the Create
 * overrides. ItemEntryStub carries the string key and a lock. ItemVersionStub casts its entry's
 * storage back to StorageStub: StoreItem saves under item.Id, while Retrieve matches the entry's
 * Id string against each stored key's ToString(). Version lookups read a separate string-keyed
 * info map.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.SparkCommon.Utils.StorageStub;

public class ItemEntryStub : ItemEntry
{
    /// <summary>
    /// A single-slot semaphore that is not reentrant: a second Lock on the same thread blocks, and
    /// each Unlock must follow a Lock.
    /// </summary>
    private readonly SemaphoreSlim lck = new(1, 1);

    public string Id { get; set; }

    public ItemEntryStub(Storage storage, string id) : base(storage)
    {
        this.Id = id;
    }

    public ItemEntryStub(Zenletia.Common.Store.Storage storage) : base(storage)
    {
    }

    /// <summary>
    /// The requested version is ignored; info is looked up only by this entry's Id.
    /// </summary>
    protected override bool GetVersionInfo(int version, out Storage.VersionInfo versionInfo)
    {
        return ((StorageStub)Storage).GetVersionInfo(Id, out versionInfo);
    }

    public override void Lock()
    {
        lck.Wait();
    }

    public override Task LockAsync(CancellationToken cancellationToken)
    {
        return lck.WaitAsync(cancellationToken);
    }

    public override void Unlock()
    {
        lck.Release();
    }
}

public class ItemVersionStub : ItemVersion
{
    public ItemVersionStub(in Storage.VersionInfo versionInfo, ItemEntry itemEntry) : base(versionInfo, itemEntry)
    {}

    public ItemVersionStub(Task<IRepositoryItem> itemTask, int version, DateTime lastWriteTime, ItemEntry itemEntry) : base(itemTask, version, lastWriteTime, itemEntry)
    {}

    public ItemVersionStub(DateTime lastWriteTime) : base(lastWriteTime)
    {
    }

    protected override IRepositoryItem Retrieve(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // Both casts assume the entry and the storage came from StorageStub. An Id with no stored
        // item gives null.
        return ((StorageStub)this.itemEntry.Storage).Retrieve(((ItemEntryStub)this.itemEntry).Id);
    }

    protected override Task<IRepositoryItem> RetrieveAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // Retrieval is synchronous and is wrapped in a completed task.
        return Task.FromResult<IRepositoryItem>(this.Retrieve(exceptionHandler, cancellationToken));
    }

    protected override void StoreWithParts(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken, IEnumerable<ItemVersion> itemSubPartsVersions)
    {}

    /// <summary>
    /// Keyed by the item's own Id, not the entry's, so retrieval works only when their string forms
    /// agree.
    /// </summary>
    protected override void StoreItem(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        ((StorageStub)this.itemEntry.Storage).Store(item, item.Id);
    }

    protected override Task StoreItemAsync(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        this.StoreItem(item, exceptionHandler, cancellationToken);
        return Repository.NullResultTask;
    }

    /// <summary>
    /// Exposes the protected Init so StorageStub.InitItemVersion can call it.
    /// </summary>
    public void InitVersion(int version, ItemFlags flags, ItemEntry itemEntry)
    {
        this.Init(version, flags, itemEntry);
    }
}

public class StorageStub : Zenletia.Common.Store.Storage
{
    private ItemEntryStub unnamedEntry;

    #region Line1_5
    /// <summary>
    /// Keyed by the string form of a UniqueId and consulted by Exists, GetItemInfo and
    /// GetVersionInfo, never by RepositoryItems lookups.
    /// </summary>
    private readonly IDictionary<string, ItemInfo> itemInfoRepo;

    public IDictionary<UniqueId, IRepositoryItem> RepositoryItems { get; private set; }

    public StorageStub(CompositionContainer container) : base(container, new Dictionary<string, string>())
    {
        this.itemInfoRepo = new Dictionary<string, ItemInfo>();
        this.RepositoryItems = new Dictionary<UniqueId, IRepositoryItem>();
    }

    public StorageStub(CompositionContainer container, System.Collections.Generic.Dictionary<string, string> args) : base(container, args)
    {
        this.itemInfoRepo = new Dictionary<string, ItemInfo>();
        this.RepositoryItems = new Dictionary<UniqueId, IRepositoryItem>();
    }

    /// <summary>
    /// Removes the id from both maps, and a missing id is a no-op.
    /// </summary>
    public override void Discard(UniqueId id)
    {
        if (this.itemInfoRepo.ContainsKey(id.ToString()))
        {
            this.itemInfoRepo.Remove(id.ToString());
        }

        if (this.RepositoryItems.ContainsKey(id))
        {
            this.RepositoryItems.Remove(id);
        }
    }

    public IRepositoryItem Retrieve(string id)
    {
        // Linear scan comparing string forms. FirstOrDefault yields default(UniqueId) when nothing
        // matches, which the check turns into null.
        var key = this.RepositoryItems.Keys.FirstOrDefault(x => x.ToString() == id);
        if (key != default(UniqueId) && this.RepositoryItems.ContainsKey(key))
        {
            return this.RepositoryItems[key];
        }

        return null;
    }

    internal bool GetVersionInfo(string id, out Storage.VersionInfo versionInfo)
    {
        versionInfo = default;
        var ok = itemInfoRepo.TryGetValue(id, out var itemInfo);
        if (ok)
        {
            versionInfo = itemInfo.VersionInfo;
        }

        return ok;
    }

    /// <summary>
    /// Inserts or overwrites, so storing the same id twice keeps the last item.
    /// </summary>
    public void Store(IRepositoryItem item, UniqueId id)
    {
        if (this.RepositoryItems.ContainsKey(id))
        {
            this.RepositoryItems[id] = item;
        }
        else
        {
            this.RepositoryItems.Add(id, item);
        }
    }
    #endregion

    protected override ItemVersion CreateItemVersion(Storage.VersionInfo itemInfo, ItemEntry itemEntry)
    {
        return new ItemVersionStub(in itemInfo, itemEntry);
    }

    protected override ItemVersion CreateItemVersion(Task<IRepositoryItem> task, int version, DateTime lastWriteTime, ItemEntry itemEntry)
    {
        return new ItemVersionStub(task, version, lastWriteTime, itemEntry);
    }

    protected override bool Exists(UniqueId itemId)
    {
        return itemInfoRepo.ContainsKey(itemId.ToString());
    }

    protected override bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo)
    {
        return itemInfoRepo.TryGetValue(itemId.ToString(), out itemInfo);
    }

    protected override ItemEntry GetUnnamedEntry()
    {
        // Several threads may each build an entry, but CompareExchange publishes only the first,
        // so every caller gets the same instance.
        if (this.unnamedEntry == null)
        {
            Interlocked.CompareExchange(ref unnamedEntry, new ItemEntryStub(this, CreateId(string.Empty)), null);
        }

        return this.unnamedEntry;
    }

    protected override void Init()
    {
    }

    protected override ItemEntry CreateItemEntry()
    {
        return new ItemEntryStub(this);
    }

    protected override void InitImpl(ItemEntry entry, string itemName)
    {
    }

    protected override void DisposeImpl()
    {
    }

    protected override ItemVersion CreateItemVersion(DateTime lastWriteTime)
    {
        return new ItemVersionStub(lastWriteTime);
    }

    /// <summary>
    /// Works only for versions this storage created, because any other type fails the cast.
    /// </summary>
    protected override void InitItemVersion(ItemVersion itemVersion, ItemFlags flags, ItemEntry itemEntry)
    {
        ((ItemVersionStub)itemVersion).InitVersion(itemVersion.Version, flags, itemEntry);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes with SHA-256. BitConverter gives dash-separated uppercase hex, and
    /// removing the dashes leaves 64 characters.
    /// </summary>
    private string CreateId(string id)
    {
        using var sha = SHA256.Create();

        var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(id));
        return BitConverter.ToString(bytes).Replace("-", string.Empty);
    }

}

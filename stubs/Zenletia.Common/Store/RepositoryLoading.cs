// Part of the replacement of Zenletia.Common.Store.Repository (maker's framework, not in the first
// commit): loading items from their sources. The loader provider of an item is found by its extension
// among the container's LoaderProvider exports (and by the flavor the host sets for it); a loaded item is
// stored as a loaded version keyed by its source's identity, so that the same unchanged source is read
// from the storage next time instead of being loaded again.
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

public partial class Repository
{
    private IReadOnlyList<LoaderProvider> providers;

    /// <summary>Items loaded but not stored (containers, stored once complete), by id.</summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<UniqueId, IRepositoryItem> live = new();

    /// <summary>A reference to the item <paramref name="id"/> of this repository.</summary>
    public ItemRef GetItemRef(UniqueId id, IRefProxy proxy) => new ItemRef(id, GetAccessor(id));

    internal IItemAccessor GetAccessor(UniqueId id) => new RepositoryAccessor(this, id);

    /// <summary>Reaches an item of the repository by id.</summary>
    private sealed class RepositoryAccessor : IItemAccessor
    {
        private readonly Repository repo;
        private readonly UniqueId id;

        public RepositoryAccessor(Repository repo, UniqueId id)
        {
            this.repo = repo;
            this.id = id;
        }

        public IRepositoryItem GetCachedItem()
            => repo.live.TryGetValue(id, out var item) ? item
                : repo.versions.TryGetValue(id, out var version) ? version.GetCachedItem<IRepositoryItem>() : null;

        public async Task<IRepositoryItem> GetItemAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
            => GetCachedItem() ?? await repo.RetrieveAsync(id, exceptionHandler, cancellationToken).ConfigureAwait(false);

        public override string ToString() => id.ToString();
    }

    private IReadOnlyList<LoaderProvider> Providers
    {
        get
        {
            if (providers == null)
            {
                var found = Container?.GetExportedValues<LoaderProvider>().ToList() ?? new List<LoaderProvider>();
                Interlocked.CompareExchange(ref providers, found, null);
            }
            return providers;
        }
    }

    /// <summary>
    /// The provider of the items with <paramref name="extension"/> (or of <paramref name="extension"/>'s
    /// item when a file name is given): the one of the flavor the host sets for it, else the default one.
    /// </summary>
    public LoaderProvider GetProvider(string extension, LoaderHost host, bool throwIfMissing)
    {
        var ext = extension != null && extension.StartsWith('.') && extension.IndexOfAny(['/', '\\']) < 0 ? extension : Path.GetExtension(extension);
        var flavor = Loader.GetFlavor(host, extension);
        LoaderProvider byDefault = null, byFlavor = null;
        foreach (var provider in Providers)
        {
            if (!provider.GetSupportedExtensions().Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase)))
                continue;
            var f = provider.GetFlavor();
            if (flavor != null && string.Equals(f, flavor, StringComparison.OrdinalIgnoreCase))
                byFlavor ??= provider;
            else if (f == null)
                byDefault ??= provider;
            else
                byDefault ??= flavor == null ? provider : null;
        }
        var result = byFlavor ?? byDefault;
        if (result == null && throwIfMissing)
            throw new InvalidOperationException($"No loader provider for '{extension}'" + (flavor != null ? $" ({flavor})." : "."));
        return result;
    }

    /// <summary>
    /// Loads <paramref name="itemName"/> from its source (null when no provider loads it): the stored
    /// loaded version when the source did not change since, else through its loader, then stored.
    /// </summary>
    public async Task<IRepositoryItem> LoadAsync(string itemName, LoaderHost host, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        var eh = OrRethrow(exceptionHandler);
        var provider = GetProvider(itemName, host, false);
        if (provider == null)
            return null;
        var flavor = Loader.GetFlavor(host, itemName) ?? provider.GetFlavor();
        try
        {
            var loader = provider.GetLoader(itemName, this, host);
            var sourceStore = loader.SourceStore ?? provider.SourceStore;
            var token = sourceStore.GetKey(itemName, flavor)?.CreateToken(itemName);
            if (token != null && storage.GetItemInfo(itemName, true, out var info) && info.Key == token.GetEncodedKey()
                && GetVersion(info.VersionInfo.Id) is { } stored
                && await stored.GetItemAsync(eh, cancellationToken).ConfigureAwait(false) is { } cached)
                return cached;
            var context = new LoadContext(this, host, sourceStore, flavor);
            var result = await loader.LoadAsync(itemName, in context).ConfigureAwait(false);
            if (result.Item == null)
                return null;
            if (result.Item is IRepositoryAwareObject aware)
                aware.SetRepository(this);
            if (result.Item is IItemContainer)
                // A container is stored once complete (by the task that updates it); until then it is live.
                live[result.Item.Id] = result.Item;
            else if (token != null && !versions.ContainsKey(result.Item.Id))
            {
                var version = NewVersion(result.Item, GetEntry(itemName, token), ItemFlags.Loaded);
                await version.StoreItemAsync(result.Item, eh, cancellationToken).ConfigureAwait(false);
                Adopt(result.Item, version);
            }
            return result.Item;
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (eh(this, ex.SetData(nameof(LoadAsync), itemName, default, RepositoryOperation.Load)))
        {
            return null;
        }
    }

    /// <summary>The container named <paramref name="containerName"/>: as <paramref name="flags"/> say, stored or loaded.</summary>
    public async Task<IRepositoryItem> LoadContainerAsync(string containerName, LoaderHost host, RetrieveFlags flags, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        var eh = OrRethrow(exceptionHandler);
        IRepositoryItem item = null;
        if ((flags & RetrieveFlags.Stored) != 0 && GetVersion(containerName, -1) is { } version)
            item = await version.GetItemAsync(eh, cancellationToken).ConfigureAwait(false);
        if (item == null && (flags & RetrieveFlags.Loaded) != 0)
            item = await LoadAsync(containerName, host, eh, cancellationToken).ConfigureAwait(false);
        if (item is IRepositoryAwareObject aware)
            aware.SetRepository(this);
        return item;
    }
}

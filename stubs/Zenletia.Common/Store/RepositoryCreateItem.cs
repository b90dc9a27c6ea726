// Replaces Repository.CreateItem of the maker's framework (not in the first commit): 105's SqlLoader
// (`Repository.CreateItem(virtualName, content, loader)`, then `result.Get(out var items)`) makes the items of
// a text held in memory (a query, a statement of dynamic SQL) with a language's loader, as if it were a file
// of that name; the caller then stores the item it keeps.
using System.Text;

namespace Zenletia.Common.Store;

public partial class Repository
{
    /// <summary>
    /// The items that <paramref name="loader"/> makes of <paramref name="content"/> (a string, bytes or a
    /// stream) read as the item named <paramref name="itemName"/>. The items are not stored.
    /// </summary>
    public CreatedItems CreateItem(string itemName, object content, IRepoLoader loader)
    {
        ArgumentNullException.ThrowIfNull(itemName);
        ArgumentNullException.ThrowIfNull(loader);
        var context = new LoadContext(this, null, new InMemoryItemSourceStore(itemName, content), null);
        if (!loader.Load(itemName, in context, out var result) || result.Item == null)
            return new CreatedItems(Array.Empty<IRepositoryItem>());
        if (result.Item is IRepositoryAwareObject aware)
            aware.SetRepository(this);
        return new CreatedItems(new[] { result.Item });
    }

    /// <summary>The source of one item held in memory.</summary>
    private sealed class InMemoryItemSourceStore : IItemSourceStore
    {
        private readonly string itemName;
        private readonly byte[] bytes;

        public InMemoryItemSourceStore(string itemName, object content)
        {
            this.itemName = itemName;
            bytes = content switch
            {
                null => Array.Empty<byte>(),
                string text => Encoding.UTF8.GetBytes(text),
                byte[] data => data,
                Stream stream => ReadAll(stream),
                _ => Encoding.UTF8.GetBytes(content.ToString()),
            };
        }

        public ItemKey GetKey(string name, string flavor)
            => string.Equals(name, itemName, StringComparison.Ordinal) ? new ItemKey(name, DateTime.MinValue, bytes.Length, flavor) : null;

        public Stream OpenRead(string name)
            => string.Equals(name, itemName, StringComparison.Ordinal)
                ? new MemoryStream(bytes, writable: false)
                : throw new FileNotFoundException("No such item in memory.", name);

        private static byte[] ReadAll(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }
    }
}

/// <summary>The items made by <see cref="Repository.CreateItem"/>, in the order the loader made them.</summary>
public readonly struct CreatedItems
{
    private readonly IReadOnlyList<IRepositoryItem> items;

    public CreatedItems(IReadOnlyList<IRepositoryItem> items)
    {
        this.items = items ?? Array.Empty<IRepositoryItem>();
    }

    public void Get(out IReadOnlyList<IRepositoryItem> createdItems) => createdItems = items ?? Array.Empty<IRepositoryItem>();
}

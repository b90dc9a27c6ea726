// Replaces the item types of the maker's framework Zenletia.Common.Store (not in the first commit):
// IRepositoryItem, RepositoryItem and RepositoryItemBuilder, the immutable items a repository stores
// (sources, symbol tables ...) and their mutable builders. Only the members the built parts call are
// written; the storage side (Repository, Storage, ItemEntry ...) comes with the parts that store items.
namespace Zenletia.Common.Store;

/// <summary>An item a repository stores.</summary>
public interface IRepositoryItem
{
    /// <summary>The item's name (a source's file name).</summary>
    string Name { get; }

    /// <summary>The item's name as a repository key.</summary>
    string GetItemName();
}

/// <summary>The base of repository items: named, immutable, edited through a builder.</summary>
public abstract class RepositoryItem : IRepositoryItem
{
    protected RepositoryItem()
    {
    }

    protected RepositoryItem(string name)
    {
        Name = name;
    }

    public string Name { get; protected set; }

    public virtual string GetItemName() => Name;

    /// <summary>A builder that starts from this item.</summary>
    protected abstract RepositoryItemBuilder CreateBuilder();

    /// <summary>A builder that starts from this item.</summary>
    public RepositoryItemBuilder ToBuilder() => CreateBuilder();
}

/// <summary>The mutable form of a repository item.</summary>
public abstract class RepositoryItemBuilder
{
    /// <summary>A builder of a new item named <paramref name="name"/>.</summary>
    protected RepositoryItemBuilder(string name)
    {
        Name = name;
    }

    /// <summary>A builder that starts from <paramref name="origin"/>.</summary>
    protected RepositoryItemBuilder(RepositoryItem origin)
    {
        Origin = origin;
        Name = origin?.Name;
    }

    /// <summary>The item the builder started from, or null.</summary>
    public RepositoryItem Origin { get; }

    public string Name { get; set; }

    /// <summary>Makes the item.</summary>
    public abstract RepositoryItem Build();
}

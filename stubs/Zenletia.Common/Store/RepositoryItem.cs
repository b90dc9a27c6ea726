// Replaces the item types of the maker's framework Zenletia.Common.Store (not in the first commit):
// IRepositoryItem, IRepositoryAwareObject, RepositoryItem and RepositoryItemBuilder, the immutable items a
// repository stores (sources, containers, symbol tables ...) and their mutable builders. An item gets its
// id when it is made (Workspace.Builder in 140 refers to a new item by id before storing it); a stored
// item read back takes the id of its version. A builder builds a new item only when it was modified,
// else it gives back its origin (015 ContainerTask stores nothing then); asynchronous builders (container
// builders) return null from Build and build through BuildAsync.
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>An item a repository stores.</summary>
public interface IRepositoryItem
{
    /// <summary>The item's id.</summary>
    UniqueId Id { get; }

    /// <summary>The item's name (a source's file name), or null.</summary>
    string Name { get; }

    /// <summary>The item's name as a repository key.</summary>
    string GetItemName();
}

/// <summary>An object that needs the repository it was read from or stored in.</summary>
public interface IRepositoryAwareObject
{
    void SetRepository(Repository repository);
}

/// <summary>The base of repository items: named, immutable, edited through a builder.</summary>
public abstract partial class RepositoryItem : IRepositoryItem, IRepositoryAwareObject
{
    private string name;
    private Repository repository;

    protected RepositoryItem()
    {
        Id = UniqueId.NewId();
    }

    protected RepositoryItem(string name)
        : this()
    {
        this.name = name;
    }

    /// <summary>The item's id (made with the item; a stored item read back has its version's id).</summary>
    public UniqueId Id { get; internal set; }

    /// <summary>
    /// The item's name: the name it was made with, else the repository key an override of
    /// <see cref="GetItemName"/> gives (a symbol-table scope names itself that way), so what a storage
    /// writes as the item's name is the key the repository files it under.
    /// </summary>
    public virtual string Name { get => name ?? NameFromItemName(); protected set => name = value; }

    public virtual string GetItemName() => resolvingName ? name : Name;

    private bool resolvingName;

    private string NameFromItemName()
    {
        if (resolvingName) return null;
        resolvingName = true;
        try { return GetItemName(); }
        finally { resolvingName = false; }
    }

    /// <summary>Whether the item holds other items.</summary>
    public bool IsContainer => this is IItemContainer;

    /// <summary>The repository the item was stored in or read from (null if none).</summary>
    public Repository Repository => repository;

    public virtual void SetRepository(Repository repository) => this.repository = repository;

    /// <summary>A builder that starts from this item.</summary>
    protected virtual RepositoryItemBuilder CreateBuilder()
        => throw new NotSupportedException($"{GetType().Name} items cannot be edited.");

    /// <summary>A builder that starts from this item.</summary>
    public RepositoryItemBuilder ToBuilder() => CreateBuilder();

    public override string ToString() => Name ?? GetType().Name + " " + Id;
}

/// <summary>The mutable form of a repository item.</summary>
public abstract class RepositoryItemBuilder
{
    /// <summary>The item the builder started from, or null.</summary>
    protected readonly RepositoryItem origin;

    /// <summary>A builder of a new item named <paramref name="name"/>.</summary>
    protected RepositoryItemBuilder(string name)
    {
        Name = name;
    }

    /// <summary>A builder that starts from <paramref name="origin"/>.</summary>
    protected RepositoryItemBuilder(RepositoryItem origin)
    {
        this.origin = origin;
        Name = origin?.Name;
    }

    /// <summary>The item the builder started from, or null.</summary>
    public RepositoryItem Origin => origin;

    public string Name { get; set; }

    /// <summary>Whether the item is built asynchronously (<see cref="Build"/> then gives null).</summary>
    protected virtual bool IsAsync => false;

    /// <summary>Whether anything was changed since the builder started from its origin.</summary>
    protected virtual bool IsModified() => true;

    /// <summary>Makes the new item.</summary>
    protected virtual RepositoryItem CreateNewItem()
        => throw new NotSupportedException($"{GetType().Name} builds its items asynchronously.");

    /// <summary>Makes the new item asynchronously.</summary>
    protected virtual Task<RepositoryItem> CreateNewItemAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => Task.FromResult(CreateNewItem());

    /// <summary>
    /// The new item, or the origin when nothing changed; null for builders that build asynchronously
    /// (see <see cref="BuildAsync"/>).
    /// </summary>
    public virtual RepositoryItem Build()
    {
        if (IsAsync)
            return null;
        return origin != null && !IsModified() ? origin : CreateNewItem();
    }

    /// <summary>The new item, or the origin when nothing changed.</summary>
    public Task<RepositoryItem> BuildAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => origin != null && !IsModified() ? Task.FromResult(origin) : CreateNewItemAsync(exceptionHandler, cancellationToken);

    /// <summary>The item, built the way the builder builds (synchronously or not).</summary>
    public Task<RepositoryItem> BuildEffectiveAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        => IsAsync ? BuildAsync(exceptionHandler, cancellationToken) : Task.FromResult(Build());
}

// Replaces the container side of Zenletia.Common.Store (maker's framework, not in the first commit), as
// the task engine (015 ContainerTask, 140 WorkspaceTask) uses it: IItemContainer (a stored item that
// holds references to other items, grouped by relations), ItemRef (a reference to an item: by id, or
// through an accessor that loads it on first use; "fixing" a reference loads and stores its item so that
// it has an id), IRefProxy (where a fixed reference is written back), IItemContainerBuilder (a container
// builder that takes the rebuilt children), RepositoryWorkingSet (the containers a task walks),
// ItemFilter, CompletionLockToken, and the request system of the tasks (MethodRequests, RequestAttribute).
using System.Collections.Immutable;
using System.Reflection;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>How far the references a container gives out are resolved.</summary>
public enum RefState
{
    /// <summary>As they are: by id, or through an accessor not run yet.</summary>
    Referenced,
    /// <summary>Fixed: their item was loaded and stored, they have an id.</summary>
    Fixed,
}

/// <summary>Tells whether the item named <paramref name="itemName"/> of <paramref name="relation"/> is wanted.</summary>
public delegate bool ItemFilter(string itemName, ContainerItem.Relation relation);

/// <summary>Gives the item of a reference that is not loaded yet.</summary>
public interface IItemAccessor
{
    /// <summary>The item, when already loaded (else null).</summary>
    IRepositoryItem GetCachedItem();

    /// <summary>Loads the item (null when it could not be loaded and the handler handled it).</summary>
    Task<IRepositoryItem> GetItemAsync(ExceptionHandler exceptionHandler, CancellationToken cancellationToken);
}

/// <summary>A holder of a reference, that a fixed reference is written back to.</summary>
public interface IRefProxy
{
    /// <summary>Where the reference is in its container (uint.MaxValue: not in a container).</summary>
    uint Location { get; }

    ref ItemRef GetRef();
}

/// <summary>A reference to an item: by id, through an accessor, or to the item itself.</summary>
public partial class ItemRef
{
    private UniqueId id;
    private object target;

    public ItemRef(UniqueId id)
    {
        this.id = id;
    }

    public ItemRef(IItemAccessor accessor)
    {
        target = accessor ?? throw new ArgumentNullException(nameof(accessor));
    }

    public ItemRef(IRepositoryItem item)
    {
        ArgumentNullException.ThrowIfNull(item);
        id = item.Id;
        target = item;
    }

    internal ItemRef(UniqueId id, IItemAccessor accessor)
    {
        this.id = id;
        target = accessor;
    }

    /// <summary>The item's id (default until the reference is fixed).</summary>
    public UniqueId Id => id;

    /// <summary>Whether the reference has the id of a stored item.</summary>
    public bool IsFixed => !UniqueId.IsDefault(id);

    /// <summary>The accessor that loads the item (null for references by id or to an item).</summary>
    public object Accessor => target as IItemAccessor;

    /// <summary>The item, when it is at hand (else null).</summary>
    public T GetCachedItem<T>() where T : class
        => target switch
        {
            T item => item,
            IItemAccessor accessor => accessor.GetCachedItem() as T,
            _ => null,
        };

    /// <summary>The item: at hand, or loaded through the accessor.</summary>
    public async Task<T> GetItemAsync<T>(ExceptionHandler exceptionHandler, CancellationToken cancellationToken) where T : class
    {
        if (GetCachedItem<T>() is { } cached)
            return cached;
        if (target is IItemAccessor accessor)
            return await accessor.GetItemAsync(Repository.OrRethrow(exceptionHandler), cancellationToken).ConfigureAwait(false) as T;
        throw new InvalidOperationException($"The reference to {id} is not bound to a repository.");
    }

    /// <summary>This reference, able to reach <paramref name="repo"/> for its item when it is by id.</summary>
    internal ItemRef Bind(Repository repo)
    {
        if (target == null && IsFixed)
            target = repo.GetAccessor(id);
        return this;
    }

    /// <summary>
    /// Loads the item (when not fixed), stores it in <paramref name="repo"/> to give the reference an id,
    /// and writes the fixed reference to <paramref name="proxy"/>.
    /// </summary>
    public async Task FixAsync(IRefProxy proxy, Repository repo, ExceptionHandler exceptionHandler)
    {
        if (!IsFixed)
        {
            var eh = Repository.OrRethrow(exceptionHandler);
            var item = await GetItemAsync<IRepositoryItem>(eh, CancellationToken.None).ConfigureAwait(false);
            if (item == null)
                return;
            var stored = await repo.StoreAsync(item, eh, CancellationToken.None).ConfigureAwait(false);
            if (UniqueId.IsDefault(stored))
                return;
            id = stored;
        }
        if (proxy != null)
        {
            ref var slot = ref proxy.GetRef();
            if (!ReferenceEquals(slot, this))
                slot = this;
        }
    }

    /// <summary>The untyped reference inside a typed one.</summary>
    public static ref ItemRef GetRef<T>(ref ItemRef<T> itemRef) where T : class
        => ref Unsafe.As<ItemRef<T>, ItemRef>(ref itemRef);

    public override string ToString() => IsFixed ? id.ToString() : target?.ToString() ?? "(none)";
}

/// <summary>A reference to an item of type <typeparamref name="T"/>.</summary>
public partial class ItemRef<T> : ItemRef where T : class
{
    public ItemRef(UniqueId id)
        : base(id)
    {
    }

    public ItemRef(IItemAccessor accessor)
        : base(accessor)
    {
    }

    public ItemRef(T item)
        : base((IRepositoryItem)item)
    {
    }

    /// <summary>The item, when it is at hand.</summary>
    public T Item => GetCachedItem<T>();

    /// <summary>The item of <paramref name="item"/> as <typeparamref name="T"/>.</summary>
    protected virtual T Cast(IRepositoryItem item) => item as T;
}

/// <summary>Releases a deferred completion of a container (see <see cref="IItemContainer.RequestDeferredCompletion"/>).</summary>
public readonly struct CompletionLockToken
{
    private readonly ContainerItem container;

    internal CompletionLockToken(ContainerItem container)
    {
        this.container = container;
    }

    public void Release() => container?.ReleaseDeferredCompletion();
}

/// <summary>An item that holds references to other items, grouped by relations.</summary>
public interface IItemContainer : IRepositoryItem
{
    /// <summary>The relations whose items are containers.</summary>
    ImmutableArray<ContainerItem.Relation> ChildContainerRelations { get; }

    /// <summary>The relations whose items are plain items.</summary>
    ImmutableArray<ContainerItem.Relation> ChildItemRelations { get; }

    /// <summary>The references of the items of <paramref name="relations"/> that pass <paramref name="filter"/>, resolved as far as <paramref name="state"/> says.</summary>
    IAsyncEnumerable<ItemRef> GetRelatedItemsAsync(RefState state, ImmutableArray<ContainerItem.Relation> relations, ItemFilter filter,
        LoaderHost host, ExceptionHandler exceptionHandler, CancellationToken cancellationToken);

    /// <summary>Keeps the container from completing until the token is released.</summary>
    CompletionLockToken RequestDeferredCompletion();

    /// <summary>Waits until every item of the container is resolved (and the deferrals released).</summary>
    Task CompleteAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default);
}

/// <summary>The builder of a container, which takes the rebuilt items of its children.</summary>
public interface IItemContainerBuilder
{
    /// <summary>Puts the item <paramref name="builder"/> builds in place of <paramref name="previousId"/>.</summary>
    Task UpdateAsync(UniqueId previousId, RepositoryItemBuilder builder, ExceptionHandler exceptionHandler, CancellationToken cancellationToken);
}

/// <summary>The containers a task works on.</summary>
public class RepositoryWorkingSet
{
    /// <summary>
    /// Loads each container of <paramref name="containers"/> in turn with <paramref name="load"/> and
    /// gives it to <paramref name="process"/> (containers that do not load are skipped).
    /// </summary>
    public async Task ForEachAsync(IEnumerable<string> containers, Repository repo, LoaderHost host, ExceptionHandler exceptionHandler, CancellationToken cancellationToken,
        Func<string, Repository, LoaderHost, ExceptionHandler, CancellationToken, Task<IRepositoryItem>> load,
        Func<IRepositoryItem, LoaderHost, Task<RepositoryItemBuilder>> process)
    {
        foreach (var name in containers ?? [])
        {
            cancellationToken.ThrowIfCancellationRequested();
            var container = await load(name, repo, host, exceptionHandler, cancellationToken).ConfigureAwait(false);
            if (container == null)
                continue;
            var builder = await process(container, host).ConfigureAwait(false);
            if (builder != null)
                Processed.Add((name, builder));
        }
    }

    /// <summary>The containers processed, with the builder their processing gave.</summary>
    public List<(string name, RepositoryItemBuilder builder)> Processed { get; } = new();
}

/// <summary>Marks a task method as a request: the high bits of <see cref="Code"/> say what it does, the low bits its slot.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class RequestAttribute : Attribute
{
    public RequestAttribute(uint code)
    {
        Code = code;
    }

    public uint Code { get; }
}

/// <summary>
/// The requests of a task: for each [Request] method that the task's type overrides, the flag bits of
/// its code in the slot of its code, and all those flag bits together in <see cref="Global"/>.
/// </summary>
public sealed class MethodRequests
{
    private readonly uint[] slots;

    private MethodRequests(uint[] slots, uint global)
    {
        this.slots = slots;
        Global = global;
    }

    /// <summary>The flags of every request the task makes.</summary>
    public uint Global { get; }

    /// <summary>The flags of the request in <paramref name="slot"/> (0: not made).</summary>
    public uint this[uint slot] => slot < slots.Length ? slots[slot] : 0;

    /// <summary>The requests of <paramref name="type"/>; the top <paramref name="flagBits"/> bits of a code are its flags.</summary>
    public static MethodRequests Create(Type type, int flagBits)
    {
        ArgumentNullException.ThrowIfNull(type);
        if (flagBits is < 1 or > 31)
            throw new ArgumentOutOfRangeException(nameof(flagBits));
        uint flagMask = ~0u << (32 - flagBits);
        var found = new List<(uint slot, uint flags)>();
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (var t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (var method in t.GetMethods(all | BindingFlags.DeclaredOnly))
            {
                if (method.GetCustomAttribute<RequestAttribute>(false) is not { } request || !method.IsVirtual)
                    continue;
                // The request is the base declaration's; it is made when the task's type overrides it.
                if (method.GetBaseDefinition() != method)
                    continue;
                var impl = FindOverride(type, method);
                if (impl == null || impl.DeclaringType == method.DeclaringType)
                    continue;
                found.Add((request.Code & ~flagMask, request.Code & flagMask));
            }
        }
        var slots = new uint[found.Count == 0 ? 0 : (int)found.Max(f => f.slot) + 1];
        uint global = 0;
        foreach (var (slot, flags) in found)
        {
            slots[slot] |= flags;
            global |= flags;
        }
        return new MethodRequests(slots, global);
    }

    private static MethodInfo FindOverride(Type type, MethodInfo baseMethod)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var t = type; t != null; t = t.BaseType)
            foreach (var m in t.GetMethods(all))
                if (m.Name == baseMethod.Name && m.GetBaseDefinition() == baseMethod)
                    return m;
        return null;
    }
}

/// <summary>Per-row data of container tasks, computed once.</summary>
public static class RefProxyExtensions
{
    private static readonly ConditionalWeakTable<IRefProxy, Dictionary<ulong, object>> cache = new();

    /// <summary>
    /// The data <paramref name="func"/> (a <c>delegate*&lt;object, TContainer, Task&lt;(T, object)&gt;&gt;</c>)
    /// computes for <paramref name="proxy"/>: computed on the first call and kept with the proxy (with the
    /// state the function gives alongside), then given back.
    /// </summary>
    public static unsafe Task<T> GetDataAsync2<TContainer, T>(this IRefProxy proxy, TContainer task, ulong func) where TContainer : class
    {
        var table = cache.GetValue(proxy, static _ => new Dictionary<ulong, object>());
        Task<(T, object)> computed;
        lock (table)
        {
            if (!table.TryGetValue(func, out var existing))
            {
                var f = (delegate*<object, TContainer, Task<(T, object)>>)func;
                table[func] = existing = f(proxy, task);
            }
            computed = (Task<(T, object)>)existing;
        }
        return Unwrap(computed);
    }

    private static async Task<T> Unwrap<T>(Task<(T, object)> t) => (await t.ConfigureAwait(false)).Item1;
}

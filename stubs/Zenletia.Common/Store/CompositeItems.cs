// Part of the replacement of Zenletia.Common.Store (maker's framework, not in the first commit), as the
// symbol tables (196, 038, and the Scala/Python ones on 038) use it:
// - RepositoryItem.Serializer<T>: the serializer base of repository items. It writes the item's name, then
//   what the item adds (SerializeItem); reads them back in the same order into the object CreateObject made.
//   Subclasses may write before the base (038 TheRootScope writes its name first and reads it in CreateObject).
// - RepositoryItemBuilder<T>: the builder of a new item of type T under a name (016, 038 CreateBuilder).
// - ICompositeRepositoryItem: an item that holds other items it refers to by id (196 Scope: its child
//   scopes). Storing a composite stores its parts first, so that every id it refers to can be retrieved.
// - Repository.Store(item, previousId, ...): stores an item as the revision that follows previousId
//   (196 Scope.Builder.Close), the synchronous form of StoreAsync(item, previousId, ...).
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.Store;

/// <summary>An item made of other items (its parts), which are stored with it.</summary>
public interface ICompositeRepositoryItem : IRepositoryItem
{
    /// <summary>The parts of the item.</summary>
    IEnumerator<IRepositoryItem> GetEnumerator();
}

public abstract partial class RepositoryItem
{
    /// <summary>Gives a new item its name (builders outside the item's class).</summary>
    internal void InitName(string name) => this.name = name;

    /// <summary>
    /// Serializer base of repository items: <see cref="Serialize"/> writes the item's name and then calls
    /// <see cref="SerializeItem"/>; <see cref="Deserialize"/> reads them back in the same order.
    /// </summary>
    public abstract class Serializer<T> : ISerializerDelegate where T : RepositoryItem
    {
        public abstract long Key { get; }

        public Type Type => typeof(T);

        /// <summary>Makes the object (reading what is written before the base data).</summary>
        protected abstract T CreateObject(SerializerContext ctx);

        /// <summary>Writes what the item type adds to the base data.</summary>
        protected abstract void SerializeItem(T node, SerializerContext ctx);

        /// <summary>Reads what <see cref="SerializeItem"/> wrote.</summary>
        protected abstract void DeserializeItem(T node, SerializerContext ctx);

        /// <summary>Writes the item: its name, then <see cref="SerializeItem"/>.</summary>
        protected virtual void Serialize(T node, SerializerContext ctx)
        {
            var w = ctx.Writer;
            w.Write(node.name != null);
            if (node.name != null)
                w.Write(node.name);
            SerializeItem(node, ctx);
        }

        /// <summary>Reads what <see cref="Serialize"/> wrote into <paramref name="node"/>.</summary>
        protected virtual void Deserialize(T node, SerializerContext ctx)
        {
            var r = ctx.Reader;
            node.name = r.ReadBoolean() ? r.ReadString() : null;
            DeserializeItem(node, ctx);
        }

        void ISerializerDelegate.Write(object value, SerializerContext ctx) => Serialize((T)value, ctx);

        object ISerializerDelegate.Read(SerializerContext ctx)
        {
            var node = CreateObject(ctx);
            ctx.Created(node);
            Deserialize(node, ctx);
            return node;
        }
    }
}

/// <summary>The builder of a new item of type <typeparamref name="T"/> (made by its parameterless constructor).</summary>
public class RepositoryItemBuilder<T> : RepositoryItemBuilder where T : RepositoryItem
{
    /// <summary>A builder of a new item named <paramref name="name"/>.</summary>
    public RepositoryItemBuilder(string name)
        : base(name)
    {
    }

    protected override RepositoryItem CreateNewItem()
    {
        var item = (T)Activator.CreateInstance(typeof(T), nonPublic: true);
        item.InitName(Name);
        return item;
    }
}

public partial class Repository
{
    /// <summary>The composites whose parts this thread is storing (a part that refers back is not stored twice).</summary>
    [ThreadStatic]
    private static HashSet<IRepositoryItem> storingParts;

    /// <summary>Stores the parts of <paramref name="item"/> (when it is a composite) that are not stored yet.</summary>
    private void StoreParts(IRepositoryItem item, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        if (item is not ICompositeRepositoryItem composite)
            return;
        var inProgress = storingParts ??= new HashSet<IRepositoryItem>(ReferenceEqualityComparer.Instance);
        if (!inProgress.Add(item))
            return;
        try
        {
            var parts = new List<IRepositoryItem>();
            using (var e = composite.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    if (e.Current != null)
                        parts.Add(e.Current);
                }
            }
            foreach (var part in parts)
            {
                if (!inProgress.Contains(part) && !versions.ContainsKey(part.Id))
                    Store(part, exceptionHandler, cancellationToken);
            }
        }
        finally
        {
            inProgress.Remove(item);
        }
    }

    /// <summary>
    /// Stores <paramref name="item"/> as the version that follows <paramref name="previousId"/>: under the
    /// item's name, or the previous version's name when the item has none; gives its id.
    /// </summary>
    public UniqueId Store(IRepositoryItem item, UniqueId previousId, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (!string.IsNullOrEmpty(item.GetItemName()) || !TryGetInfo(previousId, out var info) || string.IsNullOrEmpty(info.Name))
            return Store(item, exceptionHandler, cancellationToken);
        if (versions.ContainsKey(item.Id))
            return item.Id;
        StoreParts(item, exceptionHandler, cancellationToken);
        var version = NewVersion(item, GetEntry(info.Name), ItemFlags.None);
        var eh = OrRethrow(exceptionHandler);
        try
        {
            version.StoreItem(item, eh, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex) when (eh(this, ex.SetData(nameof(Store), item.Name, item.Id, RepositoryOperation.Store)))
        {
            return default;
        }
        Adopt(item, version);
        return item.Id;
    }
}

// ItemRef as the symbol tables keep it (196 ScopeRef holds an ItemRef<IScope>, 038 ScopeRef is one): written
// as the id of the referenced item version, read back by id, and resolved from the repository on demand.
public partial class ItemRef
{
    /// <summary>A reference to be read by <see cref="Deserialize"/> (serializers).</summary>
    protected ItemRef()
    {
    }

    /// <summary>Writes the reference: the id of the item version it refers to.</summary>
    public void Serialize(SerializerContext ctx) => ctx.Writer.Write(id.Value);

    /// <summary>Reads a reference written by <see cref="Serialize"/> into this one (which then refers by id only).</summary>
    public void Deserialize(SerializerContext ctx)
    {
        id = new UniqueId(ctx.Reader.ReadUInt64());
        target = null;
    }

    /// <summary>The item name of the referenced item when it is at hand (else null).</summary>
    public string Name => GetCachedItem<IRepositoryItem>()?.GetItemName();

    /// <summary>Keeps <paramref name="item"/> at hand as the referenced item.</summary>
    private protected void SetTarget(IRepositoryItem item) => target = item;
}

public partial class ItemRef<T>
{
    /// <summary>A reference to be read by <see cref="ItemRef.Deserialize"/> (serializers).</summary>
    protected ItemRef()
    {
    }

    /// <summary>
    /// The item: at hand, or the version the reference has the id of, retrieved from <paramref name="repo"/>
    /// (then kept at hand); null when it is not at hand and cannot be retrieved.
    /// </summary>
    public T GetItem(Repository repo, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        if (Item is { } cached)
            return cached;
        if (repo == null || !IsFixed)
            return null;
        var item = repo.Retrieve(Id, exceptionHandler, cancellationToken);
        if (item == null)
            return null;
        var typed = Cast(item);
        if (typed != null)
            SetTarget(item);
        return typed;
    }

    /// <summary>Serializer base of references to <typeparamref name="T"/> items: the id of the referenced version.</summary>
    public abstract class Serializer<TRef> : ISerializerDelegate where TRef : ItemRef<T>
    {
        public abstract long Key { get; }

        public Type Type => typeof(TRef);

        /// <summary>Makes the reference (reading what is written before the id).</summary>
        protected abstract TRef CreateObject(SerializerContext ctx);

        protected virtual void Serialize(TRef node, SerializerContext ctx) => node.Serialize(ctx);

        protected virtual void Deserialize(TRef node, SerializerContext ctx) => node.Deserialize(ctx);

        void ISerializerDelegate.Write(object value, SerializerContext ctx) => Serialize((TRef)value, ctx);

        object ISerializerDelegate.Read(SerializerContext ctx)
        {
            var node = CreateObject(ctx);
            Deserialize(node, ctx);
            return node;
        }
    }
}

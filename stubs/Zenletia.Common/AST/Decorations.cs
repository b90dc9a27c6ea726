// Replaces IDecorable, Decoration<T> and WritableDecoration<T> of the maker's framework
// Zenletia.Common.AST (not in the first commit): values attached to the nodes of a source while it is
// processed (assessment status, warnings ...), one table per decoration key and value type.
namespace Zenletia.Common.AST;

/// <summary>Something that holds decorations (a source builder).</summary>
public interface IDecorable : IDecorated
{
    /// <summary>The decoration of values of type <typeparamref name="T"/> named <paramref name="key"/> (created on first use).</summary>
    new WritableDecoration<T> GetDecoration<T>(long key);

    /// <summary>What can be written can be read: a source being built is read like a built one.</summary>
    Decoration<T> IDecorated.GetDecoration<T>(long key) => GetDecoration<T>(key);
}

/// <summary>Something whose decorations can be read (a built source).</summary>
public interface IDecorated
{
    /// <summary>The decoration of values of type <typeparamref name="T"/> named <paramref name="key"/> (empty when never written).</summary>
    Decoration<T> GetDecoration<T>(long key);
}

/// <summary>A table of values attached to nodes (by node identity).</summary>
public class Decoration<T>
{
    private protected readonly Dictionary<ICompound, T> values = new(ReferenceEqualityComparer.Instance);

    public Decoration(long key)
    {
        Key = key;
    }

    /// <summary>The key that names the decoration.</summary>
    public long Key { get; }

    /// <summary>The value attached to <paramref name="node"/>, if any.</summary>
    public bool TryGetValue(ICompound node, out T value)
    {
        if (node != null && values.TryGetValue(node, out value))
            return true;
        value = default;
        return false;
    }

    /// <summary>The number of decorated nodes.</summary>
    public int Count => values.Count;
}

/// <summary>A decoration whose value on one node can be copied to another (whatever its value type).</summary>
internal interface ICopyableDecoration
{
    void CopyValue(ICompound from, ICompound to, bool overwrite);
}

/// <summary>A decoration that can be written.</summary>
public class WritableDecoration<T> : Decoration<T>, ICopyableDecoration
{
    public WritableDecoration(long key)
        : base(key)
    {
    }

    /// <summary>Attaches <paramref name="value"/> to <paramref name="node"/> (replacing any earlier value).</summary>
    public void Save(ICompound node, T value)
    {
        if (node == null)
            throw new ArgumentNullException(nameof(node));
        values[node] = value;
    }

    /// <summary>Removes the value attached to <paramref name="node"/>.</summary>
    public bool Remove(ICompound node) => node != null && values.Remove(node);

    /// <summary>Removes the values attached to all nodes.</summary>
    public void Clear() => values.Clear();
    void ICopyableDecoration.CopyValue(ICompound from, ICompound to, bool overwrite)
    {
        if (from == null || to == null || !values.TryGetValue(from, out var value))
            return;
        if (overwrite || !values.ContainsKey(to))
            values[to] = value;
    }
}

/// <summary>The decorations of one decorable object, by key and value type (one key may hold values of several types).</summary>
internal sealed class DecorationTable
{
    private readonly Dictionary<(long, Type), object> decorations = new();

    /// <summary>Copies every decoration value of <paramref name="from"/> to <paramref name="to"/> (keeping values <paramref name="to"/> has unless <paramref name="overwrite"/>).</summary>
    public void CopyAll(ICompound from, ICompound to, bool overwrite)
    {
        lock (decorations)
        {
            foreach (var decoration in decorations.Values.OfType<ICopyableDecoration>())
                decoration.CopyValue(from, to, overwrite);
        }
    }

    public WritableDecoration<T> Get<T>(long key)
    {
        lock (decorations)
        {
            if (decorations.TryGetValue((key, typeof(T)), out var d))
                return (WritableDecoration<T>)d;
            var created = new WritableDecoration<T>(key);
            decorations[(key, typeof(T))] = created;
            return created;
        }
    }
}

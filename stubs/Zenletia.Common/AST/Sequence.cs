// Replaces Zenletia.Common.AST.Sequence<T>, Sequence<T,TSeparator>, Sequence (static), SequenceExt,
// ISequence<T> and SeparatorFactory<T> of the maker's framework (not in the first commit): list members
// of nodes, with or without separator tokens between the items. The name
// Zenletia.Common.AST.Sequence is a type (the static class), not a namespace (see README.md, "Decisions").
using System.Collections;
using Zenletia.Common.Serialization;

namespace Zenletia.Common.AST;

/// <summary>A read-only list of nodes.</summary>
public interface ISequence<out T> : IEnumerable<T>
{
    int Count { get; }
    T this[int index] { get; }
    bool IsEmpty { get; }
    T Last { get; }
}

/// <summary>An immutable list member of a node.</summary>
public class Sequence<T> : ISequence<T>, IReadOnlyList<T>, IList<T>
{
    private static readonly T[] none = Array.Empty<T>();
    private protected readonly List<T> items;

    public Sequence()
    {
        items = new List<T>();
    }

    public Sequence(IEnumerable<T> items)
    {
        this.items = items == null ? new List<T>() : new List<T>(items);
    }

    public Sequence(params T[] items)
        : this((IEnumerable<T>)items)
    {
    }

    /// <summary>An empty sequence.</summary>
    public static Sequence<T> Empty => new Sequence<T>();

    public int Count => items.Count;

    public T this[int index] => items[index];

    public bool IsEmpty => items.Count == 0;

    /// <summary>The first item; default (null) for an empty sequence.</summary>
    public T First => items.Count > 0 ? items[0] : default;

    /// <summary>The last item; default (null) for an empty sequence.</summary>
    public T Last => items.Count > 0 ? items[items.Count - 1] : default;

    public int IndexOf(T item) => items.IndexOf(item);

    public bool Contains(T item) => items.Contains(item);

    public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

    // A sequence is immutable once built: the list operations that would change it are refused.
    T IList<T>.this[int index]
    {
        get => items[index];
        set => throw new NotSupportedException("A sequence cannot be changed.");
    }

    bool ICollection<T>.IsReadOnly => true;

    void IList<T>.Insert(int index, T item) => throw new NotSupportedException("A sequence cannot be changed.");

    void IList<T>.RemoveAt(int index) => throw new NotSupportedException("A sequence cannot be changed.");

    bool ICollection<T>.Remove(T item) => throw new NotSupportedException("A sequence cannot be changed.");

    void ICollection<T>.Clear() => throw new NotSupportedException("A sequence cannot be changed.");

    /// <summary>Appends an item; only for collection initialisers of a new sequence.</summary>
    public void Add(T item) => items.Add(item);

    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

    /// <summary>A copy of the items as a list that the caller may change.</summary>
    public List<T> ToArrayList() => new List<T>(items);

    /// <summary>The nodes of the sequence in document order (items, and separators where there are).</summary>
    public virtual IReadOnlyList<IAst> Nodes() => items.OfType<IAst>().ToList();

    /// <summary>Hands the nodes to a compound's slot.</summary>
    public int Fill(ref Slot slot) => slot.FillMany(Nodes());

    /// <summary>Same as <see cref="Fill(ref Slot)"/>; the type argument names the item type, as generated slot code writes it.</summary>
    public int Fill<TItem>(ref Slot slot) => Fill(ref slot);

    /// <summary>Same as <see cref="Fill(ref Slot)"/>; the type arguments name the item and separator types.</summary>
    public int Fill<TItem, TSep>(ref Slot slot) => Fill(ref slot);

    /// <summary>Writes the count and the items.</summary>
    public virtual void Serialize(SerializerContext ctx)
    {
        ctx.Writer.Write(items.Count);
        foreach (var item in items)
            ctx.Write<T>(item);
    }

    /// <summary>Reads a sequence written by <see cref="Serialize"/>.</summary>
    public static Sequence<T> Read(SerializerContext ctx)
    {
        int n = ctx.Reader.ReadInt32();
        var list = new List<T>(n);
        for (int i = 0; i < n; i++)
            list.Add((T)ctx.Read());
        return new Sequence<T>(list);
    }

    /// <summary>A builder that starts with the items of this sequence.</summary>
    public SequenceBuilder<T> ToBuilder() => new SequenceBuilder<T>(this);

    // Implicit: the callers pass arrays and lists where a sequence member is taken (JSEmitExt's params
    // overloads hand their array on to the JSEmit method of the same name, converters pass new[] { ... }).
    public static implicit operator Sequence<T>(List<T> list) => new Sequence<T>(list);

    public static implicit operator Sequence<T>(T[] array) => new Sequence<T>(array);

    public override string ToString() => string.Join(" ", items);
}

/// <summary>A list member whose items are separated by separator tokens (commas ...).</summary>
public class Sequence<T, TSeparator> : Sequence<T>
{
    private readonly List<TSeparator> separators;

    public Sequence()
    {
        separators = new List<TSeparator>();
    }

    /// <summary>Items separated by new separators from <see cref="SeparatorFactory{T}"/>.</summary>
    public Sequence(IEnumerable<T> items)
        : base(items)
    {
        separators = new List<TSeparator>();
        for (int i = 1; i < this.items.Count; i++)
            separators.Add(SeparatorFactory<TSeparator>.Create());
    }

    public Sequence(params T[] items)
        : this((IEnumerable<T>)items)
    {
    }

    /// <summary>Items and the separators between them (one fewer than the items, or as many when the last closes the list).</summary>
    public Sequence(IEnumerable<T> items, IEnumerable<TSeparator> separators)
        : base(items)
    {
        this.separators = separators == null ? new List<TSeparator>() : new List<TSeparator>(separators);
        while (this.separators.Count < this.items.Count - 1)
            this.separators.Add(SeparatorFactory<TSeparator>.Create());
    }

    /// <summary>Items with new separators; the comments go on the first and the last separator.</summary>
    public Sequence(IEnumerable<T> items, Comments firstSeparatorComments, Comments lastSeparatorComments)
        : this(items)
    {
        if (separators.Count > 0)
        {
            if (firstSeparatorComments != null && separators[0] is Atom first)
                first.SetComments(firstSeparatorComments);
            if (lastSeparatorComments != null && separators[separators.Count - 1] is Atom last)
                last.SetComments(lastSeparatorComments);
        }
    }

    /// <summary>An empty sequence.</summary>
    public static new Sequence<T, TSeparator> Empty => new Sequence<T, TSeparator>();

    /// <summary>The separator tokens, in order.</summary>
    public IReadOnlyList<TSeparator> Separators => separators;

    /// <summary>
    /// The separator at <paramref name="separatorIndex"/> (the one after that item); default when the sequence
    /// holds none there (001's GetLastComma and 199's closing-separator lookup expect that, whatever the flag).
    /// </summary>
    public TSeparator this[int separatorIndex, bool forInternalUse]
        => separatorIndex >= 0 && separatorIndex < separators.Count ? separators[separatorIndex] : default;

    /// <summary>True when a separator follows the last item.</summary>
    public bool HasClosingSeparator => separators.Count > 0 && separators.Count >= items.Count;

    /// <summary>Appends an item (with a new separator before it when needed); only for collection initialisers.</summary>
    public new void Add(T item)
    {
        if (items.Count > 0 && separators.Count < items.Count)
            separators.Add(SeparatorFactory<TSeparator>.Create());
        items.Add(item);
    }

    public override IReadOnlyList<IAst> Nodes()
    {
        var result = new List<IAst>(items.Count + separators.Count);
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] is IAst a) result.Add(a);
            if (i < separators.Count && separators[i] is IAst s) result.Add(s);
        }
        for (int i = items.Count; i < separators.Count; i++)
            if (separators[i] is IAst s) result.Add(s);
        return result;
    }

    /// <summary>Writes the items, then the separators.</summary>
    public override void Serialize(SerializerContext ctx)
    {
        base.Serialize(ctx);
        ctx.Writer.Write(separators.Count);
        foreach (var s in separators)
            ctx.Write<TSeparator>(s);
    }

    /// <summary>Reads a sequence written by <see cref="Serialize"/>.</summary>
    public static new Sequence<T, TSeparator> Read(SerializerContext ctx)
    {
        int n = ctx.Reader.ReadInt32();
        var list = new List<T>(n);
        for (int i = 0; i < n; i++)
            list.Add((T)ctx.Read());
        int m = ctx.Reader.ReadInt32();
        var seps = new List<TSeparator>(m);
        for (int i = 0; i < m; i++)
            seps.Add((TSeparator)ctx.Read());
        return new Sequence<T, TSeparator>(list, seps);
    }

    /// <summary>A builder that starts with the items and separators of this sequence.</summary>
    public new SequenceBuilder<T, TSeparator> ToBuilder() => new SequenceBuilder<T, TSeparator>(this);

    public static implicit operator Sequence<T, TSeparator>(List<T> list) => new Sequence<T, TSeparator>(list);

    public static implicit operator Sequence<T, TSeparator>(T[] array) => new Sequence<T, TSeparator>(array);

    public override string ToString() => string.Join(" ", Nodes());
}

/// <summary>
/// Where separated sequences get new separator tokens: an emitter sets <see cref="NewSeparator"/> for
/// its separator types (e.g. a comma factory) once.
/// </summary>
public static class SeparatorFactory<T>
{
    public static Func<T> NewSeparator { get; set; }

    internal static T Create()
        => NewSeparator != null
            ? NewSeparator()
            : throw new InvalidOperationException($"No separator factory is registered for {typeof(T).Name}.");
}

/// <summary>Creates sequences.</summary>
public static class Sequence
{
    /// <summary>A list being built, e.g. the comments of a token handed to a change (see CommentsManager.ApplyToComments).</summary>
    /// <summary>A list of items being built into a sequence of type <typeparamref name="TSequence"/>.</summary>
    public abstract class BuilderBase<T, TSequence> : List<T>
    {
        protected BuilderBase()
        {
        }

        protected BuilderBase(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
        }

        /// <summary>Inserts the items of <paramref name="items"/> at <paramref name="index"/> (a null element when there are none, as 088's comment builder expects).</summary>
        public void Insert(int index, TSequence items)
        {
            if (items is IEnumerable<T> list)
                InsertRange(index, list);
            else
                Insert(index, default(T));
        }
    }

    public sealed class Builder<T> : BuilderBase<T, Sequence<T>>
    {
        public Builder()
        {
        }

        public Builder(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
        }

        /// <summary>Adds the items at the end.</summary>
        public void Add(IEnumerable<T> items)
        {
            if (items != null)
                AddRange(items);
        }

        /// <summary>The items as a sequence.</summary>
        public Sequence<T> ToSequence() => new Sequence<T>(this);

        /// <summary>The items as a sequence (023's spelling of <see cref="ToSequence"/>).</summary>
        public Sequence<T> Build() => ToSequence();
    }

    public static Sequence<T> Create<T>(IEnumerable<T> items) => new Sequence<T>(items);

    public static Sequence<T> Create<T>(params T[] items) => new Sequence<T>(items);

    /// <summary>A sequence of a list's items (picked over the params form for list arguments).</summary>
    public static Sequence<T> Create<T>(IList<T> items) => new Sequence<T>(items ?? (IEnumerable<T>)Array.Empty<T>());

    /// <summary>A sequence of a list's items (picked over the params form for list arguments).</summary>
    public static Sequence<T> Create<T>(List<T> items) => new Sequence<T>(items ?? (IEnumerable<T>)Array.Empty<T>());

    public static Sequence<T, TSeparator> Create<T, TSeparator>(IEnumerable<T> items) => new Sequence<T, TSeparator>(items);

    public static Sequence<T, TSeparator> Create<T, TSeparator>(params T[] items) => new Sequence<T, TSeparator>(items);

    /// <summary>An empty builder (023's shrinker passes the expected count, which needs no reserving here).</summary>
    public static SequenceBuilder<T, TSeparator> CreateBuilder<T, TSeparator>(int capacity) => new SequenceBuilder<T, TSeparator>();

    /// <summary>
    /// Items separated by <paramref name="separator"/>, or by new separators (<see cref="SeparatorFactory{T}"/>)
    /// when it is null; with <paramref name="closingSeparator"/> one more separator ends the list (001).
    /// </summary>
    public static Sequence<T, TSeparator> Create<T, TSeparator>(IEnumerable<T> items, TSeparator separator, bool closingSeparator)
    {
        var list = items?.ToList() ?? new List<T>();
        var separators = new List<TSeparator>();
        for (int i = closingSeparator ? 0 : 1; i < list.Count; i++)
            separators.Add(separator != null ? separator : SeparatorFactory<TSeparator>.Create());
        return new Sequence<T, TSeparator>(list, separators);
    }

    public static Sequence<T, TSeparator> Create<T, TSeparator>(IEnumerable<T> items, Comments comments)
        => new Sequence<T, TSeparator>(items, comments, null);

    /// <summary>Items with new separators between them; with <paramref name="closingSeparator"/> one more ends the list (026).</summary>
    public static Sequence<T, TSeparator> Create<T, TSeparator>(bool closingSeparator, params T[] items)
        => Create<T, TSeparator>(items, default(TSeparator), closingSeparator);
}

/// <summary>Helpers on sequences.</summary>
public static class SequenceExt
{
    /// <summary>Writes a separated sequence (items and separators).</summary>
    public static void Serialize<T, TSeparator>(this Sequence<T, TSeparator> sequence, SerializerContext ctx)
        => sequence.Serialize(ctx);

    /// <summary>Writes a sequence (its items, and its separators when it has them).</summary>
    public static void Serialize<T>(this Sequence<T> sequence, SerializerContext ctx)
        => sequence.Serialize(ctx);

    /// <summary>Hands the nodes of a separated sequence to a compound's slot.</summary>
    public static int Fill<T, TSeparator>(this Sequence<T, TSeparator> sequence, ref Slot slot) => sequence.Fill(ref slot);

    /// <summary>Hands the nodes of a sequence to a compound's slot.</summary>
    public static int Fill<T>(this Sequence<T> sequence, ref Slot slot) => sequence.Fill(ref slot);

    /// <summary>A sequence of the items.</summary>
    public static Sequence<T> ToSeq<T>(this IEnumerable<T> items) => new Sequence<T>(items);

    /// <summary>A separated sequence of the items (separators made by <see cref="SeparatorFactory{T}"/>).</summary>
    public static Sequence<T, TSeparator> ToSeq<T, TSeparator>(this IEnumerable<T> items) => new Sequence<T, TSeparator>(items);

    /// <summary>
    /// As the ToSeq below, with factories that are handed <paramref name="parser"/>; a negative count reads to the
    /// end of its list (001's CreateAttr).
    /// </summary>
    public static Sequence<TItem, TSeparator> ToSeq<T, TSepSource, TItem, TSeparator, TParser>(IList<T> items, IList<TSepSource> separators,
        TParser parser, Func<TParser, T, TItem> toItem, Func<TParser, TSepSource, TSeparator> toSeparator, int start, int count, int sepStart, int sepCount)
        => ToSeq(items, start, count < 0 ? (items?.Count ?? 0) - start : count, separators, sepStart,
            sepCount < 0 ? (separators?.Count ?? 0) - sepStart : sepCount, item => toItem(parser, item), sep => toSeparator(parser, sep));

    /// <summary>As the ToSeq above, over the whole of both lists (088's CreateIds).</summary>
    public static Sequence<TItem, TSeparator> ToSeq<T, TSepSource, TItem, TSeparator, TParser>(this IList<T> items, IList<TSepSource> separators,
        TParser parser, Func<TParser, T, TItem> toItem, Func<TParser, TSepSource, TSeparator> toSeparator)
        => ToSeq(items, separators, parser, toItem, toSeparator, 0, -1, 0, -1);

    /// <summary>A separated sequence from parser lists: items[start..start+count) through toItem,
    /// separators[sepStart..sepStart+sepCount) through toSeparator (null lists read as empty).</summary>
    public static Sequence<TItem, TSeparator> ToSeq<T, TSepSource, TItem, TSeparator>(this IList<T> items, int start, int count,
        IList<TSepSource> separators, int sepStart, int sepCount, Func<T, TItem> toItem, Func<TSepSource, TSeparator> toSeparator)
    {
        var outItems = new List<TItem>();
        for (int i = start; items != null && i < start + count && i < items.Count; i++) outItems.Add(toItem(items[i]));
        var outSeps = new List<TSeparator>();
        for (int i = sepStart; separators != null && i < sepStart + sepCount && i < separators.Count; i++) outSeps.Add(toSeparator(separators[i]));
        return new Sequence<TItem, TSeparator>(outItems, outSeps);
    }
}

// Replaces SequenceBuilder<T>, SequenceBuilder<T,TSeparator>, ISequenceBuilder<T>, ChoiceBuilder<T1,T2>
// and ChoiceBuilder<T1,T2,T3> of the maker's framework Zenletia.Common.AST (not in the first commit):
// the builders of list and choice members. Items are held as values or as nested builders.
namespace Zenletia.Common.AST;

/// <summary>A builder of a list member.</summary>
public interface ISequenceBuilder<T> : IBuilderSlot
{
    int Count { get; }
    T this[int index] { get; set; }
    void Add(T item);
    void Insert(int index, T item);
    void RemoveAt(int index);
    void AddRange(IEnumerable<T> items);
    void AddWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T;
    void InsertWithBuilder<TNode>(int index, IAstBuilder<TNode> builder) where TNode : T;
    TBuilder AddWithFactory<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : T
        where TBuilder : BaseBuilder, IAstBuilder<TNode>;
}

/// <summary>Builds a <see cref="Sequence{T}"/>.</summary>
public class SequenceBuilder<T> : BaseBuilder<Sequence<T>>, ISequenceBuilder<T>, IEnumerable<T>
{
    /// <summary>Each entry is a <typeparamref name="T"/> or an <see cref="IAstBuilder{T}"/>.</summary>
    private protected readonly List<object> entries = new List<object>();
    private readonly Sequence<T> origin;

    public SequenceBuilder()
    {
    }

    public SequenceBuilder(Sequence<T> origin)
    {
        this.origin = origin;
        if (origin != null)
            foreach (var item in origin)
                entries.Add(item);
    }

    public int Count => entries.Count;

    /// <summary>The item at <paramref name="index"/> (built when it is held as a builder).</summary>
    public T this[int index]
    {
        get => Resolve(entries[index]);
        set
        {
            entries[index] = value;
            SetModified();
        }
    }

    public void Add(T item)
    {
        entries.Add(item);
        SetModified();
    }

    public void Insert(int index, T item)
    {
        entries.Insert(index, item);
        SetModified();
    }

    public void AddRange(IEnumerable<T> items)
    {
        foreach (var item in items)
            entries.Add(item);
        SetModified();
    }

    public void RemoveAt(int index)
    {
        entries.RemoveAt(index);
        SetModified();
    }

    /// <summary>Removes the first entry that is <paramref name="item"/> (023's mapplet dissolvers).</summary>
    public bool Remove(T item)
    {
        var index = entries.IndexOf(item);
        if (index >= 0)
            RemoveAt(index);
        return index >= 0;
    }

    /// <summary>Adds an item that <paramref name="builder"/> makes when this sequence is built.</summary>
    public void AddWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T
    {
        if (builder is BaseBuilder item)
            item.OwnerBuilder ??= this;
        entries.Add(builder);
        SetModified();
    }

    /// <summary>Inserts at <paramref name="index"/> an item that <paramref name="builder"/> makes when this sequence is built.</summary>
    public void InsertWithBuilder<TNode>(int index, IAstBuilder<TNode> builder) where TNode : T
    {
        if (builder is BaseBuilder item)
            item.OwnerBuilder ??= this;
        entries.Insert(index, builder);
        SetModified();
    }

    /// <summary>Adds a new builder made by <paramref name="factory"/> and returns it.</summary>
    public TBuilder AddWithFactory<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : T
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        var builder = factory.CreateBuilder(default);
        builder.OwnerBuilder ??= this;
        entries.Add(builder);
        SetModified();
        return builder;
    }

    private protected static T Resolve(object entry) => entry is IBuilder<T> b ? b.Build() : (T)entry;

    /// <summary>The items, nested builders built.</summary>
    public IEnumerator<T> GetEnumerator() => entries.Select(Resolve).GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>The sequence: the origin itself while nothing changed.</summary>
    public override Sequence<T> Build()
        => origin != null && !IsModified ? origin : new Sequence<T>(entries.Select(Resolve).ToList());
}

/// <summary>Builds a <see cref="Sequence{T,TSeparator}"/>: separators of kept items are kept, new ones made.</summary>
public class SequenceBuilder<T, TSeparator> : BaseBuilder<Sequence<T, TSeparator>>, ISequenceBuilder<T>, IEnumerable<T>
{
    private readonly SequenceBuilder<T> items;
    private readonly Sequence<T, TSeparator> origin;
    private readonly Dictionary<int, TSeparator> givenSeparators = new();

    public SequenceBuilder()
    {
        items = new SequenceBuilder<T> { OwnerBuilder = this };
    }

    public SequenceBuilder(Sequence<T, TSeparator> origin)
    {
        this.origin = origin;
        items = new SequenceBuilder<T>(origin) { OwnerBuilder = this };
    }

    public int Count => items.Count;

    public T this[int index]
    {
        get => items[index];
        set
        {
            items[index] = value;
            SetModified();
        }
    }

    public void Add(T item)
    {
        items.Add(item);
        SetModified();
    }

    /// <summary>Adds <paramref name="item"/> with <paramref name="separator"/> (when not null) as the separator before it (023's shrinker keeps a comma's comments so).</summary>
    public void Add(TSeparator separator, T item)
    {
        if (separator != null && items.Count > 0)
            givenSeparators[items.Count - 1] = separator;
        Add(item);
    }

    public void Insert(int index, T item)
    {
        items.Insert(index, item);
        SetModified();
    }

    public void AddRange(IEnumerable<T> values)
    {
        items.AddRange(values);
        SetModified();
    }

    public void RemoveAt(int index)
    {
        items.RemoveAt(index);
        SetModified();
    }

    public void AddWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T
    {
        items.AddWithBuilder(builder);
        SetModified();
    }

    public void InsertWithBuilder<TNode>(int index, IAstBuilder<TNode> builder) where TNode : T
    {
        items.InsertWithBuilder(index, builder);
        SetModified();
    }

    public TBuilder AddWithFactory<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : T
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        SetModified();
        return items.AddWithFactory(factory);
    }

    /// <summary>Replaces each item, in place, by <paramref name="map"/> of the item and its index (an item given back unchanged stays as it was).</summary>
    public void Apply(Func<T, int, T> map)
    {
        for (int i = 0; i < Count; i++)
        {
            var item = this[i];
            var mapped = map(item, i);
            if (!EqualityComparer<T>.Default.Equals(mapped, item))
                this[i] = mapped;
        }
    }

    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>The sequence: the origin itself while nothing changed; else the items with the origin's separators reused in order.</summary>
    public override Sequence<T, TSeparator> Build()
    {
        if (origin != null && !IsModified)
            return origin;
        var list = items.ToList();
        var separators = new List<TSeparator>();
        if (origin != null)
            separators.AddRange(origin.Separators.Take(Math.Max(0, list.Count - 1)));
        foreach (var (index, separator) in givenSeparators.Where(given => given.Key < list.Count - 1))
        {
            while (separators.Count <= index)
                separators.Add(SeparatorFactory<TSeparator>.Create());
            separators[index] = separator;
        }
        return new Sequence<T, TSeparator>(list, separators);
    }
}

/// <summary>Builds a <see cref="Choice{T1,T2}"/>.</summary>
public class ChoiceBuilder<T1, T2> : BaseBuilder<Choice<T1, T2>>
{
    private Choice<T1, T2> value;

    public ChoiceBuilder(Choice<T1, T2> value = default)
    {
        this.value = value;
    }

    public Choice<T1, T2> Value
    {
        get => value;
        set
        {
            this.value = value;
            SetModified();
        }
    }

    public override Choice<T1, T2> Build() => value;
}

/// <summary>Builds a <see cref="Choice{T1,T2,T3}"/>.</summary>
public class ChoiceBuilder<T1, T2, T3> : BaseBuilder<Choice<T1, T2, T3>>
{
    private Choice<T1, T2, T3> value;

    public ChoiceBuilder(Choice<T1, T2, T3> value = default)
    {
        this.value = value;
    }

    public Choice<T1, T2, T3> Value
    {
        get => value;
        set
        {
            this.value = value;
            SetModified();
        }
    }

    public override Choice<T1, T2, T3> Build() => value;
}

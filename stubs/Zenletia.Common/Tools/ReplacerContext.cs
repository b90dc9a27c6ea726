// Replaces Zenletia.Common.Tools.ReplacerContext of the maker's framework (not in the first commit): the
// context of a tree rewrite. Nodes rebuild themselves in Compound.Replace(ctx) by passing every child
// through ctx.Apply; Apply returns the child's replacement, the child rebuilt (when a node below it
// is replaced) or the child itself. Unchanged subtrees are shared, not copied.
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools;

/// <summary>Rebuilds a tree with some of its nodes replaced.</summary>
public class ReplacerContext : ICopyTrackerTokenSource
{
    private readonly Func<IAst, IAst> replacement;
    private readonly Dictionary<IAst, IAst> replaced = new(ReferenceEqualityComparer.Instance);
    private readonly HashSet<IAst> dirty = new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<Compound, Compound> copies = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// A rewrite by a function: it returns a node's replacement, the node itself (or null) to keep it,
    /// or <see cref="Remove"/> to drop it from the list or option that holds it.
    /// </summary>
    public ReplacerContext(Func<IAst, IAst> replacement)
    {
        this.replacement = replacement ?? throw new ArgumentNullException(nameof(replacement));
    }

    /// <summary>A rewrite by a map from nodes to their replacements (<see cref="Remove"/> drops a node).</summary>
    public ReplacerContext(IReadOnlyDictionary<IAst, IAst> replacements)
        : this(n => replacements.TryGetValue(n, out var r) ? r : null)
    {
    }

    /// <summary>The replacement that drops a node from the sequence or option holding it.</summary>
    public static IAst Remove { get; } = new RemovedNode();

    /// <summary>Copies made during the rewrite, each mapped to the node it was made from.</summary>
    public IReadOnlyDictionary<Compound, Compound> Copies => copies;

    /// <summary>Nodes that stand for several nodes (or none) in the list that holds them (RebuildChildren).</summary>
    private Dictionary<IAst, IReadOnlyList<IAst>> expansions;

    /// <summary>
    /// Rebuilds <paramref name="node"/> with some of its direct children replaced (by <see cref="Remove"/>
    /// or null: dropped) or, in list members, <paramref name="expanded"/> into several nodes (none: dropped);
    /// the other children are kept as they are. Returns the new node (recorded as a copy of the old one).
    /// </summary>
    public Compound RebuildChildren(Compound node, IReadOnlyDictionary<IAst, IAst> replacements, IReadOnlyDictionary<IAst, IReadOnlyList<IAst>> expanded = null)
    {
        replaced.Clear();
        dirty.Clear();
        if (replacements != null)
            foreach (var pair in replacements)
                replaced[pair.Key] = pair.Value ?? Remove;
        if (expanded != null)
        {
            expansions = new Dictionary<IAst, IReadOnlyList<IAst>>(ReferenceEqualityComparer.Instance);
            foreach (var pair in expanded)
                expansions[pair.Key] = pair.Value ?? Array.Empty<IAst>();
        }
        dirty.Add(node);
        try
        {
            return Apply(node);
        }
        finally
        {
            expansions = null;
        }
    }

    private bool IsExpanded(object node, out IReadOnlyList<IAst> nodes)
    {
        nodes = null;
        return expansions != null && node is IAst a && expansions.TryGetValue(a, out nodes);
    }

    /// <summary>Rewrites the tree under <paramref name="root"/> and returns the new root (the same object when nothing changed).</summary>
    public T Run<T>(T root) where T : class, IAst
    {
        replaced.Clear();
        dirty.Clear();
        Mark(root);
        return Apply(root);
    }

    /// <summary>Finds the replaced nodes and marks the compounds above them for rebuilding.</summary>
    private bool Mark(IAst node)
    {
        var r = replacement(node);
        if (r != null && !ReferenceEquals(r, node))
        {
            replaced[node] = r;
            return true;
        }
        bool changed = false;
        if (node is Compound c)
        {
            foreach (var child in c.ChildNodes())
                changed |= Mark(child);
            if (changed)
                dirty.Add(c);
        }
        return changed;
    }

    private bool IsRemoved(object node) => node is IAst a && replaced.TryGetValue(a, out var r) && ReferenceEquals(r, Remove);

    /// <summary>The new form of a child node.</summary>
    public T Apply<T>(T node)
    {
        if (node is not IAst ast)
            return node;
        if (IsExpanded(ast, out var many))
        {
            if (many.Count != 1)
                throw new InvalidOperationException($"A member of type {typeof(T).Name} holds one node; its replacement is {many.Count}.");
            return (T)many[0];
        }
        if (replaced.TryGetValue(ast, out var r))
        {
            if (ReferenceEquals(r, Remove))
                throw new InvalidOperationException($"A required member of type {typeof(T).Name} cannot be removed.");
            return (T)r;
        }
        if (ast is Compound c && dirty.Contains(c))
        {
            var rebuilt = c.Replace(this);
            c.TrackCopy(rebuilt, this);
            return (T)(object)rebuilt;
        }
        return node;
    }

    /// <summary>The new form of an optional child (empty when it was removed).</summary>
    public Option<T> Apply<T>(Option<T> option)
    {
        if (!option.HasValue)
            return option;
        if (IsRemoved(option.Value) || (IsExpanded(option.Value, out var many) && many.Count == 0))
            return Option<T>.Empty;
        return new Option<T>(Apply(option.Value));
    }

    /// <summary>The new form of a list child (removed items dropped).</summary>
    public Sequence<T> Apply<T>(Sequence<T> sequence)
    {
        if (sequence == null || !sequence.Any(n => n is IAst a && (replaced.ContainsKey(a) || dirty.Contains(a) || IsExpanded(a, out _))))
            return sequence;
        var items = new List<T>();
        foreach (var n in sequence)
        {
            if (IsExpanded(n, out var many))
                items.AddRange(many.Cast<T>());
            else if (!IsRemoved(n))
                items.Add(Apply(n));
        }
        return new Sequence<T>(items);
    }

    /// <summary>The new form of a separated list child: removed items dropped with one separator each.</summary>
    public Sequence<T, TSeparator> Apply<T, TSeparator>(Sequence<T, TSeparator> sequence)
    {
        if (sequence == null)
            return null;
        bool changed = sequence.Nodes().Any(n => replaced.ContainsKey(n) || dirty.Contains(n) || IsExpanded(n, out _));
        if (!changed)
            return sequence;
        var items = new List<T>();
        var separators = new List<TSeparator>();
        for (int i = 0; i < sequence.Count; i++)
        {
            if (IsRemoved(sequence[i]))
                continue;
            IReadOnlyList<IAst> many = null;
            if (IsExpanded(sequence[i], out many) && many.Count == 0)
                continue;
            var run = many != null ? many.Cast<T>().ToList() : new List<T> { Apply(sequence[i]) };
            foreach (var item in run)
            {
                if (items.Count > 0)
                {
                    // Between the nodes an item was expanded into goes a copy of the separator before the item (or after it).
                    int s = i - 1 >= 0 && i - 1 < sequence.Separators.Count ? i - 1 : Math.Min(i, sequence.Separators.Count - 1);
                    if (s < 0)
                        throw new InvalidOperationException("An item of a separated list was expanded into several nodes, but the list has no separator to put between them.");
                    separators.Add(Apply(sequence.Separators[s]));
                }
                items.Add(item);
            }
        }
        if (sequence.HasClosingSeparator && items.Count > 0)
            separators.Add(Apply(sequence.Separators[sequence.Separators.Count - 1]));
        return new Sequence<T, TSeparator>(items, separators);
    }

    /// <summary>The new form of a choice child.</summary>
    public Choice<T1, T2> Apply<T1, T2>(Choice<T1, T2> choice) => (int)choice.Kind switch
    {
        1 => new Choice<T1, T2>(Apply(choice.Value1)),
        2 => new Choice<T1, T2>(Apply(choice.Value2)),
        _ => choice,
    };

    /// <summary>The new form of a three-way choice child.</summary>
    public Choice<T1, T2, T3> Apply<T1, T2, T3>(Choice<T1, T2, T3> choice) => (int)choice.Kind switch
    {
        1 => new Choice<T1, T2, T3>(Apply(choice.Value1)),
        2 => new Choice<T1, T2, T3>(Apply(choice.Value2)),
        3 => new Choice<T1, T2, T3>(Apply(choice.Value3)),
        _ => choice,
    };

    /// <summary>Records a copy made while rebuilding.</summary>
    public virtual void OnCopy(Compound original, Compound copy) => copies[copy] = original;

    private sealed class RemovedNode : IAst
    {
        public int TypeId => -1;
        public LanguageServices Services => null;
        public bool IsError => false;
        public bool IsCompound() => false;
        public bool SEquals(IAst other) => ReferenceEquals(this, other);
        public bool GetLocation(AstLocatorToken locator, ref Location location)
        {
            location ??= new Location();
            return false;
        }
    }
}

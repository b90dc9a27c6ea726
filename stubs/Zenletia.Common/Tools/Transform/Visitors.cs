// Replaces Collector<T>, Replacer<T> and Transformer<T> of the maker's framework Zenletia.Common.Tools.Transform
// (not in the first commit): the transformation visitors TransformationVisitors hands out for a contract
// (GetCollector, GetReplacer, GetTopDownTransformer, GetBottomUpTransformer). Each Execute walks a tree with
// the contract's plug-in delegates and the given context (see VisitorCore.cs).
using Miberia.Common.Events;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Transform;

/// <summary>Publishes the visitor events through an EventAggregator under a contract.</summary>
internal sealed class EventSource
{
    private readonly EventAggregator aggregator;
    private readonly string contract;

    public EventSource(EventAggregator aggregator, string contract)
    {
        this.aggregator = aggregator;
        this.contract = contract;
    }

    /// <summary>Calls <paramref name="invoke"/> with the subscribers of <typeparamref name="T"/>, if any.</summary>
    public void Raise<T>(Type publisherType, Action<T> invoke) where T : Delegate
    {
        if (aggregator == null || !aggregator.HasListeners)
            return;
        var handler = aggregator.Publish<T>(publisherType, contract).Handler;
        if (handler != null)
            invoke(handler);
    }
}

/// <summary>A visitor of the plug-in delegates of one contract (the publisher of ReplacerStarted, TransformerStarted ...).</summary>
public abstract class TransformationVisitor
{
    private protected TransformationVisitor(DelegateTable table, EventSource events, Traversal traversal)
    {
        Table = table;
        Events = events;
        Traversal = traversal;
    }

    internal DelegateTable Table { get; }

    internal EventSource Events { get; }

    /// <summary>The order the visitor walks in.</summary>
    public Traversal Traversal { get; }

    /// <summary>The contract name of the delegates.</summary>
    public string Contract => Table.Contract;

    /// <summary>The number of delegates of the contract.</summary>
    public int DelegateCount => Table.Count;

    /// <summary>A walk for <paramref name="context"/>: its events give the context as its own class.</summary>
    private protected VisitorCore CreateWalk(object context, Type declared)
    {
        var type = typeof(DelegatorVisitor<>).MakeGenericType(context?.GetType() ?? declared);
        return (VisitorCore)Activator.CreateInstance(type, Table, Events, Traversal);
    }

    /// <summary>The source a builder holds, as the current item of a walk.</summary>
    private protected static ContextItem ItemOf(AstSourceBuilder builder) => new ContextItem(builder.Origin, builder);
}

/// <summary>Walks trees calling the hooks of the delegates of its contract (search delegates: symbol loaders, collectors).</summary>
public class Collector<T> : TransformationVisitor
{
    internal Collector(DelegateTable table, EventSource events, Traversal traversal)
        : base(table, events, traversal)
    {
    }

    /// <summary>Walks the root of <paramref name="builder"/> (the context's CurrentItem is the builder's source).</summary>
    public void Execute(AstSourceBuilder builder, T ctx)
        => CreateWalk(ctx, typeof(T)).Collect(builder.Root, ctx, ItemOf(builder));

    /// <summary>Walks the root of <paramref name="source"/> (the context's CurrentItem is the source).</summary>
    public void Execute(AstSource source, T ctx)
        => CreateWalk(ctx, typeof(T)).Collect(source.Root, ctx, new ContextItem(source, null));

    /// <summary>Walks <paramref name="node"/>; the context's CurrentItem becomes <paramref name="parentContext"/>'s when given.</summary>
    public void Execute(IAst node, T ctx, IContextItem parentContext = null)
        => CreateWalk(ctx, typeof(T)).Collect(node, ctx, parentContext?.CurrentItem);
}

/// <summary>Walks trees replacing nodes with the replace delegates of its contract.</summary>
public class Replacer<T> : TransformationVisitor
{
    internal Replacer(DelegateTable table, EventSource events, Traversal traversal)
        : base(table, events, traversal)
    {
    }

    /// <summary>
    /// Replaces in the root of <paramref name="builder"/>, between the ReplacerStarted and ReplacerFinished
    /// events; the new root is written back to the builder (callers without <paramref name="reverse"/>, as 069's
    /// SQL-literal task, read the builder after too). True when a node was replaced.
    /// </summary>
    public bool Execute(AstSourceBuilder builder, T ctx, bool reverse = false)
    {
        var root = builder.Root;
        var item = ItemOf(builder);
        // The handlers of the started event read the context's CurrentItem (098 AssessmentMode), so it is set first.
        if (ctx is SearchState state && item != null)
            state.CurrentItem = item;
        Events.Raise<ReplacerStarted>(GetType(), h => h(this, new ReplacerEventArgs(root, ctx)));
        var (result, changed) = CreateWalk(ctx, typeof(T)).ReplaceAll(root, ctx, item);
        builder.Root = AsRoot(result, root);
        Events.Raise<ReplacerFinished>(GetType(), h => h(this, new ReplacerEventArgs(builder.Root, ctx)));
        return changed;
    }

    /// <summary>Replaces in <paramref name="node"/>, which becomes its replacement; the context's CurrentItem becomes <paramref name="parentContext"/>'s when given. True when a node was replaced.</summary>
    public bool Execute<TNode>(ref TNode node, T ctx, IContextItem parentContext = null) where TNode : class, IAst
    {
        var (result, changed) = CreateWalk(ctx, typeof(T)).ReplaceAll(node, ctx, parentContext?.CurrentItem);
        if (result.IsMany)
            throw new InvalidOperationException($"The replacement of the {node.GetType().Name} walked is {result.Many.Length} nodes.");
        if (!ReferenceEquals(result.Single, node))
            node = result.Single as TNode
                ?? throw new InvalidOperationException($"The replacement of the {node.GetType().Name} walked is a {result.Single?.GetType().Name ?? "removal"}, not a {typeof(TNode).Name}.");
        return changed;
    }

    private static Compound AsRoot(WalkResult result, Compound root)
    {
        if (!result.IsMany && result.Single is Compound c)
            return c;
        if (!result.IsMany && result.Single == null && root == null)
            return null;
        throw new InvalidOperationException("The root of a source was replaced by " + (result.IsMany ? $"{result.Many.Length} nodes" : result.Single?.GetType().Name ?? "nothing") + "; a source has one root.");
    }
}

/// <summary>Walks trees building their translation with the transform delegates of its contract.</summary>
public abstract class Transformer<T> : TransformationVisitor
{
    private protected Transformer(DelegateTable table, EventSource events, Traversal traversal)
        : base(table, events, traversal)
    {
    }

    /// <summary>Transforms the root of <paramref name="builder"/>, between the TransformerStarted and TransformerFinished events. True when the root was transformed.</summary>
    public bool Execute(AstSourceBuilder builder, T ctx)
    {
        var root = builder.Root;
        var item = ItemOf(builder);
        if (ctx is SearchState state && item != null)
            state.CurrentItem = item;
        Events.Raise<TransformerStarted>(GetType(), h => h(this, new TransformerEventArgs(root, ctx)));
        var done = Transform(root, ctx, item);
        Events.Raise<TransformerFinished>(GetType(), h => h(this, new TransformerEventArgs(root, ctx)));
        return done;
    }

    /// <summary>Transforms <paramref name="node"/>; the context's CurrentItem becomes <paramref name="parentContext"/>'s when given. True when the node was transformed.</summary>
    public bool Execute(IAst node, T ctx, IContextItem parentContext = null)
        => Transform(node, ctx, parentContext?.CurrentItem);

    private protected abstract bool Transform(IAst node, T ctx, ContextItem item);
}

/// <summary>
/// The top-down transformer: the translation of the tree goes to the context's Target
/// (PrefixTransformContext.Init); the delegate of a node writes it and transforms the children it needs
/// with SetTarget; a node no delegate handles passes its children to the same target.
/// </summary>
internal sealed class TopDownTransformer<T> : Transformer<T>
{
    public TopDownTransformer(DelegateTable table, EventSource events, Traversal traversal)
        : base(table, events, traversal)
    {
    }

    private protected override bool Transform(IAst node, T ctx, ContextItem item)
    {
        var target = (ctx as PrefixTransformContext)?.Target
            ?? throw new InvalidOperationException("A top-down transformer writes to its context's Target: give it a PrefixTransformContext on which Init was called.");
        return CreateWalk(ctx, typeof(T)).TransformTopDown(node, target, ctx, item);
    }
}

/// <summary>The bottom-up transformer: the translations of the tree go to the context's Result (PostfixTransformContext).</summary>
internal sealed class BottomUpTransformer<T> : Transformer<T>
{
    public BottomUpTransformer(DelegateTable table, EventSource events, Traversal traversal)
        : base(table, events, traversal)
    {
    }

    private protected override bool Transform(IAst node, T ctx, ContextItem item)
    {
        if (ctx is not PostfixTransformContext postfix)
            throw new InvalidOperationException("A bottom-up transformer puts its result in its context's Result: give it a PostfixTransformContext.");
        var results = CreateWalk(ctx, typeof(T)).TransformBottomUp(node, ctx, item);
        postfix.Result = new Composition.PostfixResult(results);
        return results.Count > 0;
    }
}

// The walk of the transformation visitors of the maker's framework (Zenletia.Common.Tools.Transform, not in
// the first commit): Collector<T>, Replacer<T> and the transformers walk a tree with it, calling on every
// node the plug-in delegates of their contract (see Composition/ExtensibleAstDelegate.cs) and raising
// the visitor events contexts subscribe to (Visitor/DelegatorVisitor.cs).
using System.Collections.Concurrent;
using Miberia.Common.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Transform;

/// <summary>The plug-in delegates of one contract, with the lookup of those of a node type and context type.</summary>
internal sealed class DelegateTable
{
    private readonly ExtensibleAstDelegate[] delegates;
    private readonly ConcurrentDictionary<(Type, Type), Entry[]> byType = new();

    public DelegateTable(string contract, IEnumerable<IExtensibleAstDelegate> exports)
    {
        Contract = contract;
        // Highest priority first; delegates of equal priority keep the order they were exported in.
        delegates = (exports ?? Enumerable.Empty<IExtensibleAstDelegate>())
            .OfType<ExtensibleAstDelegate>()
            .Select((d, i) => (d, i))
            .OrderByDescending(p => p.d.Priority)
            .ThenBy(p => p.i)
            .Select(p => p.d)
            .ToArray();
    }

    public string Contract { get; }

    public int Count => delegates.Length;

    public sealed class Entry
    {
        public Entry(ExtensibleAstDelegate d)
        {
            Delegate = d;
            var keys = d.GetKeys();
            Keys = keys == null ? null : new HashSet<object>(keys.Where(k => k != null));
        }

        public ExtensibleAstDelegate Delegate { get; }

        /// <summary>The selection keys (null: every node).</summary>
        public HashSet<object> Keys { get; }
    }

    /// <summary>The delegates of nodes of type <paramref name="nodeType"/> for contexts of type <paramref name="contextType"/>, in call order.</summary>
    public Entry[] For(Type nodeType, Type contextType)
        => byType.GetOrAdd((nodeType, contextType), key => delegates
            .Where(d => d.NodeType.IsAssignableFrom(key.Item1) && (key.Item2 == null || d.ContextType.IsAssignableFrom(key.Item2)))
            .Select(d => new Entry(d))
            .ToArray());
}

/// <summary>What the walk of a node gave in its place: the node, another node, several nodes or none.</summary>
internal readonly struct WalkResult
{
    private WalkResult(IAst single, IAst[] many)
    {
        Single = single;
        Many = many;
    }

    public IAst Single { get; }

    /// <summary>Set when the node became several nodes (or none).</summary>
    public IAst[] Many { get; }

    public bool IsMany => Many != null;

    public static WalkResult Of(IAst node) => new(node, null);

    public static WalkResult Of(IAst[] nodes) => nodes.Length == 1 ? new(nodes[0], null) : new(null, nodes);
}

/// <summary>The walk of a visitor over a tree: the delegates, the ancestors, the node being visited.</summary>
internal abstract class VisitorCore : IDelegatorVisitor<IAst>
{
    private sealed class Frame
    {
        public IAst Node;
        public bool SkipChildren;
        public bool SkipCurrent;
    }

    private readonly struct Participant
    {
        public Participant(ExtensibleAstDelegate d, object local, HashSet<object> keys)
        {
            Delegate = d;
            Local = local;
            Keys = keys;
        }

        public ExtensibleAstDelegate Delegate { get; }
        public object Local { get; }

        /// <summary>The delegate's selection keys (null: every node).</summary>
        public HashSet<object> Keys { get; }
    }

    private readonly DelegateTable table;
    private readonly EventSource events;
    private readonly Traversal traversal;
    private readonly List<Compound> ancestors = new();
    private Compound transforming; // the node whose top-down delegate is running (see TransformInto)
    private readonly Stack<Frame> frames = new();
    private object ctx;
    private Type ctxType;
    private SearchState state;
    private bool changed;

    protected VisitorCore(DelegateTable table, EventSource events, Traversal traversal)
    {
        this.table = table;
        this.events = events;
        this.traversal = traversal;
    }

    /// <summary>The contract of the delegates.</summary>
    public string Contract => table.Contract;

    // ---- events of IDelegatorVisitor (typed ones in DelegatorVisitor<TContext>) ----

    private readonly List<VisitHandler<IAst, object>> startHandlers = new();
    private readonly List<VisitHandler<IAst, object>> endHandlers = new();

    event VisitHandler<IAst, object> IDelegatorVisitor<IAst>.StartVisitEvent
    {
        add { if (value != null) startHandlers.Add(value); }
        remove { startHandlers.Remove(value); }
    }

    event VisitHandler<IAst, object> IDelegatorVisitor<IAst>.EndVisitEvent
    {
        add { if (value != null) endHandlers.Add(value); }
        remove { endHandlers.Remove(value); }
    }

    protected virtual void OnStartVisit(IAst node, object context)
    {
        foreach (var h in startHandlers.ToArray())
            h(node, context);
    }

    protected virtual void OnEndVisit(IAst node, object context)
    {
        foreach (var h in endHandlers.ToArray())
            h(node, context);
    }

    public void SkipChildren(bool inclusive = true)
    {
        if (frames.Count == 0)
            throw new InvalidOperationException("SkipChildren is only valid within a hook of the node being visited.");
        frames.Peek().SkipChildren = true;
    }

    public void SkipCurrent()
    {
        if (frames.Count == 0)
            throw new InvalidOperationException("SkipCurrent is only valid within a hook of the node being visited.");
        var f = frames.Peek();
        f.SkipCurrent = true;
        f.SkipChildren = true;
    }

    private bool stopped;

    public void Stop(bool inclusive = true)
    {
        stopped = true;
        foreach (var f in frames)
        {
            f.SkipCurrent = true;
            f.SkipChildren = true;
        }
    }

    /// <summary>Whether <see cref="Stop"/> ended the walk.</summary>
    public bool IsStopped => stopped;

    // ---- ancestors ----

    public Compound GetParent(int level)
    {
        int i = ancestors.Count - 1 - level;
        return i >= 0 ? ancestors[i] : null;
    }

    public ArrayList<Compound>.Array GetParents()
    {
        var a = new Compound[ancestors.Count];
        for (int i = 0; i < a.Length; i++)
            a[i] = ancestors[ancestors.Count - 1 - i];
        return new ArrayList<Compound>.Array(a);
    }

    // ---- setting up a walk ----

    /// <summary>Runs <paramref name="walk"/> with <paramref name="context"/> set up on this visitor.</summary>
    protected T Run<T>(object context, ContextItem currentItem, Func<T> walk)
    {
        ctx = context;
        stopped = false;
        ctxType = context?.GetType();
        state = context as SearchState;
        var previousVisitor = state?.Visitor;
        var previousWalker = state?.Walker;
        IAst previousOriginal = (state as ReplaceState)?.OriginalNode;
        if (state != null)
        {
            if (currentItem != null)
                state.CurrentItem = currentItem;
            state.Walker = this;
            state.SetupVisitor(this);
        }
        try
        {
            return walk();
        }
        finally
        {
            if (state != null)
            {
                state.UnsetVisitor(this);
                state.RestoreVisitor(previousVisitor, previousWalker);
                if (state is ReplaceState rs)
                    rs.OriginalNode = previousOriginal;
            }
        }
    }

    protected bool Changed
    {
        get => changed;
        set => changed = value;
    }

    protected object Context => ctx;

    protected EventSource Events => events;

    // ---- the walks the visitors run ----

    /// <summary>Walks <paramref name="root"/> calling the hooks of the delegates (<paramref name="item"/>: the source, when known).</summary>
    public void Collect(IAst root, object context, ContextItem item) => Run(context, item, () => Walk(root, replace: false));

    /// <summary>Walks <paramref name="root"/> replacing nodes; the new root (or roots) and whether anything changed.</summary>
    public (WalkResult Result, bool Changed) ReplaceAll(IAst root, object context, ContextItem item)
        => Run(context, item, () =>
        {
            Changed = false;
            var r = Walk(root, replace: true);
            return (r, Changed);
        });

    /// <summary>Transforms <paramref name="root"/> top-down into <paramref name="target"/>; whether a delegate transformed the root.</summary>
    public bool TransformTopDown(IAst root, IBuilderSlot target, object context, ContextItem item)
        => Run(context, item, () => TransformInto(root, target, passThrough: true));

    /// <summary>Transforms <paramref name="root"/> bottom-up; its translations.</summary>
    public List<ICompound> TransformBottomUp(IAst root, object context, ContextItem item)
        => Run(context, item, () => TransformFrom(root));

    // ---- delegates of a node ----

    private List<Participant> Participants(IAst node, Func<ExtensibleAstDelegate, bool> filter, bool firstOfKindOnly, DelegateKind kind)
    {
        var result = new List<Participant>();
        var entries = table.For(node.GetType(), ctxType);
        if (entries.Length == 0)
            return result;
        IReadOnlyList<object> keys = null;
        bool kindTaken = false;
        foreach (var e in entries)
        {
            var d = e.Delegate;
            if (!filter(d))
                continue;
            if (firstOfKindOnly && kindTaken && d.Kind == kind)
                continue;
            if (e.Keys != null)
            {
                keys ??= state?.KeySelector?.GetKeys(node as ICompound) ?? Array.Empty<object>();
                if (!keys.Any(e.Keys.Contains))
                    continue;
            }
            bool applicable;
            object local;
            try
            {
                applicable = d.Begin(node, ctx, out local);
            }
            catch (Exception ex) when (Handle(d, node, "IsApplicable", ex))
            {
                continue;
            }
            if (!applicable)
                continue;
            if (d.Kind == kind)
                kindTaken = true;
            result.Add(new Participant(d, local, e.Keys));
        }
        return result;
    }

    /// <summary>Gives an exception of a delegate to it; true when handled (a failure event is raised).</summary>
    private bool Handle(ExtensibleAstDelegate d, IAst node, string methodName, Exception exception)
    {
        if (!d.OnException(node, ctx, methodName, exception))
            return false;
        if (d.Kind == DelegateKind.Replace)
            events.Raise<NodeReplaceFailed>(d.GetType(), h => h(d, node, ctx as IReplaceContext));
        else
            events.Raise<NodeTransformFailed>(d.GetType(), h => h(d, node, ctx as ISearchContext));
        return true;
    }

    private void Call(Participant p, VisitorRequest hook, IAst node, string name)
    {
        try
        {
            p.Delegate.Hook(hook, node, ctx, p.Local);
        }
        catch (Exception ex) when (Handle(p.Delegate, node, name, ex))
        {
        }
    }

    /// <summary>Calls <paramref name="hook"/> of each participant in turn, stopping when the node is skipped.</summary>
    private void CallAll(List<Participant> ps, VisitorRequest hook, IAst node, Frame frame, string name, List<Participant> entered = null)
    {
        foreach (var p in ps)
        {
            if (frame.SkipCurrent)
                return;
            Call(p, hook, node, name);
            entered?.Add(p);
        }
    }

    private void Enter(Frame frame)
    {
        frames.Push(frame);
        OnStartVisit(frame.Node, ctx);
    }

    private void Leave(Frame frame)
    {
        OnEndVisit(frame.Node, ctx);
        frames.Pop();
    }

    private void SetOriginal(IAst node)
    {
        if (state is ReplaceState rs)
            rs.OriginalNode = node;
    }

    private bool VisitBefore => (traversal & Traversal.PostOrder) == 0 || (traversal & Traversal.PreOrder) != 0;

    private bool VisitAfter => (traversal & Traversal.PostOrder) != 0;

    // ---- collecting and replacing ----

    /// <summary>
    /// Walks <paramref name="node"/>: the hooks of its delegates around the walk of its children; when
    /// <paramref name="replace"/>, the node is rebuilt with its children's replacements and handed to its
    /// replace delegates, and the result is what stands in its place.
    /// </summary>
    protected WalkResult Walk(IAst node, bool replace)
    {
        if (node == null || stopped)
            return WalkResult.Of(node);
        var frame = new Frame { Node = node };
        Enter(frame);
        SetOriginal(node);
        var ps = Participants(node, d => d.Kind is DelegateKind.Search or DelegateKind.Replace, false, DelegateKind.Replace);
        var entered = new List<Participant>(ps.Count);
        WalkResult result = WalkResult.Of(node);
        try
        {
            CallAll(ps, VisitorRequest.EnterNode, node, frame, "EnterNode", entered);
            CallAll(entered, VisitorRequest.BeforeChildren, node, frame, "BeforeChildren");
            if (VisitBefore)
                CallAll(Searches(entered), VisitorRequest.Visit, node, frame, "Visit");

            IAst current = node;
            bool topDown = replace && (traversal & Traversal.TopDown) != 0;
            if (topDown && !frame.SkipCurrent)
            {
                result = Replace(entered, node, node);
                current = result.IsMany ? null : result.Single;
            }

            if (!frame.SkipCurrent && !frame.SkipChildren && current is Compound compound)
            {
                var rebuilt = WalkChildren(compound, replace);
                if (!ReferenceEquals(rebuilt, compound))
                {
                    current = rebuilt;
                    result = WalkResult.Of(rebuilt);
                }
            }

            SetOriginal(node);
            CallAll(entered, VisitorRequest.AfterChildren, node, frame, "AfterChildren");
            if (VisitAfter)
                CallAll(Searches(entered), VisitorRequest.Visit, node, frame, "Visit");

            if (replace && !topDown && !frame.SkipCurrent)
                result = Replace(entered, node, current);
        }
        finally
        {
            SetOriginal(node);
            foreach (var p in entered)
                Call(p, VisitorRequest.ExitNode, node, "ExitNode");
            Leave(frame);
        }
        return result;
    }

    private static List<Participant> Searches(List<Participant> ps)
        => ps.Where(p => p.Delegate.Kind == DelegateKind.Search).ToList();

    /// <summary>Walks the children of <paramref name="node"/>; returns it rebuilt when one of them was replaced.</summary>
    private Compound WalkChildren(Compound node, bool replace)
    {
        var children = node.ChildNodes().ToList();
        Dictionary<IAst, IAst> replaced = null;
        Dictionary<IAst, IReadOnlyList<IAst>> expanded = null;
        ancestors.Add(node);
        try
        {
            foreach (var child in children)
            {
                var r = Walk(child, replace);
                if (!replace)
                    continue;
                if (r.IsMany)
                {
                    (expanded ??= new Dictionary<IAst, IReadOnlyList<IAst>>(ReferenceEqualityComparer.Instance))[child] = r.Many;
                }
                else if (!ReferenceEquals(r.Single, child))
                {
                    (replaced ??= new Dictionary<IAst, IAst>(ReferenceEqualityComparer.Instance))[child] = r.Single;
                }
            }
        }
        finally
        {
            ancestors.RemoveAt(ancestors.Count - 1);
        }
        if (replaced == null && expanded == null)
            return node;
        changed = true;
        var rebuild = new RebuildContext((state as ReplaceState)?.CopyTracker, state?.CurrentItem?.SourceBuilder);
        return rebuild.RebuildChildren(node, (IReadOnlyDictionary<IAst, IAst>)replaced ?? new Dictionary<IAst, IAst>(), expanded);
    }

    /// <summary>The priority (Low in the converters' levels) at and below which a delegate without selection keys is a catch-all.</summary>
    private const int CatchAllPriority = -10;

    /// <summary>
    /// Hands <paramref name="current"/> to the replace delegates among <paramref name="ps"/>, highest priority first.
    /// Keys and applicability were judged on the original node: once a delegate selected by the node's key (a rule
    /// for that function name) has put another node in its place, the keyless catch-alls of low priority do not get
    /// that rule's result (Oracle's NANVL becomes IFF, which the not-recognized-function catch-all would mark), and a
    /// later keyed delegate gets it only when the new node's keys still select it (Teradata's NEXT becomes DATEADD,
    /// which the rule flagging an unsupported NEXT would flag under its new name).
    /// </summary>
    private WalkResult Replace(List<Participant> ps, IAst original, IAst current)
    {
        bool replacedByKeyedRule = false;
        foreach (var p in ps)
        {
            var d = p.Delegate;
            if (d.Kind != DelegateKind.Replace || current == null || !d.NodeType.IsInstanceOfType(current))
                continue;
            if (replacedByKeyedRule && d.Priority <= CatchAllPriority && d.GetKeys() == null)
                continue;
            if (replacedByKeyedRule && p.Keys != null && !ReferenceEquals(current, original)
                && !(state?.KeySelector?.GetKeys(current as ICompound) ?? Array.Empty<object>()).Any(p.Keys.Contains))
                continue;
            SetOriginal(original);
            IAst[] results;
            bool done;
            try
            {
                done = d.TryReplace(current, ctx, p.Local, out results);
            }
            catch (Exception ex) when (Handle(d, original, "Replace", ex))
            {
                continue;
            }
            if (!done)
                continue;
            var single = results.Length == 1 ? results[0] : null;
            events.Raise<NodeReplaced>(d.GetType(), h => h(d, new NodeReplacedEventArgs(ctx as IReplaceState, original, single, results.Length == 1 ? null : results)));
            if (results.Length != 1)
            {
                changed = true;
                return WalkResult.Of(results);
            }
            if (!ReferenceEquals(single, current))
            {
                changed = true;
                replacedByKeyedRule |= single != null && d.GetKeys() != null;
            }
            current = single;
        }
        return WalkResult.Of(current);
    }

    /// <summary>Walks a tree not in the one being walked with the same delegates and context; its replacement, or null when nothing changed.</summary>
    public IAst ContinueReplacing(IAst node)
    {
        if (node == null)
            return null;
        bool before = changed;
        var original = (state as ReplaceState)?.OriginalNode;
        changed = false;
        try
        {
            var r = Walk(node, replace: true);
            if (r.IsMany)
                throw new InvalidOperationException($"The replacement of a {node.GetType().Name} is several nodes; ContinueReplacing gives one.");
            return changed ? r.Single : null;
        }
        finally
        {
            changed |= before;
            SetOriginal(original);
        }
    }

    /// <summary>Raises NodeTransformed for <paramref name="node"/> (ReplaceContext.MarkTransformed).</summary>
    public void MarkTransformed(IAst node)
        => events.Raise<NodeTransformed>(typeof(IExtensibleAstDelegate), h => h(null, node, ctx as ISearchContext));

    // ---- top-down transformation ----

    /// <summary>
    /// Transforms <paramref name="node"/> into <paramref name="target"/> with its first applicable top-down
    /// delegate; a node no delegate handles passes its children on to the same target when
    /// <paramref name="passThrough"/>. Returns whether a delegate transformed the node.
    /// </summary>
    public bool TransformInto(IAst node, IBuilderSlot target, bool passThrough)
    {
        if (node == null || stopped)
            return false;
        // A node its parent's delegate hands on (child.SetTarget) has that parent as its innermost ancestor.
        var parent = transforming;
        transforming = null;
        if (parent != null)
            ancestors.Add(parent);
        var frame = new Frame { Node = node };
        Enter(frame);
        var ps = Participants(node, d => d.Kind is DelegateKind.Prefix or DelegateKind.Search, true, DelegateKind.Prefix);
        var entered = new List<Participant>(ps.Count);
        bool handled = false;
        try
        {
            CallAll(ps, VisitorRequest.EnterNode, node, frame, "EnterNode", entered);
            CallAll(entered, VisitorRequest.BeforeChildren, node, frame, "BeforeChildren");
            if (VisitBefore)
                CallAll(Searches(entered), VisitorRequest.Visit, node, frame, "Visit");
            var chosen = entered.FirstOrDefault(p => p.Delegate.Kind == DelegateKind.Prefix);
            if (!frame.SkipCurrent && chosen.Delegate != null)
            {
                try
                {
                    transforming = node as Compound;
                    chosen.Delegate.TransformInto(node, target, ctx, chosen.Local);
                    handled = true;
                }
                catch (Exception ex) when (Handle(chosen.Delegate, node, "Transform", ex))
                {
                    Failed(node, ex);
                }
                finally
                {
                    transforming = null;
                }
                if (handled)
                    events.Raise<NodeTransformed>(chosen.Delegate.GetType(), h => h(chosen.Delegate, node, ctx as ISearchContext));
            }
            else if (!frame.SkipCurrent && !frame.SkipChildren && passThrough && node is Compound compound)
            {
                ancestors.Add(compound);
                try
                {
                    foreach (var child in compound.ChildNodes().ToList())
                        TransformInto(child, target, passThrough: true);
                }
                finally
                {
                    ancestors.RemoveAt(ancestors.Count - 1);
                }
            }
            CallAll(entered, VisitorRequest.AfterChildren, node, frame, "AfterChildren");
            if (VisitAfter)
                CallAll(Searches(entered), VisitorRequest.Visit, node, frame, "Visit");
        }
        finally
        {
            foreach (var p in entered)
                Call(p, VisitorRequest.ExitNode, node, "ExitNode");
            Leave(frame);
            if (parent != null)
                ancestors.RemoveAt(ancestors.Count - 1);
            transforming = parent;
        }
        return handled;
    }

    /// <summary>Reports that <paramref name="node"/> had no transformation (NodeTransformMissed, then the context's failure handler).</summary>
    public void Missed(ICompound node)
    {
        events.Raise<NodeTransformMissed>(typeof(IExtensibleAstDelegate), h => h(ctx as ISearchContext, node));
        Failed(node, null);
    }

    private void Failed(IAst node, Exception exception)
    {
        var handler = (ctx as PrefixTransformContext)?.OnFailedTransformation ?? (ctx as PostfixTransformContext)?.OnFailedTransformation;
        if (handler != null && node is ICompound compound)
        {
            var errors = exception == null
                ? System.Collections.Immutable.ImmutableArray<string>.Empty
                : System.Collections.Immutable.ImmutableArray.Create(exception.Message);
            handler(ctx as ISearchContext, compound, System.Collections.Immutable.ImmutableArray<string>.Empty, errors, exception, out _);
        }
    }

    /// <summary>Runs <paramref name="action"/> with <paramref name="node"/> as the innermost ancestor.</summary>
    public void WithAncestor(Compound node, Action action)
    {
        ancestors.Add(node);
        try
        {
            action();
        }
        finally
        {
            ancestors.RemoveAt(ancestors.Count - 1);
        }
    }

    // ---- bottom-up transformation ----

    /// <summary>The translations of <paramref name="node"/>: its first applicable bottom-up delegate's, or its children's.</summary>
    protected List<ICompound> TransformFrom(IAst node)
    {
        var results = new List<ICompound>();
        if (node == null || stopped)
            return results;
        var frame = new Frame { Node = node };
        Enter(frame);
        var ps = Participants(node, d => d.Kind is DelegateKind.Postfix or DelegateKind.Search, true, DelegateKind.Postfix);
        var entered = new List<Participant>(ps.Count);
        try
        {
            CallAll(ps, VisitorRequest.EnterNode, node, frame, "EnterNode", entered);
            CallAll(entered, VisitorRequest.BeforeChildren, node, frame, "BeforeChildren");
            if (VisitBefore)
                CallAll(Searches(entered), VisitorRequest.Visit, node, frame, "Visit");
            var children = new List<ICompound>();
            if (!frame.SkipCurrent && !frame.SkipChildren && node is Compound compound)
            {
                ancestors.Add(compound);
                try
                {
                    foreach (var child in compound.ChildNodes().ToList())
                        children.AddRange(TransformFrom(child));
                }
                finally
                {
                    ancestors.RemoveAt(ancestors.Count - 1);
                }
            }
            CallAll(entered, VisitorRequest.AfterChildren, node, frame, "AfterChildren");
            if (VisitAfter)
                CallAll(Searches(entered), VisitorRequest.Visit, node, frame, "Visit");
            var chosen = entered.FirstOrDefault(p => p.Delegate.Kind == DelegateKind.Postfix);
            if (frame.SkipCurrent)
            {
            }
            else if (chosen.Delegate != null)
            {
                var d = chosen.Delegate;
                var pr = new PostfixResult(children);
                ICompound[] rs = null;
                bool ok;
                Exception failure = null;
                try
                {
                    ok = d.TransformFrom(node, ref pr, ctx, chosen.Local, out rs);
                }
                catch (Exception ex) when (Handle(d, node, "Transform", ex))
                {
                    ok = false;
                    failure = ex;
                }
                if (ok)
                {
                    events.Raise<NodeTransformed>(d.GetType(), h => h(d, node, ctx as ISearchContext));
                }
                else
                {
                    if (failure == null)
                        events.Raise<NodeTransformFailed>(d.GetType(), h => h(d, node, ctx as ISearchContext));
                    Failed(node, failure);
                    rs = new[] { d.Default };
                }
                if (rs != null)
                    results.AddRange(rs.Where(r => r != null));
            }
            else
            {
                results.AddRange(children);
            }
        }
        finally
        {
            foreach (var p in entered)
                Call(p, VisitorRequest.ExitNode, node, "ExitNode");
            Leave(frame);
        }
        return results;
    }
}

/// <summary>A visitor of contexts of type <typeparamref name="TContext"/>, whose events give the context typed.</summary>
internal sealed class DelegatorVisitor<TContext> : VisitorCore, IDelegatorVisitorWithEvents<IAst, TContext>
{
    private readonly List<VisitHandler<IAst, TContext>> startHandlers = new();
    private readonly List<VisitHandler<IAst, TContext>> endHandlers = new();

    public DelegatorVisitor(DelegateTable table, EventSource events, Traversal traversal)
        : base(table, events, traversal)
    {
    }

    event VisitHandler<IAst, TContext> IDelegatorVisitorWithEvents<IAst, TContext>.StartVisitEvent
    {
        add { if (value != null) startHandlers.Add(value); }
        remove { startHandlers.Remove(value); }
    }

    event VisitHandler<IAst, TContext> IDelegatorVisitorWithEvents<IAst, TContext>.EndVisitEvent
    {
        add { if (value != null) endHandlers.Add(value); }
        remove { endHandlers.Remove(value); }
    }

    protected override void OnStartVisit(IAst node, object context)
    {
        foreach (var h in startHandlers.ToArray())
            h(node, (TContext)context);
        base.OnStartVisit(node, context);
    }

    protected override void OnEndVisit(IAst node, object context)
    {
        foreach (var h in endHandlers.ToArray())
            h(node, (TContext)context);
        base.OnEndVisit(node, context);
    }

}

/// <summary>Rebuilds a parent with some children replaced, telling the walk's copy tracker of every copy.</summary>
internal sealed class RebuildContext : ReplacerContext
{
    private readonly ICopyTrackerTokenSource tracker;
    private readonly AstSourceBuilder source;

    public RebuildContext(ICopyTrackerTokenSource tracker, AstSourceBuilder source)
        : base(static _ => null)
    {
        this.tracker = tracker;
        this.source = source;
    }

    public override void OnCopy(Compound original, Compound copy)
    {
        base.OnCopy(original, copy);
        // The copy carries the original's decorations (a preprocess's marks), unless it holds its own.
        source?.CopyDecorations(copy, original, overwrite: false);
        tracker?.OnCopy(original, copy);
    }
}

// Replaces Searcher, Searcher<T>, ReplaceSearcher, ReplaceSearcher<TVisitor, TState> and ReplacerVisitor<TDelegate,
// TState> of the maker's framework Zenletia.Common.Tools (not in
// the first commit): walk a tree with the handlers of a spec (SpecDef<T>, made by Spec.New / RSpec<T>.New)
// instead of the plug-in delegates of a contract. The walk is that of the transformation visitors
// (Transform/VisitorCore.cs): the state gets the visitor (state.Visitor.SkipChildren(), SkipCurrent(),
// Stop()) and the ancestors (state.Parent, GetParents()); Traversal.PostOrder visits after the children;
// a ReplaceSearcher replaces after the children (on the node rebuilt with their replacements), before
// them with Traversal.TopDown.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools;

/// <summary>Walks trees calling the handlers of <see cref="Spec"/> with walk states of type <typeparamref name="T"/>.</summary>
public class Searcher<T>
{
    private static readonly EventSource NoEvents = new(null, "Spec");

    /// <summary>The handlers the searcher walks with.</summary>
    public SpecDef<T> Spec { get; set; }

    /// <summary>Calls <paramref name="action"/> with this searcher (to set it up in an expression) and returns it.</summary>
    public Searcher<T> Also(Action<Searcher<T>> action)
    {
        action?.Invoke(this);
        return this;
    }

    /// <summary>
    /// Walks <paramref name="node"/> in the order <paramref name="traversal"/> says with <paramref name="state"/>
    /// (without one, a new state when <typeparamref name="T"/> can be made). False when a handler stopped the walk.
    /// </summary>
    public bool Execute<TNode>(TNode node, Traversal traversal = Traversal.Default, T state = default)
        where TNode : IAst
    {
        if (node == null)
            return true;
        state = StateOrNew(state);
        var walk = CreateWalk(Spec?.Table, traversal, state);
        walk.Collect(node, state, null);
        return !walk.IsStopped;
    }

    internal static T StateOrNew(T state)
    {
        if (state != null)
            return state;
        var type = typeof(T);
        if (!type.IsAbstract && !type.IsInterface && type.GetConstructor(Type.EmptyTypes) != null)
            return (T)Activator.CreateInstance(type);
        return state;
    }

    internal static VisitorCore CreateWalk(DelegateTable table, Traversal traversal, object state)
    {
        table ??= new DelegateTable("Spec", null);
        var type = typeof(DelegatorVisitor<>).MakeGenericType(state?.GetType() ?? typeof(T));
        return (VisitorCore)Activator.CreateInstance(type, table, NoEvents, traversal);
    }
}

/// <summary>A searcher of <see cref="SearchState"/> walks.</summary>
public class Searcher : Searcher<SearchState>
{
}

/// <summary>Walks trees putting the results of the handlers of <see cref="RSpec{T}"/> in place of the nodes they handle.</summary>
public class ReplaceSearcher
{
    /// <summary>The handlers the searcher walks with.</summary>
    public SpecDef<ReplaceState> Spec { get; set; }

    /// <summary>Calls <paramref name="action"/> with this searcher (to set it up in an expression) and returns it.</summary>
    public ReplaceSearcher Also(Action<ReplaceSearcher> action)
    {
        action?.Invoke(this);
        return this;
    }

    /// <summary>
    /// Walks <paramref name="node"/> replacing the nodes the handlers replace, and puts the new tree in
    /// <paramref name="node"/> (parents of replaced nodes are rebuilt, telling the state's CopyTracker).
    /// Returns whether anything was replaced.
    /// </summary>
    public bool Execute<TNode>(ref TNode node, Traversal traversal = Traversal.Default, ReplaceState state = null)
        where TNode : class, IAst
    {
        if (node == null)
            return false;
        state ??= new ReplaceState();
        var walk = Searcher<ReplaceState>.CreateWalk(Spec?.Table, traversal, state);
        var (result, changed) = walk.ReplaceAll(node, state, null);
        return PutRoot(ref node, result, changed);
    }

    /// <summary>Puts a walk's new root in <paramref name="node"/>; whether anything was replaced.</summary>
    internal static bool PutRoot<TNode>(ref TNode node, WalkResult result, bool changed)
        where TNode : class, IAst
    {
        if (!changed)
            return false;
        if (result.IsMany)
            throw new InvalidOperationException($"The root {node.GetType().Name} was replaced by {result.Many.Length} nodes.");
        node = result.Single as TNode
            ?? throw new InvalidOperationException($"The root {node.GetType().Name} was replaced by {result.Single?.GetType().Name ?? "nothing"}, which is not a {typeof(TNode).Name}.");
        return true;
    }

    /// <summary>Walks <paramref name="node"/> with <paramref name="state"/> (see <see cref="Execute{TNode}(ref TNode, Traversal, ReplaceState)"/>).</summary>
    public bool Execute<TNode>(ref TNode node, ReplaceState state)
        where TNode : class, IAst
        => Execute(ref node, Traversal.Default, state);
}

/// <summary>
/// The visitor of a <see cref="ReplaceSearcher{TVisitor, TState}"/>: walks a tree calling the handlers of a spec (the
/// delegates, of kind <typeparamref name="TDelegate"/>) with walk states of type <typeparamref name="TState"/>, putting
/// their results in place of the nodes they handle.
/// </summary>
public class ReplacerVisitor<TDelegate, TState>
    where TState : ReplaceState
{
    /// <summary>Walks <paramref name="root"/> with the handlers of <paramref name="table"/>; the new root (or roots) and whether anything changed.</summary>
    internal (WalkResult Result, bool Changed) ReplaceAll(IAst root, DelegateTable table, Traversal traversal, TState state)
        => Searcher<TState>.CreateWalk(table, traversal, state).ReplaceAll(root, state, null);
}

/// <summary>
/// Walks trees with a visitor of type <typeparamref name="TVisitor"/> and states of type <typeparamref name="TState"/>,
/// putting the results of the handlers of <see cref="Spec"/> in place of the nodes they handle (as <see cref="ReplaceSearcher"/>).
/// </summary>
public class ReplaceSearcher<TVisitor, TState>
    where TVisitor : ReplacerVisitor<IAstDelegate<TState>, TState>, new()
    where TState : ReplaceState, new()
{
    /// <summary>The handlers the searcher walks with.</summary>
    public SpecDef<TState> Spec { get; set; }

    /// <summary>
    /// Walks <paramref name="node"/> replacing the nodes the handlers replace, and puts the new tree in
    /// <paramref name="node"/> (parents of replaced nodes are rebuilt, telling the state's CopyTracker).
    /// Returns whether anything was replaced.
    /// </summary>
    public bool Execute<TNode>(ref TNode node, Traversal traversal = Traversal.Default, TState state = null)
        where TNode : class, IAst
    {
        if (node == null)
            return false;
        state ??= new TState();
        var (result, changed) = new TVisitor().ReplaceAll(node, Spec?.Table, traversal, state);
        return ReplaceSearcher.PutRoot(ref node, result, changed);
    }
}

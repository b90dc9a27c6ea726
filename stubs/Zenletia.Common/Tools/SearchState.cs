// Replaces SearchState, ReplaceState, ISearchState and IReplaceState of the maker's framework
// Zenletia.Common.Tools (not in the first commit): what a transformation visitor tells the delegates it
// calls about the walk in progress. Every context derives from them (SearchContext and the transform
// contexts from SearchState, ReplaceContext from ReplaceState), and the lambda searchers (Searcher,
// ReplaceSearcher) walk with a bare one (`new SearchState()`, `new ReplaceState { CopyTracker = ... }`).
using Miberia.Common.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools;

/// <summary>Something that holds the state of a search walk.</summary>
public interface ISearchState : IContextItem
{
    SearchState SearchState { get; }
}

/// <summary>Something that holds the state of a replace walk.</summary>
public interface IReplaceState : ISearchState
{
    ReplaceState ReplaceState { get; }
}

/// <summary>
/// The state of a walk: the visitor walking (to skip children), the ancestors of the node being visited,
/// the source being processed and the handler exceptions go to.
/// </summary>
public class SearchState : ISearchState, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext
{
    private bool parentTracking;

    /// <summary>A state whose exceptions are not handled (they propagate).</summary>
    public SearchState()
    {
    }

    /// <summary>A state whose exceptions go to <paramref name="exceptionHandler"/> (null: they propagate).</summary>
    protected SearchState(ExceptionHandler exceptionHandler)
    {
        ExceptionHandler = exceptionHandler;
    }

    /// <summary>The handler the walk gives the exceptions of delegates to (null: they propagate).</summary>
    public ExceptionHandler ExceptionHandler { get; }

    /// <summary>The visitor walking with this state (null outside a walk).</summary>
    public IDelegatorVisitor<IAst> Visitor { get; private set; }

    /// <summary>The source being processed (set when a visitor walks a source).</summary>
    public ContextItem CurrentItem { get; set; }

    /// <summary>
    /// Gives the nodes the keys that keyed delegates are selected by (<see cref="ExtensibleAstDelegate{TNode,TContext}.SelectionKey"/>);
    /// without one, keyed delegates are never selected.
    /// </summary>
    public KeySelector KeySelector { get; set; }

    /// <summary>This state (a member cannot be named as its class, so it is reached through the interface).</summary>
    SearchState ISearchState.SearchState => this;

    /// <summary>The walk in progress (null outside a walk).</summary>
    internal VisitorCore Walker { get; set; }

    /// <summary>Whether <see cref="EnableParentTracking"/> was called.</summary>
    public bool IsParentTrackingEnabled => parentTracking;

    /// <summary>
    /// Asks for the ancestors of the visited nodes (<see cref="Parent"/>, <see cref="GetParents"/>). The
    /// visitors always keep them; the call is kept for the callers that make it before a walk.
    /// </summary>
    public void EnableParentTracking() => parentTracking = true;

    /// <summary>The parent of the node being visited (null at the root or outside a walk).</summary>
    public Compound Parent => Walker?.GetParent(0);

    /// <summary>The ancestors of the node being visited, the parent first (empty outside a walk).</summary>
    public ArrayList<Compound>.Array GetParents() => Walker?.GetParents() ?? ArrayList<Compound>.Array.Empty;

    /// <summary>Called by a visitor before it walks with this state: records the visitor. Contexts override it to subscribe to the visitor's events.</summary>
    protected internal virtual void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        Visitor = visitor;
    }

    /// <summary>Called by a visitor after it walked with this state. Contexts override it to unsubscribe.</summary>
    protected internal virtual void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        if (ReferenceEquals(Visitor, visitor))
            Visitor = null;
    }

    /// <summary>Restores the visitor of an enclosing walk after a nested one on the same state ended.</summary>
    internal void RestoreVisitor(IDelegatorVisitor<IAst> visitor, VisitorCore walker)
    {
        Visitor = visitor;
        Walker = walker;
    }
}

/// <summary>The state of a replace walk: adds the original form of the node being replaced.</summary>
public class ReplaceState : SearchState, IReplaceState, ICopyTrackerTokenSource
{
    public ReplaceState()
    {
    }

    protected ReplaceState(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    /// <summary>
    /// The node being replaced as it stood in the tree walked. The node a replacement delegate is given is
    /// this one rebuilt with the replacements of its children (the same object when none was replaced).
    /// </summary>
    public IAst OriginalNode { get; internal set; }

    /// <summary>Is told of every node the walk copies while it rebuilds the parents of replaced nodes (null: nobody).</summary>
    public ICopyTrackerTokenSource CopyTracker { get; set; }

    /// <summary>This state (reached through the interface).</summary>
    ReplaceState IReplaceState.ReplaceState => this;

    /// <summary>A replace context is the copy tracker token source of the copies its delegates make: it tells <see cref="CopyTracker"/>.</summary>
    void ICopyTrackerTokenSource.OnCopy(Compound original, Compound copy) => CopyTracker?.OnCopy(original, copy);
}

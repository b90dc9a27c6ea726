// Replaces VisitHandler<TNode,TContext>, IDelegatorVisitor<TNode> and IDelegatorVisitorWithEvents<TNode,TContext>
// of the maker's framework Zenletia.Common.Visitor (not in the first commit): a visitor that hands each node
// to delegates raises StartVisitEvent when it enters a node and EndVisitEvent when it leaves it. Contexts
// subscribe in their SetupVisitor and unsubscribe in UnsetVisitor (196/038 ScopeAwareContext open and close
// symbol-table scopes on them; 010, 085, 186 ... add their own handlers). A context casts the visitor to
// IDelegatorVisitorWithEvents<IAst, X> where X is its own class or a base class of it (032 casts to
// ScopeAwareContext), hence the variance: a visitor of contexts C is a visitor with events for every base of C,
// and a handler of a base context handles C. Handlers of several delegate types end up on one event, so an
// implementation keeps them in a list rather than combining them into one multicast delegate.
namespace Zenletia.Common.Visitor;

/// <summary>Called with the node a visitor enters or leaves and the context of the walk.</summary>
public delegate void VisitHandler<in TNode, in TContext>(TNode node, TContext context);

/// <summary>A visitor that dispatches the nodes it walks to delegates.</summary>
public interface IDelegatorVisitor<out TNode>
{
    /// <summary>Raised when the visitor enters a node, before its hooks and children (the context as object).</summary>
    event VisitHandler<TNode, object> StartVisitEvent;

    /// <summary>Raised when the visitor leaves a node, after its children and hooks (the context as object).</summary>
    event VisitHandler<TNode, object> EndVisitEvent;

    /// <summary>
    /// Within a hook of the node being visited: its children are not visited. <paramref name="inclusive"/>
    /// is kept for the callers that name it; the node itself is still handled (replaced, transformed) either way.
    /// </summary>
    void SkipChildren(bool inclusive = true);

    /// <summary>
    /// Within a hook of the node being visited: nothing more is done for it (no further hooks before its
    /// children, no children, no Visit, AfterChildren, replacement or transformation); the delegates whose
    /// EnterNode ran still get ExitNode.
    /// </summary>
    void SkipCurrent();

    /// <summary>
    /// Ends the walk: no further node is visited and nothing more is done for the nodes being visited (their
    /// entered delegates still get ExitNode; replacements already made stay). <paramref name="inclusive"/> is
    /// kept for the callers that name it.
    /// </summary>
    void Stop(bool inclusive = true);
}

/// <summary>A delegator visitor whose events give the context typed.</summary>
public interface IDelegatorVisitorWithEvents<out TNode, out TContext> : IDelegatorVisitor<TNode>
{
    /// <summary>Raised when the visitor enters a node, before its hooks and children.</summary>
    new event VisitHandler<TNode, TContext> StartVisitEvent;

    /// <summary>Raised when the visitor leaves a node, after its children and hooks.</summary>
    new event VisitHandler<TNode, TContext> EndVisitEvent;
}

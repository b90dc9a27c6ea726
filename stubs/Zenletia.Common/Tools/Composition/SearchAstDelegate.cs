// Replaces SearchAstDelegate<TNode,TContext> of the maker's framework Zenletia.Common.Tools.Composition
// (not in the first commit): the plug-in delegates that look at a tree without changing it (symbol
// loaders, collectors, pre-processing). Every walk calls their hooks on the nodes of type TNode.
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Composition;

/// <summary>
/// A delegate that visits the nodes of type <typeparamref name="TNode"/>. On each, in this order:
/// EnterNode, BeforeChildren, Visit (after the children instead when the walk is
/// <see cref="Traversal.PostOrder"/>), the children, AfterChildren, ExitNode.
/// </summary>
public abstract class SearchAstDelegate<TNode, TContext> : ExtensibleAstDelegate<TNode, TContext>
{
    protected SearchAstDelegate()
    {
    }

    /// <summary>First hook of a node (paired with <see cref="ExitNode"/>).</summary>
    protected virtual void EnterNode(TNode node, TContext ctx)
    {
    }

    /// <summary>Before the children of a node are visited.</summary>
    protected virtual void BeforeChildren(TNode node, TContext ctx)
    {
    }

    /// <summary>The visit of a node.</summary>
    protected virtual void Visit(TNode node, TContext ctx)
    {
    }

    /// <summary>After the children of a node were visited.</summary>
    protected virtual void AfterChildren(TNode node, TContext ctx)
    {
    }

    /// <summary>Last hook of a node.</summary>
    protected virtual void ExitNode(TNode node, TContext ctx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Search;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        local = null;
        return true;
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c); break;
            case VisitorRequest.Visit: Visit(n, c); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c); break;
            case VisitorRequest.ExitNode: ExitNode(n, c); break;
        }
    }
}

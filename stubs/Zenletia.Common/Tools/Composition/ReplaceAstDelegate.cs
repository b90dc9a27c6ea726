// Replaces ReplaceAstDelegate<TNode,TResult,TContext> and ReplaceAstDelegate<TNode,TResult,TContext,
// TLocalContext> of the maker's framework Zenletia.Common.Tools.Composition (not in the first commit): the
// plug-in delegates of the replacers (TransformationVisitors.GetReplacer), which put new nodes in place of
// the nodes of type TNode. (SingleReplaceAstDelegate and MultiReplaceAstDelegate, with NewNode/NewNodes,
// are the product's own bases over these, in 125 Miberia.Snow.Common.)
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Zenletia.Common.Tools.Composition;

/// <summary>
/// A delegate that replaces nodes of type <typeparamref name="TNode"/> by nodes of type <typeparamref name="TResult"/>.
/// When the replacer enters a node it asks <see cref="IsApplicable"/> (with the context's Parent and
/// OriginalNode set); only then are the hooks called, in this order: EnterNode, BeforeChildren, the
/// children, AfterChildren, Replace, ExitNode (Replace right after BeforeChildren, before the children,
/// when the walk is <see cref="Traversal.TopDown"/>). Replace is given the node rebuilt with the
/// replacements of its children (the context's ReplaceState.OriginalNode is the node as it stood) and the
/// replacement of any delegate of higher priority that already replaced it.
/// </summary>
public abstract class ReplaceAstDelegate<TNode, TResult, TContext> : ExtensibleAstDelegate<TNode, TContext>
{
    protected ReplaceAstDelegate()
    {
    }

    /// <summary>Whether the delegate handles <paramref name="node"/> (true by default).</summary>
    protected virtual bool IsApplicable(TNode node, TContext ctx) => true;

    /// <summary>The replacement of <paramref name="node"/>: true when replaced (a null result removes the node).</summary>
    protected virtual bool Replace(TNode node, TContext ctx, out TResult result)
    {
        result = default;
        return false;
    }

    /// <summary>
    /// The replacement of <paramref name="node"/> by several nodes (none: removed) in the list that holds it:
    /// true when replaced. By default the single replacement of <see cref="Replace(TNode, TContext, out TResult)"/>.
    /// </summary>
    protected virtual bool Replace(TNode node, TContext ctx, out TResult[] result)
    {
        if (Replace(node, ctx, out TResult single))
        {
            result = single == null ? Array.Empty<TResult>() : new[] { single };
            return true;
        }
        result = null;
        return false;
    }

    protected virtual void EnterNode(TNode node, TContext ctx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Replace;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        local = null;
        return IsApplicable(Node(node), (TContext)ctx);
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c); break;
            case VisitorRequest.ExitNode: ExitNode(n, c); break;
        }
    }

    internal override bool TryReplace(IAst node, object ctx, object local, out IAst[] results)
    {
        if (Replace(Node(node), (TContext)ctx, out TResult[] many))
        {
            results = ReplaceResults.From(many);
            return true;
        }
        results = null;
        return false;
    }
}

/// <summary>
/// A replace delegate with a local context per node: <see cref="IsApplicable"/> makes it when the node is
/// entered, and the hooks and Replace get it by reference (see <see cref="ReplaceAstDelegate{TNode,TResult,TContext}"/>).
/// </summary>
public abstract class ReplaceAstDelegate<TNode, TResult, TContext, TLocalContext> : ExtensibleAstDelegate<TNode, TContext>
    where TLocalContext : struct
{
    protected ReplaceAstDelegate()
    {
    }

    /// <summary>Whether the delegate handles <paramref name="node"/>, and its local context for it (true by default).</summary>
    protected virtual bool IsApplicable(TNode node, TContext ctx, out TLocalContext localCtx)
    {
        localCtx = default;
        return true;
    }

    /// <summary>The replacement of <paramref name="node"/>: true when replaced (a null result removes the node).</summary>
    protected virtual bool Replace(TNode node, TContext ctx, ref TLocalContext localCtx, out TResult result)
    {
        result = default;
        return false;
    }

    /// <summary>The replacement of <paramref name="node"/> by several nodes (none: removed); by default the single replacement.</summary>
    protected virtual bool Replace(TNode node, TContext ctx, ref TLocalContext localCtx, out TResult[] result)
    {
        if (Replace(node, ctx, ref localCtx, out TResult single))
        {
            result = single == null ? Array.Empty<TResult>() : new[] { single };
            return true;
        }
        result = null;
        return false;
    }

    protected virtual void EnterNode(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void BeforeChildren(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void AfterChildren(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    protected virtual void ExitNode(TNode node, TContext ctx, ref TLocalContext localCtx)
    {
    }

    internal override DelegateKind Kind => DelegateKind.Replace;

    internal override bool Begin(IAst node, object ctx, out object local)
    {
        var applicable = IsApplicable(Node(node), (TContext)ctx, out var localCtx);
        local = new StrongBox<TLocalContext>(localCtx);
        return applicable;
    }

    internal override void Hook(VisitorRequest hook, IAst node, object ctx, object local)
    {
        var n = Node(node);
        var c = (TContext)ctx;
        var box = (StrongBox<TLocalContext>)local;
        switch (hook)
        {
            case VisitorRequest.EnterNode: EnterNode(n, c, ref box.Value); break;
            case VisitorRequest.BeforeChildren: BeforeChildren(n, c, ref box.Value); break;
            case VisitorRequest.AfterChildren: AfterChildren(n, c, ref box.Value); break;
            case VisitorRequest.ExitNode: ExitNode(n, c, ref box.Value); break;
        }
    }

    internal override bool TryReplace(IAst node, object ctx, object local, out IAst[] results)
    {
        var box = (StrongBox<TLocalContext>)local;
        if (Replace(Node(node), (TContext)ctx, ref box.Value, out TResult[] many))
        {
            results = ReplaceResults.From(many);
            return true;
        }
        results = null;
        return false;
    }
}

internal static class ReplaceResults
{
    /// <summary>
    /// The nodes of a replacement (nulls dropped; none for null). A result that is an array of nodes (a
    /// lambda spec's replacement of type SqlStat[], say) stands for those nodes, in its order.
    /// </summary>
    public static IAst[] From<T>(T[] results)
    {
        if (results == null || results.Length == 0)
            return Array.Empty<IAst>();
        var list = new List<IAst>(results.Length);
        foreach (var r in results)
        {
            if (r == null)
                continue;
            if (r is not IAst && r is Array several)
            {
                foreach (var item in several)
                    if (item != null)
                        list.Add(item as IAst ?? throw new InvalidOperationException($"A replacement of type {item.GetType().Name} is not a node."));
                continue;
            }
            list.Add(r as IAst ?? throw new InvalidOperationException($"A replacement of type {r.GetType().Name} is not a node."));
        }
        return list.ToArray();
    }
}

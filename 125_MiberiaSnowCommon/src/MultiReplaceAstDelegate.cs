/*
 * Two abstract bases let a replace delegate swap one AST node for an array of nodes: one works
 * without a per-call context and one with a struct local context. In both, the sealed Replace
 * calls ReplaceNode. When that reports a change and automatic preservation is on, Replace hands
 * the original node's comments to AutoPreserveCommentUtils. Subclasses override NewNodes to supply
 * the nodes, or ReplaceNode to decide whether anything changes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Common;

public abstract class MultiReplaceAstDelegate<TDelegator, TResult, TContext> : BaseReplaceAstDelegate<TDelegator, TResult, TContext> where TDelegator : class, IAst where TResult : class, IAst where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
{
    public override bool PreserveInnerComments
    {
        get
        {
            return false;
        }
    }

    public virtual int NodeToPreserveCommentsIndex
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// Sealed so no subclass can bypass the comment step; custom logic belongs in ReplaceNode or
    /// NewNodes.
    /// </summary>
    protected sealed override bool Replace(TDelegator node, TContext ctx, out TResult[] result)
    {
        var changed = ReplaceNode(node, ctx, out result);
        // Comments are handled only after a reported change, with NodeToPreserveCommentsIndex (0
        // unless overridden) and PreserveInnerComments (false here) passed along.
        if (changed && AutoPreserveComments)
            AutoPreserveCommentUtils.PreserveOriginalComments<TDelegator, TContext, TResult>(node, ctx, result, NodeToPreserveCommentsIndex, PreserveInnerComments);
        return changed;
    }

    protected virtual bool ReplaceNode(TDelegator node, TContext ctx, out TResult[] result)
    {
        // The default reports a change even when NewNodes returns the empty array, so an override
        // of NewNodes alone cannot signal "no change".
        result = NewNodes(node, ctx);
        return true;
    }

    protected virtual TResult[] NewNodes(TDelegator node, TContext ctx)
    {
        return new TResult[0];
    }
}

public abstract class MultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : BaseReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> where TDelegator : class, IAst where TResult : class, IAst where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ISymbolResolverContext, ILocationContext where TLocalContext : struct
{
    public override bool PreserveInnerComments
    {
        get
        {
            return false;
        }
    }

    public virtual int NodeToPreserveCommentsIndex
    {
        get
        {
            return 0;
        }
    }

    protected sealed override bool Replace(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult[] result)
    {
        var changed = this.ReplaceNode(node, ctx, ref localCtx, out result);
        // Here AutoPreserveComments is evaluated against localCtx after ReplaceNode ran, so state
        // that ReplaceNode or NewNodes wrote through the ref parameter decides whether comments
        // are preserved.
        if (changed && AutoPreserveComments(localCtx))
            AutoPreserveCommentUtils.PreserveOriginalComments<TDelegator, TContext, TResult>(node, ctx, result, NodeToPreserveCommentsIndex, PreserveInnerComments);
        return changed;
    }

    protected virtual bool ReplaceNode(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult[] result)
    {
        result = NewNodes(node, ctx, ref localCtx);
        return true;
    }

    protected virtual TResult[] NewNodes(TDelegator node, TContext ctx, ref TLocalContext localCtx)
    {
        return new TResult[0];
    }
}

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.Common;

/// <summary>
/// Class that represents a single replace AST delegate.
/// </summary>
/// <typeparam name="TDelegator">Delegator type.</typeparam>
/// <typeparam name="TResult">Result type.</typeparam>
public abstract class SingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : BaseReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, IAst
    where TResult : class, IAst
    where TContext : Zenletia.Common.Tools.ReplaceState, IReplaceContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, ISymbolResolverContext, ILocationContext
    where TLocalContext : struct
{
    /// <summary>
    /// Replaces the single node by template.
    /// </summary>
    /// <param name="node">Node to replace.</param>
    /// <param name="ctx">Context of replacement. TContext.</param>
    /// <param name="localCtx">Local context per node. TLocalContext.</param>
    /// <param name="result">Result of replacement.</param>
    /// <returns> true if replaced and point transformed.</returns>
    protected sealed override bool Replace(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result)
    {
        // ReplaceNode runs first so that comment preservation and the back-prop id copy below act
        // on the node it produced, never on the original.
        var replaced = ReplaceNode(node, ctx, ref localCtx, out result);

        // Comments are carried over only when a replacement happened and the subclass opts in for
        // this node's local context.
        if (replaced && AutoPreserveComments(localCtx))
        {
            // Passed by ref because preserving comments may hand back a different result node than
            // the one it was given.
            AutoPreserveCommentUtils.PreserveOriginalComments(node, ref result, ctx, PreserveInnerComments);
        }

        // The back-prop id moves to the result only when the original is a SqlExpr that has one
        // and the result is a compound; otherwise the result is left undecorated.
        if (result is ICompound compoundResult && node is SqlExpr sqlExprNode &&
            Decorations.HasBackPropId(sqlExprNode, ctx.CurrentItem.SourceBuilder))
        {
            Decorations.SetBackPropId(
                compoundResult,
                ctx.CurrentItem.SourceBuilder,
                Decorations.GetBackPropId(sqlExprNode, ctx.CurrentItem.SourceBuilder)!);
        }

        return replaced;
    }

    /// <summary>
    /// Replaces a node with the template specified.
    /// </summary>
    /// <param name="node">Node to replace.</param>
    /// <param name="ctx">Context of replacement. TContext.</param>
    /// <param name="localCtx">Local context per node. TLocalContext.</param>
    /// <param name="result">Result of replacement.</param>
    /// <returns> true if replaced and point transformed.</returns>
    [Obsolete(
        "Override NewNode instead. ReplaceNode is deprecated: overriding it bypasses NewNode and the " +
        "standard transform pipeline.")]
    protected virtual bool ReplaceNode(
        TDelegator node,
        TContext ctx,
        ref TLocalContext localCtx,
        out TResult result)
    {
        // The default path always reports a replacement, even when NewNode returns null.
        result = NewNode(node, ctx, ref localCtx);
        return true;
    }
    /// <summary>
    /// Resturns the replaced node by template.
    /// </summary>
    /// <param name="node">Node to replace.</param>
    /// <param name="ctx">Context of replacement. TContext.</param>
    /// <param name="localCtx">Local context per node. TLocalContext.</param>
    /// <returns>TResult.</returns>
    protected virtual TResult NewNode(
        TDelegator node,
        TContext ctx,
        ref TLocalContext localCtx)
    {
        // Returns null when the node is not a TResult, so a subclass whose result type differs
        // from the delegator type must override this.
        return node as TResult;
    }

}

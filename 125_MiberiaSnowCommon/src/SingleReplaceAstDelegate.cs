namespace Miberia.Snow.Common;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;

/// <summary>
/// Less error-prone base for AST replacement delegates that never return multiple nodes.
/// Preserves original comments and BackPropId automatically by default.
/// </summary>
public abstract class SingleReplaceAstDelegate<TDelegator, TResult, TContext>
  : BaseReplaceAstDelegate<TDelegator, TResult, TContext>
  where TDelegator : class, IAst
  where TResult : class, IAst
  where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
{
  /// <summary>
  /// Sealed so every subclass gets comment preservation and BackPropId copying. Comments are
  /// preserved only when a replacement happened and AutoPreserveComments is set.
  /// </summary>
  protected sealed override bool Replace(TDelegator node, TContext ctx, out TResult result)
  {
    var replaced = ReplaceNode(node, ctx, out result);
    if (replaced && AutoPreserveComments)
    {
      AutoPreserveCommentUtils.PreserveOriginalComments(node, ref result, ctx, PreserveInnerComments);
    }

    // Restore the BackPropId on the result so downstream consumers can still access the original AST.
    if (result is ICompound destAst && node is SqlExpr origNode
        && Decorations.HasBackPropId(origNode, ctx.CurrentItem.SourceBuilder))
    {
      Decorations.SetBackPropId(destAst, ctx.CurrentItem.SourceBuilder,
        Decorations.GetBackPropId(origNode, ctx.CurrentItem.SourceBuilder));
    }

    return replaced;
  }

  /// <summary>
  /// Replaces the input node with new ones if needed, this behavior preserve comments of the original input node by default
  /// It's recommended to use <see cref="NewNode"/> instead of override this method.
  /// </summary>
  [Obsolete("Override NewNode instead. ReplaceNode is deprecated: overriding it bypasses NewNode and the standard transform pipeline.")]
  protected virtual bool ReplaceNode(TDelegator node, TContext ctx, out TResult result)
  {
    // The default always reports a replacement, even when NewNode returns the input node
    // unchanged.
    result = NewNode(node, ctx);
    return true;
  }

  /// <summary>
  /// Return the new node to replace the input node.
  /// By default, the input node itself as the result type.
  /// </summary>
  protected virtual TResult NewNode(TDelegator node, TContext ctx)
  {
    // The 'as' cast yields null when the input node is not a TResult, so subclasses with differing
    // types must override this.
    return node as TResult;
  }
}

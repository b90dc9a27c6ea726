using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// A reusable replacer that applies an EWI issue to a node, optionally comments
/// it out when the issue is neither an error nor a warning,
/// and skips the node's children during the traversal.
/// Encapsulates the common pattern found in source-specific
/// <c>*CommentOutTransformer</c> classes.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class BaseCommentOutEwiReplacer<TDelegator, TContext> :
    SingleReplaceAstDelegate<TDelegator, TDelegator, TContext>
    where TDelegator : class, IAst, ICompound
    where TContext : ToSnowContext, IReplaceContext, IExtensibleAstDelegateContext, IEwiProcessorContext
{
    /// <summary>
    /// Returns the EWI issue to apply to the node.
    /// </summary>
    protected abstract IssueName IssueToApply(TDelegator node, TContext ctx);

    /// <summary>
    /// Optional comment position to use when applying the EWI.
    /// The default implementation returns the default <see cref="CommentPos"/> value.
    /// </summary>
    public virtual CommentPos CommentPosition => default(CommentPos);

    /// <summary>
    /// Returns the arguments to pass to the EWI.
    /// The default implementation returns the node type name in upper case.
    /// </summary>
    protected virtual string[] EwiArguments(TDelegator node, TContext ctx) =>
        new string[] { NamingUtils.GetNodeTypeName(node, false).ToUpper() };

    /// <summary>
    /// Skips children during the one-pass traversal by default.
    /// Override this method only in replacers that intentionally visit children.
    /// </summary>
    protected override void BeforeChildren(TDelegator node, TContext ctx)
    {
        base.BeforeChildren(node, ctx);
        // Children are skipped after the base hook runs, so the whole statement is annotated and
        // commented out as one unit rather than per inner node.
        ctx.Visitor.SkipChildren(inclusive: false);
    }

    protected sealed override bool ReplaceNode(
        TDelegator node,
        TContext ctx,
        out TDelegator result)
    {
        // The issue is resolved once and reused for both the decoration and the comment-out
        // decision.
        var issue = IssueToApply(node, ctx);

        result = node;
        // The decoration is added before the hook and before commenting out, so the hook sees an
        // annotated node and the comment text includes the EWI.
        EwiProcessor.AddEwiDecoration(result, ctx, issue, CommentPosition, EwiArguments(node, ctx));

        BeforeNodeReplaced(ref result, ctx);

        // Only issues that are neither warnings nor errors cause the node to be commented out;
        // warnings and errors keep the code active.
        if (!EwiInformationService.IsWarning(issue) && !EwiInformationService.IsError(issue))
        {
            PrettyPrinter.CommentOut(ctx.ItemInstance, result, default);
            // Marks the node so later stages can tell it was commented out.
            Decorations.SetHasCommentOutMarker(result, ctx.ItemInstance);
        }

        // Passes both the original and the result, which are the same instance unless the hook
        // replaced it.
        codeUnitStateHandler?.UpdateCodeUnitContextFlags(node, result, ctx);

        return true;
    }

    /// <summary>
    /// Optional hook invoked after the issue annotation and before
    /// the node is commented out / replaced. Subclasses can override
    /// this method to apply additional node-specific transformations.
    /// </summary>
    protected virtual void BeforeNodeReplaced(ref TDelegator result, TContext ctx)
    {
    }

    /// <summary>
    /// Optional import; EnterNode and ReplaceNode skip it when it is absent.
    /// </summary>
    [Import("Unit", AllowDefault = true)]
    private ISqlCodeUnitStateHandler codeUnitStateHandler;

    [Import(AllowDefault = false)]
    protected IEwiInformationService EwiInformationService { get; set; }

    protected override void EnterNode(TDelegator node, TContext ctx)
    {
        // The code unit is registered before base entry so later handling on this node can find
        // it.
        codeUnitStateHandler?.AddCodeUnit(node, ctx);
        base.EnterNode(node, ctx);
    }
}

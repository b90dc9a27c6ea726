using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using static Miberia.Assessment.AssessmentMode.AssessmentExtensions;
using Miberia.Assessment.AssessmentMode.Model;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Common;

[ExcludeFromCodeCoverage]
/// <summary>
/// A reusable replacer that skips children and leaves the node unchanged.
/// Encapsulates the common pattern found in source-specific
/// <c>*SkipExpressionsReplacer</c>, <c>*SkipReplacer</c> and
/// <c>*FilterForUnknownLanguageReplacer</c> classes.
/// </summary>
/// <remarks>
/// The conversion status is <see cref="AssessmentStatus.NonRelevant"/> by default.
/// Subclasses that need to count the node as unsupported (for
/// <c>STMT_UNSUPPORTED</c>, <c>STMT_UNSUPPORTED_NOT_PORTED</c> or
/// <c>Unknown</c>/<c>FilterForUnknownLanguage</c> scenarios) override
/// <see cref="ConversionStatus"/> accordingly.
/// </remarks>
public abstract class BaseSkipReplacer<TDelegator, TContext> :
    SingleReplaceAstDelegate<TDelegator, TDelegator, TContext>
    where TDelegator : class, IAst, ICompound
    where TContext : ToSnowContext, IReplaceContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// Very high priority so the skip is taken before lower-priority replacers handle the same
    /// node.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Conversion status to use when transforming the node.
    /// Defaults to <see cref="AssessmentStatus.NonRelevant"/>;
    /// override it for unsupported / unknown node handling.
    /// </summary>
    protected virtual AssessmentStatus ConversionStatus => AssessmentStatus.NonRelevant;

    /// <summary>
    /// Skips children during the one-pass traversal so that any inner
    /// expression nested inside the node is ignored.
    /// </summary>
    protected override void BeforeChildren(TDelegator node, TContext ctx)
    {
        // Only descendants are skipped; the node itself is still replaced.
        ctx.Visitor.SkipChildren(inclusive: false);
    }

    protected sealed override bool ReplaceNode(
        TDelegator node,
        TContext ctx,
        out TDelegator result)
    {
        // The status is recorded on the original node, not on the result, so assessment counts
        // follow the source tree.
        ctx.OriginalNode.MarkTransformation(ctx, ConversionStatus);
        // The node is returned unchanged; only its status mark is added.
        result = node;
        return true;
    }
}

/*
 * Postfix version of the default fallback transform. It applies only to nodes the subclass says
 * are not functionally equivalent. Each such node is replaced by DefaultValue, which keeps the
 * node's original comments, gets the pretty-printed node as a block comment above it, and carries
 * an UnsupportedStatement EWI with the node's type name.
 */
using Zenletia.Common.AST;

using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.Transformers;

public abstract class BasePostfixDefaultTransformer<TContext> : BasePostfixTransformAstDelegate<Compound, TContext>
    where TContext : IPostfixTransformContext, IAssessmentContext, IEwiProcessorContext
{
    protected readonly IAssessmentConfigurationProvider ConfigurationProvider;

    /// <summary>
    /// AllowDefault lets composition succeed when no configuration provider is exported, and in
    /// that case the field is null.
    /// </summary>
    [ImportingConstructor]
    protected BasePostfixDefaultTransformer(
       [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider)
    {
        ConfigurationProvider = configurationProvider;
    }

    /// <summary>
    /// Sealed, so subclasses control applicability only through NodeIsFunctionallyEquivalent.
    /// </summary>
    protected sealed override bool IsApplicable(Compound delegator, TContext context)
        => !NodeIsFunctionallyEquivalent(delegator, context);

    protected sealed override bool Transform(Compound node, ref PostfixResult postfixResult, TContext context, out ICompound result)
    {
        // Comments are cut before printing so the block comment is built without them; they are
        // reattached to the default value instead.
        var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

        var blockCommentPrettyPrint = CommonUtils.PrettyPrint(
            node,
            context.CurrentItem.Source.GetLocatorToken());

        result = NodeCommentsUtils.AddOriginalComments(DefaultValue, comments);

        var nodeName = node.Services.GetCompoundName(node.TypeId);
        result = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(blockCommentPrettyPrint, result);

        EwiProcessor.AddEwiDecoration(
            result,
            node,
            context,
            IssueName.UnsupportedStatement,
            CommentPos.Above,
            nodeName);

        // Always reports success: every node that reaches this method is replaced.
        return true;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected abstract bool NodeIsFunctionallyEquivalent(Compound node, TContext ctx);
}

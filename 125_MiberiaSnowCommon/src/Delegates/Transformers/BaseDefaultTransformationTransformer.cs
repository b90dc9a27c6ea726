/*
 * Lowest-priority fallback transform for SQL nodes. A node the subclass deems functionally
 * equivalent in the target language is not rewritten; its children are routed into the target
 * slot. Any other node is replaced by a placeholder made by the subclass. The placeholder carries
 * the node's comments, a pretty-printed copy of the node as a block comment above it, and an EWI
 * decoration naming the issue.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;

using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common.Delegates.Transformers;

public abstract class BaseDefaultTransformationTransformer<TContext> : BaseTransformAstDelegate<Compound, TContext>
    where TContext : PrefixTransformContext, IEwiProcessorContext
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override void Transform(Compound node, IBuilderSlot target, TContext ctx)
    {
        var nodeIsFunctionallyEquivalent = NodeIsFunctionalEquivalent(node, ctx);

        // If node is supported by target language, do not transform the node.
        if (nodeIsFunctionallyEquivalent)
        {
            var newChildren = node.Children();
            foreach (var child in newChildren)
            {
                TargetUtils.SetTarget(child, target, ctx);
            }
        }
        else
        {
            ICompound result;
            // CutNodeComments takes node by ref and may replace it, so the reference is kept here
            // for the EWI to point at the node as it was.
            var originalNode = node;
            var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            result = CreateDefaultPlaceholderNode(comments);
            AddCommentedNodeToPlaceHolder(ref result, node, ctx);
            // GetIssueToApply is virtual, so subclasses can choose a different issue and detail
            // text.
            var (issueName, ewiIssueInfoElement) = GetIssueToApply(node, ctx);

            EwiProcessor.AddEwiDecoration(
                result,
                originalNode,
                ctx,
                issueName,
                CommentPos.Above,
                ewiIssueInfoElement);

            TargetUtils.Add(target, result);
        }
    }

    protected abstract ICompound CreateDefaultPlaceholderNode(
        Dictionary<CommentPos, List<IComment>> comments);

    protected virtual (IssueName, string) GetIssueToApply(Compound node, TContext ctx)
    {
        if (node is SqlFunctionExpr sqlFunctionExpr)
        {
            var identifier = sqlFunctionExpr.GetNodeName();
            // The cast needs the context to implement ISqlCodeUnitTrackerContext, otherwise it
            // throws InvalidCastException. The issue depends on the called name, which also goes
            // back as the EWI detail.
            var issueName = MissingObjectFunctionCallHelper.GetIssueName(identifier, ((ISqlCodeUnitTrackerContext)ctx).CodeUnitInformationHierarchy, ctx.ItemInstance);
            return (issueName, identifier);
        }

        // Any other node gets UnsupportedStatement, with the name of its compound type as the
        // detail.
        return (IssueName.UnsupportedStatement, node.Services.GetCompoundName(node.TypeId));
    }

    private void AddCommentedNodeToPlaceHolder(ref ICompound placeholderNode, ICompound nodeToComment, TContext ctx)
    {
        // The text is pretty-printed from the node after its comments were cut, using the current
        // source's locator token.
        var block = CommonUtils.PrettyPrint(
            nodeToComment,
            ctx.CurrentItem.Source.GetLocatorToken());
        placeholderNode = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(block, placeholderNode);
    }

    protected abstract bool NodeIsFunctionalEquivalent(Compound node, TContext ctx);
}

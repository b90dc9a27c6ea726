/*
 * Two exported delegates, each registered for both "Sy->Snow" and "TSql->Snow", handle
 * checksum-family calls. The Medium-priority one accepts a call only when the decorations record
 * the argument plan UnchangedSourceScalarAggregate, and rebuilds it through RenameToHash. The
 * Lowest-priority one accepts any checksum call, attaches an UnrecognizedFunction issue above it
 * and returns the node unchanged. Its NewNode checks the function kind again instead of trusting
 * IsApplicable alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlChecksumSourceScalarAggregateReplacer : TSqlChecksumFamilyReplacerBase
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // Both tests must hold, so a checksum call with any other recorded plan is left for
            // other replacers.
            return TSqlChecksumFunctionSupport.IsChecksumFunction(node)
                && TSqlDecorations.GetChecksumArgumentPlan(node, ctx.ItemInstance)
                    == TSqlChecksumArgumentPlan.UnchangedSourceScalarAggregate;
        }

        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // The arguments come from the call that GetOriginalChecksumFunction returns for this
            // node and context, not from node's own list, so whatever node's arguments now hold is
            // not used.
            var argumentList = TSqlChecksumFunctionReplacerBase.GetOriginalChecksumFunction(node, ctx).ArgumentList;
            return RenameToHash(node, argumentList, ctx);
        }
    }

    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlChecksumUnsupportedReplacer : TSqlChecksumFamilyReplacerBase
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            return TSqlChecksumFunctionSupport.IsChecksumFunction(node);
        }

        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // A call another replacer of the family already renamed (to HASH) is not marked.
            if (!TSqlChecksumFunctionSupport.IsChecksumFunction(node))
            {
                return node;
            }

            // The name is read in Original format, so the issue text shows the function as it was
            // spelled in the input.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnrecognizedFunction, CommentPos.Above,
                FunctionArgumentUtils.GetFunctionName(node, NameFormat.Original));
            return node;
        }
    }

}

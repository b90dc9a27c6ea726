/*
 * Marks an XACT_STATE comparison that is not made under XACT_ABORT with an unsupported-XACT_STATE
 * issue and leaves the expression itself unchanged. Its priority sits ten below the default level.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;
namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]

    public class TSqlXactStateComparisonUnsupportedReplacer : SingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => default(PriorityLevel) + (-10);

        protected override bool IsApplicable(SqlComparisonOperation node, TSqlToSnowContext context)
        {
            return TSqlEvaluationOperationXactStateReplacer.IsXactStateComparison(node)
                && !TSqlEvaluationOperationXactStateReplacer.ComparesXactStateUnderXactAbort(node, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlComparisonOperation node, TSqlToSnowContext ctx)
        {
            // The issue goes at comment position 2 above the default and is attached to the
            // original node, which is returned as is.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.XactStateUnsupported, default(CommentPos) + 2);
            return node;
        }
       
    }
}

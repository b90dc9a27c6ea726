/*
 * Comments out EXPAND ON clauses with an EWI, but leaves them alone whenever
 * TdFixedIntervalExpander finds a plan for the enclosing SELECT body.
 * TdFixedExpandIntervalSkipReplacer applies the same test. Otherwise a clause qualifies when its
 * interval is missing or is not an anchor, or when that SELECT carries a RESET WHEN decoration.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExpandOnReplacer : BaseCommentOutEwiReplacer<TdExpandOn, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdExpandOn node, T12ToSnowReplacerContext context)
        {
            if (TdFixedIntervalExpander.TryGetPlan(context.GetParents().FirstOfType<Miberia.AnsiSql.AST.SqlSelectBody>(context), context, out _))
            {
                return false;
            }
            return NodeIsPlannedForTheFuture(node) || SelectHasResetWhenClause(context);
        }

        protected override string[] EwiArguments(TdExpandOn node, T12ToSnowReplacerContext ctx)
        {
            // The EWI text names the node's type.
            return new string[] { NamingUtils.GetNodeTypeName(node) };
        }

        protected override IssueName IssueToApply(TdExpandOn node, T12ToSnowReplacerContext ctx)
        {
            // Missing or non-anchor intervals report ExpandOnEwi. An anchored interval only
            // reaches here through RESET WHEN and reports UnsupportedFunction.
            return NodeIsPlannedForTheFuture(node) ? IssueName.ExpandOnEwi : IssueName.UnsupportedFunction;
        }

        private bool NodeIsPlannedForTheFuture(TdExpandOn node)
        {
            return !node.Interval.HasValue || node.Interval.Value.ExpandIntervalExpression is not TdExpandIntervalAnchor;
        }

        private bool SelectHasResetWhenClause(T12ToSnowReplacerContext ctx)
        {
            var sqlSelect = ctx.GetParents().FirstOfType<Miberia.AnsiSql.AST.SqlSelectBody>(ctx);
            return sqlSelect != null && Decorations.GetDecorationSelectHasResetWhenCondition(sqlSelect, ctx.ItemInstance) != null;
        }
    }
}

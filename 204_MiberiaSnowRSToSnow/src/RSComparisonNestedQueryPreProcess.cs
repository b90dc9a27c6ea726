using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Marks each comparison (evaluation operation, IN or BETWEEN predicate) as reading no nested
    /// query; a subquery then clears that mark on the comparisons that enclose it.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSComparisonNestedQueryPreProcess : BaseSearchAstDelegate<SqlExpr, RSToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlExpr node, RSToSnowPreProcessContext ctx)
            => node is SqlSubQuery || IsComparison(node);

        protected override void EnterNodeLogic(SqlExpr node, RSToSnowPreProcessContext ctx)
        {
            // A comparison starts as reading no nested query; only a later subquery below it can
            // clear the mark.
            if (node is not SqlSubQuery)
            {
                node.SetComparisonReadsNoNestedQuery(ctx.ItemInstance, true);
                return;
            }

            // Parents are walked from the nearest one outward, clearing the mark on each enclosing
            // comparison.
            foreach (var candidate in ctx.GetParents())
            {
                if (candidate is not SqlExpr parent || !IsComparison(parent))
                    continue;

                // Once an already-cleared comparison is reached, stop, because the ones enclosing
                // it were cleared by an earlier subquery.
                if (!parent.IsComparisonReadingNoNestedQuery(ctx.ItemInstance))
                    return;

                parent.SetComparisonReadsNoNestedQuery(ctx.ItemInstance, false);
            }
        }

        private static bool IsComparison(SqlExpr node)
            => node is SqlEvaluationOperation or SqlInPredicate or SqlBetweenPredicate;
    }
}

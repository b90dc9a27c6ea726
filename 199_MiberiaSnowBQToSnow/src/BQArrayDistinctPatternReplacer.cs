/*
 * Turns the BigQuery pattern ARRAY(SELECT DISTINCT x FROM UNNEST(arr)) into ARRAY_DISTINCT(arr).
 * IsApplicable and NewNode share one matcher, IsSelectDistinctFromUnnest, which checks the
 * subquery shape and returns the UNNEST argument list. The context flag IsInsideArrayPattern is
 * set when the node is entered and cleared after its children.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArrayDistinctPatternReplacer : SingleReplaceAstDelegate<SqlExprByQuery, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// This replacer is Low, while BQArraySlicePatternReplacer is High; that replacer can also
        /// match DISTINCT over UNNEST when WITH OFFSET and a WHERE clause are present.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlExprByQuery node, BQToSnowContext context)
        {
            return node.Keyword.Kind == Keyword.Array &&
                IsSelectDistinctFromUnnest(node.Subquery, out _);
        }

        protected override void EnterNode(SqlExprByQuery node, BQToSnowContext ctx)
        {
            ctx.IsInsideArrayPattern = true;
        }

        protected override void AfterChildren(SqlExprByQuery node, BQToSnowContext ctx)
        {
            ctx.IsInsideArrayPattern = false;
        }

        protected override SqlExpr NewNode(SqlExprByQuery node, BQToSnowContext ctx)
        {
            // The matcher is run again only to recover the array, and its boolean is ignored
            // because this relies on IsApplicable having accepted the node.
            IsSelectDistinctFromUnnest(node.Subquery, out var array);
            return Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_DISTINCT"), array);
        }

        private bool IsSelectDistinctFromUnnest(
            SqlSubQuery node,
            out SqlArgumentList array)
        {
            array = null;

            if (node.QueryExpression is not SqlSelect select)
            {
                return false;
            }

            var selectBody = select.SelectBody;
            // The select needs exactly one start option and one projected column. That start
            // option must then be DISTINCT and the only FROM item an UNNEST; otherwise no rewrite
            // happens.
            if (selectBody.FromClause == null ||
                selectBody.StartOptions.Count != 1 ||
                selectBody.Columns.Count != 1)
            {
                return false;
            }

            var startOptions = selectBody.StartOptions[0];
            if (startOptions is not SqlSetQuantifierDistinct)
            {
                return false;
            }

            var tables = selectBody.FromClause.Tables;
            if (tables.Count != 1)
            {
                return false;
            }

            var unnest = tables[0] as SqlCollectionDerivedTableFactor;
            if (unnest == null)
            {
                return false;
            }

            array = unnest.UnnestFunction.ArgList;
            return true;
        }
    }
}

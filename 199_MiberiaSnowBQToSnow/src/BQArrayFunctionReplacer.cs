/*
 * Rewrites any BigQuery ARRAY(subquery) into a Snowflake scalar subquery that aggregates the inner
 * rows with ARRAY_AGG. For example, ARRAY(SELECT x FROM t) becomes (SELECT ARRAY_AGG(*) FROM
 * (SELECT x FROM t)). Applicability depends only on the ARRAY keyword, so every node matched by
 * the DISTINCT and slice replacers also matches here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArrayFunctionReplacer : SingleReplaceAstDelegate<SqlExprByQuery, SqlSubQuery, BQToSnowContext>
    {
        private const string Asterisk = "*";

        protected override bool IsApplicable(
            SqlExprByQuery node,
            BQToSnowContext context)
        {
            return node.Keyword.Kind == Keyword.Array;
        }

        protected override SqlSubQuery NewNode(SqlExprByQuery node, BQToSnowContext ctx)
        {
            var arrayArgument = Sql.Argument(Sql.SingleNameExpr(Asterisk));
            var arrayArgList = new List<SqlArgumentBase> { arrayArgument };

            var projections = new List<SqlExpr>
            {
                Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_AGG"), Sql.ArgumentList(arrayArgList))
            };

            // The original subquery becomes the only derived table in the new FROM clause, and
            // ARRAY_AGG collects its rows.
            var fromClause = Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(
                    Sql.DerivedTableFactor(node.Subquery, null)));

            var rest = Sql.SelectBody(
                null,
                projections,
                new List<SqlSelectBodyClause> { fromClause });

            return Sql.SubQuery(
                Sql.Select(rest), true, true);
        }
    }
}

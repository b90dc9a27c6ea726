/*
 * Rewrites an ordered comparison (>, <, >= or <=) between two parenthesised lists of the same
 * length, at least two items each, into a parenthesised AND of item-by-item comparisons using the
 * same operator. IsApplicable checks the operator and the shape of both sides, and NewNode relies
 * on those checks when it casts both sides.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Miberia.Snow.PgToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgExprListComparisonsReplacer : SingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, PgToSnowContext>
    {
        protected override bool IsApplicable(SqlComparisonOperation node, PgToSnowContext context)
        {
            if (ShouldTransformComparisonOperation(node))
            {
                var leftExpr = node.Left as SqlParenthesizedExpr;
                var rightExpr = node.Right as SqlParenthesizedExpr;
                if (leftExpr != null
                    && rightExpr != null
                    && (leftExpr.Expr.Count == rightExpr.Expr.Count))
                {
                    // A count of one is rejected, so a parenthesised scalar such as (a) < (b) is
                    // left as it is.
                    return leftExpr.Expr.Count > 1;
                }
            }
            return false;
        }

        protected override SqlExpr NewNode(SqlComparisonOperation node, PgToSnowContext ctx)
        {
            var leftExpr = (SqlParenthesizedExpr)node.Left;
            var rightExpr = (SqlParenthesizedExpr)node.Right;
            // Zip pairs the items by position, and node.Copy keeps the original operator, so (a,
            // b) < (c, d) gives a < c and b < d.
            var expressions = leftExpr.Expr.Zip(rightExpr.Expr, (expr1, expr2) => node.Copy(expr1, expr2)).ToList();
            SqlExpr result = expressions.First();
            // The fold nests to the left, so three pairs give And(And(p1, p2), p3).
            result = expressions.Skip(1)
                                .Aggregate(result,
                                           (current, expr) => Sql.And(current, expr));
            return Sql.ParenthesizedExpr(new List<SqlExpr> { result });
        }

        private static bool ShouldTransformComparisonOperation(SqlComparisonOperation node)
        {
            return node switch {
                SqlGt  => true,
                SqlLt  => true,
                SqlGtEq  => true,
                SqlLtEq  => true,
                _  => false
            };
        }
    }
}

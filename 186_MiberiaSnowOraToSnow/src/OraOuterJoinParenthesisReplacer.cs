/*
 * Removes the parentheses around a single literal TRUE when the parenthesized node has an
 * outer-join child; other parenthesized expressions come back unchanged.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public class OraOuterJoinParenthesisReplacer : OraSingleReplaceAstDelegate<SqlParenthesizedExpr, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlParenthesizedExpr node, OraToSnowContext context)
        {
            // Only single-element parentheses qualify, so lists such as (a, b) are never touched.
            return node.Expr.Count == 1 && SelectOuterJoinTransformationUtils.ChildIsOuterJoin(node, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlParenthesizedExpr node, OraToSnowContext ctx)
        {
            SqlExpr newNode;

            if (SelectOuterJoinTransformationUtils.IsExprLiteralTrue(node.Expr.First))
            {
                newNode = node.Expr.First;
            }
            else
            {
                newNode = node;
            }

            return newNode;
        }
    }
}

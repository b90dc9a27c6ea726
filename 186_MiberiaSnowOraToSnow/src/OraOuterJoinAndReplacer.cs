/*
 * Simplifies AND expressions by dropping operands that IsExprLiteralTrue treats as literal TRUE;
 * AND nodes without such operands come back unchanged.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraOuterJoinAndReplacer : OraSingleReplaceAstDelegate<SqlAnd, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlAnd node, OraToSnowContext context)
        {
            // Accepts every AND node; NewNode returns the node itself when no operand is literal
            // TRUE.
            return true;
        }

        protected override SqlExpr NewNode(SqlAnd node, OraToSnowContext ctx)
        {
            SqlExpr transformedExpr;

            // For example, TRUE AND TRUE becomes a new TRUE literal, x = 1 AND TRUE becomes x = 1,
            // and TRUE AND x = 1 becomes x = 1.
            if (SelectOuterJoinTransformationUtils.IsExprLiteralTrue(node.Left) && SelectOuterJoinTransformationUtils.IsExprLiteralTrue(node.Right))
            {
                transformedExpr = Sql.LiteralExpr(LiteralValue.True);
            }
            else if (SelectOuterJoinTransformationUtils.IsExprLiteralTrue(node.Right))
            {
                transformedExpr = node.Left;
            }
            else if (SelectOuterJoinTransformationUtils.IsExprLiteralTrue(node.Left))
            {
                transformedExpr = node.Right;
            }
            else
            {
                transformedExpr = node;
            }

            return transformedExpr;
        }
    }
}

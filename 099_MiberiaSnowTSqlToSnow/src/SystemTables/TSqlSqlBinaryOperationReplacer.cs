/*
 * Collapses a binary operation in which either operand is marked for removal, so that only the
 * surviving operand is kept.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSqlBinaryOperationReplacer : TSqlSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlBinaryOperation node, TSqlToSnowContext ctx)
    {
        return node.Right.GetShouldNodeBeRemoved(ctx.ItemInstance)
            || node.Left.GetShouldNodeBeRemoved(ctx.ItemInstance);
    }

    protected override SqlExpr NewNode(SqlBinaryOperation node, TSqlToSnowContext ctx)
    {
        // The right-side mark is also checked on the pre-rewrite node, since a rebuilt node may
        // have lost it. When both operands are marked, the left is kept.
        if (node.Right.GetShouldNodeBeRemoved(ctx.ItemInstance)
            || (ctx.OriginalNode is SqlBinaryOperation origin && origin.Right.GetShouldNodeBeRemoved(ctx.ItemInstance)))
        {
            return node.Left;
        }

        // Reached when only the left operand is marked.
        return node.Right;
    }
}

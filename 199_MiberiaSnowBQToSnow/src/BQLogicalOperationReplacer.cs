/*
 * Rewrites logical OR and AND operations into two-argument BITOR and BITAND function calls,
 * keeping the left and right operands in order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQLogicalOperationReplacer : SingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, BQToSnowContext>
{
    protected override bool IsApplicable(SqlCalculationOperation node, BQToSnowContext context)
    {
        // Any other SqlCalculationOperation is left as it is.
        return node is SqlLogicalOr || node is SqlLogicalAnd;
    }

    protected override SqlExpr NewNode(SqlCalculationOperation node, BQToSnowContext ctx)
    {
        // For example, a OR b becomes BITOR(a, b).
        var columnName = node is SqlLogicalOr ? "BITOR" : "BITAND";
        SqlExpr bitOperationExpr = Sql.FunctionExpr(Sql.SingleNameExpr(columnName), Sql.ArgumentList(Sql.Argument(node.Left), Sql.Argument(node.Right)));
        return bitOperationExpr;
    }
}

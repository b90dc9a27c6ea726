/*
 * Rewrites a PRECEDES comparison between periods into the native PERIOD_PRECEDES(left, right)
 * call, keeping the operand order.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodPrecedesReplacer : TdSingleReplaceAstDelegate<
    SqlPeriodPrecedesExpression, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlPeriodPrecedesExpression node, T12ToSnowReplacerContext context)
    {
        // Both the period datatype flag and the base class check must hold.
        return context.UsePeriodDatatype && base.IsApplicable(node, context);
    }

    protected override SqlExpr NewNode(SqlPeriodPrecedesExpression node, T12ToSnowReplacerContext ctx)
    {
        return TdPeriodOperatorsHelper.BuildNativePredicate(
            node.Left,
            node.Right,
            "PERIOD_PRECEDES");
    }
}

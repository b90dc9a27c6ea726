/*
 * With the period datatype enabled, replaces an IMMEDIATELY PRECEDES period comparison with a
 * native predicate built by TdPeriodOperatorsHelper from the left and right operands.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Native PERIOD_IMMEDIATELY_PRECEDES emitter. Fires only when
/// <see cref="T12ToSnowReplacerContext.UsePeriodDatatype"/> is true.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodImmediatelyPrecedesReplacer : TdSingleReplaceAstDelegate<SqlPeriodImPrecedesExpression, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlPeriodImPrecedesExpression node, T12ToSnowReplacerContext context)
    {
        // With the flag off this replacer declines before the base check runs.
        return context.UsePeriodDatatype && base.IsApplicable(node, context);
    }

    protected override SqlExpr NewNode(SqlPeriodImPrecedesExpression node, T12ToSnowReplacerContext ctx)
    {
        // Operand order is kept because immediately-precedes is not symmetric, so swapping the
        // operands would change the result.
        return TdPeriodOperatorsHelper.BuildNativePredicate(node.Left, node.Right, "PERIOD_IMMEDIATELY_PRECEDES");
    }
}

/*
 * Turns SUCCEEDS comparisons into a native PERIOD_SUCCEEDS predicate built from the same two
 * operands, but only when the period datatype is kept.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodSucceedsReplacer
    : TdSingleReplaceAstDelegate<SqlPeriodSucceedsExpression, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlPeriodSucceedsExpression node, T12ToSnowReplacerContext context)
    {
        // Adds the datatype check on top of the base test; with the datatype off, the base test is
        // not evaluated and this delegate leaves the node alone.
        return context.UsePeriodDatatype && base.IsApplicable(node, context);
    }

    protected override SqlExpr NewNode(SqlPeriodSucceedsExpression node, T12ToSnowReplacerContext ctx)
    {
        return TdPeriodOperatorsHelper.BuildNativePredicate(node.Left, node.Right, "PERIOD_SUCCEEDS");
    }
}

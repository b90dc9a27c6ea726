/*
 * Rewrites P_INTERSECT expressions between two periods for the Snow target. It chooses between a
 * native predicate and a helper-built replacement depending on whether the period datatype is
 * kept.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPIntersectReplacer
    : TdSingleReplaceAstDelegate<TdPIntersectExpr, SqlExpr, T12ToSnowReplacerContext>
{
    private const string FunctionName = "PERIOD_INTERSECT_UDF";
    private const string ErrorMessage = "THE P_INTERSECT OPERATOR FOR SPLIT PERIOD DATA TYPES";

    protected override SqlExpr NewNode(TdPIntersectExpr node, T12ToSnowReplacerContext ctx)
    {
        // With the period datatype on, both operands go straight into a native PERIOD_INTERSECT
        // predicate. Otherwise the helper receives the UDF name, the message text and the
        // EwiProcessor.
        if (ctx.UsePeriodDatatype)
        {
            return TdPeriodOperatorsHelper.BuildNativePredicate(node.Left, node.Right, "PERIOD_INTERSECT");
        }

        return TdPeriodOperatorsHelper.ReplaceNode<TdPIntersectExpr>(
            node,
            node.Left,
            node.Right,
            ctx,
            FunctionName,
            ErrorMessage,
            EwiProcessor);
    }
}

/*
 * Plus counterpart of the datetime minus replacer for Snowflake Scripting UDFs. It hooks the base
 * class's datetime-sum step and emits SnowScriptUdfDatetimeArithmetic.Build with subtract false
 * when the resolved types are datetime operands and both sides pass IsReadTwiceSafe.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatetimePlusInSnowScriptUdfReplacer : TSqlPlusReplacer
{
    public override PriorityLevel SCPriority => PriorityLevel.UDFRefactorPriority;

    protected override bool IsApplicable(SqlPlus node, TSqlToSnowContext context) =>
        context.IsUdfUseInSnowScriptUDF && base.IsApplicable(node, context);

    protected override SqlExpr ReplaceDatetimeSum(
        SqlPlus node,
        SqlType leftType,
        SqlType rightType,
        TSqlToSnowContext ctx)
    {
        // The base class supplies the types already resolved, so no GetSourceType lookup is needed
        // here; any failing check defers to the base datetime sum.
        if (SnowScriptUdfDatetimeArithmetic.AreDatetimeOperands(leftType, rightType)
            && SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.Left)
            && SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.Right))
        {
            return SnowScriptUdfDatetimeArithmetic.Build(node.Left, node.Right, subtract: false);
        }

        return base.ReplaceDatetimeSum(node, leftType, rightType, ctx);
    }
}

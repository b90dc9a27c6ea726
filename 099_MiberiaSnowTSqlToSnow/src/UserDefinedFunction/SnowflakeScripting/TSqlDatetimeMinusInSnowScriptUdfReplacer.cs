/*
 * Replaces T-SQL datetime subtraction inside a Snowflake Scripting UDF with
 * SnowScriptUdfDatetimeArithmetic.Build. It applies only when the context flags such a UDF, both
 * operand types resolve, AreDatetimeOperands accepts them and both operands pass IsReadTwiceSafe;
 * otherwise the base minus replacer handles the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatetimeMinusInSnowScriptUdfReplacer : TSqlMinusReplacer
{
    public override PriorityLevel SCPriority => PriorityLevel.UDFRefactorPriority;

    protected override bool IsApplicable(SqlMinus node, TSqlToSnowContext context)
    {
        if (!context.IsUdfUseInSnowScriptUDF || !base.IsApplicable(node, context))
            return false;

        // A null from GetSourceType means the operand type could not be resolved, and the node is
        // then rejected.
        var left = SnowScriptUdfDatetimeArithmetic.GetSourceType(node.Left, context);
        var right = SnowScriptUdfDatetimeArithmetic.GetSourceType(node.Right, context);
        return left is not null
               && right is not null
               && SnowScriptUdfDatetimeArithmetic.AreDatetimeOperands(left.Value, right.Value)
               && SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.Left) &&
               SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.Right);
    }

    protected override SqlExpr NewNode(SqlMinus node, TSqlToSnowContext ctx)
    {
        // Rechecks the operand condition from IsApplicable, so a node failing it still gets the
        // base rewrite.
        if (!SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.Left) ||
            !SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.Right))
        {
            return base.NewNode(node, ctx);
        }

        return SnowScriptUdfDatetimeArithmetic.Build(node.Left, node.Right, subtract: true);
    }
}

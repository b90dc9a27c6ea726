using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Replacer for the <c>CONVERT</c> function to <c>DATE</c> in SnowflakeScripting UDFs whose operand
/// holds an <c>STR</c> result. The converted operand has the spaces around its date separators
/// removed and is trimmed before the cast.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlConvertStrTextToDateInSnowScriptUdfReplacer : TSqlConvertFunctionReplacer
{
    /// <summary>
    /// Max priority so this runs ahead of the general CONVERT replacer for the same call.
    /// </summary>
    public override PriorityLevel SCPriority { get; } = PriorityLevel.NewElementMaxPriority;

    /// <summary>
    /// Matches one of / . - together with any spaces on either side; the separator is kept in group
    /// 1.
    /// </summary>
    private const string PaddedSeparator = @" *([/.-]) *";
    private const string Separator = @"\1";

    /// <summary>
    /// Applies only when the analysis marked the operand as holding an STR result.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        context.IsUdfUseInSnowScriptUDF
        && SnowScriptUdfStrTextConsumer.IsTrimmedDateConversion(node)
        && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr is not null
        && TSqlStrTextConsumerDecorations.DateConversionOperandContainsStr(node, context.ItemInstance)
        && base.IsApplicable(node, context);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var converted = base.NewNode(node, ctx);

        // When the base conversion did not yield a cast over a plain operand, its output is
        // returned unchanged.
        if (converted is not SqlCastSpecification { CastOperand.Operand: { HasValue1: true } operandChoice } convert)
            return converted;
        var operand = operandChoice.Value1;

        // The spaces around the date separators are removed and the result is trimmed.
        var underscoreMarkedAsLiteral = Sql.LiteralExpr((SqlLiteral)PaddedSeparator);
        // Example: '2020 - 01 - 05' becomes '2020-01-05' after the replace, and TRIM removes the
        // leading padding STR adds.
        var trimmed = TSqlFunctionCallBuilder.Call("TRIM", TSqlFunctionCallBuilder.Call("REGEXP_REPLACE", operand, underscoreMarkedAsLiteral, SnowScriptUdfHelperInlineExpr.ScriptingLiteral(Separator)));

        return Sql.CastSpecification(Sql.CastOperand(trimmed), convert.Target);
    }
}

using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Handles conversion of BigQuery's FORMAT_TIMESTAMP function to Snowflake's TO_CHAR.
/// 
/// Transformations handled:
/// 1. BQ:      FORMAT_TIMESTAMP('%Y-%m-%d %H:%M:%S', timestamp_col)
///    SF:      TO_CHAR(timestamp_col, 'YYYY-MM-DD HH24:MI:SS')
///
/// 2. BQ:      FORMAT_TIMESTAMP('%Y-%m-%d %H:%M:%S', ts, 'America/New_York')
///    SF:      TO_CHAR(CONVERT_TIMEZONE('America/New_York', ts), 'YYYY-MM-DD HH24:MI:SS')
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFormatTimestampReplacer : BaseFormatTypeReplacer<BQToSnowContext>
{
    private const int TwoArgs = 2;
    private const int ThreeArgs = 3;

    protected override object SelectionKey => "FORMAT_TIMESTAMP";

    /// <summary>
    /// The format must be a literal so it can be translated into a Snowflake pattern.
    /// </summary>
    protected override bool ValidateFunctionCondition(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        var argCount = node.ArgumentList.Arguments.Count;
        return (argCount is TwoArgs or ThreeArgs)
            && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[FormatPosition]) is SqlLiteralExpr;
    }

    protected override SqlArgumentBase GetFormatArgument(Sequence<SqlArgumentBase, SqlComma> arguments) => arguments.First;

    protected override IToCharFormatTransformationsInformationProvider GetCharFormatTransformationsInformationProvider() => new BQToCharTimestampFormatInformationProvider();

    /// <summary>
    /// When a timezone argument is present, uses Snowflake's
    /// CONVERT_TIMEZONE(timezone, expression) instead of the default unary timezone behavior.
    /// </summary>
    protected override SqlArgumentBase GetExpressionValueArgument(Sequence<SqlArgumentBase, SqlComma> arguments)
    {
        // With a timezone, the value becomes CONVERT_TIMEZONE(tz, ts); the two arguments are
        // swapped from BigQuery's order.
        if (arguments.Count == ThreeArgs)
        {
            var expression = arguments[1];
            var timezone = arguments[2];
            return Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("CONVERT_TIMEZONE"), Sql.ArgumentList([timezone, expression])));

        }

        // Without a timezone, the second argument is the timestamp and is passed unchanged.
        return (SqlArgument)arguments[1];
    }

    /// <summary>
    /// Any value type is accepted; only the argument count and literal format limit this rule.
    /// </summary>
    protected override bool CheckArgumentDataType(SqlFunctionExpr node, BQToSnowContext context) => true;
}

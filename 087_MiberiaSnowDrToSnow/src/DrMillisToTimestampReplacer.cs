using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Rewrites Druid's MILLIS_TO_TIMESTAMP(long) through the shared millisecond-to-timestamp
///   builder, so Snowflake reproduces the timestamp returned by the Druid function.
///   If the argument is not a plain expression the call is left unchanged.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrMillisToTimestampReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    private const int ValuePosition = 0;

    protected override object SelectionKey => "MILLIS_TO_TIMESTAMP";

    protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context) =>
        node.ArgumentList.Arguments.Count == 1;

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // Only reachable with exactly one argument, guaranteed by IsApplicable.
        var millisArg = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[ValuePosition]);
        // When the argument has no plain expression the original call is returned without any
        // marker.
        if (millisArg is null)
        {
            return node;
        }

        // The replacement is built entirely by the shared builder; the original node is discarded.
        return DrFunctionCallBuilder.MillisToTimestamp(millisArg);
    }
}

/*
 * Rewrites PARSE_TIMESTAMP with two or three arguments, provided its format is a literal. A
 * non-literal format leaves the node unchanged and flags it. With two arguments the result is
 * TO_TIMESTAMP_TZ(value, converted format). With a third time-zone argument, the value is parsed
 * with TO_TIMESTAMP_NTZ. It is then passed to CONVERT_TIMEZONE(zone, 'UTC', ...), cast to
 * TIMESTAMP_TZ and flagged as possibly behaving differently. Unlike the other parse rewrites, this
 * one raises no warning for unsupported format elements.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQParseTimestampReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    private const string FormatParameter = "format_string";
    protected override object SelectionKey => "PARSE_TIMESTAMP";

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        int argumentCount = node.ArgumentList.Arguments.Count;
        // Other counts, such as a single argument or four, are not handled by this delegate.
        return argumentCount == 2 || argumentCount == 3;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        SqlArgumentBase formatArg = arguments[0];
        SqlArgumentBase valueArg = arguments[1];

        if (FunctionArgumentUtils.GetExpression(formatArg) is not SqlLiteralExpr)
        {
            // The node is returned as it was, with only the issue comment added.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ParameterIsNotALiteralValue, CommentPos.Right, [FormatParameter]);
            return node;
        }

        // The literal check above means TranslateFormatArg always receives a literal here.
        SqlExpr transformedFormat = TranslateFormatArg(FunctionArgumentUtils.GetExpression(formatArg));

        if (arguments.Count == 2)
        {
            return BuildTimestampFunction(
                "TO_TIMESTAMP_TZ",
                FunctionArgumentUtils.GetExpression(valueArg),
                transformedFormat);
        }

        SqlArgumentBase timezoneArg = arguments[2];

        SqlFunctionExpr ntzFunction = BuildTimestampFunction(
            "TO_TIMESTAMP_NTZ",
            FunctionArgumentUtils.GetExpression(valueArg),
            transformedFormat);

        // CONVERT_TIMEZONE(source, target, value) reads the parsed wall-clock time as being in the
        // given zone and converts it to UTC. For example, '10:00' with 'America/New_York' becomes
        // 15:00 UTC in winter.
        var convertArgs = new List<SqlArgumentBase>
        {
            Sql.Argument(FunctionArgumentUtils.GetExpression(timezoneArg)),
            Sql.Argument(Sql.LiteralExpr("UTC")),
            Sql.Argument(ntzFunction)
        };

        SqlFunctionExpr convertTzFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr("CONVERT_TIMEZONE"),
            Sql.ArgumentList(convertArgs));

        SqlExplicitCast result = Sql.ExplicitCast(
            convertTzFunction,
            Sql.DateTimeType(Sf.TimestampTZ()));

        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.FunctionSupportedButMayHaveFunctionalDifferences, CommentPos.Right);
        return result;
    }

    private static SqlExpr TranslateFormatArg(SqlExpr formatExpr)
    {
        // Non-literal expressions pass through unchanged.
        if (formatExpr is not SqlLiteralExpr literalExpr) return formatExpr;

        string logicFormat = literalExpr.Literal.Text;

        var provider = new BQParseDateFormatInformationProvider();

        // A new provider is created on each call.
        string transformedFormat = FormatTransformer.TransformFormat(logicFormat, provider, false);

        return Sql.LiteralExpr(transformedFormat);
    }

    private static SqlFunctionExpr BuildTimestampFunction(string functionName, SqlExpr valueExpr, SqlExpr formatExpr)
    {
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(valueExpr),
            Sql.Argument(formatExpr)
        };

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(args));
    }
}

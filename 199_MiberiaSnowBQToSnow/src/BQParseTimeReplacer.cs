/*
 * Rewrites a two-argument PARSE_TIME(format, value) into TO_TIME(value, converted format). If the
 * format is not a literal, the original node is returned unchanged and flagged as needing a
 * literal format_string. Otherwise the format is checked for unsupported elements and converted
 * with a parse-date format provider. Any warning is attached to the new call and quotes the format
 * without its quotes.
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
public class BQParseTimeReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
{
    private const int ArgumentsListSize = 2;
    private const int FormatPosition = 0;
    private const int ValuePosition = 1;
    private const string FormatParameter = "format_string";


    protected override object SelectionKey => "PARSE_TIME";

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // Only the count is checked here, and the literal check happens in NewNode. A non-literal
        // format still reaches NewNode and gets an issue instead of being skipped.
        return node.ArgumentList.Arguments.Count == ArgumentsListSize;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        Sequence<SqlArgumentBase, SqlComma> arguments = node.ArgumentList.Arguments;
        SqlArgumentBase formatArg = arguments[FormatPosition];
        SqlArgumentBase valueArg = arguments[ValuePosition];

        if (FunctionArgumentUtils.GetExpression(formatArg) is not SqlLiteralExpr)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ParameterIsNotALiteralValue, CommentPos.Right, new[] { FormatParameter });
            return node;
        }

        string format = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);
        var formatProvider = new BQParseDateFormatInformationProvider();
        // The check runs on the original format before conversion.
        var hasUnsupportedElements = FormatTransformer.HasUnsupportedFormatElements(format, formatProvider);
        string transformedFormat = FormatTransformer.TransformFormat(format, formatProvider, false);

        SqlLiteralExpr formatLiteral = Sql.LiteralExpr(transformedFormat);

        var newArguments = new List<SqlArgumentBase>
        {
            valueArg, // value
            Sql.Argument(formatLiteral)// custom format
        };

        // The call is built fresh rather than copied from the original node, with the arguments
        // swapped into value-then-format order.
        SqlFunctionExpr copy = Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_TIME"),
            Sql.ArgumentList(newArguments));

        if (hasUnsupportedElements)
        {
            EwiProcessor.AddEwiDecoration(copy, ctx.OriginalNode, ctx, IssueName.FormatSpecifierNotSupported, CommentPos.Right, new[] { format.RemoveQuotes() });
        }
        return copy;
    }
}

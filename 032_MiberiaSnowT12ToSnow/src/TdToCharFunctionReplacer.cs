using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow;
/// <summary>
/// Implements conversion for Teradata TO_CHAR function into Snowflake
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToCharFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
{
    private static readonly HashSet<SqlType> datetimeTypes = [
        SqlType.Date,
        SqlType.Timestamp,
        SqlType.Timestamptz
    ];
    private static readonly HashSet<SqlType> numericTypes = [
        SqlType.Number,
        SqlType.Integer,
        SqlType.Integer,
        SqlType.Int,
        SqlType.Int,
        SqlType.Int8,
        SqlType.Smallint,
        SqlType.Smallint,
        SqlType.Tinyint,
    ];
    private static readonly SqlEmit sql = SqlEmit.Instance;
    /// <summary>
    /// Teradata FORMAT values that match Snowflake's default TO_CHAR text for timestamps.
    /// Used to omit the NORVEVEX warning/decoration when the conversion is faithful.
    /// </summary>
    private static readonly Regex SnowflakeEquivalentTimestampToCharFormat =
        new Regex(
            @"^YYYY-MM-DD HH24:MI:SS(?:\.FF[1-6])?$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    /// <inheritdoc />
    protected override object SelectionKey => SnowflakeFunctionNames.ToChar;

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // The name is reset to plain TO_CHAR, and every later branch works on this copy, not on
        // the input node.
        SqlFunctionExpr result = node.Copy(sql.SingleNameExpr("TO_CHAR"), null, ctx);

        SqlExpr returnNode;
        var arguments = node.ArgumentList.Arguments;
        // With a single argument there is no format to adapt, so type resolution is skipped and
        // the type stays null.
        bool passOnlyFirstArgument = arguments.Count == 1;

        // the conversion depends on the type of the first argument
        SqlSymbolType firstArgType = passOnlyFirstArgument ? null : TdTypeSolver.Instance.GetType(arguments.First.GetExpression(), key => ctx.SymbolResolver.GetSymbol(key), null, false);

        // When the type cannot be resolved, the call falls back to dropping a third argument, as
        // for unknown types.
        if (firstArgType is not null)
        {
            if (datetimeTypes.Contains(firstArgType.Value))
                returnNode = ConvertDateTimeCase(result, ctx);
            else if (numericTypes.Contains(firstArgType.Value))
                returnNode = ConvertNumericCase(result, ctx);
            else
                returnNode = RemoveThirdParameterIfPresent(result);
        }
        else
            returnNode = RemoveThirdParameterIfPresent(result);

        // Omit the warning where the Teradata FORMAT matches Snowflake's default timestamp text.
        if (!OmitsToCharFormatNorvevex(node, firstArgType))
            EwiProcessor.AddEwiDecoration(returnNode, ctx, IssueName.Norvevex2181_ToCharFormatVarargsDoesNotMatchVariableType, CommentPos.AfterStmt);

        // The warning is attached to the returned node, so it goes with whatever replaced the
        // call.
        return returnNode;
    }

    /// <summary>
    /// True when the FORMAT argument is a literal matching Snowflake's default timestamp text
    /// and the first argument is not numeric.
    /// </summary>
    private static bool OmitsToCharFormatNorvevex(SqlFunctionExpr node, SqlSymbolType firstArgType)
    {
        // Numeric first arguments always keep the warning, even when the format text matches the
        // timestamp pattern.
        if (firstArgType is not null && numericTypes.Contains(firstArgType.Value))
            return false;
        if (node.ArgumentList.Arguments.Count != 2)
            return false;
        if (node.ArgumentList.Arguments[1].GetExpression() is not SqlLiteralExpr formatArg)
            return false;
        // The quotes are stripped so the anchored pattern tests only the format itself; for
        // example 'YYYY-MM-DD HH24:MI:SS.FF3' matches.
        var formatText = formatArg.Literal.Text.Trim('\'');
        return SnowflakeEquivalentTimestampToCharFormat.IsMatch(formatText);
    }

    /// <summary>
    /// Converts a datetime case to a TO_CHAR statement with a compatible format.
    /// </summary>
    private SqlExpr ConvertDateTimeCase(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        SqlExpr returnNode = node;
        var arguments = node.ArgumentList.Arguments;
        // formatArgs last arg is assumed to be format always because when there are more we are sending NORVEVEX
        if (arguments.Last.GetExpression() is SqlLiteralExpr formatArg)
        {
            // Only a literal format can be rewritten; a computed format leaves the call as it is.
            // A TO_CHAR format's blanks are separators and are kept (only a FORMAT phrase's are dropped).
            returnNode = FormatTransformer.TransformFormat(
                formatArg.Literal.Text.Trim('\'').ToUpperInvariant(),
                arguments.First,
                new TdToCharDatetimeFormatInformationProvider(),
                context,
                removeWhiteSpaces: false);
        }
        return returnNode;
    }

    /// <summary>
    /// Converts a numeric conversion into a new conversion.
    /// </summary>
    private SqlExpr ConvertNumericCase(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        var arguments = node.ArgumentList.Arguments;
        // A third argument is read only when there are exactly three; with two, the format
        // conversion gets a null FMTEL.
        bool isValidFormatArgument = arguments.Count == 3;

        // This assumes at least two arguments, which holds because numeric types are only resolved
        // when there is more than one.
        if (arguments[1].GetExpression() is SqlLiteralExpr formatArgument)
        {
            var format = formatArgument.Literal.Text.Trim('\'');
            string fmTel = null;

            // Get third argument because that one is the one that contains FMTEL
            if (isValidFormatArgument)
            {
                // We can pass third argument always in numeric function, because it should be valid for Snowflake
                // But for transform we need that one
                if (arguments[2].GetExpression() is SqlLiteralExpr lastArgument)
                {
                    // The FMTEL text is passed with its quotes, unlike the format, which is
                    // trimmed above.
                    fmTel = lastArgument.Literal.Text;
                }
            }
           
            return NumberFormatArgConversionUtils.Instance.ConvertFormatArg(arguments[0], format, context, fmTel);
        }
        return RemoveThirdParameterIfPresent(node);
    }

    /// <summary>
    /// Removes parameter from third position when is present.
    /// </summary>
    private SqlExpr RemoveThirdParameterIfPresent(SqlFunctionExpr node)
    {
        var arguments = node.ArgumentList.Arguments;
        var result = node;
        // Snowflake TO_CHAR takes at most two arguments, so the third is dropped and the first two
        // are kept in order.
        if (arguments.Count == 3)
        {
            List<SqlArgumentBase> newArg = [
                arguments[0],
                arguments[1]
            ];
            result = node.Copy(null, sql.ArgumentList(newArg));
        }
        return result;
    }
}

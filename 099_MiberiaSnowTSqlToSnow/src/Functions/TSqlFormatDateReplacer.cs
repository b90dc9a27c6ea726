/*
 * Converts T-SQL FORMAT calls that format date/time values into Snowflake TO_CHAR calls. This
 * applies to two-argument calls, or to three-argument calls whose culture is en-US.
 * ValidateFunctionCondition decides whether a call is handled. NewNode first tries a one-character
 * standard format through the provider's StandardFormats mapping and otherwise falls back to the
 * base conversion. A non-literal format goes straight to the base conversion. When a new node was
 * produced, the original format is matched against ambiguous-element patterns, and at most one
 * datetime-conversion issue is attached.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces FORMAT function with TO_VARCHAR or TO_CHAR when the format parameter is a standard date pattern
/// </summary>
[System.ComponentModel.Composition.Export($"{SourceLanguages.TSql}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
[System.ComponentModel.Composition.Export($"{SourceLanguages.Sy}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
public class TSqlFormatDateReplacer : BaseFormatTypeReplacer<TSqlToSnowContext>
{
    private const int ExpectedArgumentCount = 2;
    private const string DefaultCulture = "en-US";
    /// <summary>
    /// These are checked in this order, and the first specifier whose pattern matches ends the
    /// scan, so at most one issue is added.
    /// </summary>
    private static readonly string[] NorvevexFormatSpecifiers = ["FFFFFFF", "FFFFFF", "FFFFF", "FFFF", "FFF", "FF", "F", "z"];

    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    protected override object SelectionKey => "FORMAT";
    protected override string FormatParameter => "format";
    /// <summary>
    /// Zero-based index of the format in FORMAT(value, format[, culture]).
    /// </summary>
    protected override int FormatPosition => 1;

    protected override bool ValidateFunctionCondition(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Both checks must hold: an accepted argument count and culture, and some sign that the
        // call formats a date/time.
        return HasSupportedArguments(node) && IsLiteralFormatForDateTime(node, ctx);
    }

    protected override bool IsFormatArgumentNonLiteral(SqlFunctionExpr node)
    {
        var formatArgument = node.ArgumentList.Arguments[1].GetExpression();
        return formatArgument is not SqlLiteralExpr;
    }

    protected override SqlArgumentBase GetExpressionValueArgument(Sequence<SqlArgumentBase, SqlComma> arguments)
    {
        return arguments.First;
    }

    protected override SqlArgumentBase GetFormatArgument(Sequence<SqlArgumentBase, SqlComma> arguments)
    {
        return arguments[FormatPosition];
    }
    protected override TSqlToCharDateFormatInformationProvider GetCharFormatTransformationsInformationProvider()
    {
        return new TSqlToCharDateFormatInformationProvider();
    }

    protected override bool CheckArgumentDataType(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var dateArg = node.ArgumentList.Arguments.First.GetExpression();
        var symbolType = TSqlTypeSolver.Instance.GetType(dateArg, key => context.SymbolResolver.GetSymbol(key));
        // A type that cannot be resolved yields false; otherwise only types listed in the
        // context's DatetimeTypes mapping count.
        return symbolType is not null && context.Mappings.DatetimeTypes!.Contains(symbolType.Value);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // A non-literal format cannot be inspected here, so the whole conversion is left to the
        // base implementation and no issue is added.
        if (IsFormatArgumentNonLiteral(node))
        {
            return base.NewNode(node, ctx);
        }

        var format = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);
        // A mapped standard format takes precedence; a null from ConvertStandardFormat falls back
        // to the base conversion.
        var result = ConvertStandardFormat(node, ctx, format) ?? base.NewNode(node, ctx);
        // This is a reference comparison, so no issue is added when the base conversion returned
        // the input node itself or null.
        if (result is not null && result != node)
        {
            AddNorvevexIfNeeded(result, format, ctx);
        }
        return result!;
    }

    protected override string[] GetUnsupportedFormatEwiArgs(string format)
    {
        return [format];
    }

    private SqlExpr? ConvertStandardFormat(SqlFunctionExpr node, TSqlToSnowContext ctx, string format)
    {
        // Only one-character formats are looked up; a format such as "yyyy-MM" returns null here
        // and goes to the base conversion.
        if (format.Length != 1)
        {
            return null;
        }
        var info = GetCharFormatTransformationsInformationProvider();
        return BuildToCharFromMapping(info.StandardFormats, format, node);
    }

    private SqlFunctionExpr? BuildToCharFromMapping(
        System.Collections.Generic.IReadOnlyDictionary<string, string> formatMappings,
        string format,
        SqlFunctionExpr node)
    {
        // Returns null when the format has no mapping or when the value argument is not a plain
        // SqlArgument.
        if (!formatMappings.TryGetValue(format, out var snowFormat)
            || GetExpressionValueArgument(node.ArgumentList.Arguments) is not SqlArgument originalArg)
        {
            return null;
        }
        // Builds TO_CHAR(value, 'mapped format') with just these two arguments, so a culture
        // argument is dropped.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_CHAR"),
            Sql.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>
            {
                Sql.Argument(originalArg.Expr),
                Sql.Argument(Sql.LiteralExpr(snowFormat))
            }));
    }

    private bool IsLiteralFormatForDateTime(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The checks stop at the first success: a date-typed value is enough; failing that, a
        // non-literal format or a literal that contains a standard-format key lets the call
        // through.
        return CheckArgumentDataType(node, ctx) ||
               IsFormatArgumentNonLiteral(node) ||
               IsDateFormatPattern(node);
    }
    private bool IsDateFormatPattern(SqlFunctionExpr node)
    {
        var format = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);
        if (string.IsNullOrEmpty(format))
        {
            return false;
        }
        var information = GetCharFormatTransformationsInformationProvider();
        // This is a substring test rather than equality, so a longer literal qualifies when any
        // key occurs anywhere inside it.
        return information.StandardFormats.Keys.Any(format.Contains);
    }

    private bool HasSupportedArguments(SqlFunctionExpr node)
    {
        var argumentCount = node.ArgumentList.Arguments.Count;
        // For example, FORMAT(d, 'x') and FORMAT(d, 'x', 'en-US') pass, while a 'de-DE' culture or
        // four arguments fail.
        return (argumentCount == ExpectedArgumentCount)
            || (argumentCount == 3 && HasDefaultLocale(node));
    }

    private bool HasDefaultLocale(SqlFunctionExpr node)
    {
        // A missing expression or value becomes an empty string, which never equals en-US, so the
        // call is rejected.
        var culture = node.ArgumentList.Arguments.Last.GetExpression()?.GetValue().RemoveQuotes() ?? string.Empty;
        return culture.Equals(DefaultCulture, StringComparison.OrdinalIgnoreCase);
    }

    private void AddNorvevexIfNeeded(SqlExpr result, string originalFormat, TSqlToSnowContext ctx)
    {
        var charFormatTransformationsInformationProvider = GetCharFormatTransformationsInformationProvider();
        foreach (var specifier in NorvevexFormatSpecifiers)
        {
            // Specifiers with no entry in the provider's dictionary are skipped.
            if (charFormatTransformationsInformationProvider.AmbiguousFormatElementsMatchingRegex.TryGetValue(specifier, out var regexPattern) &&
                Regex.IsMatch(originalFormat, regexPattern))
            {
                // The issue is placed on the new node but tied to ctx.OriginalNode, and it carries
                // the original format text.
                EwiProcessor.AddEwiDecoration(result, ctx.OriginalNode, ctx, IssueName.FunctionWithoutEquivalenceDatetimeConversion, default(Zenletia.Common.AST.CommentPos), new[] { originalFormat });
                return;
            }
        }
    }
}

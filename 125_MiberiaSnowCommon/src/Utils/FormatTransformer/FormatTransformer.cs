/*
 * Rewrites a format string for the target platform, either as plain format text or as a SQL
 * expression. In the string form, direct mappings are applied outside double-quoted runs and the
 * quoted runs are kept verbatim. The SqlExpr forms find elements that the provider maps to
 * functions and split the format at them. Each matched element becomes an inline expression or a
 * function call, optionally padded. Gaps between matches become literals when they hold only
 * separators, or TO_CHAR calls with directly mapped format text otherwise. All pieces are
 * concatenated left to right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Utils.FormatTransformer;

public static class FormatTransformer
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    
    /// <summary>
    /// Matches a double-quoted run whose opening and closing quotes are not preceded by a
    /// backslash, allowing escaped quotes inside; in YYYY"-MM"DD it matches "-MM".
    /// </summary>
    private static readonly Regex QuotedTextRegex = new Regex(@"(?<!\\)\""(?:\\\""|[^\""])*(?<!\\)\""", RegexOptions.Compiled);
    /// <summary>
    /// True only when the whole string is whitespace, dots, hyphens, slashes or colons: "-" and ":
    /// " match, "-T" does not.
    /// </summary>
    private static readonly Regex SeparatorsRegex = new Regex(@"^[\s\.\-\/:]+$", RegexOptions.Compiled);


    public static string TransformFormat(string format, IFormatTransformationsInformationProvider formatInformationProvider, bool removeWhiteSpaces = true)
    {
        // trim single quotes from csharp format
        format = format.Trim('\'');

        // mappedFormat is used only in the branch without quoted text; when quotes exist, the
        // pieces below come from the trimmed but otherwise unchanged format, so case and spaces
        // are kept.
        var mappedFormat = removeWhiteSpaces ? RemoveWhiteSpacesFromFormat(format.ToUpper()) : format;

        if (!QuotedTextRegex.IsMatch(format))
        {
            return ReplaceDirectMappingFormats(mappedFormat, formatInformationProvider);
        }

        // Split on a pattern without capture groups yields one more piece than there are matches,
        // so piece i follows match i-1. For example, YYYY"at"HH splits into YYYY and HH around the
        // match "at".
        var formatParts = QuotedTextRegex.Matches(format);
        var preProcessedFormat = QuotedTextRegex.Split(format);
        var resultFormat = new StringBuilder(ReplaceDirectMappingFormats(preProcessedFormat[0], formatInformationProvider));
        var i = 1;

        foreach (Match formatPart in formatParts)
        {
            // Quoted text, quotes included, is appended as is and never passed through the
            // mappings.
            resultFormat.Append(formatPart.Value);
            resultFormat.Append(ReplaceDirectMappingFormats(preProcessedFormat[i++], formatInformationProvider));
        }

        return resultFormat.ToString();
    }

    /// <summary>
    /// Masks double-quoted text with whitespace characters to prevent regex matching in quoted strings.
    /// </summary>
    /// <param name="format">The original format string containing double-quoted text.</param>
    /// <returns>A string where all double-quoted portions are replaced with whitespace of equal length.</returns>
    /// <example>
    /// Input:  "YYYY\"-MM-DD\"HH24" 
    /// Output: "YYYY        HH24"
    /// 
    /// This is used for regex pattern matching to find format elements like Y, D, etc.
    /// without false positives from content within double quotes.
    /// </example>
    public static string MaskQuotedText(string format)
    {
        // Uses the private evaluator below, which returns spaces of equal length, so indexes in
        // the masked string line up with the original.
        return QuotedTextRegex.Replace(format, MaskQuotedText);
    }

    public static SqlExpr TransformFormat(string format, SqlExpr inputExpression,
        IToCharFormatTransformationsInformationProvider transformationsInformationProvider, ToSnowContext context,
        bool removeWhiteSpaces = true, bool useFormatPhraseMappings = false)
    {
        // trim single quotes from csharp format
        format = format.Trim('\'');
        // Unlike the string overload, format itself is reassigned, so match indexes and the
        // Substring calls below both refer to the uppercased, space-stripped text.
        format = removeWhiteSpaces ? RemoveWhiteSpacesFromFormat(format.ToUpper()) : format;
        // Matches come from a same-length masked copy, so quoted text cannot match and
        // Index/Length apply directly to format. The result is null when the provider has no
        // function regex.
        var formatsMatches = GetFormatsToFunctionMatches(format, transformationsInformationProvider);
        SqlExpr transformedFormat = null;
        var currentIndex = 0;
        SqlExpr toCharPartial;
        
        // Only gaps use the phrase provider when requested and present; matched elements still
        // resolve through the main provider.
        var transformation =
            useFormatPhraseMappings && transformationsInformationProvider.FormatPhraseInformationProvider != null
                ? transformationsInformationProvider.FormatPhraseInformationProvider
                : transformationsInformationProvider;

        if (formatsMatches != null)
        {
            foreach (Match formatParam in formatsMatches)
            {
                // Hypothetical trace: with function-mapped elements AB and CD, "AB-CD" gives the
                // AB call, then the gap "-" (index 2, length 1) as a literal, then the CD call.
                // currentIndex ends at 5, the length, so there is no tail.
                if (currentIndex != formatParam.Index)
                {
                    var partialFormat = format.Substring(currentIndex, formatParam.Index - currentIndex);
                    toCharPartial = SeparatorsRegex.IsMatch(partialFormat)
                        ? Sql.LiteralExpr(partialFormat)
                        : ConvertSupportedFormatSection(inputExpression, partialFormat, transformation);
                    // The first piece starts the chain; later pieces nest to the right, as
                    // Concatenation(Concatenation(a, b), c).
                    transformedFormat = transformedFormat == null
                        ? toCharPartial
                        : Sql.Concatenation(transformedFormat, toCharPartial);
                }

                // Moves past the element so the next gap starts right after it.
                currentIndex = formatParam.Index + formatParam.Length;
                toCharPartial = GetFunctionCall(formatParam.Value, inputExpression, transformationsInformationProvider, context);
                transformedFormat = transformedFormat == null
                    ? toCharPartial
                    : Sql.Concatenation(transformedFormat, toCharPartial);
            }
        }

        // Handles the text after the last match, or the whole format when there are no matches or
        // no regex. An empty format skips this, and the method returns null.
        if (currentIndex != format.Length)
        {
            toCharPartial = ConvertSupportedFormatSection(inputExpression, format.Substring(currentIndex), transformation);
            transformedFormat = transformedFormat == null ? toCharPartial : Sql.Concatenation(transformedFormat, toCharPartial);
        }

        return transformedFormat;
    }

    /// <summary>
    /// Same algorithm as the ToSnow overload, but UDFs are registered through an explicit manager
    /// and context, and gaps always use the main provider.
    /// </summary>
    public static SqlExpr TransformFormat(string format, SqlExpr inputExpression,
        IToCharFormatTransformationsInformationProvider transformationsInformationProvider, UdfManager udfManager, IUdfProcessorContext udfProcessorContext,
        bool removeWhiteSpaces = true)
    {
        // trim single quotes from csharp format
        format = format.Trim('\'');
        format = removeWhiteSpaces ? RemoveWhiteSpacesFromFormat(format.ToUpper()) : format;
        var formatsMatches = GetFormatsToFunctionMatches(format, transformationsInformationProvider);
        SqlExpr transformedFormat = null;
        var currentIndex = 0;
        SqlExpr toCharPartial;

        if (formatsMatches != null)
        {
            foreach (Match formatParam in formatsMatches)
            {
                if (currentIndex != formatParam.Index)
                {
                    var partialFormat = format.Substring(currentIndex, formatParam.Index - currentIndex);
                    toCharPartial = SeparatorsRegex.IsMatch(partialFormat)
                        ? Sql.LiteralExpr(partialFormat)
                        : ConvertSupportedFormatSection(inputExpression, partialFormat, transformationsInformationProvider);
                    transformedFormat = transformedFormat == null
                        ? toCharPartial
                        : Sql.Concatenation(transformedFormat, toCharPartial);
                }

                currentIndex = formatParam.Index + formatParam.Length;
                toCharPartial = GetFunctionCall(formatParam.Value, inputExpression, transformationsInformationProvider, udfManager, udfProcessorContext);
                transformedFormat = transformedFormat == null
                    ? toCharPartial
                    : Sql.Concatenation(transformedFormat, toCharPartial);
            }
        }

        if (currentIndex != format.Length)
        {
            toCharPartial = ConvertSupportedFormatSection(inputExpression, format.Substring(currentIndex), transformationsInformationProvider);
            transformedFormat = transformedFormat == null ? toCharPartial : Sql.Concatenation(transformedFormat, toCharPartial);
        }

        return transformedFormat;
    }

    public static bool HasFunctionMappings(string format, IToCharFormatTransformationsInformationProvider provider)
    {
        // Quoted runs are blanked first, so elements inside quotes do not count. The result is
        // false when the provider has no function regex. This check does not uppercase or strip
        // spaces.
        var maskedFormat = QuotedTextRegex.Replace(format, MaskQuotedText);
        return provider.FormatElementsToFunctionMappingsRegex?.IsMatch(maskedFormat) ?? false;
    }

    public static bool HasUnsupportedFormatElements(string format, IFormatTransformationsInformationProvider provider)
    {
        foreach (var unsupportedFormatElement in provider.UnsupportedFormatElements)
        {
            // Uses the element's ambiguity pattern when one exists, else the element text itself
            // as the pattern, with the provider's default options.
            var regex = new Regex(provider.AmbiguousFormatElementsMatchingRegex.GetValueOrDefault(unsupportedFormatElement, unsupportedFormatElement),
                provider.DefaultCaseOption);

            if (regex.IsMatch(format))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Splits a section at quoted runs. Unquoted stretches become TO_CHAR calls and quoted runs
    /// become literals, joined in order; for example, A"x"B gives TO_CHAR(in, A') || 'x' ||
    /// TO_CHAR(in, B'), where A' and B' are the mapped texts.
    /// </summary>
    private static SqlExpr ConvertSupportedFormatSection(SqlExpr inputExpr, string formatSection,
        IFormatTransformationsInformationProvider provider)
    {
        var globalFormatParams = QuotedTextRegex.Matches(formatSection);
        
        SqlExpr transformedFormat = null;
        var currentIndex = 0;

        foreach (Match formatPart in globalFormatParams)
        {
            if (currentIndex < formatPart.Index)
            {
                var partSql =
                    CreatePartialToChar(inputExpr, formatSection.Substring(currentIndex, formatPart.Index - currentIndex), provider);
                transformedFormat = transformedFormat == null ? partSql : Sql.Concatenation(transformedFormat, partSql);
            }

            var doubleQoutePart = ProcessDoubleQuotesPart(formatPart.Value);
            transformedFormat = transformedFormat == null ? doubleQoutePart : Sql.Concatenation(transformedFormat, doubleQoutePart);
            currentIndex = formatPart.Index + formatPart.Length;
        }

        if (currentIndex < formatSection.Length)
        {
            var partSql = CreatePartialToChar(inputExpr, formatSection.Substring(currentIndex), provider);
            transformedFormat = transformedFormat == null ? partSql : Sql.Concatenation(transformedFormat, partSql);
        }

        return transformedFormat;
    }

    private static SqlExpr ProcessDoubleQuotesPart(string formatPart)
    {
        // Drops the first and last characters, which are the quotes the regex guarantees, and
        // turns each backslash-backslash-quote sequence into a bare double quote.
        var exprVal = formatPart.Substring(1, formatPart.Length - 2).Replace("\\\\\"", "\""); // remove quotes
        return Sql.LiteralExpr(exprVal);
    }

    private static SqlExpr CreatePartialToChar(SqlExpr inputExpr, string formatPart, IFormatTransformationsInformationProvider provider)
    {
        var mappedFormat = ReplaceDirectMappingFormats(formatPart, provider);

        var toCharArgs = new SqlArgumentBase[]
        {
            Sql.Argument(inputExpr),
            Sql.Argument(Sql.LiteralExpr(mappedFormat))
        };
        // Produces TO_CHAR(input, 'mapped'), with the mapped text as a string literal.
        return Sql.FunctionExpr(Sql.SingleNameExpr("TO_CHAR"), Sql.ArgumentList(toCharArgs));
    }

    private static MatchCollection GetFormatsToFunctionMatches(string format, IToCharFormatTransformationsInformationProvider provider)
    {
        var maskedFormat = QuotedTextRegex.Replace(format, MaskQuotedText);
        return provider.FormatElementsToFunctionMappingsRegex?.Matches(maskedFormat);
    }

    /// <summary>
    /// An inline mapping wins. Otherwise the dictionary indexer requires every text the function
    /// regex can match to be a key.
    /// </summary>
    private static SqlExpr GetFunctionCall(string previousFormat, SqlExpr param,
        IToCharFormatTransformationsInformationProvider provider, ToSnowContext context)
    {
        // Check for inline transformations (performance optimization)
        if (TryGetInlineExpression(previousFormat, param, provider, out var inlineExpr))
        {
            return ApplyResultPadding(inlineExpr, previousFormat, provider);
        }

        var functionCallParams = new List<SqlArgumentBase>()
        {
            Sql.Argument(param)
        };
        var functionName = provider.FormatElementsToFunctionMappings[previousFormat];

        if (provider.VariableLengthResultUDFs.Contains(functionName))
        {
            // Passes the per-element length when one is configured, else the element's own length,
            // so a four-character element passes 4.
            var length = provider.SpecificFormatVariableLengthResultUDFs.TryGetValue(previousFormat, out var fl)
                ? fl
                : previousFormat.Length;
            functionCallParams.Add(Sql.Argument(Sql.LiteralExpr(length)));
        }

        if (provider.CaseSensitiveFormatElements.Contains(previousFormat))
        {
            functionCallParams.Add(Sql.Argument(Sql.LiteralExpr(provider.GetCaseSensitiveFormatElementResultCase(previousFormat))));
        }

        // Names ending in _UDF are registered with the UDF manager when one exists and are
        // qualified with the PUBLIC schema.
        if (functionName.EndsWith("_UDF"))
        {
            context.UdfManager?.AddUDF(functionName, context);
            functionName = $"PUBLIC.{functionName}";
        }

        // Padding wraps the whole call, not its argument.
        return ApplyResultPadding(Sql.FunctionExpr(Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(functionCallParams)), previousFormat, provider);
    }

    private static SqlExpr GetFunctionCall(string previousFormat, SqlExpr param,
        IToCharFormatTransformationsInformationProvider provider, UdfManager udfManager, IUdfProcessorContext udfProcessorContext)
    {
        // Check for inline transformations (performance optimization)
        if (TryGetInlineExpression(previousFormat, param, provider, out var inlineExpr))
        {
            return ApplyResultPadding(inlineExpr, previousFormat, provider);
        }

        var functionCallParams = new List<SqlArgumentBase>()
        {
            Sql.Argument(param)
        };
        var functionName = provider.FormatElementsToFunctionMappings[previousFormat];

        if (provider.VariableLengthResultUDFs.Contains(functionName))
        {
            var length = provider.SpecificFormatVariableLengthResultUDFs.TryGetValue(previousFormat, out var fl)
                ? fl
                : previousFormat.Length;
            functionCallParams.Add(Sql.Argument(Sql.LiteralExpr(length)));
        }

        if (provider.CaseSensitiveFormatElements.Contains(previousFormat))
        {
            functionCallParams.Add(Sql.Argument(Sql.LiteralExpr(provider.GetCaseSensitiveFormatElementResultCase(previousFormat))));
        }

        if (functionName.EndsWith("_UDF"))
        {
            // Registration needs both the manager and the context, but the name is qualified
            // either way.
            if (udfManager != null && udfProcessorContext != null)
            {
                udfManager.AddUDF(functionName, udfProcessorContext);
            }

            functionName = $"PUBLIC.{functionName}";
        }

        return ApplyResultPadding(Sql.FunctionExpr(Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(functionCallParams)), previousFormat, provider);
    }

    private static bool TryGetInlineExpression(string formatElement, SqlExpr param,
        IToCharFormatTransformationsInformationProvider provider, out SqlExpr inlineExpression)
    {
        // Case-sensitive inline mappings are checked before plain ones and receive the result
        // case. On a miss, the out value is param unchanged.
        if (provider.CaseSensitiveFormatElementsToInlineMappings.TryGetValue(formatElement, out var caseSensitiveTransform))
        {
            var resultingCase = provider.GetCaseSensitiveFormatElementResultCase(formatElement);
            inlineExpression = caseSensitiveTransform(param, resultingCase);
            return true;
        }

        if (provider.FormatElementsToInlineMappings.TryGetValue(formatElement, out var transform))
        {
            inlineExpression = transform(param);
            return true;
        }

        inlineExpression = param;
        return false;
    }

    private static SqlExpr ApplyResultPadding(SqlExpr mappedExpression, string formatElement,
        IToCharFormatTransformationsInformationProvider provider)
    {
        // With no entry, or a width of zero or less, the expression is returned as is. Otherwise,
        // for example, width 2 with PadLeft and '0' gives LPAD(expr, 2, '0').
        if (!provider.FormatElementResultPadding.TryGetValue(formatElement, out var padding) || padding.Width <= 0)
        {
            return mappedExpression;
        }

        var paddingFunction = padding.PadLeft ? "LPAD" : "RPAD";
        var paddingArgs = new SqlArgumentBase[]
        {
            Sql.Argument(mappedExpression),
            Sql.Argument(Sql.LiteralExpr(padding.Width)),
            Sql.Argument(Sql.LiteralExpr(padding.PadCharacter.ToString()))
        };
        return Sql.FunctionExpr(Sql.SingleNameExpr(paddingFunction), Sql.ArgumentList(paddingArgs));
    }

    private static string MaskQuotedText(Match match) => new string(' ', match.Length);

    private static string RemoveWhiteSpacesFromFormat(string originalFormat)
    {
        // Removes only the space character; tabs and other whitespace stay.
        return originalFormat.Replace(" ", string.Empty);
    }

    private static string ReplaceDirectMappingFormats(string format, IFormatTransformationsInformationProvider formatInformationProvider)
    {
        // Rewrites each two-backslashes-plus-quote sequence as two double quotes before any
        // mapping runs.
        format = format.Replace(@"\\""", @"""""");
        var ambiguousFormatMappings = formatInformationProvider.AmbiguousFormatElementsMatchingRegex;
        var formatMappings = formatInformationProvider.DirectFormatMappings;

        // The ambiguous pass runs first. Every replacement works on the output of the earlier
        // ones, so the order in which the mappings enumerate affects the result.
        foreach (var ambiguousFormatMapping in ambiguousFormatMappings)
        {
            // Ambiguous entries without a direct mapping are skipped.
            if (formatMappings.TryGetValue(ambiguousFormatMapping.Key, out var newFormatElement))
            {
                format = ReplaceAmbiguousMappingFormat(format, ambiguousFormatMapping.Key, newFormatElement, ambiguousFormatMapping.Value,
                    formatInformationProvider);
            }
        }

        foreach (var formatMapping in formatMappings)
        {
            // Keys already handled by the ambiguous pass are not replaced again by plain text.
            if (!ambiguousFormatMappings.ContainsKey(formatMapping.Key))
            {
                // Elements that are not case-sensitive use an ordinal replace, which ignores case
                // only when the default options include IgnoreCase.
                format = IsCaseSensitiveMappingFormat(formatMapping.Key, formatInformationProvider)
                    ? ReplaceCaseSensitiveMappingFormat(format, formatMapping.Key, formatMapping.Value)
                    : format.Replace(formatMapping.Key, formatMapping.Value,
                        formatInformationProvider.DefaultCaseOption.HasFlag(RegexOptions.IgnoreCase)
                            ? StringComparison.OrdinalIgnoreCase
                            : StringComparison.Ordinal);
            }
        }

        return format;
    }

    /// <summary>
    /// Only To-Char providers can mark an element as case-sensitive.
    /// </summary>
    private static bool IsCaseSensitiveMappingFormat(string formatElement, IFormatTransformationsInformationProvider provider) =>
        provider is IToCharFormatTransformationsInformationProvider toCharInfoProvider &&
        toCharInfoProvider.CaseSensitiveFormatElements.Contains(formatElement);

    /// <summary>
    /// Replaces only fully uppercase and fully lowercase occurrences, each with the matching case
    /// of the new value. With element XY and value PQ, "XY" becomes "PQ", "xy" becomes "pq", and
    /// "Xy" is left unchanged.
    /// </summary>
    private static string ReplaceCaseSensitiveMappingFormat(string format, string formatElement, string newValue,
        string matchingRegex = null)
    {
        var newUpperCaseFormat = newValue.ToUpper();
        var newLowerCaseFormat = newValue.ToLower();

        if (!string.IsNullOrEmpty(matchingRegex))
        {
            // Both regexes are built from the case-changed pattern without options, so each one
            // matches case-sensitively. The lowercase replacement runs first.
            var upperCaseRegexReplacer = new Regex(matchingRegex.ToUpper());
            var lowerCaseRegexReplacer = new Regex(matchingRegex.ToLower());
            format = lowerCaseRegexReplacer.Replace(format, newLowerCaseFormat);
            return upperCaseRegexReplacer.Replace(format, newUpperCaseFormat);
        }

        format = format.Replace(formatElement.ToUpper(), newUpperCaseFormat);
        return format.Replace(formatElement.ToLower(), newLowerCaseFormat);
    }

    private static string ReplaceAmbiguousMappingFormat(string format, string formatElement, string newFormatElement, string matchingRegex,
        IFormatTransformationsInformationProvider formatInformationProvider)
    {
        if (IsCaseSensitiveMappingFormat(formatElement, formatInformationProvider))
        {
            return ReplaceCaseSensitiveMappingFormat(format, formatElement, newFormatElement, matchingRegex);
        }

        // A new regex is built on every call, using the provider's default case options.
        var ambiguousRegex = new Regex(matchingRegex, formatInformationProvider.DefaultCaseOption);

        return ambiguousRegex.Replace(format, newFormatElement);
    }
}

/*
 * Turns a SQL AST, or SQL text already printed, into dbt-ready SQL by rewriting placeholder calls
 * into Jinja. FormatSqlQuery optionally qualifies lookup outer-row sentinels, tries structural
 * lowering, prints the tree with the shared printer options, and then runs one of two text
 * pipelines. ReplacePlaceholders handles table refs, vars, sources, inbound sources, carry-column
 * calls, macro CTE markers and lookups. The lowered path only rewrites vars, macro markers and
 * lookups. Every pass is a stateless string rewrite driven by static compiled regexes or by
 * hand-written scans. Lookup expansion must run last, and in a fixed order: unwrap transport
 * wrappers, expand nested markers, expand end markers, then strip leftovers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Holds no instance state. The only shared members are readonly regexes, constants and one printer
/// options object, so the methods can be called in any order from any caller.
/// </summary>
public static class DbtSqlFormatter
{
    /// <summary>
    /// Braces are doubled because these are string.Format templates. Formatting with "$1" gives "{{
    /// ref('$1') }}", and Regex.Replace then fills in group 1, so TABLE(ref('orders')) becomes {{
    /// ref('orders') }}.
    /// </summary>
    private const string DbtRefTemplate = "{{{{ ref('{0}') }}}}";
    private const string DbtVarTemplate = "{{{{ var('{0}') }}}}";
    /// <summary>
    /// Same as the var template but wrapped in single quotes, so the rendered value lands in SQL as
    /// a string literal: '{{ var('schema') }}'.
    /// </summary>
    private const string DbtVarQuotedTemplate = "'{{{{ var('{0}') }}}}'";
    private const string DbtLocalVarTemplate = "{{{{ {0} }}}}";
    /// <summary>
    /// These are the empty "" fragments that RewriteNestedVarPlaceholders trims when a var marker
    /// starts or ends a literal's content.
    /// </summary>
    private const string EmptyJinjaLeadingFragment = "\"\" ~ ";
    private const string EmptyJinjaTrailingFragment = " ~ \"\"";
    internal const string NestedLookupMarker = "nestedlookup";
    internal const string EndLookupMarker = "endlookup";
    internal const string LookupPlaceholderPrefix = "__lookup__";

    /// <summary>
    /// Needs the exact text TABLE(ref('name')) with no spaces. Group 1 is the model name, which
    /// cannot contain a single quote.
    /// </summary>
    private static readonly Regex TableExprRegex = new(
        "TABLE\\(ref\\('([^']*)'\\)\\)",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Only matches when the argument uses plain quotes. A form with backslash-escaped quotes, as
    /// found inside lookup string arguments, does not match here and is left for
    /// ProcessLookupArguments.
    /// </summary>
    private static readonly Regex VarFunctionRegex = new(
        Regex.Escape("__dbt_var__") + "\\s*\\(\\s*'([^']*)'\\s*\\)",
        RegexOptions.Compiled
    );

    private static readonly Regex QuotedVarFunctionRegex = new(
        Regex.Escape("__dbt_quoted_var__") + "\\s*\\(\\s*'([^']*)'\\s*\\)",
        RegexOptions.Compiled
    );

    private static readonly Regex LocalVarFunctionRegex = new(
        Regex.Escape("__local_var__") + "\\s*\\(\\s*'([^']*)'\\s*\\)",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Runs after the var templates have produced {{ var(...) }}, and collapses AS (SELECT '{{
    /// var('x') }}') to AS ({{ var('x') }}), dropping the optional quotes. Because of [^)]+, the
    /// var argument cannot contain ')'.
    /// </summary>
    private static readonly Regex SelectVarWrapperRegex = new(
        "AS\\s+\\(\\s*SELECT\\s+'?({{[\\s]*var\\([^)]+\\)[\\s]*}})'?\\s*\\)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Multiline
    );

    /// <summary>
    /// Detects a __lookup__ call whose second argument begins with a transport wrapper or with a
    /// quoted literal.
    /// </summary>
    private static readonly Regex LookupCallWithPlaceholdersRegex = new(
        "__lookup__\\(\\s*([^,\\s]+)\\s*,\\s*(__LOOKUP_ARG__|')",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Requires exactly one space between the comma and the opening quote of the second argument.
    /// </summary>
    private static readonly Regex LookupStringIndicatorRegex = new(
        "__lookup__\\([ ]*([^,]*),[ ]'",
        RegexOptions.Compiled
    );

    /// <summary>
    /// Matches a whole quoted literal whose content is a backslash-escaped quoted-var call, such as
    /// '__dbt_quoted_var__(\'schema\')::varchar'. Group 1 is the name and the optional group 2 is
    /// the cast, including its whitespace.
    /// </summary>
    private static readonly Regex QuotedVarReplacementRegex = new(
        "'" + Regex.Escape("__dbt_quoted_var__") + "\\s*\\(\\s*\\\\'([^']*)\\\\'\\s*\\)(\\s*::\\s*\\w+)?'",
        RegexOptions.Compiled
    );

    /// <summary>
    /// The numeric twin of QuotedVarReplacementRegex. ProcessLookupArguments renders its match
    /// without the surrounding SQL quotes.
    /// </summary>
    private static readonly Regex NumericVarReplacementRegex = new(
        "'" + Regex.Escape("__dbt_var__") + "\\s*\\(\\s*\\\\'([^']*)\\\\'\\s*\\)(\\s*::\\s*\\w+)?'",
        RegexOptions.Compiled
    );

    // Matches a single-quoted Jinja argument (handles escaped quotes inside).
    // Group 1 captures the inner content verbatim, including escape sequences.
    private static readonly Regex SingleQuotedLiteralRegex = new(
        @"'((?:\\.|[^'\\])*)'",
        RegexOptions.Compiled
    );

    // Matches a quoted literal whose entire content is a single __dbt_quoted_var__
    // wrapper (optionally followed by a Snowflake `::type` cast). Catches:
    //   '__dbt_quoted_var__(\'schema\')'
    //   '__dbt_quoted_var__(\'dim_\')::varchar'                     (cast variant)
    private static readonly Regex StandaloneQuotedVarContentRegex = new(
        "^" + Regex.Escape("__dbt_quoted_var__") + "\\s*\\(\\s*\\\\'[^'\\\\]*\\\\'\\s*\\)(\\s*::\\s*\\w+)?$",
        RegexOptions.Compiled
    );

    // Same idea for __dbt_var__ (numeric variant).
    //   '__dbt_var__(\'LOG_COUNT\')'
    private static readonly Regex StandaloneNumericVarContentRegex = new(
        "^" + Regex.Escape("__dbt_var__") + "\\s*\\(\\s*\\\\'[^'\\\\]*\\\\'\\s*\\)(\\s*::\\s*\\w+)?$",
        RegexOptions.Compiled
    );

    // Matches a __dbt_quoted_var__ placeholder (not necessarily standalone) within
    // a literal arg. Group 1 is the var name. Used by RewriteNestedVarPlaceholders
    // to convert nested var markers into Jinja while keeping any literal text that
    // surrounds the marker.
    private static readonly Regex NestedQuotedVarContentRegex = new(
        Regex.Escape("__dbt_quoted_var__") + "\\s*\\(\\s*\\\\'([^'\\\\]*)\\\\'\\s*\\)",
        RegexOptions.Compiled
    );

    /// <summary>
    /// The numeric counterpart of NestedQuotedVarContentRegex. RewriteNestedVarPlaceholders applies
    /// it after the quoted form.
    /// </summary>
    private static readonly Regex NestedNumericVarContentRegex = new(
        Regex.Escape("__dbt_var__") + "\\s*\\(\\s*\\\\'([^'\\\\]*)\\\\'\\s*\\)",
        RegexOptions.Compiled
    );

    // Matches the inbound source column placeholder. It is mapped to:
    //   {{ inbound_sources[\"<package>\"][\"source_ref\"] }}.{{ inbound_sources[\"<package>\"][\"columns\"][\"<column>\"] | default('null', true) }}
    // The placeholder itself looks like:
    //   __inbound_source_column__('PACKAGE_NAME', 'COLUMN_NAME')
    private static readonly Regex InboundSourceColumnRegex = new(
        @"__inbound_source_column__\(\s*'([^']+)'\s*,\s*'([^']+)'\s*\)",
        RegexOptions.Compiled
    );

    // Matches the FROM-aware inbound Jinja bridge.
    //   TABLE(__inbound_source_ref__('PACKAGE_NAME'))
    private static readonly Regex InboundSourceRefRegex = new(
        @"TABLE\s*\(\s*__inbound_source_ref__\(\s*'([^']+)'\s*\)\s*\)",
        RegexOptions.Compiled
    );

    // Matches placeholders for dynamic column carrying functions.
    //   __carry_columns_from_source__(MappingGroup)
    private static readonly Regex CarryColumnsFromSourceRegex = new(
        @"__carry_columns_from_source__\(\s*([^)]*)\s*\)",
        RegexOptions.Compiled
    );

    //   __carry_columns_passthrough__(Col1, 'Col2')
    private static readonly Regex CarryColumnsPassthroughRegex = new(
        @"__carry_columns_passthrough__\(\s*([^)]*)\s*\)",
        RegexOptions.Compiled
    );

    // Helper to extract quoted strings from function arguments
    private static readonly Regex QuotedStringRegex = new(
        @"'([^']*)'",
        RegexOptions.Compiled
    );

    /// <summary>
    /// A single shared options instance, so every fragment printed through PrintAstFragment uses
    /// the same layout.
    /// </summary>
    private static readonly PrettyPrinterOptions PrinterOptions = PrettyPrinterOptions.Spaced(
        3,
        3,
        null,
        false,
        null,
        1000,
        null,
        null);

    /// <summary>
    /// Removes only the last semicolon that sits outside a line comment, and only if nothing but
    /// whitespace and -- comments follow it. For example, "SELECT 1; -- done" becomes "SELECT 1 --
    /// done", while "SELECT 1; SELECT 2" comes back unchanged.
    /// </summary>
    public static string StripTrailingSemicolon(string? sql)
    {
        // Null and empty input are returned as they came in, so a null argument yields null
        // despite the non-nullable return type.
        if (string.IsNullOrEmpty(sql))
        {
            return sql!;
        }

        var semicolonIndex = sql.LastIndexOf(';');
        // Steps back past semicolons that sit after a -- on their line. In "SELECT 1; -- a;b" the
        // final ';' is in the comment, so the one after 1 is the one tested.
        while (semicolonIndex > 0 && IsInsideLineComment(sql, semicolonIndex))
        {
            semicolonIndex = sql.LastIndexOf(';', semicolonIndex - 1);
        }

        if (semicolonIndex == -1)
        {
            return sql;
        }

        // Any character after the semicolon that is neither whitespace nor part of a -- comment
        // means the statement goes on, so the text is kept intact.
        for (int i = semicolonIndex + 1; i < sql.Length; i++)
        {
            char ch = sql[i];
            if (char.IsWhiteSpace(ch))
            {
                continue;
            }

            // Also skip SQL comments that may follow the semicolon.
            if (ch == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                // Jumps to the newline that ends the comment. The loop's i++ then steps past that
                // newline.
                i += 2;
                while (i < sql.Length && sql[i] != '\n')
                {
                    i++;
                }
                continue;
            }

            return sql;
        }

        // Cuts out just the semicolon character, so any whitespace and comments after it are kept.
        return sql.Substring(0, semicolonIndex) + sql.Substring(semicolonIndex + 1);
    }

    /// <summary>
    /// Returns true when some "--" between the start of the line and index lies outside quoted
    /// text. In "SELECT '--';" the dashes follow an open quote, so IsInsideQuotedText reports them
    /// as quoted and the method returns false.
    /// </summary>
    private static bool IsInsideLineComment(string sql, int index)
    {
        // LastIndexOf returns -1 on the first line, so lineStart becomes 0.
        var lineStart = sql.LastIndexOf('\n', index) + 1;
        for (var pos = sql.IndexOf("--", lineStart, index - lineStart, StringComparison.Ordinal);
             pos >= 0;
             pos = sql.IndexOf("--", pos + 1, index - pos - 1, StringComparison.Ordinal))
        {
            if (!IsInsideQuotedText(sql.AsSpan(lineStart, pos - lineStart)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts the TABLE(ref('...')) forms that ReplaceTableAndVariablePlaceholders would rewrite.
    /// Null or empty input counts as 0.
    /// </summary>
    public static int CountTableRefExpressions(string? sql)
    {
        if (string.IsNullOrEmpty(sql)) return 0;
        return TableExprRegex.Matches(sql).Count;
    }

    /// <summary>
    /// Every match gets the same replacement. That text still goes through Regex substitution, so
    /// "$1" in it expands to the model name. Null comes back as an empty string.
    /// </summary>
    public static string ReplaceTableRefExpressions(string? sql, string replacement)
    {
        if (string.IsNullOrEmpty(sql)) return sql ?? string.Empty;
        return TableExprRegex.Replace(sql, replacement);
    }

    public static string FormatSqlQuery(ICompound sqlQueryAst, ILogger? logger = null)
    {
        var astToPrint = sqlQueryAst;

        // Qualify the lookup-argument outer-row sentinels per SELECT before
        // structural placeholder lowering.
        if (ContainsLookupArgOuterRowAliasSentinel(sqlQueryAst))
        {
            astToPrint = EtlExpressionSqlHelper.QualifyLookupArgSentinelsPerSelect(sqlQueryAst);
        }

        // The lowered tree is printed whatever TryLower returns. The flag only decides which text
        // pipeline runs afterwards.
        var lowered = DbtStructuralPlaceholderLowerer.TryLower(astToPrint, out var loweredAst);
        var rawSql = PrintAstFragment(loweredAst);
        // The lowered path skips the table-ref, source, inbound-source and carry-column rewrites
        // that ReplacePlaceholders performs.
        return lowered
            ? ReplaceExpressionPlaceholders(rawSql, logger)
            : ReplacePlaceholders(rawSql, logger);
    }

    /// <summary>
    /// Prints any AST fragment with the shared PrinterOptions into an in-memory writer and returns
    /// the text.
    /// </summary>
    public static string PrintAstFragment(ICompound sqlAst)
    {
        using var writer = new StringWriter();
        SqlPrettyPrinter.Instance.Print(sqlAst, writer, PrinterOptions, null, default);
        writer.Flush();
        return writer.ToString();
    }

    /// <summary>
    /// Order matters here. Table refs and vars come first, inbound sources and carry columns next,
    /// then macro CTE markers, and lookups last, so that lookup expansion sees the var and macro
    /// text already rewritten.
    /// </summary>
    public static string ReplacePlaceholders(string sql, ILogger? logger = null)
    {
        var result = ReplaceTableAndVariablePlaceholders(sql);
        result = InboundSourceColumnRegex.Replace(
            result,
            "{{ inbound_sources[\"$1\"][\"source_ref\"] }}.{{ inbound_sources[\"$1\"][\"columns\"][\"$2\"] | default('null', true) }}");
        // The TABLE(...) wrapper around the inbound ref is consumed, leaving only the source_ref
        // Jinja expression in the FROM position.
        result = InboundSourceRefRegex.Replace(result, "{{ inbound_sources[\"$1\"][\"source_ref\"] }}");
        result = ReplaceCarryColumnsPlaceholders(result);
        result = ReplaceMacroCallPlaceholders(result, logger);

        // Lookup expansion runs only when the lookup prefix appears, which keeps its regex passes
        // off ordinary SQL.
        if (ContainsLookupPlaceholder(result))
        {
            result = ExpandLookupCalls(result, logger);
        }

        return result;
    }

    /// <summary>
    /// Walks every descendant literal and checks its text for the outer-row sentinel with an
    /// ordinal match. A literal with no text counts as not containing it.
    /// </summary>
    private static bool ContainsLookupArgOuterRowAliasSentinel(ICompound sqlQueryAst)
    {
        return sqlQueryAst.DescendentCompounds()
            .OfType<SqlLiteralExpr>()
            .Any(literal => literal.GetLiteral(default(LiteralFormat))?.Contains(
                "__sc_lookup_outer_row__",
                StringComparison.Ordinal) == true);
    }

    /// <summary>
    /// The minimal pipeline for lowered output. For example, __dbt_quoted_var__('schema') becomes
    /// '{{ var('schema') }}' and __local_var__('x') becomes {{ x }}, then macro markers and lookups
    /// are expanded.
    /// </summary>
    internal static string ReplaceExpressionPlaceholders(string sql, ILogger? logger)
    {
        var withInlineVars = VarFunctionRegex.Replace(sql, string.Format(DbtVarTemplate, "$1"));
        withInlineVars = QuotedVarFunctionRegex.Replace(withInlineVars, string.Format(DbtVarQuotedTemplate, "$1"));
        withInlineVars = LocalVarFunctionRegex.Replace(withInlineVars, string.Format(DbtLocalVarTemplate, "$1"));

        var withMacroCallsExpanded = ReplaceMacroCallPlaceholders(withInlineVars, logger);

        if (ContainsLookupPlaceholder(withMacroCallsExpanded))
        {
            withMacroCallsExpanded = ExpandLookupCalls(withMacroCallsExpanded, logger);
        }

        return withMacroCallsExpanded;
    }

    internal static string ReplaceTableAndVariablePlaceholders(string sql)
    {
        var result = sql;
        // SelectVarWrapperRegex has to run after the var rewrites, because it matches the {{
        // var(...) }} text that those rewrites produce.
        result = TableExprRegex.Replace(result, string.Format(DbtRefTemplate, "$1"));
        result = VarFunctionRegex.Replace(result, string.Format(DbtVarTemplate, "$1"));
        result = QuotedVarFunctionRegex.Replace(result, string.Format(DbtVarQuotedTemplate, "$1"));
        result = LocalVarFunctionRegex.Replace(result, string.Format(DbtLocalVarTemplate, "$1"));
        result = ReplaceTableSourceExpressions(result);
        result = SelectVarWrapperRegex.Replace(result, "AS ($1)");
        return result;
    }

    /// <summary>
    /// The gate for ExpandLookupCalls. It returns true whenever the __lookup__ prefix occurs
    /// anywhere in the text.
    /// </summary>
    internal static bool ContainsLookupPlaceholder(string sql)
        => LookupCallWithPlaceholdersRegex.IsMatch(sql) ||
           LookupStringIndicatorRegex.IsMatch(sql) ||
           sql.Contains(LookupPlaceholderPrefix, StringComparison.Ordinal);

    /// <summary>
    /// Rewrites each TABLE(source(args)) into {{ source(args) }}. For example,
    /// TABLE(source('raw','orders')) becomes {{ source('raw','orders') }}. The match is
    /// case-sensitive and allows no spaces.
    /// </summary>
    private static string ReplaceTableSourceExpressions(string text)
    {
        const string sourcePattern = "TABLE(source(";
        var result = text;
        var startIndex = 0;
        while (true)
        {
            startIndex = result.IndexOf(sourcePattern, startIndex);
            if (startIndex == -1) break;

            var sourceStartIndex = startIndex + sourcePattern.Length;
            var endIndex = sourceStartIndex;
            var parentCount = 1;

            // The count starts at 1 for the '(' of source(. On return, endIndex is just past the
            // matching ')' if the count reached 0.
            endIndex = FindMatchingClosingParenthesisForSource(endIndex, result, ref parentCount);

            // If the source( call never closes, the text is left as is and the scan moves past
            // this occurrence.
            if (parentCount == 0)
            {
                // Resumes after the inserted Jinja when a rewrite happened, or at endIndex when
                // TABLE's own ')' did not follow.
                startIndex = FindClosingParenthesisForTable(endIndex, sourceStartIndex, startIndex, ref result);
                continue;
            }

            startIndex += sourcePattern.Length;
        }

        return result;
    }

    /// <summary>
    /// Replaces in place through the ref parameter, and only when the character right after
    /// source(...) is the ')' that closes TABLE( .
    /// </summary>
    private static int FindClosingParenthesisForTable(int endIndex, int sourceStartIndex, int startIndex, ref string result)
    {
        if (endIndex < result.Length && result[endIndex] == ')')
        {
            // The length leaves out the ')' of source(, since endIndex already points one past it.
            // The content is therefore just the argument list.
            var sourceContent = result.Substring(sourceStartIndex, endIndex - sourceStartIndex - 1);
            var replacement = $"{{{{ source({sourceContent}) }}}}";
            result = result.Substring(0, startIndex) + replacement + result.Substring(endIndex + 1);
            return startIndex + replacement.Length;
        }

        return endIndex;
    }

    /// <summary>
    /// Walks forward from endIndex, updating parentCount for parentheses outside single-quoted
    /// strings, and stops when the count reaches 0. It returns the index one past the closing ')'.
    /// With "'a)b'),x" and a count of 1, the quoted ')' is ignored and the method returns the index
    /// just after the second ')'.
    /// </summary>
    private static int FindMatchingClosingParenthesisForSource(int endIndex, string result, ref int parentCount)
    {
        var inString = false;

        while (endIndex < result.Length && parentCount > 0)
        {
            var current = result[endIndex];

            // Handle escape sequences - check this BEFORE toggling string state
            if (current == '\\' && inString)
            {
                // This test comes before the quote toggle, so \' inside a string does not end the
                // string.
                endIndex += 2; // Skip both backslash and next character
                continue;
            }

            if (current == '\'')
            {
                inString = !inString;
            }
            else if (!inString)
            {
                if (current == '(')
                {
                    parentCount++;
                }
                else if (current == ')')
                {
                    parentCount--;
                }
            }

            endIndex++;
        }

        return endIndex;
    }

    public static string ExpandLookupCalls(string? expression, ILogger? logger)
    {
        try
        {
            if (string.IsNullOrEmpty(expression)) return expression!;

            // Unwrap __LOOKUP_ARG__ transport wrappers until a fixed point is reached.
            var skipExpanded = expression;
            // Each pass unwraps __LOOKUP_ARG__('x') to 'x' and __LOOKUP_ARG__(\'x\') to \'x\'. It
            // stops as soon as a pass changes nothing, or after 10 passes.
            for (var pass = 0; pass < 10; pass++)
            {
                var before = skipExpanded;
                skipExpanded = Regex.Replace(
                    skipExpanded,
                    @"__LOOKUP_ARG__\('([^'\\]*(?:\\.[^'\\]*)*)'\)",
                    "'$1'",
                    RegexOptions.None);
                skipExpanded = Regex.Replace(
                    skipExpanded,
                    @"__LOOKUP_ARG__\(\\'([^\\']*)\\'\)",
                    @"\'$1\'",
                    RegexOptions.None);
                if (skipExpanded == before) break;
            }
            var expandedExpression = skipExpanded;

            // Iteratively process nested lookups from the innermost outward.
            var maxIterations = 10; // Safety: prevent infinite loops on malformed input
            var iteration = 0;
            while (iteration < maxIterations && expandedExpression.Contains("/*" + NestedLookupMarker + "*/"))
            {
                var prevExpression = expandedExpression;
                expandedExpression = ExpandLookupMarker(expandedExpression, NestedLookupMarker, false, logger);

                // An unchanged string here means markers remain that the nested pattern cannot
                // match, so looping again would achieve nothing.
                if (expandedExpression == prevExpression)
                {
                    // No progress was made but nested markers still exist — malformed input
                    logger?.LogWarning("Nested lookup expansion made no progress. Possible malformed input.");
                    break;
                }
                iteration++;
            }

            if (iteration >= maxIterations)
            {
                logger?.LogWarning("Max iterations reached expanding nested lookups. Possible infinite loop or very deep nesting.");
            }

            // Final pass: expand any remaining (outermost) lookups
            expandedExpression = ExpandLookupMarker(expandedExpression, EndLookupMarker, true, logger);

            // Cleans up any __LOOKUP_ARG__ wrappers that the nested chain left behind.
            expandedExpression = StripResidualLookupArgPlaceholders(expandedExpression, logger);

            return expandedExpression;
        }
        catch (Exception ex)
        {
            // Any exception throws away all partial rewrites and returns the original input, with
            // null becoming an empty string.
            logger?.LogError(ex, "Exception while expanding lookup placeholders");
            return expression ?? string.Empty;
        }
    }

    // Unwraps any '__LOOKUP_ARG__(...)' transport wrapper left after the expansion
    // passes back to its inner expression, so the marker does not leak into the output.
    private static string StripResidualLookupArgPlaceholders(string expression, ILogger? logger)
    {
        const string marker = "__LOOKUP_ARG__(";
        var stripped = 0;
        // Bounded: each unwrap replaces one wrapper occurrence with its balanced payload.
        for (var iteration = 0; iteration < 50; iteration++)
        {
            var start = expression.IndexOf(marker, StringComparison.Ordinal);
            if (start < 0)
            {
                break;
            }

            var payloadStart = start + marker.Length;
            var parentCount = 1;
            var payloadEnd = FindMatchingClosingParenthesisForSource(payloadStart, expression, ref parentCount);
            if (parentCount != 0)
            {
                break; // unbalanced; leave the expression untouched rather than corrupt it
            }

            // payloadEnd is one past the closing ')', so subtracting 1 leaves that paren out of
            // the payload. The text after it is kept through Substring(payloadEnd).
            var payload = expression.Substring(payloadStart, payloadEnd - payloadStart - 1);
            expression = expression.Substring(0, start) + payload + expression.Substring(payloadEnd);
            stripped++;
        }

        if (stripped > 0 && logger != null)
        {
            logger.LogWarning(
                "Stripped {Count} residual __LOOKUP_ARG__ transport wrapper(s) from lookup output; a deep (depth >= 3) " +
                "nested-lookup chain was not fully resolved by the unwrap passes.",
                stripped);
        }

        return expression;
    }

    // Expands lookup calls identified by the given marker type.
    // NestedLookupMarker: processes inner lookups during nesting phase (consumes the quotes around the inner lookup)
    // EndLookupMarker: processes outermost remaining lookups in final pass
    private static string ExpandLookupMarker(string expression, string markerType, bool wrapInJinja, ILogger? logger)
    {
        // The nested pattern also consumes the single quotes around the call, so the inner call is
        // embedded unquoted in the outer call's argument text. The lazy (.*?) ends at the first
        // ')' that is followed by the marker comment. Singleline mode lets arguments span lines.
        var pattern = markerType == NestedLookupMarker
            ? @"'__lookup__\s*\(\s*([^,\s]+)\s*,\s*(.*?)\)\s*/\*" + Regex.Escape(markerType) + @"\*/'"
            : @"__lookup__\s*\(\s*([^,\s]+)\s*,\s*(.*?)\)\s*/\*" + Regex.Escape(markerType) + @"\*/";

        return Regex.Replace(expression, pattern, match =>
        {
            try
            {
                var tableColumn = match.Groups[1].Value.Trim();
                var argumentsString = match.Groups[2].Value.Trim();

                // Derive function name from table.column format (column part lowercased)
                // Examples: "LookupTable_1.ColumnName" -> "LookupTable_1.columnname"
                //          "unqualified_column" -> "unqualified_column"
                string functionName;
                var dotIndex = tableColumn.IndexOf('.');
                if (dotIndex >= 0)
                {
                    // Only the text after the first dot is lowercased, so "Lkp.A.B" becomes
                    // "Lkp.a.b".
                    functionName = tableColumn.Substring(0, dotIndex) + "." + tableColumn.Substring(dotIndex + 1).ToLowerInvariant();
                }
                else
                {
                    functionName = tableColumn.ToLowerInvariant();
                }

                var isNested = markerType == NestedLookupMarker;
                var processedArgs = ProcessLookupArguments(argumentsString, isNested, logger);

                var replacement = functionName + "(" + processedArgs + ")";

                return wrapInJinja ? $"{{{{ {replacement} }}}}" : replacement;
            }
            catch (Exception ex)
            {
                // A failure while expanding one call leaves that call's original text in place,
                // and the other matches are still rewritten.
                logger?.LogWarning(ex, $"Failed to expand {markerType} lookup: {match.Value}");
                return match.Value; // Return original on error
            }
        }, RegexOptions.Singleline);
    }

    /// <summary>
    /// Normalises a lookup's argument text in this order: unwrap transport wrappers, turn embedded
    /// var markers into Jinja concatenation, turn standalone quoted and numeric var literals into
    /// var() expressions, and undo quote escaping for nested calls.
    /// </summary>
    private static string ProcessLookupArguments(string argumentsString, bool isNested, ILogger? logger)
    {
        // Unwrap any __LOOKUP_ARG__ transport wrappers until a fixed point is reached.
        var processedString = argumentsString;
        for (var pass = 0; pass < 10; pass++)
        {
            var before = processedString;
            processedString = Regex.Replace(
                processedString,
                @"__LOOKUP_ARG__\('([^'\\]*(?:\\.[^'\\]*)*)'\)",
                "'$1'",
                RegexOptions.None);
            processedString = Regex.Replace(
                processedString,
                @"__LOOKUP_ARG__\(\\'([^\\']*)\\'\)",
                @"\'$1\'",
                RegexOptions.None);
            if (processedString == before) break;
        }

        // Rewrite any remaining nested var placeholders into Jinja so they can be embedded
        // safely inside lookup call strings.
        processedString = RewriteNestedVarPlaceholders(processedString);

        // After replacing quoted vars, we escape continuous single quotes and add tildes
        processedString = QuotedVarReplacementRegex.Replace(processedString, m =>
        {
            var varName = m.Groups[1].Value;
            var hasQuote = m.Groups[2].Success;
            var quoteSpec = hasQuote ? m.Groups[2].Value : string.Empty;
            if (string.IsNullOrEmpty(quoteSpec))
            {
                return $"\"'\" ~ var('{varName}') ~ \"'\"";
            }
            return $"\"'\" ~ var('{varName}') ~ \"'\" ~ '{quoteSpec}'";
        });

        // '__dbt_var__(\'LOG_COUNT\')' becomes the bare var('LOG_COUNT'), with no SQL quotes, and
        // any cast is appended the same way.
        processedString = NumericVarReplacementRegex.Replace(processedString, m =>
        {
            var varName = m.Groups[1].Value;
            var hasQuote = m.Groups[2].Success;
            var quoteSpec = hasQuote ? m.Groups[2].Value : string.Empty;
            if (string.IsNullOrEmpty(quoteSpec))
            {
                return $"var('{varName}')";
            }
            return $"var('{varName}') ~ '{quoteSpec}'";
        });

        // Handle escaped quotes in nested arguments (Jinja-safe representations)
        if (isNested)
        {
            // A nested call's text was inside the outer call's quoted literal, where its quotes
            // and backslashes were escaped. Since the nested pattern drops those outer quotes, the
            // escapes are undone here.
            processedString = processedString.Replace(@"\'", "'").Replace(@"\\", @"\");
        }

        return processedString;
    }

    // Replaces quoted/numeric var placeholders that appear *inside* a single-quoted
    // Jinja literal argument with Jinja expressions concatenated with the
    // surrounding literal text.
    private static string RewriteNestedVarPlaceholders(string args)
    {
        // Each single-quoted literal is replaced as a whole. Its quotes give way to a
        // double-quoted Jinja concatenation. Literals without var markers, and literals that are
        // nothing but one var marker, are returned unchanged.
        return SingleQuotedLiteralRegex.Replace(args, match =>
        {
            var content = match.Groups[1].Value;
            if (!NestedQuotedVarContentRegex.IsMatch(content) &&
                !NestedNumericVarContentRegex.IsMatch(content))
            {
                return match.Value;
            }

            // If the *entire* content is just one var wrapper (optionally with `::type`
            // cast), leave it for the top-level replacement.
            if (StandaloneQuotedVarContentRegex.IsMatch(content) ||
                StandaloneNumericVarContentRegex.IsMatch(content))
            {
                return match.Value;
            }

            // Replace each var() occurrence with double-quote Jinja concatenation,
            // preserving the literal text around each var marker (e.g. "_" in "dim_").
            var replaced = NestedQuotedVarContentRegex.Replace(content, m =>
            {
                return "'\" ~ var('" + m.Groups[1].Value + "') ~ \"'";
            });
            // Example: the literal 'dim___dbt_var__(\'n\')' is converted to "dim_" ~ var('n') ~
            // "", and the trim below turns that into "dim_" ~ var('n').
            replaced = NestedNumericVarContentRegex.Replace(replaced, m =>
            {
                return "\" ~ var('" + m.Groups[1].Value + "') ~ \"";
            });

            // Drop the empty leading "" / trailing "" fragments left when a marker
            // starts or ends the content.
            var converted = "\"" + replaced + "\"";
            // Content that begins with a marker, as in __dbt_var__(\'n\')_x, produces "" ~
            // var('n') ~ "_x". The leading fragment is trimmed to give var('n') ~ "_x".
            if (converted.StartsWith(EmptyJinjaLeadingFragment, StringComparison.Ordinal))
            {
                converted = converted.Substring(EmptyJinjaLeadingFragment.Length);
            }
            if (converted.EndsWith(EmptyJinjaTrailingFragment, StringComparison.Ordinal))
            {
                converted = converted.Substring(0, converted.Length - EmptyJinjaTrailingFragment.Length);
            }

            return converted;
        });
    }

    /// <summary>
    /// Replaces column carrying Jinja function placeholders with actual Jinja code.
    /// </summary>
    private static string ReplaceCarryColumnsPlaceholders(string sql)
    {
        var jinjaOutput = sql;

        // Replace __carry_columns_from_source__ placeholders
        jinjaOutput = CarryColumnsFromSourceRegex.Replace(jinjaOutput, match =>
        {
            var argsString = match.Groups[1].Value.Trim();
            return GenerateCarryColumnsFromSourceJinja(argsString);
        });

        // Replace __carry_columns_passthrough__ placeholders
        jinjaOutput = CarryColumnsPassthroughRegex.Replace(jinjaOutput, match =>
        {
            var argsString = match.Groups[1].Value.Trim();
            return GenerateCarryColumnsPassthroughJinja(argsString);
        });

        return jinjaOutput;
    }

    /// <summary>
    /// Generates Jinja code for the __carry_columns_from_source__ function.
    /// Example: __carry_columns_from_source__('MappingGroup')
    /// </summary>
    private static string GenerateCarryColumnsFromSourceJinja(string argumentsString)
    {
        return DbtStructuralPlaceholderLowerer.GenerateCarryColumnsFromSourceJinja(ParseFunctionArguments(argumentsString));
    }

    /// <summary>
    /// Generates Jinja code for the __carry_columns_passthrough__ function.
    /// Example: __carry_columns_passthrough__('CLIENT_ID')
    /// </summary>
    private static string GenerateCarryColumnsPassthroughJinja(string argumentsString)
    {
        return DbtStructuralPlaceholderLowerer.GenerateCarryColumnsPassthroughJinja(ParseFunctionArguments(argumentsString));
    }

    /// <summary>
    /// Parses function arguments by extracting the non-blank single-quoted values.
    /// </summary>
    private static List<string> ParseFunctionArguments(string argumentsString)
    {
        // Unquoted arguments are dropped. Col1, 'Col2', ' ' yields just ["Col2"], and a lone
        // unquoted MappingGroup yields an empty list.
        if (string.IsNullOrWhiteSpace(argumentsString))
        {
            return new List<string>();
        }

        return QuotedStringRegex.Matches(argumentsString)
            .Cast<Match>()
            .Select(m => m.Groups[1].Value)
            .Where(s => !string.IsNullOrWhiteSpace(s))
            .ToList();
    }

    /// <summary>
    /// Main entry point for replacing macro call placeholders in SQL
    /// </summary>
    private static string ReplaceMacroCallPlaceholders(string sql, ILogger? logger)
    {
        // Rewrites a "-- __MACRO_CTE_JINJA__ <expr>" line followed by the statement SELECT 1 into
        // <expr>, replacing everything from the marker through the 1. If the expression starts
        // with __DIRECT_CTE_EXPRESSION__, the enclosing parentheses and the whitespace before them
        // become " (<expr>)".
        const string marker = "-- __MACRO_CTE_JINJA__ ";
        var searchStart = 0;

        while (searchStart < sql.Length)
        {
            var markerIndex = sql.IndexOf(marker, searchStart, StringComparison.Ordinal);
            if (markerIndex < 0)
            {
                break;
            }

            var markerLineStart = markerIndex;
            // Moves back to the start of the marker's line, so that the line prefix can be checked
            // for an open quote.
            while (markerLineStart > 0 && sql[markerLineStart - 1] is not ('\n' or '\r'))
            {
                markerLineStart--;
            }

            var precedingLine = sql.AsSpan(markerLineStart, markerIndex - markerLineStart);
            // A marker that follows an unclosed quote on its line is literal string content, so it
            // is skipped.
            if (IsInsideQuotedText(precedingLine))
            {
                searchStart = markerIndex + marker.Length;
                continue;
            }

            var expressionStart = markerIndex + marker.Length;
            var expressionEnd = sql.IndexOfAny(new[] { '\r', '\n' }, expressionStart);
            if (expressionEnd < 0)
            {
                expressionEnd = sql.Length;
            }

            var expression = sql.Substring(expressionStart, expressionEnd - expressionStart).TrimEnd();
            if (string.IsNullOrWhiteSpace(expression))
            {
                // A marker with an empty or whitespace-only expression is left in the SQL, and the
                // scan continues on the next line.
                if (logger != null)
                {
                    logger.LogWarning(
                        "Empty Jinja string found in macro placeholder at position {Position}. Keeping original marker.",
                        markerIndex);
                }
                searchStart = expressionEnd;
                continue;
            }

            var selectIndex = expressionEnd;
            while (selectIndex < sql.Length && char.IsWhiteSpace(sql[selectIndex]))
            {
                selectIndex++;
            }

            // The next token must be exactly "SELECT" (case-sensitive). Anything else leaves the
            // marker in place.
            if (!sql.AsSpan(selectIndex).StartsWith("SELECT".AsSpan(), StringComparison.Ordinal))
            {
                searchStart = expressionEnd;
                continue;
            }

            var operandIndex = selectIndex + "SELECT".Length;
            // "SELECT" must be followed by whitespace, so "SELECTED" fails. SELECT at the very end
            // of the text passes this test but fails the operand check below.
            if (operandIndex < sql.Length && !char.IsWhiteSpace(sql[operandIndex]))
            {
                searchStart = expressionEnd;
                continue;
            }

            while (operandIndex < sql.Length && char.IsWhiteSpace(sql[operandIndex]))
            {
                operandIndex++;
            }

            // The operand must be the single token 1. "10" or "1_x" fails the
            // letter/digit/underscore check.
            if (operandIndex >= sql.Length ||
                sql[operandIndex] != '1' ||
                (operandIndex + 1 < sql.Length && (char.IsLetterOrDigit(sql[operandIndex + 1]) || sql[operandIndex + 1] == '_')))
            {
                searchStart = expressionEnd;
                continue;
            }

            var replacementStart = markerIndex;
            var replacementEnd = operandIndex + 1;
            var replacement = expression;

            if (expression.StartsWith("__DIRECT_CTE_EXPRESSION__ ", StringComparison.Ordinal))
            {
                expression = expression.Substring("__DIRECT_CTE_EXPRESSION__ ".Length);

                // Starts from the newline just before the marker line and walks back over
                // whitespace to find the '(' that opens the CTE body.
                var leftParenIndex = markerLineStart - 1;
                while (leftParenIndex >= 0 && char.IsWhiteSpace(sql[leftParenIndex]))
                {
                    leftParenIndex--;
                }

                var rightParenIndex = replacementEnd;
                while (rightParenIndex < sql.Length && char.IsWhiteSpace(sql[rightParenIndex]))
                {
                    rightParenIndex++;
                }

                // Both parentheses must surround the marker and the SELECT 1. Otherwise the marker
                // is kept, because there is no body to replace.
                if (leftParenIndex < 0 || sql[leftParenIndex] != '(' || rightParenIndex >= sql.Length || sql[rightParenIndex] != ')')
                {
                    searchStart = expressionEnd;
                    continue;
                }

                replacementStart = leftParenIndex;
                while (replacementStart > 0 && char.IsWhiteSpace(sql[replacementStart - 1]))
                {
                    replacementStart--;
                }

                replacementEnd = rightParenIndex + 1;
                // The whitespace before '(' was consumed, so a leading space keeps the new text
                // apart from the preceding token, such as AS.
                replacement = $" ({expression})";
            }

            sql = string.Concat(
                sql.AsSpan(0, replacementStart),
                replacement.AsSpan(),
                sql.AsSpan(replacementEnd));
            // Scanning resumes after the inserted text, so a marker string inside the expression
            // is not processed again.
            searchStart = replacementStart + replacement.Length;
        }

        return sql;
    }

    /// <summary>
    /// Tracks the first open single or double quote. A doubled quote character inside it is an
    /// escape, and the result is true only if the span ends while that quote is still open.
    /// Example: "SELECT 'it''s" returns true, and "SELECT 'a' " returns false.
    /// </summary>
    private static bool IsInsideQuotedText(ReadOnlySpan<char> text)
    {
        var quote = '\0';

        for (var index = 0; index < text.Length; index++)
        {
            var ch = text[index];
            if (quote == '\0')
            {
                if (ch is '"' or '\'')
                {
                    quote = ch;
                }

                continue;
            }

            if (ch != quote)
            {
                continue;
            }

            if (index + 1 < text.Length && text[index + 1] == quote)
            {
                index++;
                continue;
            }

            quote = '\0';
        }

        return quote != '\0';
    }
}

using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.Ds.DsBasicExpr.Parser;
using Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Admits the subset of Filter WHERE predicates that survive translation onto generated SQL: plain SQL-shaped
/// comparisons with quoted literals. DataStage accepts double-quoted literals, but SQL means single quotes,
/// so a double-quoted literal is translated to its single-quoted form before parsing.
/// Anything that uses #parameter# values or function calls, and anything outside the grammar the ANSI parser accepts,
/// is unsupported so the stage fails fast instead of emitting SQL that breaks downstream.
/// </summary>
internal static class DsxFilterPredicate
{
    /// <summary>
    /// Matches an identifier followed by '(' as a candidate call; dots and '$' allow qualified
    /// names.
    /// </summary>
    private static readonly Regex FunctionCallRegex = new Regex("(?<name>[A-Za-z_][A-Za-z_0-9.$]*)\\s*\\(", RegexOptions.Compiled);
    /// <summary>
    /// Any #...# span, even empty, counts as a job parameter and rejects the predicate.
    /// </summary>
    private static readonly Regex JobParameterRegex = new Regex("#[^#]*#", RegexOptions.Compiled);
    // Keywords that may be followed by a parenthesis without being a function call.
    private static readonly HashSet<string> OperatorKeywords = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
    {
        "and", "or", "not", "in", "is", "like", "between", "exists", "any", "all", "some", "case", "when", "then", "else"
    };

    public static bool IsSupported(string? predicateText)
    {
        // An empty predicate means no filter, so it is accepted as supported.
        if (string.IsNullOrWhiteSpace(predicateText))
            return true;

        // Literals are blanked first so quoted text such as 'f(x)' or '#a#' cannot trigger the
        // regex checks; lengths stay equal.
        var scan = BlankOutStringLiterals(predicateText);
        if (JobParameterRegex.IsMatch(scan))
            return false;

        foreach (Match functionCall in FunctionCallRegex.Matches(scan))
        {
            // Keywords like IN or NOT before a parenthesis are grammar, not calls, and so are
            // allowed.
            if (!OperatorKeywords.Contains(functionCall.Groups["name"].Value))
                return false;
        }

        // Passing both scans is not enough; the normalized text must also parse as ANSI SQL.
        return TryParse(predicateText) is not null;
    }

    public static SqlExpr? TryParse(string? predicateText)
    {
        if (string.IsNullOrWhiteSpace(predicateText))
            return null;

        try
        {
            // Literals are normalized before parsing; for example "it's" becomes 'it''s'.
            return new SqlParser().ParseExpr(NormalizeStringLiterals(predicateText));
        }
        catch (System.Exception)
        {
            // Any parser failure means unsupported, reported as null rather than thrown.
            return null;
        }
    }

    /// <summary>
    /// This overload uses the DataStage expression translator, which can resolve declared
    /// #parameters#, unlike the regex-based overload.
    /// </summary>
    public static bool IsSupported(string? predicateText, DsxFilterPredicateContext ctx)
        => string.IsNullOrWhiteSpace(predicateText) || TryTranslate(predicateText, ctx, out _);

    /// <summary>
    /// Translates a routed predicate into the SQL that filters its branch, against a declared-column
    /// context. #parameters# resolve only when listed in DeclaredParameterNames. Returns false when the
    /// predicate cannot be parsed or translated.
    /// </summary>
    public static bool TryTranslate(string? predicateText, DsxFilterPredicateContext ctx, out SqlExpr? condition)
    {
        condition = null;
        // Returns true with a null condition: an empty predicate filters nothing.
        if (string.IsNullOrWhiteSpace(predicateText))
            return true;

        try
        {
            var expression = new DsBasicExprParser().ParseExpr(predicateText);
            // Parameter names match case-insensitively, so #Region# resolves when REGION is
            // declared.
            var declared = new HashSet<string>(ctx.DeclaredParameterNames, System.StringComparer.OrdinalIgnoreCase);
            var translationContext = new DsxBasicExpressionTranslationContext(
                ctx.ColumnTypes,
                isDeclaredParameter: name => declared.Contains(name));
            if (new DsBasicExpressionToDbtSqlTranslator().TranslateOutcome(expression, translationContext)
                    is DsBasicTranslationSuccess translated)
            {
                condition = translated.Expression;
                return true;
            }
            // Any translation outcome other than success, such as a failure, rejects the
            // predicate.
            return false;
        }
        catch (System.Exception)
        {
            // Parse or translation exceptions are turned into false so callers can fail the stage
            // cleanly.
            return false;
        }
    }

    /// <summary>
    /// Rewrites DataStage double-quoted strings into SQL single-quoted strings, doubling any single
    /// quote the literal already contains so the rewritten literal stays a single well-formed string.
    /// </summary>
    private static string NormalizeStringLiterals(string predicate)
    {
        var result = new StringBuilder(predicate.Length);
        var index = 0;
        while (index < predicate.Length)
        {
            var c = predicate[index];
            if (c == '\'')
            {
                // Copy a single-quoted literal verbatim, honoring its own '' escapes.
                result.Append(c);
                index++;
                while (index < predicate.Length)
                {
                    result.Append(predicate[index]);
                    if (predicate[index] == '\'')
                    {
                        // A doubled '' stays inside the literal; a lone quote ends it.
                        if (index + 1 < predicate.Length && predicate[index + 1] == '\'')
                        {
                            index++;
                            result.Append(predicate[index]);
                        }
                        else
                        {
                            index++;
                            break;
                        }
                    }
                    index++;
                }
            }
            else if (c == '"')
            {
                index++;
                var value = new StringBuilder();
                while (index < predicate.Length)
                {
                    if (predicate[index] == '"')
                    {
                        // Inside a double-quoted literal "" stands for one '"' character.
                        if (index + 1 < predicate.Length && predicate[index + 1] == '"')
                        {
                            value.Append('"');
                            index += 2;
                            continue;
                        }
                        index++;
                        break;
                    }
                    value.Append(predicate[index]);
                    index++;
                }
                result.Append('\'');
                // Embedded single quotes are doubled, so a"b'c" becomes 'b''c'.
                result.Append(value.ToString().Replace("'", "''"));
                result.Append('\'');
            }
            else
            {
                result.Append(c);
                index++;
            }
        }

        return result.ToString();
    }

    private static string BlankOutStringLiterals(string predicate)
    {
        var result = new StringBuilder(predicate.Length);
        var index = 0;
        while (index < predicate.Length)
        {
            var c = predicate[index];
            if (c != '\'' && c != '"')
            {
                result.Append(predicate[index]);
                index++;
                continue;
            }

            // Quote characters and literal contents become spaces; an unterminated literal blanks
            // the rest of the text.
            result.Append(' ');
            index++;
            while (index < predicate.Length)
            {
                if (predicate[index] == c)
                {
                    result.Append(' ');
                    index++;
                    // A doubled quote is an escape and the literal continues; otherwise it has
                    // closed.
                    if (index >= predicate.Length || predicate[index] != c)
                        break;
                    result.Append(' ');
                    index++;
                    continue;
                }

                result.Append(' ');
                index++;
            }
        }

        return result.ToString();
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
///     Resolves the date format strings used when migrating T-SQL `ISDATE`: pins a literal to a
///     single format where its shape allows, otherwise narrows the fallback candidates to those
///     whose separators appear in the literal.
/// </summary>
internal static class TSqlIsDateFormatProvider
{
    /// <summary>
    /// Two-digit fields of each format, matching the examples in the list below.
    /// </summary>
    private const string YyyySlash = "YYYY/MM/DD";
    private const string MmDotDd = "MM.DD.YYYY";
    private const string MmYyyyDd = "MM/YYYY/DD";
    private const string MmDashDd = "MM-DD-YYYY";

    // Candidate formats used when a literal cannot be pinned to a single format.
    internal static readonly string[] FallbackDateFormats =
    [
        "YYYY/MM/DD",    // 2024/12/31
        "MM.DD.YYYY",    // 12.31.2024
        "MM/YYYY/DD",    // 12/2024/31
        "MM-DD-YYYY"     // 12-31-2024
    ];

    // Order is significant: the first matching pattern wins. A null format means the shape is
    // recognized but no single format is pinned.
    private static readonly (Regex pattern, string? pinnedFormat)[] SingleFormatMatchers =
    {
        (new(@"^\d{4}-\d{1,2}-\d{1,2}$", RegexOptions.Compiled), null),
        (new(@"^\d{1,2}/\d{1,2}/\d{4}$", RegexOptions.Compiled), null),
        (new(@"^\d{4}/\d{1,2}/\d{1,2}$", RegexOptions.Compiled), "YYYY/MM/DD"),
        (new(@"^\d{1,2}-\d{1,2}-\d{4}$", RegexOptions.Compiled), "MM-DD-YYYY"),
        (new(@"^\d{1,2}\.\d{1,2}\.\d{4}$", RegexOptions.Compiled), "MM.DD.YYYY"),
        (new(@"^\d{1,2}/\d{4}/\d{1,2}$", RegexOptions.Compiled), "MM/YYYY/DD")
    };

    /// <summary>
    ///     Filters the fallback candidate set down to formats whose separator characters all appear
    ///     in the literal text of <paramref name="argument"/>. A non-literal argument yields the
    ///     whole fallback set.
    /// </summary>
    internal static IEnumerable<string> GetApplicableFormats(SqlArgumentBase argument)
    {
        if (FunctionArgumentUtils.GetExpression(argument) is not SqlLiteralExpr literal)
        {
            return FallbackDateFormats;
        }

        var literalText = literal.Literal.Text;

        // Only separators are compared, not digit counts, so "2024/12/31" keeps both slash
        // formats.
        return FallbackDateFormats.Where(fmt => HasMatchingSeparators(literalText, fmt));
    }

    /// <summary>
    ///     Returns whether <paramref name="inner"/> matches a recognized literal shape, together with
    ///     the format pinned for that shape (null when none is pinned or nothing matches).
    /// </summary>
    internal static (bool ResolvedSingleFormat, string? Format) TryPinToSingleFormat(string inner)
    {
        // The first match decides, so the dash and slash date-first shapes resolve to null before
        // the later patterns can pin a format.
        foreach (var (pattern, pinnedFormat) in SingleFormatMatchers)
        {
            if (!pattern.IsMatch(inner))
            {
                continue;
            }

            // A match with a null format still reports true, telling the caller the shape is
            // recognized but ambiguous.
            return (true, pinnedFormat);
        }

        return (false, null);
    }

    /// <summary>
    ///     Returns <c>true</c> when the literal's raw text is missing or contains a space.
    /// </summary>
    internal static bool NeedsTimestampFallback(string? rawLiteralText) =>
        rawLiteralText is null || rawLiteralText.Contains(' ');

    /// <summary>
    ///     Returns true when every separator character (<c>/</c>, <c>.</c> or <c>-</c>) in
    ///     <paramref name="format"/> appears in <paramref name="literalText"/>.
    /// </summary>
    private static bool HasMatchingSeparators(string literalText, string format)
    {
        // Formats without any separator always pass.
        foreach (var c in format)
        {
            if (IsDateSeparator(c) && !literalText.Contains(c))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsDateSeparator(char c) => c is '/' or '.' or '-';

}

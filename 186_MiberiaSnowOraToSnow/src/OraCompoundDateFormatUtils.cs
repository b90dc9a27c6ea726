using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rebuilds Oracle date masks that Snowflake cannot read directly (a date followed by the
/// seconds since midnight, short-year masks, RR-year masks and the default date rendering)
/// as equivalent Snowflake expressions.
/// </summary>
public static class OraCompoundDateFormatUtils
{
    /// <summary>
    /// The Oracle mask of a date followed by the seconds since midnight.
    /// </summary>
    public const string DateAndSecondsSinceMidnightFormat = "YYYYMMDDSSSSS";

    /// <summary>
    /// The Oracle mask of a four-digit RR year followed by a month number.
    /// </summary>
    public const string QuadrupleRYearAndMonthFormat = "RRRRMM";
    private const string DayDatePart = "day";
    private const string MonthDatePart = "month";
    private const string YearDatePart = "year";
    private const string SecondDatePart = "second";
    private const string RRYearElement = "RR";
    private const string FractionalSecondsElement = "FF";
    private const string TwentyFourHourElement = "HH24";
    private const string TwelveHourElement = "HH12";
    private const string HourElement = "HH";
    private const string MinuteElement = "MI";
    private const string SecondElement = "SS";
    private const string DayElement = "DD";
    private const string MonthNumberElement = "MM";
    private const string MonthAbbreviationElement = "MON";
    private const string AnteMeridiemElement = "AM";
    private const string PostMeridiemElement = "PM";
    private const string HourField = "hour";
    private const string MinuteField = "minute";
    private const string FractionField = "fraction";
    private const string MeridianField = "meridian";
    private static readonly string[] RRMaskElements = [TwentyFourHourElement, MonthAbbreviationElement, DayElement,
        MonthNumberElement, MinuteElement, SecondElement, FractionalSecondsElement];
    private static readonly string[] RRMaskMonthElements = [MonthAbbreviationElement, MonthNumberElement];
    private static readonly string[] RRMaskDateElements = [MonthAbbreviationElement, DayElement, MonthNumberElement];
    private static readonly string[] RRMaskTokens = [RRYearElement, .. RRMaskElements];
    private static readonly string[] DefaultDateRenderingElements = [DayElement, MonthAbbreviationElement, RRYearElement];
    private static readonly (string Element, string Field)[] DefaultDateRenderingTimeElements =
    [
        (TwentyFourHourElement, HourField),
        (TwelveHourElement, HourField),
        (HourElement, HourField),
        (MinuteElement, MinuteField),
        (SecondElement, SecondDatePart),
        (FractionalSecondsElement, FractionField),
        (AnteMeridiemElement, MeridianField),
        (PostMeridiemElement, MeridianField)
    ];
    private const string RRMaskSeparators = "-/,.;: ";
    private const string CanonicalRRMaskSeparator = "-";
    private const string PunctuationPattern = "[^[:alnum:]]";
    private const string ValueFieldPattern = "[0-9]+|[[:alpha:]]+";

    /// <summary>
    /// The short-year masks <see cref="BuildShortYearDate" /> rebuilds.
    /// </summary>
    public static readonly string[] ShortYearFormats = ["Y", "YMMDD", "YDDD", "YYDDD"];
    private const string ThreeDigitYearMessage = "three-digit year: ";
    private const int ThreeDigitYearLength = 3;
    private const int DateFieldLength = 8;
    private const int SecondsFieldLength = 5;
    private const int CenturyYears = 100;
    private const int RRPivotYears = 50;
    private const int CenturyRoundingDigits = -2;

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Whether the second argument of <paramref name="node" /> is a literal mask equal to
    /// <paramref name="format" />, ignoring case and quotes.
    /// </summary>
    /// <remarks>
    /// Also returns the mask's quote-stripped text.
    /// </remarks>
    public static bool TryGetExactFormat(SqlFunctionExpr node, string format, out string formatText)
    {
        var argument = FunctionArgumentUtils.GetArgumentAt(node, 1);
        var literal = (argument == null ? null : FunctionArgumentUtils.GetExpression(argument)) as SqlLiteralExpr;
        if (literal != null && IsExactFormat(literal.Literal.Text, format))
        {
            formatText = Unquote(literal.Literal.Text);
            return true;
        }
        formatText = string.Empty;
        return false;
    }

    /// <summary>
    /// Whether the <c>TO_DATE</c> value argument is present and carries no pre- or
    /// post-arguments.
    /// </summary>
    public static bool HasPlainValueArgument(SqlFunctionExpr node)
    {
        var argument = FunctionArgumentUtils.GetArgumentAt(node, 0);
        if (argument == null)
        {
            return false;
        }
        // A non-composite argument counts as plain; a composite with null pre- or post-argument
        // lists does not, because a null Count fails the == 0 test.
        return argument is not SqlCompositeArgument value ||
            value.PreArguments?.Count == 0 && value.PostArguments?.Count == 0;
    }

    /// <summary>
    /// Whether the mask text matches any of <paramref name="formats" />, ignoring case and quotes.
    /// </summary>
    public static bool IsAnyExactFormat(string literalText, string[] formats)
    {
        foreach (var format in formats)
        {
            if (IsExactFormat(literalText, format))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// <c>DATEADD(second, TO_NUMBER(SUBSTR(v, 9, 5)), f(SUBSTR(v, 1, 8), 'YYYYMMDD'))</c>,
    /// where <c>f</c> keeps the name of the original function node, qualified or not.
    /// </summary>
    public static SqlFunctionExpr BuildDateAndSecondsSinceMidnight(SqlFunctionExpr node, SqlExpr valueExpr, string formatText)
    {
        // node.Name is reused so a qualified function name stays as written; the first eight mask
        // characters are 'YYYYMMDD' in the source case.
        var timestamp = Sql.FunctionExpr(node.Name, Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(BuildSubstr(valueExpr, 1, DateFieldLength)),
            Sql.Argument(Sql.LiteralExpr((SqlLiteral) formatText[..DateFieldLength]))
        }));
        // Characters 9 to 13 hold the five-digit seconds count, for example '2024010100300' adds
        // 300 seconds, giving 00:05:00.
        var parsedSeconds = Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_NUMBER"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(BuildSubstr(valueExpr, 9, SecondsFieldLength)) }));
        return Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr((SqlLiteral) SecondDatePart)),
            Sql.Argument(parsedSeconds),
            Sql.Argument(timestamp)
        }));
    }

    /// <summary>
    /// <para>Mask <c>Y</c>: the first day of the year whose last digit is the value, the
    /// leading digits taken from the current year, plus the current month minus one months.</para>
    /// <para>Mask <c>YMMDD</c>: <c>TO_DATE(first three digits of the current year || value, 'YYYYMMDD')</c>.</para>
    /// <para>Day-of-year masks <c>YDDD</c> and <c>YYDDD</c>: see <see cref="BuildDayOfYearDate" />,
    /// with one or two year digits.</para>
    /// </summary>
    public static SqlFunctionExpr BuildShortYearDate(SqlExpr valueExpr, string formatText)
    {
        return formatText.ToUpperInvariant() switch
        {
            "Y" => Call("DATEADD",
                Sql.LiteralExpr((SqlLiteral) MonthDatePart),
                Sql.Minus(Call("MONTH", Call("CURRENT_DATE")), Sql.SignedNumericLiteral((SqlLiteral) 1)),
                BuildFirstDayOfYear(valueExpr, digitCount: 1)),
            "YMMDD" => Call(
                "TO_DATE",
                Sql.Concatenation(BuildCurrentYearDigits(ThreeDigitYearLength), valueExpr),
                Sql.LiteralExpr((SqlLiteral) "YYYYMMDD")),
            "YDDD" => BuildDayOfYearDate(valueExpr, 1),
            _ => BuildDayOfYearDate(valueExpr, 2)
        };
    }

    /// <summary>
    /// The quote-stripped mask of the second argument of <paramref name="node" /> when it is a
    /// literal RR-year mask with a month element; otherwise an empty string.
    /// </summary>
    public static string GetRRYearFormat(SqlFunctionExpr node)
    {
        var arg = FunctionArgumentUtils.GetArgumentAt(node, 1);
        if (arg == null ||
            FunctionArgumentUtils.GetExpression(arg) is not SqlLiteralExpr literal)
        {
            return string.Empty;
        }

        var maskText = Unquote(literal.Literal.Text);
        return IsRRYearFormat(maskText) ? maskText : string.Empty;
    }

    /// <summary>
    /// Oracle's RR read of a trimmed, punctuation-normalized value: a four-digit year read is
    /// kept when it reaches 100; otherwise the two-digit year read gets Oracle's century rule
    /// (relative to the current century), and a value neither read accepts falls back to a
    /// strict parse.
    /// </summary>
    /// <remarks>
    /// A value whose year field is three characters long fails with a message.
    /// </remarks>
    public static SqlFunctionExpr BuildRRYearTimestamp(SqlExpr valueExpr, string formatText)
    {
        var mask = NormalizeRRMaskSeparators(formatText);
        var trimmedValue = Call("TRIM", valueExpr);
        // Every non-alphanumeric run character becomes a hyphen, matching the hyphen-only masks
        // built from NormalizeRRMaskSeparators.
        var punctuationless = Call("REGEXP_REPLACE", trimmedValue,
            Sql.LiteralExpr((SqlLiteral) PunctuationPattern), Sql.LiteralExpr((SqlLiteral) CanonicalRRMaskSeparator));
        // IsRRYearFormat guarantees exactly one RR token, so yearStart is never -1 here when the
        // mask came from GetRRYearFormat.
        var yearStart = mask.IndexOf(RRYearElement, StringComparison.OrdinalIgnoreCase);
        var yearEnd = yearStart + RRYearElement.Length;
        var yearElement = ReplaceYearRElementWithY(mask[yearStart..yearEnd]);
        var rrRewrittenMask = mask[..yearStart] + yearElement;
        // The year element is appended twice, so 'RR' becomes 'YYYY' for the four-digit read while
        // rrRewrittenMask keeps the two-character 'YY' read.
        var rrRewrittenMaskWithSeparator = rrRewrittenMask + yearElement;
        // Cutting each prefix at yearEnd assumes the RR element comes before every prefix end;
        // masksAfterYear[0] is the full remainder, later entries drop trailing elements one at a
        // time.
        var masksAfterYear = GetRRMaskPrefixes(mask).Select(prefix => prefix[yearEnd..]).ToList();
        var primaryTimestamp = TryParseTimestamp(punctuationless,
            SpellYearSeparatorBothWays(rrRewrittenMaskWithSeparator, masksAfterYear.Take(1)));
        // Four-digit values such as '2024-05' parse under the YYYY-spelled mask to a year of at
        // least 100 and are kept as read; a two-digit value like '24-05' under the same mask reads
        // as year 24 and falls through to the century rule.
        var yearAtLeastCentury = Sql.GtEq(Call("YEAR", primaryTimestamp), Sql.SignedNumericLiteral((SqlLiteral) CenturyYears));
        // The strict parse uses the full mask with no fallback, so a value no mask accepts raises
        // Snowflake's own parse error instead of yielding NULL.
        var strictTimestamp = Call("TO_TIMESTAMP", punctuationless,
            Sql.LiteralExpr((SqlLiteral) (rrRewrittenMask + masksAfterYear[0])));
        var rrMasks = SpellYearSeparatorBothWays(rrRewrittenMask, masksAfterYear);
        var rrTimestamp = strictTimestamp;
        // With a single candidate mask the strict parse serves as the RR read, so a failed read
        // errors rather than returning NULL.
        if (rrMasks.Count > 1)
        {
            rrTimestamp = TryParseTimestamp(punctuationless, rrMasks);
        }
        var rrYear = Call("YEAR", rrTimestamp);
        var century = Call("MOD", Sql.Plus(rrYear,
            Sql.SignedNumericLiteral((SqlLiteral) RRPivotYears)), Sql.SignedNumericLiteral((SqlLiteral) CenturyYears));
        // Oracle's RR rule as arithmetic: the current year rounded to the century, minus 50, plus
        // (two-digit year + 50) mod 100. With the current year 2024, ROUND gives 2000; a read year
        // of 5 gives 1950 + 55 = 2005, and a read year of 70 gives 1950 + 20 = 1970.
        var oracleYear = Sql.Plus(
            Sql.Minus(Call("ROUND", Call("YEAR", Call("CURRENT_DATE")), Sql.SignedNumericLiteral((SqlLiteral) CenturyRoundingDigits)),
                Sql.SignedNumericLiteral((SqlLiteral) RRPivotYears)),
            century);
        // The read already carries a year (for example 70 from a 'YY' read); DATEADD shifts it by
        // the difference so month, day and time stay as parsed.
        var defaultTimestamp = Call("DATEADD", Sql.LiteralExpr((SqlLiteral) YearDatePart),
            Sql.Minus(oracleYear, rrYear), rrTimestamp);
        // When several shortened masks exist, a non-null RR read keeps the longest-mask reading;
        // monthCarrier provides the four-digit-year reading for values with trailing fields left
        // out.
        if (rrMasks.Count > 1)
        {
            var monthCarrier = (SqlExpr) strictTimestamp;
            if (masksAfterYear.Count > 1)
            {
                var secondaryTimestamp = TryParseTimestamp(
                    punctuationless,
                    SpellYearSeparatorBothWays(rrRewrittenMaskWithSeparator, masksAfterYear.Skip(1)));
                // A secondary read with a year of at least 100 means the value had a four-digit
                // year but omitted trailing fields; otherwise the strict parse decides.
                monthCarrier = Call(
                    "IFF",
                    Sql.GtEq(
                        Call("YEAR", secondaryTimestamp),
                        Sql.SignedNumericLiteral((SqlLiteral) CenturyYears)),
                    secondaryTimestamp,
                    strictTimestamp);
            }
            defaultTimestamp = Call("IFF", Sql.NullPredicate(rrTimestamp, Sql.NullPredicateIsNotNull()),
                monthCarrier, defaultTimestamp);
        }
        var sanctioned = Call(
            "IFF",
            yearAtLeastCentury,
            primaryTimestamp,
            defaultTimestamp);
        // The three-digit-year check is done first so values like '024-05' fail loudly instead of
        // being read as year 24 or 2024.
        return Call("IFF", IsThreeDigitYear(punctuationless, mask), BuildThreeDigitYearError(valueExpr), sanctioned);
    }

    /// <summary>
    /// The type of a plain value (a name or a literal) as the Oracle type solver reads it through
    /// the context's symbols; false when it cannot be told.
    /// </summary>
    public static bool TryResolvePlainValueType(SqlExpr value, OraToSnowContext context, out SqlType? type)
    {
        type = context.SymbolResolver == null ? null : Ora.SymbolTable.OraTypeSolver.Instance
            .GetType(value, key => context.SymbolResolver.GetSymbol(key))?.Value;
        return type.HasValue;
    }

    /// <summary>
    /// Whether the mask is Oracle's default date rendering: the day (<c>DD</c>), abbreviated
    /// month name (<c>MON</c>) and literal-input year (<c>RR</c>), in that order, optionally
    /// followed by time elements.
    /// </summary>
    /// <remarks>Whole-mask matching only, like the compound date formats.</remarks>
    public static bool ReadsDefaultDateRendering(SqlFunctionExpr node)
    {
        var arg = FunctionArgumentUtils.GetArgumentAt(node, 1);
        var maskText = (arg == null
            ? null
            : FunctionArgumentUtils.GetExpression(arg)) is not SqlLiteralExpr literal
            ? null
            : Unquote(literal.Literal.Text);
        if (maskText == null)
        {
            return false;
        }
        // Leading separators are skipped, so ' DD-MON-RR' also matches.
        var index = SkipRRMaskSeparators(maskText, 0);
        foreach (var element in DefaultDateRenderingElements)
        {
            if (string.Compare(maskText, index, element, 0, element.Length,
                    StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            index += element.Length;
            var nextIndex = SkipRRMaskSeparators(maskText, index);
            // DD and MON must each be followed by at least one separator; RR may end the mask or
            // run straight into time elements.
            if (nextIndex == index && element != RRYearElement)
            {
                return false;
            }
            index = nextIndex;
        }
        return HoldsOnlyDistinctTimeElements(maskText, index);
    }

    /// <summary>
    /// The date of <paramref name="dateExpr" /> with its two-digit year moved into the
    /// century Oracle's RR rule picks relative to the current year, as a timestamp at midnight.
    /// </summary>
    public static SqlFunctionExpr BuildDefaultDateRenderingTimestamp(SqlExpr dateExpr)
    {
        // Only the last two digits of the parsed year are used, for example 2070 gives 70, so the
        // century rule gives 1970 in the 2000s.
        var yearStart = Call("MOD", Call("YEAR", dateExpr),
            Sql.SignedNumericLiteral((SqlLiteral) CenturyYears));
        var century = Call("ROUND", Call("YEAR", Call("CURRENT_DATE")),
            Sql.SignedNumericLiteral((SqlLiteral) CenturyRoundingDigits));
        var rrYear = Call("MOD", Sql.Plus(yearStart, Sql.SignedNumericLiteral((SqlLiteral) RRPivotYears)),
            Sql.SignedNumericLiteral((SqlLiteral) CenturyYears));
        var fullYear = Sql.Plus(
            Sql.Minus(century, Sql.SignedNumericLiteral((SqlLiteral) RRPivotYears)),
            rrYear);
        var parts = Call("DATE_FROM_PARTS", fullYear, Call("MONTH", dateExpr), Call("DAY", dateExpr));
        return Call("TO_TIMESTAMP_NTZ", parts);
    }

    /// <summary>
    /// The current date at midnight as a timestamp.
    /// </summary>
    public static SqlFunctionExpr BuildCurrentDateRenderingTimestamp()
    {
        return Call("TO_TIMESTAMP_NTZ", Call("CURRENT_DATE"));
    }

    /// <summary>
    /// Whether the rest of the mask from <paramref name="index" /> holds only separators and
    /// time elements, each field (hour, minute, second, fraction, meridian) at most once, and
    /// no 24-hour element together with a meridian.
    /// </summary>
    private static bool HoldsOnlyDistinctTimeElements(string mask, int index)
    {
        var claimed = new HashSet<string>();
        var claimedTwentyFourHours = false;
        while (index < mask.Length)
        {
            var separatorRunEnds = SkipRRMaskSeparators(mask, index);
            if (separatorRunEnds > index)
            {
                index = separatorRunEnds;
                continue;
            }
            var start = index;
            // The element order puts HH24 and HH12 before HH, so the first prefix match takes the
            // full element.
            var elementIndex = Array.FindIndex(DefaultDateRenderingTimeElements,
                candidate => string.Compare(mask, start, candidate.Element, 0, candidate.Element.Length,
                    StringComparison.OrdinalIgnoreCase) == 0);
            if (elementIndex < 0)
            {
                return false;
            }
            var element = DefaultDateRenderingTimeElements[elementIndex];
            // A field is claimed at most once, so HH24 followed by HH, or both AM and PM, fails
            // the match.
            if (!claimed.Add(element.Field))
            {
                return false;
            }
            claimedTwentyFourHours |= element.Element == TwentyFourHourElement;
            index += element.Element.Length;
            if (element.Element == FractionalSecondsElement && index < mask.Length &&
                mask[index] is >= '1' and <= '9')
            {
                index++;
            }
        }
        // A 24-hour clock with AM or PM is rejected; HH or HH12 with a meridian is allowed.
        return !claimedTwentyFourHours || !claimed.Contains(MeridianField);
    }

    /// <summary>
    /// Walks past a run of Oracle RR-mask separators and returns the first index that
    /// is not one.
    /// </summary>
    private static int SkipRRMaskSeparators(string mask, int index)
    {
        while (index < mask.Length && RRMaskSeparators.Contains(mask[index]))
        {
            index++;
        }
        return index;
    }

    /// <summary>
    /// Whether the value field the mask's RR element reads is three characters long.
    /// </summary>
    private static SqlExpr IsThreeDigitYear(SqlExpr value, string mask)
    {
        var elements = ReadRRMaskElements(mask) ?? [];
        // fieldIndex is the 1-based position of the RR element; with no RR element FindIndex gives
        // -1 and the occurrence becomes 0.
        var fieldIndex = elements.FindIndex(element => element.Item1 == RRYearElement) + 1;
        // Fields are digit runs or letter runs, so '15-JAN-024' splits into 15, JAN, 024 and the
        // third field has length 3.
        var field = Call(
            "REGEXP_SUBSTR",
            value,
            Sql.LiteralExpr((SqlLiteral) ValueFieldPattern),
            Sql.SignedNumericLiteral((SqlLiteral) 1),
            Sql.SignedNumericLiteral((SqlLiteral) fieldIndex));
        return Sql.Eql(
            Call("LENGTH", field),
            Sql.SignedNumericLiteral((SqlLiteral) ThreeDigitYearLength));
    }

    /// <summary>
    /// A <c>TO_TIMESTAMP</c> call on a message that carries the value; it fails at runtime
    /// and so reports the three-digit year.
    /// </summary>
    private static SqlFunctionExpr BuildThreeDigitYearError(SqlExpr valueExpr)
    {
        return Call(
            "TO_TIMESTAMP",
            Sql.Concatenation(
                Sql.LiteralExpr((SqlLiteral) ThreeDigitYearMessage), valueExpr));
    }

    /// <summary>
    /// Each mask after the year spelled twice: with the separator written out and with it
    /// left away. An empty remainder yields the year mask alone.
    /// </summary>
    private static List<string> SpellYearSeparatorBothWays(
        string yearStart,
        IEnumerable<string> masksAfterYear)
    {
        var masks = new List<string>();
        foreach (var after in masksAfterYear)
        {
            if (after.Length == 0)
            {
                masks.Add(yearStart);
                continue;
            }
            // Leading hyphens are trimmed so exactly one separator is written in the first
            // spelling and none in the second, covering values like '2405' and '24-05'.
            var singleSeparator = after.TrimStart(CanonicalRRMaskSeparator[0]);
            masks.Add(yearStart + CanonicalRRMaskSeparator + singleSeparator);
            masks.Add(yearStart + singleSeparator);
        }
        return masks;
    }

    /// <summary>
    /// <c>TRY_TO_TIMESTAMP</c> of the value under the single mask, or <c>COALESCE</c> over
    /// the value's reads under all masks, in order.
    /// </summary>
    private static SqlFunctionExpr TryParseTimestamp(SqlExpr value, List<string> masks)
    {
        if (masks.Count == 1)
        {
            return Call("TRY_TO_TIMESTAMP", value, Sql.LiteralExpr((SqlLiteral) masks[0]));
        }
        var args = masks.Select(mask => Call("TRY_TO_TIMESTAMP", value, Sql.LiteralExpr((SqlLiteral) mask))).ToArray();
        return Call("COALESCE", args);
    }

    /// <summary>
    /// Swaps a mask's R characters for Y, case preserved.
    /// </summary>
    public static string ReplaceYearRElementWithY(string formatText)
    {
        // Every R becomes Y, so 'RR' becomes 'YY' and 'RRRR' becomes 'YYYY'.
        return formatText.Replace('R', 'Y').Replace('r', 'y');
    }

    private static bool IsExactFormat(string literalText, string format)
    {
        return Unquote(literalText).Equals(format, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Rewrites Oracle's RR-mask separators to the canonical hyphen.
    /// </summary>
    private static string NormalizeRRMaskSeparators(string formatText)
    {
        var normalized = new StringBuilder(formatText.Length);
        var mask = formatText;
        for (var i = 0; i < mask.Length; i++)
        {
            var separator = mask[i];
            if (RRMaskSeparators.Contains(separator))
            {
                normalized.Append(CanonicalRRMaskSeparator);
            }
            else
            {
                normalized.Append(separator);
            }
        }
        return normalized.ToString();
    }

    /// <summary>
    /// Whether the mask consists of recognized RR-mask elements only, with exactly one
    /// <c>RR</c> year and at least one <c>MM</c> or <c>MON</c> element.
    /// </summary>
    private static bool IsRRYearFormat(string formatText)
    {
        if (ReadRRMaskElements(formatText) is { } elements &&
            elements.Count(element => element.Item1 == RRYearElement) == 1)
        {
            return elements.Any(element => RRMaskMonthElements.Contains(element.Item1));
        }
        return false;
    }

    /// <summary>
    /// The mask cut after each element from the last year or date element (<c>RR</c>,
    /// <c>MON</c>, <c>DD</c>, <c>MM</c>) on, longest first.
    /// </summary>
    private static List<string> GetRRMaskPrefixes(string mask)
    {
        var elements = ReadRRMaskElements(mask) ?? [];
        // Despite the name, this finds the last RR or date element; prefixes are cut from there on
        // so time elements can be dropped but date elements never are.
        var lastNonRrMonDdMatch = elements.FindLastIndex(element =>
            element.Item1 == RRYearElement || RRMaskDateElements.Contains(element.Item1));
        // Reverse puts the full mask first; callers rely on index 0 being the complete remainder.
        return [
            .. elements
                .Skip(lastNonRrMonDdMatch)
                .Reverse()
                .Select(element => mask[..element.Item2])
        ];
    }

    /// <summary>
    /// Reads <paramref name="formatText" /> as recognized RR-mask elements (<c>RR</c>,
    /// <c>HH24</c>, <c>MON</c>, <c>DD</c>, <c>MM</c>, <c>MI</c>, <c>SS</c>, <c>FF</c> with an
    /// optional digit), separated by runs of RR-mask separator characters or by nothing.
    /// </summary>
    /// <returns>Each element with the index just past it, or <see langword="null" /> when the mask carries text that is not a recognized token.</returns>
    private static List<(string, int)>? ReadRRMaskElements(string formatText)
    {
        var elements = new List<(string, int)>();
        var index = 0;
        while (index < formatText.Length)
        {
            var separatorRunEnds = SkipRRMaskSeparators(formatText, index);
            if (separatorRunEnds > index)
            {
                index = separatorRunEnds;
                continue;
            }
            var start = index;
            // RRMaskTokens lists HH24 before shorter elements and MON before MM, so Array.Find's
            // first match takes the longer token.
            var element = Array.Find(RRMaskTokens,
                candidate => string.Compare(formatText, start, candidate, 0, candidate.Length,
                    StringComparison.OrdinalIgnoreCase) == 0);
            if (element == null)
            {
                return null;
            }
            index += element.Length;
            // FF may carry one precision digit 1 to 9, as in FF3; a zero is left and then fails as
            // an unknown token.
            if (element == FractionalSecondsElement && index < formatText.Length
                && formatText[index] is >= '1' and <= '9')
            {
                index++;
            }
            elements.Add((element, index));
        }
        return elements;
    }

    private static string Unquote(string literalText)
    {
        // Every single quote is removed, including doubled quotes inside the mask.
        return literalText.Replace("'", string.Empty);
    }

    /// <summary>
    /// The leading <paramref name="count" /> digits of the current year as a character string.
    /// </summary>
    private static SqlFunctionExpr BuildCurrentYearDigits(int count)
    {
        var yearText = Call("TO_VARCHAR", Call("YEAR", Call("CURRENT_DATE")));
        return BuildSubstr(yearText, 1, count);
    }

    /// <summary>
    /// The first day of the year named by the <paramref name="digitCount" />-digit value
    /// <paramref name="yearDigits" />, with the remaining digits filled from the current
    /// year's leading ones.
    /// </summary>
    private static SqlFunctionExpr BuildFirstDayOfYear(SqlExpr yearDigits, int digitCount)
    {
        // Leading current-year digits fill the year: one value digit takes three of them and two
        // take two, so '5' in 2024 gives '2025'.
        var year = Sql.Concatenation(BuildCurrentYearDigits(4 - digitCount), yearDigits);
        return Call("TO_DATE", year, Sql.LiteralExpr((SqlLiteral) "YYYY"));
    }

    /// <summary>
    /// The date for a day-of-year value: the first day of the year named by its leading
    /// <paramref name="yearDigits" /> digits, plus the remaining number minus one days.
    /// A day outside that year fails with a message.
    /// </summary>
    private static SqlFunctionExpr BuildDayOfYearDate(SqlExpr valueExpr, int yearDigits)
    {
        var firstDay = BuildFirstDayOfYear(BuildSubstr(valueExpr, 1, yearDigits), yearDigits);
        // The remaining characters after the year digits are the day index, for example YDDD
        // '4060' gives year 2024 and day 60.
        var dayIndex = Call("TO_NUMBER",
            Call("SUBSTR", valueExpr, Sql.SignedNumericLiteral((SqlLiteral) (yearDigits + 1))));
        // LAST_DAY of the year and its DAYOFYEAR give 365 or 366, so day 366 is valid only in a
        // leap year.
        var daysInYear = Call("DAYOFYEAR", Call("LAST_DAY", firstDay, Sql.LiteralExpr((SqlLiteral) YearDatePart)));
        var inRange = Sql.BetweenPredicate(dayIndex,
            Sql.BetweenPredicatePart2(Sql.SignedNumericLiteral((SqlLiteral) 1), daysInYear, null));
        var valueDate = Call("DATEADD", Sql.LiteralExpr((SqlLiteral) DayDatePart),
            Sql.Minus(dayIndex, Sql.SignedNumericLiteral((SqlLiteral) 1)), firstDay);
        // TO_DATE on the message text fails at runtime, reporting the out-of-range value.
        var error = Call("TO_DATE", Sql.Concatenation(
            Sql.LiteralExpr((SqlLiteral) "day of year out of range: "), valueExpr));
        return Call("IFF", inRange, valueDate, error);
    }

    private static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToList()));
    }

    private static SqlFunctionExpr BuildSubstr(SqlExpr valueExpr, int start, int length)
    {
        return Sql.FunctionExpr(Sql.SingleNameExpr("SUBSTR"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.SignedNumericLiteral((SqlLiteral) start)),
                Sql.Argument(Sql.SignedNumericLiteral((SqlLiteral) length))
            }));
    }
}

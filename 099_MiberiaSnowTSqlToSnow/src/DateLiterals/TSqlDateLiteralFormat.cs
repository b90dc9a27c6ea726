using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.DateLiterals;

/// <summary>
/// <para>
/// Reads a <c>DATE</c> literal's text against the session order SQL Server resolves it with.
/// Anything this cannot read is not rewritten, on the conservative side: Snowflake's own
/// parser decides those.
/// </para>
/// </summary>
internal static class TSqlDateLiteralFormat
{
    private static readonly Regex AllDigits = new Regex("^[0-9]+$", RegexOptions.Compiled);

    /// <summary>
    /// The same separator must appear twice: "2024-01/05" does not match. The optional time carries
    /// hours, minutes, seconds and up to seven fractional digits.
    /// </summary>
    private static readonly Regex SeparatedDate = new Regex(
        "^(?<a>[0-9]{1,4})(?<sep>[-/.])(?<b>[0-9]{1,2})\\k<sep>(?<c>[0-9]{1,4})(?<time> [0-9]{1,2}:[0-9]{2}(?::[0-9]{2}(?:\\.[0-9]{1,7})?)?)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The first part is always a full year by this point, and month and day may be one or two
    /// digits.
    /// </summary>
    private static readonly string[] NormalizedDateTimeFormats =
        { "yyyy-M-d", "yyyy-M-d H:mm", "yyyy-M-d H:mm:ss", "yyyy-M-d H:mm:ss.FFFFFFF" };

    private const string PackedDateFormat = "yyyyMMdd";
    private const string SixDigitDateFormat = "yyMMdd";
    private const string IsoDateFormat = "yyyy-MM-dd";

    /// <summary>
    /// SQL Server expands a two-digit year by cutting at 2049: <c>49</c> is 2049, <c>50</c>
    /// is 1950.
    /// </summary>
    private const int TwoDigitYearCutoff = 49;

    /// <summary>
    /// SQL Server's reading of <paramref name="literalText"/> under <paramref name="order"/>,
    /// with the date in ISO form when it can be told, or as ambiguous or unaffected when it
    /// cannot.
    /// </summary>
    internal static TSqlDateLiteralInterpretation Read(string literalText, TSqlDateformatSession order,
        bool keepsOrderForLeadingYear)
    {
        // A digit-only run skips the separated path, and the session order does not apply to it.
        if (AllDigits.IsMatch(literalText))
        {
            return ReadPacked(literalText);
        }

        var match = SeparatedDate.Match(literalText);
        if (!match.Success)
        {
            // Text that is not a recognised date is reported as unaffected and left as written.
            return new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Unaffected,
                TSqlDateLiteralShape.None, '\0', null, string.Empty);
        }

        var first = match.Groups["a"].Value;
        var second = match.Groups["b"].Value;
        var last = match.Groups["c"].Value;
        var separator = match.Groups["sep"].Value[0];
        var time = match.Groups["time"].Value;

        // Shape comes from part lengths alone: "2024-5-6" is year first, "5/6/2024" year last,
        // "5/6/24" a two-digit year.
        var shape = ShapeOf(first, last);
        if (shape == TSqlDateLiteralShape.None)
        {
            return new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Unaffected, shape, '\0', null, string.Empty);
        }

        if (!TryOrderParts(shape, order, keepsOrderForLeadingYear, first, second, last, out var year,
                out var month, out var day))
        {
            // The session order cannot settle month and day, so the separator and time are kept
            // for reporting.
            return new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Ambiguous, shape, separator, null, time);
        }

        if (shape == TSqlDateLiteralShape.TwoDigitYear)
        {
            // Expanded before validation so that leap days are checked against the real year.
            year = ExpandTwoDigitYear(year);
        }

        // A date that does not exist under this reading is left to Snowflake; no value is
        // invented from it.
        var candidate = $"{year:0000}-{month}-{day}{time}";
        if (!DateTime.TryParseExact(candidate, NormalizedDateTimeFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var value))
        {
            return new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Unaffected, shape, separator, null, time);
        }

        return new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Reformattable, shape, separator,
            value.ToString(IsoDateFormat, CultureInfo.InvariantCulture), time);
    }

    private static TSqlDateLiteralInterpretation ReadPacked(string literalText)
    {
        // Eight digits are read as yyyyMMdd whatever the session order.
        if (literalText.Length == PackedDateFormat.Length)
        {
            // <c>yyyyMMdd</c>. An impossible date is an ambiguity, not something to guess at.
            return DateTime.TryParseExact(literalText, PackedDateFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var value)
                ? new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Reformattable, TSqlDateLiteralShape.Packed,
                    '\0', value.ToString(IsoDateFormat, CultureInfo.InvariantCulture), string.Empty)
                : new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Ambiguous, TSqlDateLiteralShape.Packed,
                    '\0', null, string.Empty);
        }

        if (literalText.Length == SixDigitDateFormat.Length)
        {
            // <c>yymmdd</c>. The year is two digits and expands the same way.
            var year = ExpandTwoDigitYear(ToInt(literalText.Substring(0, 2)));
            var candidate = $"{year:0000}{literalText.Substring(2)}";
            return DateTime.TryParseExact(candidate, PackedDateFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var value)
                ? new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Reformattable,
                    TSqlDateLiteralShape.SixDigitPacked, '\0',
                    value.ToString(IsoDateFormat, CultureInfo.InvariantCulture), string.Empty)
                : new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Ambiguous,
                    TSqlDateLiteralShape.SixDigitPacked, '\0', null, string.Empty);
        }

        // Every other digit run is left ambiguous.
        return new TSqlDateLiteralInterpretation(TSqlDateLiteralKind.Ambiguous, TSqlDateLiteralShape.OtherDigits,
            '\0', null, string.Empty);
    }

    private static TSqlDateLiteralShape ShapeOf(string first, string last)
    {
        // Lengths 3 or 4 with anything other than a four-digit first or two-digit last part give
        // None, as does "24-5-2024".
        if (first.Length == 4 && last.Length <= 2) return TSqlDateLiteralShape.YearFirst;
        if (first.Length <= 2 && last.Length == 4) return TSqlDateLiteralShape.YearLast;
        if (first.Length <= 2 && last.Length == 2) return TSqlDateLiteralShape.TwoDigitYear;
        return TSqlDateLiteralShape.None;
    }

    /// <summary>
    /// Splits the parts into year, month and day by the literal's shape and the session
    /// order; false when the order leaves month and day undecided.
    /// </summary>
    private static bool TryOrderParts(TSqlDateLiteralShape shape, TSqlDateformatSession order,
        bool keepsOrderForLeadingYear, string first, string second, string last, out int year, out int month,
        out int day)
    {
        year = month = day = 0;

        // A two-digit year is handled like a four-digit trailing year: the last part is the year.
        if (shape == TSqlDateLiteralShape.YearFirst)
        {
            var monthFirst = LeadingYearMonthFirst(order, keepsOrderForLeadingYear);
            if (monthFirst == null)
            {
                return false;
            }

            year = ToInt(first);
            (month, day) = Sequence(monthFirst.Value, second, last);
            return true;
        }

        // A trailing year, four digits or two, leaves month and day to the session order.
        var mdyKind = MonthBeforeDay(order);
        if (mdyKind == null)
        {
            return false;
        }

        year = ToInt(last);
        (month, day) = Sequence(mdyKind.Value, first, second);
        return true;
    }

    /// <summary>
    /// For a trailing year: month before day under the default order and mdy, day before
    /// month under dmy; every other order is left undecided.
    /// </summary>
    private static bool? MonthBeforeDay(TSqlDateformatSession order)
    {
        switch (order)
        {
            case TSqlDateformatSession.Default:
            case TSqlDateformatSession.Mdy:
                return true;
            case TSqlDateformatSession.Dmy:
                return false;
            default:
                return null;
        }
    }

    /// <summary>
    /// For a leading four-digit year: where the type keeps the session order, month comes
    /// first under the default order, mdy and ymd, and day first under dmy and ydm. Otherwise
    /// month comes first under the default order, mdy, dmy and ymd; every other order is left
    /// undecided.
    /// </summary>
    private static bool? LeadingYearMonthFirst(TSqlDateformatSession order, bool keepsOrderForLeadingYear)
    {
        // Under ydm with kept order, "2024-05-06" reads as day 5 of June.
        if (keepsOrderForLeadingYear)
        {
            switch (order)
            {
                case TSqlDateformatSession.Default:
                case TSqlDateformatSession.Mdy:
                case TSqlDateformatSession.Ymd:
                    return true;
                case TSqlDateformatSession.Dmy:
                case TSqlDateformatSession.Ydm:
                    return false;
                default:
                    return null;
            }
        }

        // Without kept order, dmy still reads a leading-year literal month first, while ydm
        // becomes undecided.
        switch (order)
        {
            case TSqlDateformatSession.Default:
            case TSqlDateformatSession.Mdy:
            case TSqlDateformatSession.Dmy:
            case TSqlDateformatSession.Ymd:
                return true;
            default:
                return null;
        }
    }

    private static (int Month, int Day) Sequence(bool monthFirst, string first, string second)
    {
        return monthFirst ? (ToInt(first), ToInt(second)) : (ToInt(second), ToInt(first));
    }

    private static int ExpandTwoDigitYear(int twoDigitYear)
    {
        // 49 gives 2049 and 50 gives 1950.
        return twoDigitYear <= TwoDigitYearCutoff ? 2000 + twoDigitYear : 1900 + twoDigitYear;
    }

    private static int ToInt(string digits)
    {
        // NumberStyles.None accepts digits only, which the regex groups already guarantee.
        return int.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
    }
}

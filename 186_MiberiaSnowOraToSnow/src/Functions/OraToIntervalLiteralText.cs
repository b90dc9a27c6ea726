/*
 * Turns the literal operand of TO_YMINTERVAL or TO_DSINTERVAL into one of three results: a
 * comma-separated unit body such as "1y, 6mm" (TryParse), a qualified ANSI interval text plus its
 * kind (TryParseQualified), or a signed total month count (TryGetYearMonthCount). Each entry point
 * first strips the surrounding quotes with Unquote. It then tries the SQL form ('y-m' or 'd
 * hh:mm:ss.f') and falls back to the ISO-8601 period form. TryParseQualified runs TryParse first
 * only to validate, so any literal that TryParse rejects is also rejected in the qualified form.
 * An empty literal is reported as NULL rather than as a failure.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

/// Parses the literal operand of Oracle's qualifier-less interval
/// conversions TO_YMINTERVAL and TO_DSINTERVAL into the text body of an
/// interval literal.
public static class OraToIntervalLiteralText
{
    /// <summary>
    /// Function names are compared with these constants ignoring case, so to_ymInterval also
    /// matches.
    /// </summary>
    public const string ToYmInterval = "TO_YMINTERVAL";
    public const string ToDsInterval = "TO_DSINTERVAL";

    /// <summary>
    /// These limits apply only to the SQL form. ISO periods skip them, and the qualified path
    /// normalizes ISO periods instead.
    /// </summary>
    private const int MaxSqlMonth = 11;
    private const int MaxSqlHour = 23;
    private const int MaxSqlMinuteOrSecond = 59;
    private const int NanosPerSecond = 1_000_000_000;

    /// <summary>
    /// Whitespace is allowed around the sign, the digits and the dash, so " - 12 - 6 " matches with
    /// sign "-", years 12 and months 6.
    /// </summary>
    private static readonly Regex YearMonthSql = new(
        @"^\s*(?<sign>[+-])?\s*(?<years>\d+)\s*-\s*(?<months>\d+)\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// At least one whitespace character must separate days from hours. The fraction is optional
    /// and captured without its dot.
    /// </summary>
    private static readonly Regex DaySecondSql = new(
        @"^\s*(?<sign>[+-])?\s*(?<days>\d+)\s+(?<hours>\d+)\s*:\s*(?<minutes>\d+)\s*:\s*(?<seconds>\d+)(?:\.(?<frac>\d+))?\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Day and time components are accepted but not captured, so "P1Y2DT3H" yields years only.
    /// Every component is optional, so a bare "P" also matches and callers must check the captured
    /// groups. Leading whitespace is allowed but trailing whitespace is not.
    /// </summary>
    private static readonly Regex YearMonthIso = new(
        @"^\s*(?<sign>[+-])?P(?:(?<years>\d+)Y)?(?:(?<months>\d+)M)?(?:\d+D)?(?:T(?:\d+H)?(?:\d+M)?(?:\d+(?:\.\d+)?S)?)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// <summary>
    /// There is no Y or M slot before T, so year-month periods such as "P1Y" do not match here.
    /// </summary>
    private static readonly Regex DaySecondIso = new(
        @"^\s*(?<sign>[+-])?P(?:(?<days>\d+)D)?(?:T(?:(?<hours>\d+)H)?(?:(?<minutes>\d+)M)?(?:(?<seconds>\d+)(?:\.(?<frac>\d+))?S)?)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// Tries to parse the literal. An empty literal is NULL in Oracle; it is
    /// reported via isNull so the caller can return a NULL instead of a literal.
    public static bool TryParse(string functionName, string literalText, out bool isNull, out string body)
    {
        isNull = false;
        body = string.Empty;
        // Unquote removes only the outer quotes, so "' '" leaves a single space. That space is not
        // treated as NULL and later fails the patterns.
        string text = Unquote(literalText);
        // An empty literal ('') yields true with isNull set and body left empty.
        if (text.Length == 0)
        {
            isNull = true;
            return true;
        }

        // A name that is neither function fails the second comparison, so the method returns false
        // without parsing.
        return string.Equals(functionName, ToYmInterval, StringComparison.OrdinalIgnoreCase)
            ? TryYearMonth(text, out body)
            : string.Equals(functionName, ToDsInterval, StringComparison.OrdinalIgnoreCase)
                && TryDaySecond(text, out body);
    }

    /// Reads the function name and the single literal argument of a call.
    public static bool TryReadLiteralArgument(SqlFunctionExpr function, out string functionName, out string literalText)
    {
        functionName = string.Empty;
        literalText = string.Empty;
        // Exactly one argument is required. A call that also carries a format or other argument is
        // not read.
        if (function.ArgumentList?.Arguments == null || function.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        // The single argument must be a literal expression whose Literal is set. Column references
        // and other expressions fail here.
        if (FunctionArgumentUtils.GetArgumentAt(function.ArgumentList.Arguments, 0)
                is not SqlArgument { Expr: SqlLiteralExpr { Literal: not null } literal })
        {
            return false;
        }

        functionName = FunctionArgumentUtils.GetFunctionName(function, NameFormat.Unqualified);
        // The raw text keeps its quotes. The parse methods unquote it themselves.
        literalText = literal.Literal.Text;
        return true;
    }

    /// Reads the year-month literal as a total month count (years * 12 +
    /// months).
    public static bool TryGetYearMonthCount(string functionName, string literalText, out long totalMonths)
    {
        totalMonths = 0;
        if (!string.Equals(functionName, ToYmInterval, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        string text = Unquote(literalText);
        Match match = YearMonthSql.Match(text);
        // SQL groups always succeed when the match does, so ValueOrZero below only fills in absent
        // ISO components.
        if (match.Success)
        {
            // The SQL form only allows months 0-11; values outside it are
            // invalid literals, not normalizable ones.
            if (!long.TryParse(
                    match.Groups["months"].Value,
                    NumberStyles.None,
                    CultureInfo.InvariantCulture,
                    out long monthsPart)
                || monthsPart > MaxSqlMonth)
            {
                return false;
            }
        }
        else
        {
            match = YearMonthIso.Match(text);
            // An ISO period with neither years nor months, such as "P5D", is rejected.
            if (!match.Success || (!match.Groups["years"].Success && !match.Groups["months"].Success))
            {
                return false;
            }
        }

        string years = ValueOrZero(match.Groups["years"]);
        string months = ValueOrZero(match.Groups["months"]);
        // This guard keeps years * 12 + months within long. Digit runs too long for long already
        // fail TryParse.
        if (!long.TryParse(years, NumberStyles.None, CultureInfo.InvariantCulture, out long yearsPart)
            || !long.TryParse(months, NumberStyles.None, CultureInfo.InvariantCulture, out long monthsValue)
            || yearsPart > (long.MaxValue - monthsValue) / 12)
        {
            return false;
        }

        // Example: '-2-3' gives 2 * 12 + 3 = 27, and the sign then makes it -27. The sign applies
        // to the whole count.
        totalMonths = (yearsPart * 12) + monthsValue;
        if (match.Groups["sign"].Value == "-")
        {
            totalMonths = -totalMonths;
        }

        return true;
    }

    /// Tries to emit the text of a qualified interval literal such as
    /// '12-6' YEAR TO MONTH or '1 00:00:00' DAY TO SECOND. The kind reports
    /// the resulting qualified interval type.
    public static bool TryParseQualified(
        string functionName,
        string literalText,
        out bool isNull,
        out string ansiText,
        out StandaloneKind kind)
    {
        isNull = false;
        ansiText = string.Empty;
        kind = StandaloneKind.DayToSecond;

        // TryParse is used only as a validator, and its body is discarded. This applies the SQL
        // range checks and the ISO "at least one component" rule before the qualified text is
        // built.
        if (!TryParse(functionName, literalText, out isNull, out _))
        {
            return false;
        }

        if (isNull)
        {
            return true;
        }

        string text = Unquote(literalText);
        // Any name other than TO_YMINTERVAL goes to the day-second path. Unknown names were
        // already rejected by TryParse.
        return string.Equals(functionName, ToYmInterval, StringComparison.OrdinalIgnoreCase)
            ? TryQualifiedYearMonth(text, out ansiText, out kind)
            : TryQualifiedDaySecond(text, out ansiText, out kind);
    }

    public static bool IsToIntervalFunction(string functionName)
    {
        return string.Equals(functionName, ToYmInterval, StringComparison.OrdinalIgnoreCase)
            || string.Equals(functionName, ToDsInterval, StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryYearMonth(string text, out string body)
    {
        body = string.Empty;
        Match match = YearMonthSql.Match(text);
        if (match.Success)
        {
            // The month field goes through int, so "011" becomes "11". A digit run that overflows
            // int fails.
            if (!int.TryParse(
                    match.Groups["months"].Value,
                    NumberStyles.None,
                    CultureInfo.InvariantCulture,
                    out int monthsPart)
                || monthsPart > MaxSqlMonth)
            {
                return false;
            }

            // Years are passed through as matched. TryFormatYearMonth parses them as long.
            return TryFormatYearMonth(
                match.Groups["sign"].Value,
                match.Groups["years"].Value,
                monthsPart.ToString(CultureInfo.InvariantCulture),
                out body);
        }

        Match isoMatch = YearMonthIso.Match(text);
        if (!isoMatch.Success || (!isoMatch.Groups["years"].Success && !isoMatch.Groups["months"].Success))
        {
            return false;
        }

        string years = ValueOrZero(isoMatch.Groups["years"]);
        string months = ValueOrZero(isoMatch.Groups["months"]);
        // ISO months are not range-checked here. "P14M" gives "14mm" in the body.
        return TryFormatYearMonth(isoMatch.Groups["sign"].Value, years, months, out body);
    }

    private static bool TryFormatYearMonth(string signText, string years, string months, out string body)
    {
        body = string.Empty;
        if (!long.TryParse(years, NumberStyles.None, CultureInfo.InvariantCulture, out long yearsPart)
            || !long.TryParse(months, NumberStyles.None, CultureInfo.InvariantCulture, out long monthsPart))
        {
            return false;
        }

        string sign = SignOf(signText);
        // AppendPart skips zero amounts, so an all-zero interval would otherwise produce an empty
        // body.
        if (yearsPart == 0 && monthsPart == 0)
        {
            body = "0mm";
            return true;
        }

        StringBuilder parts = new();
        // The sign is repeated on every non-zero part. '-1-6' gives "-1y, -6mm", and '-0-6' gives
        // "-6mm".
        AppendPart(parts, sign, yearsPart, "y");
        AppendPart(parts, sign, monthsPart, "mm");
        body = parts.ToString();
        // At least one part is non-zero at this point, so this is true whenever the zero case
        // above was not taken.
        return body.Length > 0;
    }

    private static bool TryDaySecond(string text, out string body)
    {
        body = string.Empty;
        // Days are unbounded in the SQL form. Hours, minutes and seconds are bounded in
        // TryFormatDaySecond.
        Match match = DaySecondSql.Match(text);
        if (match.Success)
        {
            return TryFormatDaySecond(
                match.Groups["sign"].Value,
                match.Groups["days"].Value,
                match.Groups["hours"].Value,
                match.Groups["minutes"].Value,
                match.Groups["seconds"].Value,
                match.Groups["frac"].Value,
                enforceSqlRanges: true,
                out body);
        }

        // The ISO form needs at least one captured day or time component, so "P" and "PT" are
        // rejected.
        Match isoMatch = DaySecondIso.Match(text);
        if (!isoMatch.Success
            || (!isoMatch.Groups["days"].Success
                && !isoMatch.Groups["hours"].Success
                && !isoMatch.Groups["minutes"].Success
                && !isoMatch.Groups["seconds"].Success))
        {
            return false;
        }

        // ISO components are emitted unnormalized in the body form. "PT90M" gives "90m".
        return TryFormatDaySecond(
            isoMatch.Groups["sign"].Value,
            ValueOrZero(isoMatch.Groups["days"]),
            ValueOrZero(isoMatch.Groups["hours"]),
            ValueOrZero(isoMatch.Groups["minutes"]),
            ValueOrZero(isoMatch.Groups["seconds"]),
            isoMatch.Groups["frac"].Value,
            enforceSqlRanges: false,
            out body);
    }

    private static bool TryFormatDaySecond(
        string signText,
        string days,
        string hours,
        string minutes,
        string seconds,
        string fraction,
        bool enforceSqlRanges,
        out string body)
    {
        body = string.Empty;
        if (!long.TryParse(days, NumberStyles.None, CultureInfo.InvariantCulture, out long daysPart)
            || !long.TryParse(hours, NumberStyles.None, CultureInfo.InvariantCulture, out long hoursPart)
            || !long.TryParse(minutes, NumberStyles.None, CultureInfo.InvariantCulture, out long minutesPart)
            || !long.TryParse(seconds, NumberStyles.None, CultureInfo.InvariantCulture, out long secondsPart))
        {
            return false;
        }

        // Example: '1 24:00:00' fails here because 24 exceeds MaxSqlHour.
        if (enforceSqlRanges && (hoursPart > MaxSqlHour || minutesPart > MaxSqlMinuteOrSecond || secondsPart > MaxSqlMinuteOrSecond))
        {
            return false;
        }

        long nanos = 0;
        if (fraction.Length > 0 && !TryFractionToNanos(fraction, out nanos))
        {
            return false;
        }

        string sign = SignOf(signText);
        StringBuilder parts = new();
        AppendPart(parts, sign, daysPart, "d");
        AppendPart(parts, sign, hoursPart, "h");
        AppendPart(parts, sign, minutesPart, "m");
        AppendPart(parts, sign, secondsPart, "s");
        if (nanos != 0)
        {
            // Example: '1 00:00:01.5' gives "1d, 1s, 500000000ns". The fraction is kept as its own
            // nanosecond part.
            AppendPart(parts, sign, nanos, "ns");
        }

        // Every component and the fraction being zero, as in '0 00:00:00', gives "0s".
        if (parts.Length == 0)
        {
            body = "0s";
            return true;
        }

        body = parts.ToString();
        return true;
    }

    // A fractional second digit run longer than nine exceeds nanosecond
    // precision and is rejected rather than rounded.
    private static bool TryFractionToNanos(string fraction, out long nanos)
    {
        nanos = 0;
        // Example: ".1234567890" has ten digits and fails, while ".123456789" is accepted.
        if (fraction.Length > 9)
        {
            return false;
        }

        // Right-padding scales the digits to nanoseconds: "5" becomes "500000000" and "05" becomes
        // "050000000".
        return long.TryParse(fraction.PadRight(9, '0'), NumberStyles.None, CultureInfo.InvariantCulture, out nanos)
            && nanos < NanosPerSecond;
    }

    private static string SignOf(string signText)
    {
        // A "+" sign or no sign gives an empty prefix, so only negatives carry a sign in the
        // output.
        return signText == "-" ? "-" : string.Empty;
    }

    private static void AppendPart(StringBuilder parts, string sign, long amount, string suffix)
    {
        // A zero amount adds nothing, not even a separator, which keeps ", " only between emitted
        // parts.
        if (amount == 0)
        {
            return;
        }

        if (parts.Length > 0)
        {
            parts.Append(", ");
        }

        parts.Append(sign);
        parts.Append(amount.ToString(CultureInfo.InvariantCulture));
        parts.Append(suffix);
    }

    private static bool TryQualifiedYearMonth(string text, out string ansiText, out StandaloneKind kind)
    {
        ansiText = string.Empty;
        // YearToMonth is the default. It changes only when the month field exceeds 11.
        kind = StandaloneKind.YearToMonth;

        string sign, yearsText, monthsText;
        Match match = YearMonthSql.Match(text);
        if (match.Success)
        {
            sign = match.Groups["sign"].Value;
            yearsText = match.Groups["years"].Value;
            monthsText = match.Groups["months"].Value;
        }
        else
        {
            // The ISO match is not checked for captured groups here, because callers reach this
            // only after TryParse has done that check.
            Match isoMatch = YearMonthIso.Match(text);
            if (!isoMatch.Success)
            {
                return false;
            }

            sign = isoMatch.Groups["sign"].Value;
            yearsText = ValueOrZero(isoMatch.Groups["years"]);
            monthsText = ValueOrZero(isoMatch.Groups["months"]);
        }

        if (!long.TryParse(yearsText, NumberStyles.None, CultureInfo.InvariantCulture, out long years)
            || !long.TryParse(monthsText, NumberStyles.None, CultureInfo.InvariantCulture, out long months))
        {
            return false;
        }

        string signPrefix = SignOf(sign);

        // A month count of twelve or more is not expressible in the
        // year-month form, so the whole interval is given as a month count.
        if (months > MaxSqlMonth)
        {
            kind = StandaloneKind.Month;
            // Example: "P1Y14M" gives Month kind with text "26". A negative sign gives "-26".
            long totalMonths = (years * 12) + months;
            ansiText = signPrefix + totalMonths.ToString(CultureInfo.InvariantCulture);
            return true;
        }

        // Example: '-12-6' gives "-12-6". Years and months are not zero-padded.
        ansiText = signPrefix + years.ToString(CultureInfo.InvariantCulture)
                              + "-" + months.ToString(CultureInfo.InvariantCulture);
        return true;
    }

    private static bool TryQualifiedDaySecond(string text, out string ansiText, out StandaloneKind kind)
    {
        ansiText = string.Empty;
        kind = StandaloneKind.DayToSecond;

        string sign, daysText, hoursText, minutesText, secondsText, fraction;
        Match match = DaySecondSql.Match(text);
        // The flag records which form matched. The SQL form was already range-checked through
        // TryParse, so only ISO values need normalizing below.
        bool enforceSqlRanges = match.Success;
        if (match.Success)
        {
            sign = match.Groups["sign"].Value;
            daysText = match.Groups["days"].Value;
            hoursText = match.Groups["hours"].Value;
            minutesText = match.Groups["minutes"].Value;
            secondsText = match.Groups["seconds"].Value;
            fraction = match.Groups["frac"].Value;
        }
        else
        {
            Match isoMatch = DaySecondIso.Match(text);
            if (!isoMatch.Success)
            {
                return false;
            }

            sign = isoMatch.Groups["sign"].Value;
            daysText = ValueOrZero(isoMatch.Groups["days"]);
            hoursText = ValueOrZero(isoMatch.Groups["hours"]);
            minutesText = ValueOrZero(isoMatch.Groups["minutes"]);
            secondsText = ValueOrZero(isoMatch.Groups["seconds"]);
            fraction = isoMatch.Groups["frac"].Value;
        }

        if (!long.TryParse(daysText, NumberStyles.None, CultureInfo.InvariantCulture, out long days)
            || !long.TryParse(hoursText, NumberStyles.None, CultureInfo.InvariantCulture, out long hours)
            || !long.TryParse(minutesText, NumberStyles.None, CultureInfo.InvariantCulture, out long minutes)
            || !long.TryParse(secondsText, NumberStyles.None, CultureInfo.InvariantCulture, out long seconds))
        {
            return false;
        }

        long nanos = 0;
        if (fraction.Length > 0 && !TryFractionToNanos(fraction, out nanos))
        {
            return false;
        }

        // ISO-8601 periods may carry overflowing components, e.g. PT25H is
        // one day and one hour, so they are normalized here. The SQL form
        // was already range-checked by TryParse.
        if (!enforceSqlRanges)
        {
            // Example: "PT3725S" gives 62 minutes and 5 seconds, then 1 hour and 2 minutes, then 0
            // days, which becomes "0 01:02:05".
            minutes += seconds / 60;
            seconds %= 60;
            hours += minutes / 60;
            minutes %= 60;
            days += hours / 24;
            hours %= 24;
        }

        // Second precision down to nanoseconds is carried inside the SECOND
        // field of the qualified interval; a zero fraction is omitted so the
        // literal follows standard SQL "'d h:m:s' DAY TO SECOND" syntax.
        string fractionPart = string.Empty;
        if (nanos != 0)
        {
            // D9 restores leading zeros before trailing zeros are trimmed. 50000000 becomes
            // "050000000", giving ".05", and 500000000 gives ".5".
            fractionPart = "." + nanos.ToString("D9", CultureInfo.InvariantCulture).TrimEnd('0');
        }

        // Days are not padded, while the time fields are padded to two digits. Example: "-1
        // 02:03:04.5". The single leading sign covers the whole interval.
        ansiText = SignOf(sign)
                   + days.ToString(CultureInfo.InvariantCulture)
                   + " "
                   + hours.ToString("D2", CultureInfo.InvariantCulture)
                   + ":"
                   + minutes.ToString("D2", CultureInfo.InvariantCulture)
                   + ":"
                   + seconds.ToString("D2", CultureInfo.InvariantCulture)
                   + fractionPart;
        return true;
    }

    /// <summary>
    /// This stands in "0" for an ISO component that did not participate in the match.
    /// </summary>
    private static string ValueOrZero(Group group) => group.Success ? group.Value : "0";

    /// Unquotes a character literal, collapsing doubled single quotes.
    private static string Unquote(string literalText)
    {
        // Outer whitespace is trimmed first. Text without both quotes is returned trimmed but
        // otherwise unchanged.
        string text = literalText.Trim();
        if (text.Length >= 2 && text.StartsWith('\'') && text.EndsWith('\''))
        {
            // Example: "'it''s'" becomes "it's". A lone "'" is shorter than two characters and
            // stays as is.
            return text[1..^1].Replace("''", "'", StringComparison.Ordinal);
        }

        return text;
    }

    /// Syntactic kind of the qualified interval a literal lowers to.
    public enum StandaloneKind
    {
        /// <summary>
        /// This is the 'y-m' YEAR TO MONTH form.
        /// </summary>
        YearToMonth,
        /// <summary>
        /// This is used when the month field exceeds 11 and the whole interval is emitted as a
        /// single month count.
        /// </summary>
        Month,
        /// <summary>
        /// This is the 'd hh:mm:ss[.f]' DAY TO SECOND form.
        /// </summary>
        DayToSecond,
    }
}

/*
 * Maps date-part names such as year, week or minute to rules that read a part from a moment, count
 * part boundaries crossed between two moments, and shift a moment by whole parts. Each public
 * method looks the name up case-sensitively in the shared Rules table, and its bool result says
 * whether the name was known. Calendar parts shift through DatePartArithmetic on the date alone,
 * while hour, minute and second add a fixed tick count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal sealed class NeutralDateParts
{
    private const int MonthsPerQuarter = 3;
    private const int QuartersPerYear = 4;
    private const int MonthsPerYear = 12;
    private const int DaysPerWeek = 7;
    /// <summary>
    /// DateOnly day number 0 is a Monday, so adding one makes every Sunday's day number a multiple
    /// of seven, which moves week boundaries onto Sundays.
    /// </summary>
    private const int SundayOffset = 1;

    private readonly DatePartArithmetic _arithmetic = new();

    public bool Knows(string part)
    {
        return part != null && Rules.ContainsKey(part);
    }

    public bool TryRead(string part, DateTime moment, out long value)
    {
        var known = Rules.TryGetValue(part, out var rule);
        value = known ? rule.Read(moment) : 0L;
        return known;
    }

    /// <summary>
    /// Month and weekday get invariant English names. Every other part falls back to its number as
    /// text, which is "0" for an unknown part, and the result still reports only whether the part
    /// was known.
    /// </summary>
    public bool TryName(string part, DateTime moment, out string name)
    {
        var read = TryRead(part, moment, out var number);
        name = Names.TryGetValue(part, out var format)
            ? format(moment)
            : number.ToString(CultureInfo.InvariantCulture);
        return read;
    }

    /// <summary>
    /// Counts boundaries crossed, not elapsed units: from 23:59 on one day to 00:01 the next, the
    /// day difference is 1.
    /// </summary>
    public bool TryDiff(string part, DateTime start, DateTime end, out long difference)
    {
        var known = Rules.TryGetValue(part, out var rule);
        difference = known ? rule.Boundaries(start, end) : 0L;
        return known;
    }

    public bool TryAdd(string part, long number, ScalarValue moment, out ScalarValue shifted)
    {
        shifted = ScalarValue.Null;
        if (!Rules.TryGetValue(part, out var rule))
        {
            return false;
        }

        return rule.CalendarUnit switch
        {
            null => TryStep(rule.TicksPerStep, number, moment.Moment, out shifted),
            var unit => TryShift(unit, number, moment, out shifted),
        };
    }

    private bool TryShift(string unit, long number, ScalarValue moment, out ScalarValue shifted)
    {
        shifted = ScalarValue.Null;
        var count = number is >= int.MinValue and <= int.MaxValue;
        if (!count
            || !_arithmetic.TryShift(unit, (int)number, DateOnly.FromDateTime(moment.Moment),
                out var day))
        {
            return false;
        }

        // A date input stays a date; any other kind keeps its original time of day on the shifted
        // date.
        shifted = moment.Kind == ScalarValueKind.Date
            ? ScalarValue.OfDate(day)
            : ScalarValue.OfDateTime(day.ToDateTime(TimeOnly.FromDateTime(moment.Moment)));
        return true;
    }

    private static bool TryStep(
        long ticksPerStep,
        long number,
        DateTime moment,
        out ScalarValue shifted)
    {
        shifted = ScalarValue.Null;
        try
        {
            // checked turns an overflowing tick product into OverflowException, and AddTicks
            // throws ArgumentOutOfRangeException past the DateTime range; both give false. The
            // result is a datetime even for a date input.
            shifted = ScalarValue.OfDateTime(moment.AddTicks(checked(number * ticksPerStep)));
            return true;
        }
        catch (Exception exception) when (exception is ArgumentOutOfRangeException
            or OverflowException)
        {
            return false;
        }
    }

    private static PartRule TimePart(Func<DateTime, long> read, long ticksPerStep)
    {
        return new PartRule(
            read,
            (start, end) => end.Ticks / ticksPerStep - start.Ticks / ticksPerStep,
            TicksPerStep: ticksPerStep);
    }

    private static long Quarter(DateTime moment)
    {
        return (moment.Month - 1) / MonthsPerQuarter + 1;
    }

    private static long Quarters(DateTime moment)
    {
        // Counting from year zero lets differences cross year ends: the last quarter of one year
        // to the first of the next gives 1. Months works the same way.
        return moment.Year * (long)QuartersPerYear + (moment.Month - 1) / MonthsPerQuarter;
    }

    private static long Months(DateTime moment)
    {
        return moment.Year * (long)MonthsPerYear + moment.Month;
    }

    private static long Days(DateTime start, DateTime end)
    {
        return DayNumber(end) - DayNumber(start);
    }

    private static long WeekOfYear(DateTime moment)
    {
        // Week 1 begins on January 1 and each following Sunday starts a new week, so if January 1
        // is a Saturday, the next day is already week 2.
        return SundayWeeks(moment) - SundayWeeks(new DateTime(moment.Year, 1, 1)) + 1L;
    }

    private static long SundayWeeks(DateTime moment)
    {
        return (DayNumber(moment) + SundayOffset) / DaysPerWeek;
    }

    private static long MondayWeeks(DateTime moment)
    {
        return DayNumber(moment) / DaysPerWeek;
    }

    private static long DayNumber(DateTime moment)
    {
        return DateOnly.FromDateTime(moment).DayNumber;
    }

    private sealed record PartRule(
        Func<DateTime, long> Read,
        Func<DateTime, DateTime, long> Boundaries,
        string CalendarUnit = null,
        long TicksPerStep = 0);

    /// <summary>
    /// Day, day_of_year and weekday all count calendar days. Weekday reads Sunday as 1 through
    /// Saturday as 7. The week part counts Sunday-start boundaries, while iso_week reads the ISO
    /// week number but counts Monday-start boundaries.
    /// </summary>
    private static readonly Dictionary<string, PartRule> Rules =
        new(StringComparer.Ordinal)
        {
            ["year"] = new PartRule(
                moment => moment.Year,
                (start, end) => end.Year - start.Year,
                "year"),
            ["quarter"] = new PartRule(Quarter, (start, end) => Quarters(end) - Quarters(start),
                "quarter"),
            ["month"] = new PartRule(
                moment => moment.Month,
                (start, end) => Months(end) - Months(start),
                "month"),
            ["day_of_year"] = new PartRule(moment => moment.DayOfYear, Days, "day"),
            ["day"] = new PartRule(moment => moment.Day, Days, "day"),
            ["week"] = new PartRule(
                WeekOfYear,
                (start, end) => SundayWeeks(end) - SundayWeeks(start),
                "week"),
            ["iso_week"] = new PartRule(
                moment => ISOWeek.GetWeekOfYear(moment),
                (start, end) => MondayWeeks(end) - MondayWeeks(start),
                "week"),
            ["weekday"] = new PartRule(
                moment => (int)moment.DayOfWeek + 1,
                Days,
                "day"),
            ["hour"] = TimePart(moment => moment.Hour, TimeSpan.TicksPerHour),
            ["minute"] = TimePart(moment => moment.Minute, TimeSpan.TicksPerMinute),
            ["second"] = TimePart(moment => moment.Second, TimeSpan.TicksPerSecond),
        };

    private static readonly Dictionary<string, Func<DateTime, string>> Names =
        new(StringComparer.Ordinal)
        {
            ["month"] = moment => DateTimeFormatInfo.InvariantInfo.GetMonthName(moment.Month),
            ["weekday"] = moment =>
                DateTimeFormatInfo.InvariantInfo.GetDayName(moment.DayOfWeek),
        };
}

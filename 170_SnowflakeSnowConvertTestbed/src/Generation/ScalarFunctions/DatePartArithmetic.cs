using System.Diagnostics;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// The calendar qualifiers Snowflake's DATEDIFF and DATEADD accept for dates,
/// and their shift of whole dates along the real calendar.
/// </summary>
internal sealed class DatePartArithmetic
{
    /// <summary>
    /// Whether the qualifier names whole days.
    /// </summary>
    public static bool IsDayPart(string part)
        => part is not null && UnitsByPart.TryGetValue(part.Trim().ToUpperInvariant(), out var unit) && unit is DateUnit.Day;

    /// <summary>
    /// The date <paramref name="number" /> units of the qualified part past
    /// <paramref name="date" />, the months of a month added clamped to their
    /// last day; false when the date leaves the range representable.
    /// </summary>
    public bool TryShift(string part, int number, DateOnly date, out DateOnly shifted)
    {
        // Default keeps the out value defined on every false return.
        shifted = default;
        // The part is trimmed and upper-cased, so " mm " and "Month" both find their unit.
        if (!UnitsByPart.TryGetValue(part.Trim().ToUpperInvariant(), out var unit))
        {
            return false;
        }

        try
        {
            // Multiplying weeks and quarters inside checked turns int overflow into
            // OverflowException. For example, 400,000,000 weeks exceeds int.MaxValue and returns
            // false instead of wrapping.
            shifted = unit switch
            {
                DateUnit.Day => date.AddDays(number),
                DateUnit.Week => date.AddDays(checked(number * DaysPerWeek)),
                DateUnit.Month => date.AddMonths(number),
                DateUnit.Quarter => date.AddMonths(checked(number * MonthsPerQuarter)),
                DateUnit.Year => date.AddYears(number),
                _ => throw new UnreachableException($"Unhandled date unit {unit}.")
            };

            return true;
        }
        catch (Exception exception) when (exception is ArgumentOutOfRangeException or OverflowException)
        {
            return false;
        }
    }

    /// <summary>
    /// One week is seven days, so a 2-week shift adds 14 days.
    /// </summary>
    private const int DaysPerWeek = 7;
    /// <summary>
    /// One quarter is three months, so a 1-quarter shift from 31 January goes to 30 April, clamped
    /// by AddMonths.
    /// </summary>
    private const int MonthsPerQuarter = 3;

    // DATEDIFF's and DATEADD's shared parts, their spellings canonical
    // and every abbreviation mapped onto its unit.
    private static readonly Dictionary<string, DateUnit> UnitsByPart = new(StringComparer.Ordinal)
    {
        ["DAY"] = DateUnit.Day,
        ["DD"] = DateUnit.Day,
        ["D"] = DateUnit.Day,
        ["WEEK"] = DateUnit.Week,
        ["WK"] = DateUnit.Week,
        ["WW"] = DateUnit.Week,
        ["MONTH"] = DateUnit.Month,
        ["MM"] = DateUnit.Month,
        ["M"] = DateUnit.Month,
        ["QUARTER"] = DateUnit.Quarter,
        ["QQ"] = DateUnit.Quarter,
        ["Q"] = DateUnit.Quarter,
        ["YEAR"] = DateUnit.Year,
        ["YY"] = DateUnit.Year,
        ["YYYY"] = DateUnit.Year
    };

    private enum DateUnit
    {
        Day,
        Week,
        Month,
        Quarter,
        Year
    }
}

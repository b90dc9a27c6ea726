/*
 * Holds upper-case BigQuery date-part and weekday keywords as string constants, so translation
 * code can match and emit them from one place.
 */
namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Constant values to be used to handle date/time nor timestamp conversions, combinations operations and such.
/// Defined <see href="https://cloud.google.com/bigquery/docs/reference/standard-sql/functions-and-operators">here</see>
/// </summary>
public static class BQDatePart
{
    public const string Day = "DAY";
    public const string DayOfWeek = "DAYOFWEEK";
    public const string Week = "WEEK";
    public const string Month = "MONTH";
    public const string Quarter = "QUARTER";
    public const string Year = "YEAR";
    public const string IsoWeek = "ISOWEEK";
    public const string IsoYear = "ISOYEAR";
    /// <summary>
    /// Weekday names sit beside the date parts because BigQuery's WEEK part can take a weekday
    /// argument, as in WEEK(MONDAY).
    /// </summary>
    public const string Sunday = "SUNDAY";
    public const string Monday = "MONDAY";
    public const string Tuesday = "TUESDAY";
    public const string Wednesday = "WEDNESDAY";
    public const string Thursday = "THURSDAY";
    public const string Friday = "FRIDAY";
    public const string Saturday = "SATURDAY";
    /// <summary>
    /// Sub-day units run from HOUR down to MICROSECOND, and like the rest each value is spelled in
    /// upper case.
    /// </summary>
    public const string Hour = "HOUR";
    public const string Minute = "MINUTE";
    public const string Second = "SECOND";
    public const string Millisecond = "MILLISECOND";
    public const string Microsecond = "MICROSECOND";
}

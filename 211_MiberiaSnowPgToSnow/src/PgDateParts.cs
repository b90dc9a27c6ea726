/*
 * Holds eighteen PostgreSQL date-part field names as upper-case string constants, listed
 * alphabetically; because they are const, each value is compiled into callers, so changing one
 * means rebuilding them.
 */
namespace Miberia.Snow.PgToSnow;

public static class PgDateParts
{
    public const string Century = "CENTURY";
    public const string Day = "DAY";
    public const string Decade = "DECADE";
    public const string Dow = "DOW";
    public const string Doy = "DOY";
    public const string Epoch = "EPOCH";
    public const string Hour = "HOUR";
    /// <summary>
    /// The ISO fields are single words with no separator, so their values are ISODOW and ISOYEAR.
    /// </summary>
    public const string IsoDow = "ISODOW";
    public const string IsoYear = "ISOYEAR";
    public const string Microseconds = "MICROSECONDS";
    public const string Millennium = "MILLENNIUM";
    public const string Milliseconds = "MILLISECONDS";
    public const string Minute = "MINUTE";
    public const string Month = "MONTH";
    public const string Quarter = "QUARTER";
    public const string Second = "SECOND";
    public const string Week = "WEEK";
    public const string Year = "YEAR";
}

/*
 * Interval unit names as string constants, from Microsecond up to Millennium.
 */
namespace Miberia.Snow.Common;

public static class IntervalUnitNames
{
    /// <summary>
    /// Each value is its constant's own name with a capital first letter, so input in other casing
    /// matches only with a case-insensitive comparison.
    /// </summary>
    public const string Microsecond = "Microsecond";
    public const string Millisecond = "Millisecond";
    public const string Second = "Second";
    public const string Minute = "Minute";
    public const string Hour = "Hour";
    public const string Day = "Day";
    public const string Week = "Week";
    public const string Month = "Month";
    public const string Quarter = "Quarter";
    public const string Year = "Year";
    public const string Decade = "Decade";
    public const string Century = "Century";
    public const string Millennium = "Millennium";
}

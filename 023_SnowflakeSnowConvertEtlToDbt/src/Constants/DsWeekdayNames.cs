/*
 * Maps English weekday names, matched case-insensitively, to ISO 8601 day numbers (Monday 1
 * through Sunday 7) and to two-letter lowercase codes. Both lookups follow the TryGetValue pattern
 * and return false for a name they do not know.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Constants;

public static class DsWeekdayNames
{
    private static readonly Dictionary<string, int> IsoDayNumbers = new(StringComparer.OrdinalIgnoreCase)
    {
        ["monday"] = 1,
        ["tuesday"] = 2,
        ["wednesday"] = 3,
        ["thursday"] = 4,
        ["friday"] = 5,
        ["saturday"] = 6,
        ["sunday"] = 7
    };

    private static readonly Dictionary<string, string> NextDayAbbreviations = new(StringComparer.OrdinalIgnoreCase)
    {
        ["monday"] = "mo",
        ["tuesday"] = "tu",
        ["wednesday"] = "we",
        ["thursday"] = "th",
        ["friday"] = "fr",
        ["saturday"] = "sa",
        ["sunday"] = "su"
    };

    /// <summary>
    /// Example: "FRIDAY" yields 5, while "Fri" is not a key, so the lookup returns false with 0.
    /// </summary>
    public static bool TryGetIsoDayNumber(string dayName, out int isoDayNumber) =>
        IsoDayNumbers.TryGetValue(dayName, out isoDayNumber);

    public static bool TryGetNextDayAbbreviation(string dayName, out string abbreviation) =>
        NextDayAbbreviations.TryGetValue(dayName, out abbreviation);
}

/*
 * Holds shared date and time format strings and parse styles. It also has helpers that classify
 * declared SQL type names (plain TIME, or anything containing DATETIMEOFFSET) and that parse time
 * text or detect a trailing offset.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testbed;

internal static partial class DateTimeText
{
    internal const string DateFormat = "yyyy-MM-dd";
    internal const string EmitFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";
    internal const DateTimeStyles ParseStyles =
        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;
    internal const long StepTicks = TimeSpan.TicksPerSecond;
    internal const string UtcOffsetSuffix = "+00:00";

    /// <summary>
    /// Anchored at the end of the text, so "10:00:00Z" and "10:00:00+05:30" match but "10:00:00"
    /// does not.
    /// </summary>
    [GeneratedRegex(@"(?:Z|[+-]\d{2}:\d{2})$")]
    private static partial Regex TrailingOffset();
    internal const string TimeEmitFormat = "HH:mm:ss.FFFFFFF";

    internal static readonly string[] TimeParseFormats =
    {
        "HH:mm:ss",
        "HH:mm",
        TimeEmitFormat,
    };

    /// <summary>
    /// Matches TIME with an optional precision and any spacing, ignoring case: "time(3)" and " TIME
    /// " match, while "DATETIME" and "TIME WITH TIME ZONE" do not.
    /// </summary>
    [GeneratedRegex(@"^\s*TIME\s*(?:\(\s*\d+\s*\))?\s*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex TimeOfDayType();

    internal static bool IsTimeOfDayType(string declaredType) => TimeOfDayType().IsMatch(declaredType);

    /// <summary>
    /// Succeeds if any listed format matches exactly, e.g. "10:30" via "HH:mm"; with
    /// DateTimeStyles.None, surrounding whitespace makes it fail.
    /// </summary>
    internal static bool TryParseTime(string text, out TimeOnly time) =>
        TimeOnly.TryParseExact(
            text,
            TimeParseFormats,
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out time
        );

    /// <summary>
    /// This is a substring test, so any type name containing DATETIMEOFFSET counts, whatever its
    /// case.
    /// </summary>
    internal static bool IsOffsetBearing(string declaredType) =>
        declaredType.Contains("DATETIMEOFFSET", StringComparison.OrdinalIgnoreCase);

    internal static bool EndsWithOffset(string text) => TrailingOffset().IsMatch(text);
}

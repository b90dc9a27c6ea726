namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Verbatim DataStage format-string defaults and constants shared by the date/time function
/// visitors. The parser preserves these strings structurally and the visitors compare against
/// them ordinally to decide which conversion path to take.
/// </summary>
public static class DsDateTimeFormatConstants
{
    /// <summary>The DataStage default date format string.</summary>
    public const string DefaultDateFormat = "%yyyy-%mm-%dd";

    /// <summary>The DataStage default date-time (timestamp) format string.</summary>
    public const string DefaultTimestampFormat = "%yyyy-%mm-%dd %hh:%nn:%ss";

    /// <summary>The DataStage default time format string.</summary>
    public const string DefaultTimeFormat = "%hh:%nn:%ss";

    /// <summary>The DataStage default decimal-date format string.</summary>
    public const string DefaultDecimalDateFormat = "%yyyy%mm%dd";

    /// <summary>The DataStage default decimal-date-time format string.</summary>
    public const string DefaultDecimalTimestampFormat = "%yyyy%mm%dd%hh%nn%ss";

    /// <summary>The DataStage default decimal-time format string.</summary>
    public const string DefaultDecimalTimeFormat = "%hh%nn%ss";

    /// <summary>The BASIC date epoch (ordinal 0), formatted as a date: 1967-12-31.</summary>
    public const string BasicDateEpoch = "1967-12-31";

    /// <summary>The Unix epoch date: 1970-01-01.</summary>
    public const string UnixEpoch = "1970-01-01";

    /// <summary>
    /// The Julian Day Number of the Unix epoch (1970-01-01). Both epochs are midnight-anchored,
    /// so converting between days-since-epoch and Julian Day Number is a fixed additive bridge.
    /// </summary>
    public const int JulianDayNumberAtUnixEpoch = 2_440_588;

    /// <summary>The Snowflake type emitted for a timestamp-producing cast (no time zone).</summary>
    public const string TimestampNtzTypeName = "TIMESTAMP_NTZ";

    /// <summary>
    /// Snowflake <c>NUMBER</c> integer precision. BASIC integers are arbitrary-width, so a
    /// conversion that must be exact for any input widens to the maximum the database accepts.
    /// </summary>
    public const int MaxDecimalPrecision = 38;
}

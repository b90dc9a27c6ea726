namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Constants;

/// <summary>
/// Date/time format constants shared by the Informatica scripting generators.
/// </summary>
public static class InfPcDateTimeFormatConstants
{
    /// <summary>
    /// ISO-8601 datetime format with a 6-digit fraction, used as the output format.
    /// </summary>
    public const string OutputIsoFormat = "yyyy-MM-dd HH:mm:ss.ffffff";

    /// <summary>
    /// Accepted input formats, most specific (with fractions) first, then formats without
    /// fractions.
    /// </summary>
    public static readonly string[] InputFormats =
    [
        "MM/dd/yyyy HH:mm:ss:ffffff",   // colon-delimited 6-digit fraction
        "MM/dd/yyyy HH:mm:ss.ffffff",   // dot-delimited 6-digit fraction
        "MM/dd/yyyy HH:mm:ss",           // standard datetime, no fraction
        "MM/dd/yyyy",                    // date only
    ];

    /// <summary>
    /// Sentinel value for a default (uninitialised) timestamp.
    /// </summary>
    public const string DefaultTimestampSentinel = "1753-01-01 00:00:00";
}

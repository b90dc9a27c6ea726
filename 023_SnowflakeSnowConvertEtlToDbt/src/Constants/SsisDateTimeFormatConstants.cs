namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Date-time conversion format strings used for SSIS conversions.
/// </summary>
public static class SsisDateTimeFormatConstants
{
    /// <summary>
    /// Format string for a date with time.
    /// </summary>
    public const string DtDateWithTimeFormat = "MM/DD/YYYY HH:MI:SS AM";

    /// <summary>
    /// Format string for a date only.
    /// </summary>
    public const string DtDateOnlyFormat = "MM/DD/YYYY";
}

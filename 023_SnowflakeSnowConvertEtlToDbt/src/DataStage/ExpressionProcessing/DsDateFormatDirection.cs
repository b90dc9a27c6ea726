namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Direction of a DataStage <c>%Date</c>/<c>%Timestamp</c>/<c>%Time</c> conversion role:
/// Parse turns text into a date/time value, Format turns a date/time value into text.
/// </summary>
public enum DsDateFormatDirection
{
    /// <summary>
    /// Parse reads text into a value, Format writes a value out as text.
    /// </summary>
    Parse,
    Format
}

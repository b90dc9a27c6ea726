namespace Snowflake.SnowConvertDesktop.Common.Models;

/// <summary>
/// Conversion state for SMA code processing.
/// </summary>
public class SmaConversionState
{
    public required bool IsRunning { get; set; }
    /// <summary>
    /// Null means progress is not known yet.
    /// </summary>
    public int? Progress { get; set; }
    public string Message { get; set; }
    public string Error { get; set; }
}

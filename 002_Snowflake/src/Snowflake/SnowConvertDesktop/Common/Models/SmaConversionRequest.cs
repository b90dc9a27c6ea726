namespace Snowflake.SnowConvertDesktop.Common.Models;

/// <summary>
/// Request for SMA code conversion operations.
/// </summary>
public class SmaConversionRequest
{
    public required string InputPath { get; set; }
    public required string OutputPath { get; set; }
    public required string ExecutionMode { get; set; }
    /// <summary>
    /// Optional extra parameters; null when not supplied.
    /// </summary>
    public Dictionary<string, string> AdditionalParameters { get; set; }
}

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// The forced execution outcomes accepted by SSIS
/// Execute SQL tasks.
/// </summary>
public enum SsisForcedExecutionResult
{
    /// <summary>
    /// Outcome values an Execute SQL task can be forced to report.
    /// </summary>
    Success,
    Failure,
    Completion
}

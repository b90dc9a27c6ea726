namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Terminal outcome of a command attempt, for telemetry.
/// </summary>
public enum CommandOutcome
{
    /// <summary>
    /// Each attempt ends in exactly one of these outcomes; errors reported by the command differ
    /// from an escaped exception.
    /// </summary>
    CompletedWithSuccess,
    CompletedWithErrors,
    Cancelled,
    FailedWithException
}

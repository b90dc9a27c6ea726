namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// A job result that records when its run started and ended (used by the log report writers).
/// </summary>
public interface ITimestampedResult
{
    DateTime StartTime { get; }

    DateTime EndTime { get; }
}

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// Lifecycle status of a job. NotCreated is the default: a state that was never submitted.
/// </summary>
public enum JobStatus
{
    NotCreated,
    Pending,
    InProgress,
    Running,
    Finished,
    FinishedWithWarnings,
    Completed,
    Failed,
    Cancelled,
}

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
/// <summary>
/// Extension methods for <see cref="JobStatus"/> to help with status checks.
/// </summary>
public static class JobStatusExtensions
{

    /// <summary>
    /// Determines if the job status indicates that the job is complete.
    /// </summary>
    /// <returns>True if the job is complete; otherwise, false.</returns>
    public static bool IsComplete(this JobStatus status) => status switch
    {
        JobStatus.Finished or JobStatus.FinishedWithWarnings or JobStatus.Failed or JobStatus.Cancelled => true,
        _ => false,
    };

    /// <summary>
    /// Determines if the job status indicates that the job has completed, either successfully or with failure.
    /// </summary>
    /// <returns>True if the job is done; otherwise, false.</returns>
    public static bool IsTerminal(this JobStatus status) => status switch
    {
        JobStatus.Failed or JobStatus.Cancelled or JobStatus.Finished or JobStatus.FinishedWithWarnings => true,
        _ => false,
    };

    /// <summary>
    /// Determines if the job status indicates that the job is still running.
    /// </summary>
    /// <returns>True if the job is running; otherwise, false.</returns>
    public static bool IsRunning(this JobStatus status) => status switch
    {
        JobStatus.Running or JobStatus.Pending => true,
        _ => false,
    };

    /// <summary>
    /// Determines if the job status indicates that the job has finished successfully.
    /// </summary>
    /// <returns>True if the job is successful; otherwise, false.</returns>
    public static bool IsFinished(this JobStatus status) => status is JobStatus.Finished;
}

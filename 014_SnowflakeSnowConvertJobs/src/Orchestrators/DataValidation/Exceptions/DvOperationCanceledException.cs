using System;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Exceptions;

/// <summary>
/// Thrown (instead of a bare <see cref="System.OperationCanceledException"/>) when a data-validation
/// operation is cancelled, so callers can surface the job, how long it ran and when it last reported,
/// and distinguish a genuine user cancellation from a timeout.
/// </summary>
public class DvOperationCanceledException : OperationCanceledException
{
    /// <summary>
    /// Selects the fixed message text; callers read Reason to tell a user cancellation from either
    /// timeout.
    /// </summary>
    public enum CancellationReason
    {
        /// <summary>The operation was cancelled.</summary>
        Cancelled,

        /// <summary>Timed out waiting for the next step.</summary>
        StepTimeout,

        /// <summary>Timed out waiting for a heartbeat.</summary>
        HeartbeatTimeout
    }

    public string JobId { get; }
    public long ElapsedMs { get; }
    /// <summary>
    /// Null when no heartbeat had been received before cancellation.
    /// </summary>
    public DateTime? LastHeartbeatAt { get; }
    public CancellationReason Reason { get; }

    public DvOperationCanceledException(
        string jobId,
        long elapsedMs,
        DateTime? lastHeartbeatAt,
        CancellationReason reason)
        : base(BuildMessage(reason))
    {
        JobId = jobId;
        ElapsedMs = elapsedMs;
        LastHeartbeatAt = lastHeartbeatAt;
        Reason = reason;
    }

    /// <summary>
    /// Any value not named here, including Cancelled, gets the generic cancellation message.
    /// </summary>
    private static string BuildMessage(CancellationReason reason) => reason switch
    {
        CancellationReason.StepTimeout => "Data validation timed out waiting for the next step.",
        CancellationReason.HeartbeatTimeout => "Data validation timed out waiting for a heartbeat.",
        _ => "Data validation was cancelled."
    };
}

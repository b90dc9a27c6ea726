namespace Miberia.Common.Utils.Progress;

/// <summary>
/// State of a progress descriptor. The callers use several names for the same phases (started,
/// running, finished); descriptors here group them.
/// </summary>
public enum ProgressStatus
{
    Initiating = 0,
    Started,
    Running,
    InProgress,
    Processing,
    Working,
    Completed,
    Complete,
    Done,
    Finished,
    Finish,
    Success,
    Error,
    Canceled,
}

internal static class ProgressStatusExtensions
{
    /// <summary>
    /// True for the statuses that mean the work ended well.
    /// </summary>
    public static bool IsFinished(this ProgressStatus status) =>
        status is ProgressStatus.Completed or ProgressStatus.Complete or ProgressStatus.Done
            or ProgressStatus.Finished or ProgressStatus.Finish or ProgressStatus.Success;

    /// <summary>
    /// True for the statuses that mean the work is under way.
    /// </summary>
    public static bool IsActive(this ProgressStatus status) =>
        status is ProgressStatus.Started or ProgressStatus.Running or ProgressStatus.InProgress
            or ProgressStatus.Processing or ProgressStatus.Working;
}

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Catalog of telemetry event names.
/// Use existing entries when the event is already known; add a new constant when introducing
/// a new event so consumers get a stable, version-controlled name to key logic off.
/// </summary>
public static class EventNames
{
    /// <summary>
    /// These strings are emitted verbatim; renaming one changes the event name consumers key on.
    /// </summary>
    public const string JobStarted = "jobStarted";
    public const string JobCompleted = "jobCompleted";
    public const string JobFailed = "jobFailed";
    public const string JobCancellationRequested = "jobCancellationRequested";
    public const string CloudWorkflowCreated = "cloudWorkflowCreated";
}

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Contains the name of the messages that can be sent to the Jobs Orchestrator.
/// </summary>
public static class JobMessages
{
    /// <summary>
    /// These strings identify messages to the Jobs Orchestrator and must match what the callers
    /// send, so renaming them changes that contract.
    /// </summary>
    public const string StartJob = "startJob";
    public const string GetJobProgress = "getJobProgress";
    public const string GetJobResult = "getJobResult";
    public const string CancelJob = "cancelJob";
    public const string JobStateChangedEvent = "jobStateChanged";

    /// <summary>
    /// Fallback message when a job fails without an explicit error message available.
    /// </summary>
    public const string CompletedWithErrorsFallback =
        "Completed with errors. Check the output for details.";

    /// <summary>
    /// Resolves the failure message to use, falling back to a generic message when the bridge error is not available.
    /// </summary>
    public static string ResolveFailureMessage(string? bridgeMessage) =>
        string.IsNullOrWhiteSpace(bridgeMessage) ? CompletedWithErrorsFallback : bridgeMessage;
}

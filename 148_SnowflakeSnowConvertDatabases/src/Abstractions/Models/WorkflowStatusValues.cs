namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

/// <summary>
/// These lowercase strings must match the server contract exactly, because parsers compare against
/// them.
/// </summary>
public static class WorkflowStatusValues
{
    /// <summary>
    /// Pending, Initializing, Running and Paused are not terminal and can still change state.
    /// </summary>
    public const string Pending = "pending";
    public const string Initializing = "initializing";
    public const string Running = "running";
    public const string Finished = "finished";
    /// <summary>
    /// Failed counts as both terminal and ready for revalidation, while Cancelled is terminal but
    /// cannot be revalidated.
    /// </summary>
    public const string Failed = "failed";
    public const string Paused = "paused";
    public const string Cancelled = "cancelled";

    /// <summary>All valid workflow status values from the server contract.</summary>
    public static readonly IReadOnlyList<string> All =
    [
        Pending,
        Initializing,
        Running,
        Finished,
        Failed,
        Paused,
        Cancelled,
    ];

    /// <summary>Statuses that indicate the workflow can no longer change state.</summary>
    public static readonly IReadOnlyList<string> Terminal =
    [
        Finished,
        Failed,
        Cancelled,
    ];

    /// <summary>Statuses that allow starting or restarting workflow revalidation.</summary>
    public static readonly IReadOnlyList<string> RevalidationReady =
    [
        Finished,
        Failed,
    ];

    /// <returns><see langword="true"/> when <paramref name="status"/> is one of the known status values.</returns>
    public static bool IsValid(string status) =>
        All.Contains(status, StringComparer.OrdinalIgnoreCase);

    /// <returns><see langword="true"/> when the workflow has reached a final state.</returns>
    public static bool IsTerminal(string status) =>
        Terminal.Contains(status, StringComparer.OrdinalIgnoreCase);

    /// <returns><see langword="true"/> when the workflow is in a state that allows revalidation.</returns>
    public static bool IsRevalidationReady(string status) =>
        RevalidationReady.Contains(status, StringComparer.OrdinalIgnoreCase);
}

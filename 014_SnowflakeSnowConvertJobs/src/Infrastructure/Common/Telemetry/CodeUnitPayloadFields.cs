/*
 * Holds the event name and every payload key for the codeUnitCommandExecuted telemetry event, plus
 * the status strings reported for each code unit, so the emitter and its callers use matching
 * keys.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Shared field names for the codeUnitCommandExecuted telemetry event.
/// </summary>
public static class CodeUnitPayloadFields
{
    public const string EventName = "codeUnitCommandExecuted";

    public const string Command = "command";
    public const string DurationMs = "durationMs";

    public const string Status = "status";

    public const string ExecutionId = "executionId";
    public const string TotalCodeUnits = "totalCodeUnits";
    public const string CompletedCount = "completedCount";
    public const string FailedCount = "failedCount";
    public const string ProjectId = "projectId";
    public const string ProjectName = "projectName";
    public const string ChunkIndex = "chunkIndex";
    public const string ChunkTotal = "chunkTotal";
    public const string CodeUnits = "codeUnits";
    public const string CodeUnitId = "codeUnitId";
    public const string Name = "name";
    public const string ObjectType = "objectType";
    public const string Wave = "wave";
    public const string Issues = "issues";
    public const string UnresolvedObjects = "unresolvedObjects";
    public const string TotalUnresolvedObjects = "totalUnresolvedObjects";
    /// <summary>
    /// The issue code and count keys are the short strings code and count, so search payloads by
    /// value rather than by constant name.
    /// </summary>
    public const string IssueCode = "code";
    public const string IssueCount = "count";

    /// <summary>
    /// The emitter compares each resolved status with StatusUnknown and logs a warning on a match.
    /// </summary>
    public const string StatusUnknown = "Unknown";
    /// <summary>
    /// Completed and Failed come from the OperationStatus member names through nameof, so renaming
    /// those members changes the reported strings.
    /// </summary>
    public static readonly string StatusCompleted = nameof(OperationStatus.Completed);
    public static readonly string StatusFailed = nameof(OperationStatus.Failed);

    public const string CommandOutcome = "commandOutcome";
    public const string ErrorMessage = "errorMessage";
}

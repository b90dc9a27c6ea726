namespace Miberia.Common.Contracts.CodeProcessor;

/// <summary>
/// Success is 0, so a default result reads as success even when nothing ran.
/// </summary>
public enum FinalResult
{
    Success,
    Failed,
    Crashed,
    Cancelled,
    Disconnected,
    // Later results, appended so the values above keep their numbers in stored tool executions.
    Unknown,
    Fatal,
    Error,
    WithIssues,
    Terminated,
}

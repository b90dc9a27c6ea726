using System;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Represents the outcome of a command for telemetry reporting purposes.
/// Values are serialized as camelCase strings in telemetry payloads.
/// </summary>
public enum CommandOutcome
{
    /// <summary>Command completed successfully without errors.</summary>
    CompletedWithSuccess,

    /// <summary>Command completed but encountered errors that were handled gracefully.</summary>
    CompletedWithErrors,

    /// <summary>Command was cancelled by the user.</summary>
    Cancelled,

    /// <summary>Command failed with an unhandled exception.</summary>
    FailedWithException,
}

/// <summary>
/// Extension methods for <see cref="CommandOutcome"/> to convert to telemetry string format.
/// </summary>
public static class CommandOutcomeExtensions
{
    /// <summary>
    /// Converts the enum value to camelCase string for telemetry payloads.
    /// </summary>
    /// <param name="outcome">The command outcome.</param>
    /// <returns>A camelCase string representation suitable for JSON serialization.</returns>
    public static string ToCamelCaseString(this CommandOutcome outcome) => outcome switch
    {
        CommandOutcome.CompletedWithSuccess => "completedWithSuccess",
        CommandOutcome.CompletedWithErrors => "completedWithErrors",
        CommandOutcome.Cancelled => "cancelled",
        CommandOutcome.FailedWithException => "failedWithException",
        _ => throw new ArgumentOutOfRangeException(nameof(outcome), outcome, null),
    };
}

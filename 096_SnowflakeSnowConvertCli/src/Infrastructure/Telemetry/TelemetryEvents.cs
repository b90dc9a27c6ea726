namespace Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static class TelemetryEvents
{
    // Legacy compatibility for TelemetryExtensions.cs
    public const string CREATE_NEW_PROJECT = "Cli project {name} created successfully";
    /// <summary>
    /// These values are sent as event names, so editing them splits the telemetry history.
    /// </summary>
    public const string CODE_SYNC_VALIDATION_FAILED = "Cli code sync registry validation failed";
    public const string CODE_SYNC_FAILED = "Cli code sync failed";

    // DO NOT CHANGE these constant values to keep backward telemetry compatibility
    public const string CODE_UNIT_COMMAND_EXECUTED = "codeUnitCommandExecuted";
    /// <summary>
    /// Sentence-style names follow a different format from the camelCase ones; keep each as it is.
    /// </summary>
    public const string DEPRECATED_COMMAND_USED = "Cli deprecated command used";

    // Version tracking for upgrade monitoring
    public const string VERSION_CHECKED = "Cli version checked";

    // General command execution telemetry
    public const string COMMAND_INVOKED = "commandInvoked";
}

namespace Snowflake.SnowConvert.Cli.Telemetry;

/// <summary>
/// The metrics payload a command reports when it has recorded no figures of its own; commands
/// replace it with their own record (e.g. the testbed commands' per-command metrics).
/// </summary>
public sealed record TelemetryMetrics;

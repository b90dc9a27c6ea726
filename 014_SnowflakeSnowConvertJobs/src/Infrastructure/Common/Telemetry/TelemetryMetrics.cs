namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Metric names for the telemetry of this plugin.
/// </summary>
public static class TelemetryMetrics
{
    /// <summary>
    /// Metric name sent as-is, so changing the string breaks dashboards keyed on it.
    /// </summary>
    public const string JobErrors = "jobErrors";
}

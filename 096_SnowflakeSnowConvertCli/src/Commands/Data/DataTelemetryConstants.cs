namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Service-kind identifiers for Data command telemetry events.
/// </summary>
internal static class DataTelemetryConstants
{
    /// <summary>
    /// Sent as telemetry values, so changing them splits the reported events.
    /// </summary>
    public const string ServiceKind = "DEW";

    public const string DmoServiceKind = "DMO";
}

/*
 * Event arguments carrying the telemetry event descriptor that was triggered.
 */
namespace Snowflake.SnowConvert.Contracts.Telemetry;

public class TelemetryTriggeredEventArgs(ITelemetryEventDescriptor telemetryEvent) : EventArgs
{
    public ITelemetryEventDescriptor TelemetryEvent { get; } = telemetryEvent;
}

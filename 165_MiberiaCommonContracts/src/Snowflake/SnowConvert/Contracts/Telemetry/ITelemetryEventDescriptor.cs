/*
 * Holds a telemetry message and a property map, which UpdateState replaces with or without
 * properties. It also exposes a TelemetryTriggered event that callers can subscribe to.
 */
namespace Snowflake.SnowConvert.Contracts.Telemetry
{
    public delegate void TelemetryTriggeredEventHandler(object sender, TelemetryTriggeredEventArgs e);

    public interface ITelemetryEventDescriptor
    {
        event TelemetryTriggeredEventHandler TelemetryTriggered;

        string Message { get; }
        Dictionary<string, string> Properties { get; }

        void UpdateState(string message, Dictionary<string, string> properties);
        void UpdateState(string message);
    }
}

using Snowflake.SnowConvert.Contracts.Telemetry;

namespace Miberia.Common.TelemetryMonitor.Utils;

/// <summary>
/// The latest telemetry message and its properties, for a front end to show: each
/// <see cref="UpdateState(string, Dictionary{string, string})"/> replaces both and raises
/// <see cref="TelemetryTriggered"/>.
/// </summary>
public class TelemetryEventDescriptor : ITelemetryEventDescriptor
{
    private readonly object gate = new();

    public event TelemetryTriggeredEventHandler? TelemetryTriggered;

    public string Message { get; private set; } = string.Empty;

    public Dictionary<string, string> Properties { get; private set; } = new();

    public void UpdateState(string message, Dictionary<string, string> properties)
    {
        lock (gate)
        {
            Message = message ?? string.Empty;
            Properties = properties != null ? new Dictionary<string, string>(properties) : new Dictionary<string, string>();
        }

        TelemetryTriggered?.Invoke(this, new TelemetryTriggeredEventArgs(this));
    }

    public void UpdateState(string message) => UpdateState(message, new Dictionary<string, string>());
}

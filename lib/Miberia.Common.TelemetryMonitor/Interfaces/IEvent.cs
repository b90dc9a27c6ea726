namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>One telemetry item as it is stored and uploaded.</summary>
public interface IEvent
{
    /// <summary>"event", "exception" or "metric".</summary>
    string Kind { get; }

    string Name { get; }

    DateTimeOffset Timestamp { get; }

    /// <summary>The item as a JSON object.</summary>
    string ToJson();
}

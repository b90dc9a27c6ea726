/*
 * ITelemetryService whose tracking, flush and dispose members all do nothing, so telemetry calls
 * can run while nothing is recorded.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.TelemetryMonitor.Interfaces;

namespace Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

[ExcludeFromCodeCoverage]
public class NullTelemetryClient: ITelemetryService
{
    /// <summary>
    /// The value is only stored. MigrationTelemetryService reads it and stops before forwarding
    /// when it is false.
    /// </summary>
    public bool IsTelemetryEnabled { get; set; }
    
    public void TrackEvent(string name, Dictionary<string, string>? attributes)
    {
    }
    
    public void TrackEvent(string name, object? data)
    {
    }

    public void TrackException(Exception exception, Dictionary<string, string>? attributes)
    {
    }

    public void TrackException(Exception exception, object? data)
    {
    }

    public void Flush()
    {
    }

    public Task FlushAsync()
    {
        // Returns an already completed task, so awaiting callers continue at once.
        return Task.CompletedTask;
    }
    
    public void Dispose()
    {
    }

    public ValueTask DisposeAsync()
    {
        return ValueTask.CompletedTask;
    }

    public void TrackEvent(string name, object? data, Dictionary<string, string>? tags)
    {
        
    }

    public void TrackException(Exception exception, object? data, Dictionary<string, string>? tags)
    {
    }

    public void TrackMetric(string name, int value, Dictionary<string, string>? tags)
    {
    }

    /// <summary>
    /// Starts empty. Entries added here are kept but never sent.
    /// </summary>
    public Dictionary<string, string> CommonTags { get; } = new();
}

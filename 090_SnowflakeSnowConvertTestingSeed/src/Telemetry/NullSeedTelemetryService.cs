/*
 * Implements ITelemetryService with empty members, so the seed CLI can satisfy that dependency
 * without recording or sending anything. Async members return already-completed tasks.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.TelemetryMonitor.Interfaces;

#nullable enable

namespace Snowflake.SnowConvert.Testing.Seed.Telemetry;

/// <summary>
/// No-op telemetry backend for the seed CLI. The seed run is a local developer tool,
/// so every tracking call is ignored.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class NullSeedTelemetryService : ITelemetryService
{
    /// <summary>
    /// CommonTags starts empty and is not read here. IsTelemetryEnabled is stored but affects no
    /// call.
    /// </summary>
    public Dictionary<string, string> CommonTags { get; } = new();

    public bool IsTelemetryEnabled { get; set; }

    public void TrackEvent(string name, Dictionary<string, string>? attributes) { }

    public void TrackEvent(string name, object data) { }

    public void TrackEvent(string name, object data, Dictionary<string, string>? tags) { }

    public void TrackException(Exception? exception, Dictionary<string, string>? attributes) { }

    public void TrackException(Exception? exception, object data) { }

    public void TrackException(Exception? exception, object data, Dictionary<string, string>? tags) { }

    public void TrackMetric(string name, int value, Dictionary<string, string>? tags) { }

    public void Flush() { }

    /// <summary>
    /// An already-completed task lets awaiting callers continue at once.
    /// </summary>
    public Task FlushAsync() => Task.CompletedTask;

    /// <summary>
    /// No resources are held, so disposing any number of times has no effect.
    /// </summary>
    public void Dispose() { }

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}

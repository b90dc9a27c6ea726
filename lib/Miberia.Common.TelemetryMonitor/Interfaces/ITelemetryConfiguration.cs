using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>
/// Settings of a telemetry client: who reports, where events are kept and how they are sent.
/// </summary>
public interface ITelemetryConfiguration
{
    string ProductName { get; }

    string InstrumentationKey { get; }

    /// <summary>Endpoint of the telemetry API, used when no <see cref="Uploader"/> is given.</summary>
    string TelemetryApiUrl { get; }

    /// <summary>Bearer token sent to <see cref="TelemetryApiUrl"/>, if any.</summary>
    string? TelemetryApiToken { get; }

    IHttpClient? HttpClient { get; }

    ILogger? Logger { get; }

    /// <summary>When false, plain events (not exceptions or metrics) are dropped.</summary>
    bool SendGenericEvents { get; }

    /// <summary>When false, exceptions are dropped.</summary>
    bool SendExceptions { get; }

    /// <summary>File of the local event store; null keeps events in memory.</summary>
    string? PathForLocalStorage { get; set; }

    bool IsTelemetryEnabled { get; set; }

    /// <summary>Takes the events on flush; null means the telemetry API at <see cref="TelemetryApiUrl"/>.</summary>
    ITelemetryUploader? Uploader { get; set; }
}

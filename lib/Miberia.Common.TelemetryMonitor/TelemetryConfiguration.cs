using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.TelemetryMonitor;

/// <summary>
/// Settings of a <see cref="TelemetryClient"/>. Telemetry is enabled unless
/// <see cref="IsTelemetryEnabled"/> is set to false; events stay in memory unless
/// <see cref="PathForLocalStorage"/> names a file.
/// </summary>
public class TelemetryConfiguration : ITelemetryConfiguration
{
    public TelemetryConfiguration(
        string productName,
        string instrumentationKey,
        string telemetryApiUrl,
        string? telemetryApiToken = null,
        IHttpClient? httpClient = null,
        ILogger? logger = null,
        bool sendGenericEvents = true,
        bool sendExceptions = true)
    {
        ProductName = productName;
        InstrumentationKey = instrumentationKey;
        TelemetryApiUrl = telemetryApiUrl;
        TelemetryApiToken = telemetryApiToken;
        HttpClient = httpClient;
        Logger = logger;
        SendGenericEvents = sendGenericEvents;
        SendExceptions = sendExceptions;
    }

    public string ProductName { get; }

    public string InstrumentationKey { get; }

    public string TelemetryApiUrl { get; }

    public string? TelemetryApiToken { get; }

    public IHttpClient? HttpClient { get; }

    public ILogger? Logger { get; }

    public bool SendGenericEvents { get; }

    public bool SendExceptions { get; }

    public string? PathForLocalStorage { get; set; }

    public bool IsTelemetryEnabled { get; set; } = true;

    public ITelemetryUploader? Uploader { get; set; }
}

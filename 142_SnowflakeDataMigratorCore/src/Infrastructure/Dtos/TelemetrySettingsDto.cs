namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// Data Transfer Object for telemetry configuration settings.
/// </summary>
/// <remarks>
/// This class holds configuration data required for initializing telemetry
/// services within the application.
/// </remarks>
public class TelemetrySettingsDto
{
    private string? _sessionId;

    /// <summary>Unique identifier for telemetry session correlation.</summary>
    public string SessionId
    {
        // A session id is generated lazily on first read and then kept, so every read of one
        // instance returns the same id unless one was supplied at init.
        get => _sessionId ??= Guid.NewGuid().ToString();
        init => _sessionId = value;
    }

    /// <summary>Application Insights instrumentation key for telemetry transmission.</summary>
    public string InstrumentationKey { get; init; } = string.Empty;

    /// <summary>Telemetry HTTP endpoint URL for data transmission.</summary>
    public string TelemetryApiUrl { get; init; } = string.Empty;

    /// <summary>Indicates whether telemetry is enabled for the application.</summary>
    public bool IsEnabled { get; init; } = true;

    /// <summary>Product name for telemetry categorization.</summary>
    public string ProductName { get; init; } = "Snowflake.DataMigrator.Core";
}

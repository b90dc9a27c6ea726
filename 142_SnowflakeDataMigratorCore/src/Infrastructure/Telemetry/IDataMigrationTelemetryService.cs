namespace Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

/// <summary>
/// Thread-safe telemetry service for SnowflakeDataMigrator
/// Wraps TelemetryService with thread-safe operations and SDM-specific telemetry methods
/// </summary>
public interface IDataMigrationTelemetryService
{
    /// <summary>
    /// Runtime toggle for telemetry
    /// </summary>
    public bool IsTelemetryEnabled { get; set; }

    /// <summary>
    /// Track the start of a migration operation
    /// </summary>
    public void TrackMigrationStarted(MigrationSessionMetadata migrationMetadata);

    /// <summary>
    /// Track the completion of a migration operation
    /// </summary>
    public void TrackMigrationCompleted(MigrationSessionMetadata migrationMetadata, TimeSpan elapsedTime, bool isSuccessful);

    /// <summary>
    /// Track a specific migration event (success, failure, etc.)
    /// </summary>
    public void TrackTableMigrationEvent(string eventType, Dictionary<string, string>? metadata = null);

    /// <summary>
    /// Track pre-migration validation events
    /// </summary>
    public void TrackPreMigrationValidation(string validationType, bool isSuccessful, Dictionary<string, string>? metadata = null);
    
    /// <summary>
    /// Track exceptions with contextual information
    /// </summary>
    public void TrackException(Exception exception, string context);

    /// <summary>
    /// Track custom events
    /// </summary>
    public void TrackCustomEvent(string eventName, Dictionary<string, string> attributes);

    /// <summary>
    /// Flush telemetry queue (thread-safe)
    /// </summary>
    public Task FlushAsync();
}

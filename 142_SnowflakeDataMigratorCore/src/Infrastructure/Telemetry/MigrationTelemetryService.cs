/*
 * Wraps an ITelemetryService with migration-specific tracking methods. Each method first checks
 * IsTelemetryEnabled, which reads the wrapped service's flag under the lock. It then builds a
 * string property dictionary, usually stamped with the current UTC time, and forwards it under
 * _lockObject. Any exception inside the tracking block is swallowed. FlushAsync is the one call to
 * the wrapped service made outside the lock.
 */
using Miberia.Common.TelemetryMonitor.Interfaces;

namespace Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

/// <summary>
/// Thread-safe telemetry service for SnowflakeDataMigrator
/// Wraps TelemetryService with thread-safe operations and SDM-specific telemetry methods
/// </summary>
public class MigrationTelemetryService : IDataMigrationTelemetryService
{
    /// <summary>
    /// Wrapped service. Tracking calls reach it only while _lockObject is held.
    /// </summary>
    private readonly ITelemetryService _telemetryService;
    /// <summary>
    /// Guards both the enabled flag and the tracking calls on the wrapped service.
    /// </summary>
    private readonly object _lockObject = new();

    /// <summary>
    /// Initializes the telemetry service
    /// </summary>
    /// <param name="telemetryService">The underlying telemetry service to wrap</param>
    public MigrationTelemetryService(ITelemetryService telemetryService)
    {
        _telemetryService = telemetryService;
    }

    // Runtime toggle for telemetry (thread-safe)
    public bool IsTelemetryEnabled 
    { 
        // The flag lives on the wrapped service, so toggling it here changes it there.
        get
        {
            lock (_lockObject)
            {
                return _telemetryService.IsTelemetryEnabled;
            }
        }
        set
        {
            lock (_lockObject)
            {
                _telemetryService.IsTelemetryEnabled = value;
            }
        }
    }

    /// <summary>
    /// Track the start of a migration operation
    /// </summary>
    public void TrackMigrationStarted(MigrationSessionMetadata migrationMetadata)
    {
        // Returns before any work when telemetry is off. The getter takes and releases the lock on
        // its own.
        if (!IsTelemetryEnabled) return;
        
        // The catch has no filter, so failures from ToDictionary or the wrapped service are
        // dropped without reaching the caller.
        try
        {
            lock (_lockObject)
            {
                var properties = migrationMetadata.ToDictionary();

                TrackEventUnsafe(TelemetryEventNames.MigrationStarted, properties);
            }
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Track the completion of a migration operation
    /// </summary>
    public void TrackMigrationCompleted(MigrationSessionMetadata migrationMetadata, TimeSpan elapsedTime, bool isSuccessful)
    {
        if (!IsTelemetryEnabled) return;
        
        try
        {
            lock (_lockObject)
            {
                var properties = migrationMetadata.ToDictionary();
                // "F2" gives two decimals, so 90.456 seconds becomes "90.46". It uses the current
                // culture's decimal separator.
                properties["ElapsedTimeSeconds"] = elapsedTime.TotalSeconds.ToString("F2");
                // bool.ToString yields "True" or "False".
                properties["IsSuccessful"] = isSuccessful.ToString();
                // EndTime is taken now in round-trip format, to pair with StartTime from the
                // metadata.
                properties["EndTime"] = DateTime.UtcNow.ToString("O");
                
                TrackEventUnsafe(TelemetryEventNames.MigrationCompleted, properties);
            }
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Track a specific migration event (success, failure, etc.)
    /// </summary>
    public void TrackTableMigrationEvent(string eventType, Dictionary<string, string>? metadata = null)
    {
        if (!IsTelemetryEnabled) return;
        
        try
        {
            lock (_lockObject)
            {
                // EventType and Timestamp are set first, so caller metadata with the same keys
                // replaces them.
                var properties = new Dictionary<string, string>
                {
                    ["EventType"] = eventType,
                    ["Timestamp"] = DateTime.UtcNow.ToString("O")
                };
                
                if (metadata != null)
                {
                    foreach (var item in metadata)
                    {
                        // Indexer assignment lets duplicate keys overwrite instead of throwing:
                        // metadata {"Timestamp": "x"} replaces the generated timestamp.
                        properties[item.Key] = item.Value;
                    }
                }

                // All table events share one event name. The EventType property tells them apart.
                TrackEventUnsafe(TelemetryEventNames.MigrationTableEvent, properties);
            }
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Track pre-migration validation events
    /// </summary>
    public void TrackPreMigrationValidation(string validationType, bool isSuccessful, Dictionary<string, string>? metadata = null)
    {
        if (!IsTelemetryEnabled) return;
        
        try
        {
            lock (_lockObject)
            {
                var properties = new Dictionary<string, string>
                {
                    ["ValidationType"] = validationType,
                    ["IsSuccessful"] = isSuccessful.ToString(),
                    ["Timestamp"] = DateTime.UtcNow.ToString("O")
                };
                
                // As with table events, caller metadata can overwrite ValidationType, IsSuccessful
                // or Timestamp.
                if (metadata != null)
                {
                    foreach (var item in metadata)
                    {
                        properties[item.Key] = item.Value;
                    }
                }

                TrackEventUnsafe(TelemetryEventNames.PreMigrationValidation, properties);
            }
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Track exceptions with contextual information
    /// </summary>
    public void TrackException(Exception exception, string context)
    {
        if (!IsTelemetryEnabled) return;
        
        try
        {
            lock (_lockObject)
            {
                // Only the context, the exception's short type name and the time are added. The
                // exception object goes to the wrapped service as is.
                var attributes = new Dictionary<string, string>
                {
                    ["Context"] = context,
                    ["ExceptionType"] = exception.GetType().Name,
                    ["Timestamp"] = DateTime.UtcNow.ToString("O")
                };
                
                _telemetryService.TrackException(exception, attributes);
            }
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Track custom events
    /// </summary>
    public void TrackCustomEvent(string eventName, Dictionary<string, string> attributes)
    {
        if (!IsTelemetryEnabled) return;
        
        try
        {
            lock (_lockObject)
            {
                // Copies the caller's attributes so their dictionary is left unchanged, then sets
                // Timestamp, replacing any supplied value. Null attributes throw here, and the
                // catch drops the event.
                var properties = new Dictionary<string, string>(attributes)
                {
                    ["Timestamp"] = DateTime.UtcNow.ToString("O")
                };

                TrackEventUnsafe(eventName, properties);
            }
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Flush telemetry queue (thread-safe)
    /// </summary>
    public async Task FlushAsync()
    {
        if (!IsTelemetryEnabled) return;
        
        try
        {
            ITelemetryService telemetryService;
            // Only the field read is locked, because C# forbids await inside a lock block. The
            // flush itself therefore runs without the lock.
            lock (_lockObject)
            {
                telemetryService = _telemetryService;
            }
            await telemetryService.FlushAsync();
        }
        catch
        {
            // Ignore exceptions in telemetry tracking
        }
    }

    /// <summary>
    /// Takes no lock itself, so callers must already hold _lockObject.
    /// </summary>
    private void TrackEventUnsafe(string eventName, Dictionary<string, string>? attributes)
    {
        _telemetryService.TrackEvent(eventName, attributes);
    }
}

/*
 * Names passed as event names to telemetry tracking. Each is an expression-bodied property
 * returning the same literal on every read.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

public static class TelemetryEventNames
{
    // Pre-Migration Events
    public static string PreMigrationStarted => "Data Pre-Migration Started";
    /// <summary>
    /// Used by TrackPreMigrationValidation, where the IsSuccessful property carries the outcome.
    /// </summary>
    public static string PreMigrationValidation => "Data Pre-Migration Validation";
    public static string PreMigrationCompleted => "Data Pre-Migration Completed";
    public static string PreMigrationFailed => "Data Pre-Migration Failed";
    
    // Migration Events
    public static string MigrationStarted => "Data Migration Started";
    /// <summary>
    /// Sent on both success and failure. The IsSuccessful property distinguishes them.
    /// </summary>
    public static string MigrationCompleted => "Data Migration Completed";
    public static string MigrationCancelled => "Data Migration Cancelled";
    public static string MigrationCriticalError => "Data Migration Critical Error";
    /// <summary>
    /// Shared by every event from TrackTableMigrationEvent. The EventType property tells them
    /// apart.
    /// </summary>
    public static string MigrationTableEvent => "Data Migration Table Event";
    public static string CopyInto => "Data Migration Copy Into";
    public static string CopyIntoFail => "Data Migration Copy Into Fail";
    public static string TableDataExtraction => "Data Migration Table Extraction";
    public static string CopyIntoSkipped => "Data Migration Copy Into Skipped";
    public static string TableAnalysis => "Data Migration Table Analysis";
}

/*
 * Runs one migration session. It picks a session ID from the telemetry settings or a new GUID,
 * records the start, and runs the pre-migration checks through the pre-migration service. Only if
 * every check passes does it hand off to the source migrator. A pass, a failed pre-migration and a
 * thrown exception all reach the same finally block, which stops the timer and reports completion
 * with the elapsed time and the outcome. Exceptions are logged and tracked, then rethrown to the
 * caller.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Analyzers;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;
using Snowflake.DataMigrator.Core.PreMigration;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;
using Snowflake.DataMigrator.Core.Migrators;
using Parquet;
using Parquet.Schema;

namespace Snowflake.DataMigrator.Core;

public class MigrationOrchestrator : IMigrationOrchestrator
{
    private ILogger<MigrationOrchestrator> _logger;
    private ISourceMigrator _migrator;
    private IPreMigrationService _preMigrationService;
    private IDataMigrationTelemetryService _dataMigrationTelemetryService;

    public MigrationOrchestrator(ILogger<MigrationOrchestrator> logger,
        ISourceMigrator migrator, IPreMigrationService _preMigrationService,
        IDataMigrationTelemetryService dataMigrationTelemetryService)
    {
        _logger = logger;
        _migrator = migrator;
        // The constructor parameter has the same name as the field, so the field has to be reached
        // through this.
        this._preMigrationService = _preMigrationService;
        _dataMigrationTelemetryService = dataMigrationTelemetryService;
    }


    public async Task ExecuteAsync(MigrationSettings settings)
    {
        var totalStopwatch = Stopwatch.StartNew();
        MigrationSessionMetadata? migrationMetadata = null;
        // Stays false unless the migrator finishes, and the finally block reports this flag, so an
        // early return after a failed pre-migration is recorded as unsuccessful.
        var isSuccessful = false;

        try
        {
            // Use the session ID from settings, or generate a new one
            var actualSessionId = settings.TelemetrySettings?.SessionId ?? Guid.NewGuid().ToString();
            
            // Initialize migration metadata
            migrationMetadata = new MigrationSessionMetadata(settings, actualSessionId);
            // Start is tracked before any check runs, so every session that gets this far is later
            // paired with a completion event from the finally block.
            _dataMigrationTelemetryService.TrackMigrationStarted(migrationMetadata);

            _logger?.LogInformation($"Starting migration for {settings.Platform} with session {actualSessionId}");
            
            bool preMigrationSucceeded = await this.ExecutePreMigration(settings);

            // A failed pre-migration returns without throwing, so the caller sees a normal
            // completion; the failure shows up only in logs, telemetry and the progress reporter.
            if (!preMigrationSucceeded)
            {
                return;
            }

            await _migrator.MigrateAsync();
            isSuccessful = true;
            _logger?.LogInformation("Migration completed successfully.");
        }
        catch (Exception ex)
        {
            isSuccessful = false;
            _logger?.LogError(ex, "Migration failed");
            _dataMigrationTelemetryService.TrackException(ex, "MigrationOrchestrator.ExecuteAsync");
            throw;
        }
        finally
        {
            totalStopwatch.Stop();
            // Metadata is null only if something threw before it was built; then no completion
            // event is sent, which matches the missing start event.
            if (migrationMetadata != null)
            {
                _dataMigrationTelemetryService.TrackMigrationCompleted(migrationMetadata, totalStopwatch.Elapsed, isSuccessful);
            }
            _logger?.LogInformation($"Migration session completed in {totalStopwatch.Elapsed}");
        }
    }

    /// <summary>
    /// Wraps the pre-migration service run in telemetry events: Started carries the platform and
    /// the number of configured tables, then either Failed with a fixed reason or Completed. The
    /// service's verdict is returned so that ExecuteAsync can stop before migrating.
    /// </summary>
    private async Task<bool> ExecutePreMigration(MigrationSettings settings)
    {
        _logger.LogInformation("Starting pre-migration process");
        
        // Track pre-migration stage start
        this._dataMigrationTelemetryService.TrackCustomEvent(TelemetryEventNames.PreMigrationStarted, new Dictionary<string, string>
        {
            ["Platform"] = settings.Platform,
            ["TableCount"] = settings.Tables.Count.ToString()
        });
        
        var preProcessPassed = await this._preMigrationService.RunHandlersAsync();

        if (!preProcessPassed)
        {
            _logger?.LogWarning("The preprocess of the migration did not pass. Check errors and try again.");
            
            // Track pre-migration failure
            this._dataMigrationTelemetryService.TrackCustomEvent(TelemetryEventNames.PreMigrationFailed, new Dictionary<string, string>
            {
                ["Platform"] = settings.Platform,
                ["Reason"] = "Pre-migration handlers did not pass"
            });
            
            return false;
        }
        
        // Track pre-migration completion
        this._dataMigrationTelemetryService.TrackCustomEvent(TelemetryEventNames.PreMigrationCompleted, new Dictionary<string, string>
        {
            ["Platform"] = settings.Platform
        });
        
        _logger.LogInformation("Data pre-migration process completed");
        return true;
    }
    
}

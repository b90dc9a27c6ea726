/*
 * Runs the injected pre-migration handlers one after another in enumeration order and stops at the
 * first one whose status is Failed. For that handler it logs the error, sends a validation
 * telemetry event and pushes a progress update with its name, status and error.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

namespace Snowflake.DataMigrator.Core.PreMigration;

public class PreMigrationService : IPreMigrationService
{
    private readonly IEnumerable<IPreMigrationHandler> _handlers;
    private readonly ILogger<PreMigrationService> _logger;
    private readonly IProgressReporter<PreMigrationTaskProgressDto> _preMigrationProgressReporter;
    private readonly IDataMigrationTelemetryService _telemetryService;

    public PreMigrationService(
        IEnumerable<IPreMigrationHandler> handlers,
        ILogger<PreMigrationService> logger,
        IProgressReporter<PreMigrationTaskProgressDto> preMigrationProgressReporter,
        IDataMigrationTelemetryService telemetryService)
    {
        _handlers = handlers;
        _logger = logger;
        _preMigrationProgressReporter = preMigrationProgressReporter;
        _telemetryService = telemetryService;
    }

    public async Task<bool> RunHandlersAsync()
    {
        foreach (var handler in _handlers)
        {
            _logger.LogInformation($"Running pre-migration handler: {handler.Name}");
            // An exception thrown by a handler is not caught here; it leaves RunHandlersAsync and
            // reaches the orchestrator's catch block.
            await handler.RunAsync();
            // Only Failed stops the loop; a handler left at NotStarted or any other status counts
            // as passing.
            if (handler.Status == PreMigrationHandlerStatus.Failed)
            {
                _logger.LogError($"Handler {handler.Name} failed with error: {handler.Error}");
                _telemetryService.TrackPreMigrationValidation(handler.Name, false, 
                    new Dictionary<string, string> { ["Error"] = handler.Error ?? "Unknown error" });
                this._preMigrationProgressReporter.ReportProgress(new PreMigrationTaskProgressDto(handler.Name,
                    handler.Status,
                    handler.Error));
                return false;
            }

            _logger.LogInformation($"Handler {handler.Name} completed with status: {handler.Status}");
        }

        // Also returned when there are no handlers at all.
        return true;
    }
}

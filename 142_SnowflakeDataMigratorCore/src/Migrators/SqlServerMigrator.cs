/*
 * Moves SQL Server tables into Snowflake by consuming an asynchronous stream of extraction results
 * and starting a COPY INTO load from each result's stage path. A semaphore throttles the stream:
 * the loop waits for a free slot before starting each load, and each load frees its slot when it
 * ends, so at most five loads overlap while extraction pauses. Each table's outcome, whether
 * loaded, skipped or failed, goes to the progress reporter and to telemetry. A failure of the
 * stream itself waits for loads already started, is recorded as a cancellation or critical error,
 * and is rethrown.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.CopyIntoService;
using Snowflake.DataMigrator.Core.Extraction;
using Snowflake.DataMigrator.Core.Extraction.SqlServer;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Enums;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

namespace Snowflake.DataMigrator.Core.Migrators;

public class SqlServerMigrator : ISourceMigrator
{
    private readonly ILogger<SqlServerMigrator> _logger;
    private readonly IExtractionService _extractionService;
    private readonly ICopyIntoService _copyIntoService;
    private readonly IProgressReporter<TableDataMigrationProgressDto> _progressReporter;
    private readonly MigrationSettings _migrationSettings;
    private readonly IDataMigrationTelemetryService _telemetryService;

    // BACKPRESSURE TUNING: Balance memory usage vs CPU efficiency
    private const int MAX_PARALLEL_EXTRACTIONS = 1; // Memory-bound: keep at 1
    /// <summary>
    /// Initial count of the semaphore in MigrateAsync, bounding how many ProcessExtractionResult
    /// calls run at once.
    /// </summary>
    private const int MAX_PARALLEL_COPY_INTO = 5; // I/O-bound
    /// <summary>
    /// Sent as the TYPE file format option, so COPY INTO reads the staged files as Parquet.
    /// </summary>
    private const string COPY_INTO_FILE_FORMAT = "PARQUET";


    public SqlServerMigrator(ICopyIntoService copyIntoService, IExtractionService extractionService,
        ILogger<SqlServerMigrator> logger,
        IProgressReporter<TableDataMigrationProgressDto> progressReporter,
        MigrationSettings migrationSettings, IDataMigrationTelemetryService telemetryService)
    {
        _logger = logger;
        _copyIntoService = copyIntoService;
        _extractionService = extractionService;
        _progressReporter = progressReporter;
        _migrationSettings = migrationSettings;
        _telemetryService = telemetryService;
    }

    public async Task MigrateAsync(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The limit is pushed only when the service is the concrete
            // SqlServerExtractionService; any other implementation keeps its own setting.
            if (_extractionService is SqlServerExtractionService sqlServerExtractor)
                sqlServerExtractor.MaxParallelExtractions = MAX_PARALLEL_EXTRACTIONS;

            // Each iteration takes a slot before queuing a load, and ProcessExtractionResult
            // returns it in its finally block, so a sixth result waits here until a load ends.
            var copyIntoSemaphore = new SemaphoreSlim(MAX_PARALLEL_COPY_INTO);
            var copyIntoTasks = new List<Task>();

            _logger.LogInformation("Starting data migration process");

            try
            {
                await foreach (var extractionResult in _extractionService.ExtractTablesAsync(
                                   _migrationSettings.Tables, cancellationToken))
                {
                    // Waiting here stops the await foreach from pulling more tables while all
                    // slots are busy. Cancellation throws OperationCanceledException into the
                    // catch below.
                    await copyIntoSemaphore.WaitAsync(cancellationToken);
                    // The task is stored rather than awaited, so extraction continues while this
                    // load runs.
                    copyIntoTasks.Add(ProcessExtractionResult(extractionResult, copyIntoSemaphore, cancellationToken));
                }
            }
            catch
            {
                // Let loads already started finish before the original exception propagates.
                try
                {
                    await Task.WhenAll(copyIntoTasks);
                }
                catch (Exception loadEx)
                {
                    _logger.LogError(loadEx, "Error while waiting for running COPY INTO tasks.");
                }

                // A bare throw keeps the original exception and stack trace, so the outer handlers
                // see the stream failure.
                throw;
            }

            // A table whose load fails normally shows up as a progress report from
            // ProcessExtractionResult, not as a failure here.
            await Task.WhenAll(copyIntoTasks);
            _logger.LogInformation("Data Migration process completed");
        }
        catch (OperationCanceledException ct)
        {
            // This handler comes first because OperationCanceledException derives from Exception.
            // That way a cancellation is tracked as cancelled rather than as a critical error.
            _telemetryService.TrackException(ct, "SqlServerMigrator.MigrateAsync.Cancelled");

            // Track migration cancellation
            _telemetryService.TrackCustomEvent(TelemetryEventNames.MigrationCancelled, new Dictionary<string, string>
            {
                { "Platform", _migrationSettings.Platform },
                { "Reason", "Operation was cancelled" }
            });

            _logger.LogError(ct, "Data migration was cancelled.");
            throw;
        }
        catch (Exception ex)
        {
            // Any other failure, from the extraction stream or from awaiting loads, is recorded
            // with its message and exception type name.
            _telemetryService.TrackException(ex, "SqlServerMigrator.MigrateAsync.CriticalError");

            // Track critical migration failure
            _telemetryService.TrackCustomEvent(TelemetryEventNames.MigrationCriticalError, new Dictionary<string, string>
            {
                { "Platform", _migrationSettings.Platform },
                { "Error", ex.Message },
                { "ExceptionType", ex.GetType().Name }
            });

            _logger.LogError(ex, "Critical error during data migration.");
            throw;
        }
    }

    private async Task ProcessExtractionResult(ExtractionResult extractionResult, SemaphoreSlim semaphore,
        CancellationToken cancellationToken)
    {
        // Built before the try so the catch can tag telemetry with the table name; schema dbo and
        // table Orders give dbo.Orders.
        var tableName = $"{extractionResult.TableMetadata.Schema}.{extractionResult.TableMetadata.Name}";

        try
        {
            // Cancellation thrown here lands in this method's own catch. It is reported as a
            // failed table and the slot is still released, rather than reaching MigrateAsync.
            cancellationToken.ThrowIfCancellationRequested();

            // Track extraction start
            TrackTableExtraction(extractionResult);

            // Check if extraction was successful
            if (extractionResult.Status != ExtractionStatus.Success)
            {
                _logger.LogWarning($"Table {extractionResult.TableMetadata} was not extracted successfully. Skipping COPY INTO.");

                // Reports zero rows loaded, success false and the extraction's error, plus the
                // table's total rows and size, so skipped tables still appear in progress output.
                var failedMigrationResult = new TableDataMigrationProgressDto(extractionResult.TableMetadata.SourceDatabase, extractionResult.TableMetadata.Name, extractionResult.TableMetadata.Schema, extractionResult.TableMetadata.TargetDatabase, extractionResult.TableMetadata.TargetName, extractionResult.TableMetadata.TargetSchema, 0, false, extractionResult.Error, extractionResult.TableMetadata.TotalRows, extractionResult.TableMetadata.TotalTableSizeInMb);
                _progressReporter.ReportProgress(failedMigrationResult);
                
                return;
            }

            // Only successful extractions reach the load. The returned summary feeds both the
            // progress report and the COPY INTO telemetry event.
            var copyIntoSettings = BuildCopyIntoSettings(extractionResult);
            var copyIntoSummary = await _copyIntoService.ExecuteCopyIntoAsync(copyIntoSettings);
            
            ReportCopyIntoResult(copyIntoSummary, extractionResult.TableMetadata);
        }
        catch (Exception ex)
        {
            // Track copy into failure
            _telemetryService.TrackException(ex, $"ProcessExtractionResult.{tableName}");
            _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.CopyIntoFail, new Dictionary<string, string>
            {
                { "Table", tableName },
                { "Error", ex.Message },
                { "ExceptionType", ex.GetType().Name }
            });

            // Same shape as the skipped-table report, but the error text is the caught exception's
            // message.
            var errorMigrationResult = new TableDataMigrationProgressDto(extractionResult.TableMetadata.SourceDatabase, extractionResult.TableMetadata.Name, extractionResult.TableMetadata.Schema, extractionResult.TableMetadata.TargetDatabase, extractionResult.TableMetadata.TargetName, extractionResult.TableMetadata.TargetSchema, 0, false, ex.Message, extractionResult.TableMetadata.TotalRows, extractionResult.TableMetadata.TotalTableSizeInMb);
            _progressReporter.ReportProgress(errorMigrationResult);
            _logger.LogError(ex, "Unexpected error in copy into service.");
        }
        finally
        {
            // Runs on every path (load, skip or exception), so each slot taken in MigrateAsync is
            // returned exactly once. A leaked slot would shrink the pool, and five leaks would
            // block the extraction loop for good.
            semaphore.Release();
        }
    }

    /// <summary>
    /// Builds copy into settings based on extraction result
    /// </summary>
    /// <param name="extractionResult">Extraction result</param>
    /// <returns>Copy into settings</returns>
    private CopyIntoSettings BuildCopyIntoSettings(ExtractionResult extractionResult)
    {
        // Purge follows MigrationSettings, which defaults to true. CASE_INSENSITIVE matching loads
        // Parquet columns into target columns whose names differ only in case. BINARY_AS_TEXT
        // false keeps Parquet binary values as binary.
        return new CopyIntoSettings
        {
            TableMetadata = extractionResult.TableMetadata,
            StagePath = extractionResult.StagePath, 

            Purge = _migrationSettings.Purge,
            MatchByColumnName = "CASE_INSENSITIVE",
            FileFormatOptions = new Dictionary<string, object>
            {
                { "TYPE", COPY_INTO_FILE_FORMAT },
                {
                    "BINARY_AS_TEXT", false
                }, // might be essential to HEX decode cursor-extracted binary columns (if any comes from a source that encodes them as string representation of the byte array like redshift)
                { "USE_VECTORIZED_SCANNER", true }
            }
        };
    }

    /// <summary>
    /// Reports copy into operation result
    /// </summary>
    /// <param name="summary">Copy into result</param>
    /// <param name="tableMetadata">Table metadata</param>
    private void ReportCopyIntoResult(CopyIntoSummary summary, TableMetadata tableMetadata)
    {
        // A load succeeds only when both counts are zero or below. For example, 0 errors and 1
        // failed file gives false even if rows were loaded.
        var success = summary.TotalErrorsSeen <= 0 && summary.TotalFailedFiles <= 0;
        _progressReporter.ReportProgress(new TableDataMigrationProgressDto(
            tableMetadata.SourceDatabase, tableMetadata.Name, tableMetadata.Schema, tableMetadata.TargetDatabase, tableMetadata.TargetName,
            tableMetadata.TargetSchema, summary.TotalRowsLoaded, success, null, tableMetadata.TotalRows, tableMetadata.TotalTableSizeInMb));
        
        // Counts are sent as strings because the property dictionary is string-typed. IsSuccessful
        // uses equality with zero, which matches the progress flag for non-negative counts.
        _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.CopyInto, new Dictionary<string, string>
        {
            { "SourceTable", tableMetadata.Name },
            { "TargetTable", tableMetadata.TargetName },
            { "TotalRowsLoaded", summary.TotalRowsLoaded.ToString() },
            { "ErrorsSeen", summary.TotalErrorsSeen.ToString() },
            { "FailedFiles", summary.TotalFailedFiles.ToString() },
            { "IsSuccessful", (summary?.TotalErrorsSeen == 0 && summary?.TotalFailedFiles == 0).ToString() },
            { "TotalFilesProcessed", summary.TotalFilesProcessed.ToString() },
            { "TotalRowsParsed", summary.TotalRowsParsed.ToString() }
        });

    }

    /// <summary>
    /// Track table extraction completion with metrics
    /// </summary>
    private void TrackTableExtraction(ExtractionResult extractionResult)
    {
        // Strategy falls back to Unknown when null. Duration is total seconds with two decimals,
        // so 3.5 seconds becomes 3.50 in cultures using a dot separator.
        var properties = new Dictionary<string, string>
        {
            { "Status", extractionResult.Status.ToString() },
            { "ExtractedRows", extractionResult.TotalRows.ToString() },
            { "Strategy", extractionResult.Strategy ?? "Unknown" },
            { "Duration", extractionResult.Duration.TotalSeconds.ToString("F2") },
            { "SourceTable", extractionResult.TableMetadata.Name }
        };

        // Only the Failure status adds an Error entry, and a null error text is replaced so the
        // value is never null.
        if (extractionResult.Status == ExtractionStatus.Failure)
        {
            properties["Error"] = extractionResult.Error ?? "Unknown extraction error";
        }

        _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.TableDataExtraction, properties);
    }
}

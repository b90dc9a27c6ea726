/*
 * Loads Redshift tables into Snowflake: it reads extraction results one table at a time from an
 * async stream. Each result then takes one of three paths: record the extraction failure, skip a
 * table flagged as not Snowflake compatible, or run COPY INTO from the table's stage path with
 * Parquet file format options. Every result handled without an exception produces exactly one
 * progress report and telemetry about both the extraction and the load outcome. MigrateAsync is
 * the public entry point; it wraps the loop so an unhandled exception is logged and tracked, then
 * rethrown.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.CopyIntoService;
using Snowflake.DataMigrator.Core.Extraction;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Enums;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

namespace Snowflake.DataMigrator.Core.Migrators;

public class RedshiftMigrator : ISourceMigrator
{
    private readonly ILogger<RedshiftMigrator> _logger;

    private readonly IExtractionService _extractionService;
    private readonly ICopyIntoService _copyIntoService;
    private readonly IProgressReporter<TableDataMigrationProgressDto> _progressReporter;

    private readonly IDataMigrationTelemetryService _telemetryService;

    private readonly MigrationSettings _migrationSettings;

    /// <summary>
    /// File format type sent in the COPY INTO options; SnowflakeStageValidator likewise accepts
    /// only stages whose file format is PARQUET.
    /// </summary>
    private const string COPY_INTO_FILE_FORMAT = "PARQUET";

    public RedshiftMigrator(ILogger<RedshiftMigrator> logger,
        ICopyIntoService copyIntoService,
        IExtractionService extractionService,
        IProgressReporter<TableDataMigrationProgressDto> progressReporter,
        IDataMigrationTelemetryService telemetryService,
        MigrationSettings migrationSettings)
    {
        _logger = logger;
        _copyIntoService = copyIntoService;
        _extractionService = extractionService;
        _progressReporter = progressReporter;
        _telemetryService = telemetryService;
        _migrationSettings = migrationSettings;
    }

    private async Task ExecuteMigration()
    {
        _logger.LogInformation("Starting data migration process");

        // With await foreach, COPY INTO for one table finishes before the loop asks the stream for
        // the next extraction result.
        IAsyncEnumerable<ExtractionResult> extractionResults = _extractionService.ExtractTablesAsync(_migrationSettings.Tables);
        await foreach (var result in extractionResults)
        {
            if (result.Status != ExtractionStatus.Success)
            {
                _logger.LogError(
                    $"Error during extraction of table {result.TableMetadata.Schema}.{result.TableMetadata.Name}: {result.Error}");
                // The progress entry carries the extraction error text, and the extraction
                // telemetry is still sent before moving on.
                ReportExtractionFailureResult(result);
                TrackTableExtraction(result);
                continue;
            }

            // Successful extractions are tracked before the compatibility check, so the extraction
            // event is sent even for tables whose load is then skipped.
            TrackTableExtraction(result);

            // The cast expects Redshift metadata; any other metadata type throws
            // InvalidCastException, which ends the loop for all remaining tables and surfaces
            // through MigrateAsync.
            var tableMetadata = (TableMetadataRedshift)result.TableMetadata;
            if (!tableMetadata.IsSnowflakeCompatible)
            {
                _logger.LogError($"Skipped COPY INTO for table {tableMetadata}. It is not compatible with Snowflake.");
                _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.CopyIntoSkipped, new Dictionary<string, string>
                {
                    ["Reason"] = "Table is not Snowflake compatible",
                    ["SourceTable"] = tableMetadata.Name,
                });
                // A synthetic summary with one error makes ReportCopyIntoResult mark the skipped
                // table as failed with zero rows loaded.
                ReportCopyIntoResult(CreateFailureCopyIntoResult(result.StagePath), result.TableMetadata);
                continue;
            }

            CopyIntoSettings copyIntoSettings = BuildCopyIntoSettings(result);

            // An exception from COPY INTO is not caught here, so it stops the loop and no progress
            // entry is reported for this table.
            CopyIntoSummary copyIntoResult = await _copyIntoService.ExecuteCopyIntoAsync(copyIntoSettings);
            ReportCopyIntoResult(copyIntoResult, result.TableMetadata);
        }
    }

    /// <summary>
    /// Columns are matched by name ignoring case rather than by position. Only Purge comes from
    /// migration settings; the other options are fixed for every table.
    /// </summary>
    private CopyIntoSettings BuildCopyIntoSettings(ExtractionResult result)
    {
        return new CopyIntoSettings
        {
            TableMetadata = result.TableMetadata,
            StagePath = result.StagePath,
            Purge = _migrationSettings.Purge,
            MatchByColumnName = "CASE_INSENSITIVE",
            FileFormatOptions = new Dictionary<string, object>
            {
                { "TYPE", COPY_INTO_FILE_FORMAT },
                { "BINARY_AS_TEXT", false },
                { "USE_VECTORIZED_SCANNER", true }
            }
        };
    }

    /// <summary>
    /// Success needs both counters at zero; for example, 0 errors with 1 failed file is reported as
    /// a failure. The error argument is null on this path even when the load failed.
    /// </summary>
    private void ReportCopyIntoResult(CopyIntoSummary summary, TableMetadata tableMetadata)
    {
        bool isSuccess = summary.TotalErrorsSeen == 0 && summary.TotalFailedFiles == 0;
        _progressReporter.ReportProgress(
            new TableDataMigrationProgressDto(
                tableMetadata.SourceDatabase, 
                tableMetadata.Name, 
                tableMetadata.Schema, 
                tableMetadata.TargetDatabase,
                tableMetadata.TargetName,
                tableMetadata.TargetSchema,
                summary.TotalRowsLoaded,
                isSuccess,
                null,
                tableMetadata.TotalRows,
                tableMetadata.TotalTableSizeInMb
                ));

        _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.CopyInto, new Dictionary<string, string>
        {
            ["SourceTable"] = tableMetadata.Name,
            ["TargetTable"] = tableMetadata.TargetName,
            ["TotalRowsLoaded"] = summary.TotalRowsLoaded.ToString(),
            ["ErrorsSeen"] = summary.TotalErrorsSeen.ToString(),
            ["FailedFiles"] = summary.TotalFailedFiles.ToString(),
            ["IsSuccessful"] = (summary is {TotalErrorsSeen: 0, TotalFailedFiles: 0}).ToString(),
            ["TotalFilesProcessed"] = summary.TotalFilesProcessed.ToString(),
            ["TotalRowsParsed"] = summary.TotalRowsParsed.ToString()
        });
    }

    /// <summary>
    /// TotalErrorsSeen = 1 is what makes the success check in ReportCopyIntoResult fail; the stage
    /// path is recorded as the failed file.
    /// </summary>
    private static CopyIntoSummary CreateFailureCopyIntoResult(string stagePath)
    {
        return new CopyIntoSummary
        {
            TotalFilesProcessed = 0,
            TotalRowsParsed = 0,
            TotalRowsLoaded = 0,
            TotalErrorsSeen = 1,
            FailedFiles = [stagePath]
        };
    }

    /// <summary>
    /// Rows loaded is always 0 and success is always false here; the extraction error is passed
    /// through as the progress error.
    /// </summary>
    private void ReportExtractionFailureResult(ExtractionResult result)
    {
        _progressReporter.ReportProgress(
            new TableDataMigrationProgressDto(
                result.TableMetadata.SourceDatabase,
                result.TableMetadata.Name,
                result.TableMetadata.Schema,
                result.TableMetadata.TargetDatabase,
                result.TableMetadata.TargetName,
                result.TableMetadata.TargetSchema,
                0,
                false,
                result.Error,
                result.TableMetadata.TotalRows,
                result.TableMetadata.TotalTableSizeInMb));
    }

    public async Task MigrateAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            await ExecuteMigration();
        }
        catch (Exception e)
        {
            // Logs the message, records the exception and a critical-error event tagged with the
            // platform, then rethrows so the caller still sees the failure.
            _logger.LogError("Error during migration: " + e.Message);
            _telemetryService.TrackException(e, "RedshiftMigrator.MigrateAsync.CriticalError");
            _telemetryService.TrackCustomEvent(TelemetryEventNames.MigrationCriticalError, new Dictionary<string, string>
            {
                ["Platform"] = _migrationSettings.Platform,
                ["Error"] = e.Message,
                ["ExceptionType"] = e.GetType().Name
            });
            throw;
        }
    }

    private void TrackTableExtraction(ExtractionResult extractionResult)
    {
        var properties = new Dictionary<string, string>
        {
            ["Status"] = extractionResult.Status.ToString(),
            ["ExtractedRows"] = extractionResult.TotalRows.ToString(),
            ["Strategy"] = extractionResult.Strategy ?? "Unknown",
            ["Duration"] = extractionResult.Duration.TotalSeconds.ToString("F2"),
            ["SourceTable"] = extractionResult.TableMetadata.Name
        };

        // Only Failure adds an Error entry; a status that is neither Success nor Failure is
        // tracked without one.
        if (extractionResult.Status == ExtractionStatus.Failure)
        {
            properties["Error"] = extractionResult.Error ?? "Unknown extraction error";
        }

        _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.TableDataExtraction, properties);
    }
}

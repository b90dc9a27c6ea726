/*
 * Resolves each requested table to its analyzed Redshift metadata and to the first extraction
 * strategy that qualifies for it, then extracts the tables in parallel and streams each result to
 * the caller as it finishes. A background task runs the extractions with Parallel.ForEachAsync and
 * writes results into a bounded channel, which ExtractTablesAsync reads and yields, so one limit
 * sets both parallelism and channel capacity. Per-table failures become results or log entries
 * instead of exceptions, and the channel is completed when the work ends so that enumeration
 * stops. Stopping enumeration early cancels the remaining work through a linked token.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Analyzers;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Enums;
using Snowflake.DataMigrator.Core.Infrastructure.Extensions;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;
using System.Runtime.CompilerServices;
using System.Threading.Channels;

namespace Snowflake.DataMigrator.Core.Extraction.Redshift;

/// <summary>
/// Provides functionality for extracting data from tables using a configurable set of extraction strategies and logging,
/// with support for concurrent extractions and migration settings in a data migration process.
/// </summary>
public class RedshiftExtractionService : IExtractionService
{
    private readonly ITableAnalyzer _tableAnalyzer;
    private readonly IEnumerable<IExtractionStrategy> _extractionStrategies;
    private readonly ILogger<RedshiftExtractionService> _logger;
    private readonly RedshiftMigrationSettings _migrationSettings;
    private readonly IDataMigrationTelemetryService _telemetryService;

    /// <summary>
    /// Gets or sets the maximum number of tables that can be extracted in parallel.
    /// Note The value must be greater than zero. The default is 5.
    /// </summary>
    public int MaxParallelExtractions { get; set; } = 5;

    /// <summary>
    /// Initializes a new instance of the <see cref="RedshiftExtractionService"/> class.
    /// </summary>
    /// <param name="tableAnalyzer">Component for extracting tables metadata.</param>
    /// <param name="extractionStrategies">Collection of available extraction strategies, in order of preference.</param>
    /// <param name="logger">Logger for diagnostic output.</param>
    /// <param name="telemetryService">Telemetry service to track events and exceptions.</param>
    /// <param name="migrationSettings">Configuration settings for the migration process.</param>
    public RedshiftExtractionService(ITableAnalyzer tableAnalyzer, IEnumerable<IExtractionStrategy> extractionStrategies, ILogger<RedshiftExtractionService> logger, IDataMigrationTelemetryService telemetryService, MigrationSettings migrationSettings)
    {
        _tableAnalyzer = tableAnalyzer;
        _extractionStrategies = extractionStrategies;
        _logger = logger;
        // Throws InvalidCastException if the injected settings are not RedshiftMigrationSettings.
        _migrationSettings = (RedshiftMigrationSettings)migrationSettings;
        _telemetryService = telemetryService;
    }

    
    public async IAsyncEnumerable<ExtractionResult> ExtractTablesAsync(IReadOnlyCollection<TableDto> tables, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        // Read once so that a change to the property during a run cannot make the channel and the
        // parallel loop use different limits; it must be at least 1 or Channel.CreateBounded
        // throws.
        var maxParallelExtractions = MaxParallelExtractions;

        // Tables the analyzer does not know are dropped here, and a table with no qualifying
        // strategy stays in with a null strategy.
        Dictionary<TableMetadataRedshift, IExtractionStrategy> tablesWithStrategies = GetTablesWithStrategies(tables);

        // When the channel is full, writers wait until the caller reads, so at most this many
        // finished results are buffered.
        var channel = Channel.CreateBounded<ExtractionResult>(maxParallelExtractions);
        
        // A linked source lets the finally block cancel the workers without touching the caller's
        // token, while cancelling the caller's token still reaches the workers.
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        var extractionTask = CreateExtractionTask(linkedCts.Token, tablesWithStrategies, maxParallelExtractions, channel);
        
        try
        {
            await foreach (var r in channel.Reader.ReadAllAsync(cancellationToken))
            {
                yield return r;
            }
        }
        finally
        {
            // Stops the workers if the caller stops enumerating early, so none waits on a full channel.
            linkedCts.Cancel();
            // Waiting here keeps the linked source from being disposed while workers still use its
            // token; errors inside the task are logged there, not rethrown.
            await extractionTask;
        }
    }

    private async Task CreateExtractionTask(CancellationToken cancellationToken,
        Dictionary<TableMetadataRedshift, IExtractionStrategy> tablesWithStrategies, int maxParallelExtractions,
        Channel<ExtractionResult> channel)
    {
        try
        {
             await Parallel.ForEachAsync(tablesWithStrategies, new ParallelOptions
                {
                    MaxDegreeOfParallelism = maxParallelExtractions,
                    CancellationToken = cancellationToken
                },
                async (entry, ct) =>
                {
                    var tableMetadata = entry.Key;
                    var strategy = entry.Value;
                    try
                    {
                        var result = await ExtractTableAsync(tableMetadata, strategy, ct);
                        // Waits for room in the channel, so a slow consumer slows extraction down.
                        await channel.Writer.WriteAsync(result, ct);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, $"Unhandled exception extracting table {tableMetadata}");
                        _telemetryService.TrackException(ex, "RedshiftExtractionService.CreateExtractionTask.ExtractTableAsync");
                    }
                });   
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Unexpected error in extraction service.");
            _telemetryService.TrackException(e, "RedshiftExtractionService.CreateExtractionTask");
        }
        finally
        {
            // Completing the writer ends the reader loop in ExtractTablesAsync; without it the
            // caller would wait forever after the last result.
            channel.Writer.Complete();
        }
    }

    private async Task<ExtractionResult> ExtractTableAsync(TableMetadata tableMetadata, IExtractionStrategy? strategy, CancellationToken cancellationToken)
    {
        var redshiftTableMetadata = (TableMetadataRedshift)tableMetadata;

        if (strategy is null)
        {
            return ExtractionResult.Failure(redshiftTableMetadata, null, "Not found", TimeSpan.Zero, 0L, "Table is not supported for data migration.");
        }
        
        // The stage path is computed before the compatibility check so that the failure result
        // below can carry it.
        string tablePath = _migrationSettings.GetTableStagePath(tableMetadata);
        
        if (!redshiftTableMetadata.IsSnowflakeCompatible)
        {
            string errorMessage = $"Unable to perform data extraction for table {tableMetadata}. It is not compatible with Snowflake.";
            _logger.LogError(errorMessage);
            // Reports a failure with zero duration while still carrying the table's row count and
            // the chosen strategy name.
            return new ExtractionResult(tableMetadata, tablePath, ExtractionStatus.Failure, TimeSpan.FromSeconds(0), redshiftTableMetadata.TotalRows, strategy.Name, errorMessage);
        }
        
        try
        {
            _logger.LogInformation($"Starting data extraction for table {redshiftTableMetadata} using strategy '{strategy.Name}'.");
            var result = await strategy.ExtractAsync(redshiftTableMetadata, cancellationToken);
            _logger.LogInformation($"Finished data extraction for table {redshiftTableMetadata} - Status: {result.Status}, Rows: {result.TotalRows}, Duration: {result.Duration}.");
            return result;
        }
        catch (OperationCanceledException)
        {
            _logger.LogWarning($"Data Extraction cancelled for table {redshiftTableMetadata}.");
            // Cancellation is reported as its own status, with zero duration and zero rows, rather
            // than as a failure.
            return ExtractionResult.Cancelled(redshiftTableMetadata, tablePath, TimeSpan.Zero, strategy.Name, 0L);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Unhandled exception during data extraction for table {redshiftTableMetadata}.");
            return ExtractionResult.Failure(tableMetadata, null, strategy?.Name, TimeSpan.Zero, 0L, "Unhandled exception: " + ex.Message);
        }
    }

     private Dictionary<TableMetadataRedshift, IExtractionStrategy> GetTablesWithStrategies(
         IReadOnlyCollection<TableDto> tables)
     {
         return tables
             .Select(table =>
             {
                 // The as-cast yields null both when the analyzer has no entry and when it returns
                 // another metadata type, and both cases are skipped.
                 var tableMetadata = _tableAnalyzer.GetTable(table.Schema, table.Name) as TableMetadataRedshift;
                 if (tableMetadata is null)
                 {
                     _logger.LogWarning($"Table {table.Schema}.{table.Name} was not analyzed. Skipping extraction.");
                     return null;
                 }

                 // The request's target schema and name are attached to a new metadata object,
                 // which becomes the dictionary key.
                 return new TableMetadataRedshift(tableMetadata, table.TargetSchema, table.TargetName);
             })
             .Where(tableMetadata => tableMetadata != null)
             .Select(tableMetadata => tableMetadata!).ToDictionary(tableMetadata => tableMetadata,
                 tableMetadata => _extractionStrategies.FirstOrDefault(s => s.Qualifies(tableMetadata)));
     }
}

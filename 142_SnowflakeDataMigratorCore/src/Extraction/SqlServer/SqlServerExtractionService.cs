/*
 * Runs extraction for a set of requested tables and returns the results to the caller as an async
 * stream, in the order each table finishes. Each table is resolved through the table analyzer into
 * metadata that carries its target names, then paired with the first strategy that qualifies it.
 * Workers run the strategies concurrently and push results into a bounded channel, which the
 * enumerator drains. The channel's capacity equals the parallelism limit, so workers wait when the
 * consumer falls behind. When enumeration ends, normally or early, the shared linked token is
 * cancelled and the background task is awaited.
 */
using System.Threading.Channels;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Analyzers;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

namespace Snowflake.DataMigrator.Core.Extraction.SqlServer;

public class SqlServerExtractionService : IExtractionService
{
    private readonly ITableAnalyzer _tableAnalyzer;
    private readonly IEnumerable<IExtractionStrategy> _extractionStrategies;
    private readonly ILogger<SqlServerExtractionService> _logger;
    private readonly IDataMigrationTelemetryService _telemetryService;
    /// <summary>
    /// Used as both the worker count and the channel capacity. A value below 1 makes
    /// Channel.CreateBounded throw on the first MoveNextAsync.
    /// </summary>
    public int MaxParallelExtractions { get; set; } = 5;

    public SqlServerExtractionService(
        ITableAnalyzer tableAnalyzer,
        IEnumerable<IExtractionStrategy> extractionStrategies,
        ILogger<SqlServerExtractionService> logger,
        IDataMigrationTelemetryService telemetryService)
    {
        _tableAnalyzer = tableAnalyzer;
        _extractionStrategies = extractionStrategies;
        _logger = logger;
        _telemetryService = telemetryService;
    }

    public async IAsyncEnumerable<ExtractionResult> ExtractTablesAsync(
        IReadOnlyCollection<TableDto> tables,
        [System.Runtime.CompilerServices.EnumeratorCancellation]CancellationToken cancellationToken = default)
    {
        // Read once, so the channel capacity and the degree of parallelism match even if the
        // property changes while the stream is being read.
        var maxParallelExtractions = MaxParallelExtractions;
        var tablesWithStrategies = GetTablesWithStrategies(tables);
        
        var channel = Channel.CreateBounded<ExtractionResult>(maxParallelExtractions);
       
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        // Not awaited here, so extraction runs while the loop below reads results.
        var task = StartExtractionAsync(linkedCts.Token, tablesWithStrategies, maxParallelExtractions, channel);

        try
        {
            // The loop ends only when the writer is completed, which StartExtractionAsync does in
            // its finally block on every path.
            await foreach (var result in channel.Reader.ReadAllAsync(cancellationToken))
            {
                yield return result;
            }
        }
        finally
        {
            // Stops the workers if the caller stops enumerating early, so none waits on a full channel.
            linkedCts.Cancel();
            // Await to handle exceptions
            await task;
        }
    }

    /// <summary>
    /// A table whose worker throws is logged and produces no item in the stream, while the other
    /// tables keep going. The writer is always completed so the reader's loop can end.
    /// </summary>
    private async Task StartExtractionAsync(
        CancellationToken cancellationToken,
        Dictionary<TableMetadata, IExtractionStrategy> tablesWithStrategies,
        int maxParallelExtractions,
        Channel<ExtractionResult> channel)
    {
        try
        {
            await Parallel.ForEachAsync(tablesWithStrategies,
                new ParallelOptions()
                {
                    MaxDegreeOfParallelism = maxParallelExtractions,
                    CancellationToken = cancellationToken
                },
                async (entry, ct) =>
                {
                    var (tableMetadata, strategy) = entry;
                    try
                    {
                        var result = await ExtractTableAsync(tableMetadata, strategy, ct);
                        await channel.Writer.WriteAsync(result, ct);
                    }
                    catch (Exception ex)
                    {
                        // This also catches the OperationCanceledException from WriteAsync when
                        // the linked token is cancelled while a worker waits on a full channel.
                        _logger.LogError(ex, $"Unhandled exception extracting table {tableMetadata}");
                        _telemetryService.TrackException(ex, $"{nameof(SqlServerExtractionService)}.{nameof(StartExtractionAsync)}.{nameof(ExtractTableAsync)}");
                    }
                });
        }
        catch (Exception ex)
        {
            // Cancellation of the linked token surfaces here as an OperationCanceledException from
            // Parallel.ForEachAsync and is logged as an error.
            _logger.LogError(ex, "Unexpected error in extraction service.");
            _telemetryService.TrackException(ex, $"{nameof(SqlServerExtractionService)}.{nameof(StartExtractionAsync)}");
        }
        finally
        {
            channel.Writer.Complete();
        }
    }

    /// <summary>
    /// Turns every outcome into a result. A missing strategy gives Failure with "Not found",
    /// cancellation gives Cancelled, and any other exception gives Failure with its message. All
    /// three report zero duration and zero rows.
    /// </summary>
    private async Task<ExtractionResult> ExtractTableAsync(TableMetadata tableMetadata, IExtractionStrategy strategy,
        CancellationToken cancellationToken)
    {
        if (strategy == null)
        {
            return ExtractionResult.Failure(tableMetadata, null, "Not found", TimeSpan.Zero, 0,
                "Table is not supported for data migration.");
        }
        
        try
        {
            _logger.LogInformation($"Starting data extraction for table {tableMetadata} using strategy '{strategy.Name}'.");
            var res = await strategy.ExtractAsync(tableMetadata, cancellationToken);
            _logger.LogInformation($"Finished data extraction for table {tableMetadata} - Status: {res.Status}, Rows: {res.TotalRows}, Duration: {res.Duration}.");
            return res;
        }
        catch (OperationCanceledException)
        {
            _logger.LogWarning($"Data Extraction cancelled for table {tableMetadata}.");
            return ExtractionResult.Cancelled(tableMetadata, null, TimeSpan.Zero, strategy.Name, 0);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Unhandled exception during data extraction for table {tableMetadata}.");
            return ExtractionResult.Failure(tableMetadata, null, strategy?.Name, TimeSpan.Zero, 0,
                "Unhandled exception: " + ex.Message);
        }
    }
    
    /// <summary>
    /// Tables the analyzer returns null for are dropped with a warning. The rest are sorted by
    /// ascending size before the dictionary is built.
    /// </summary>
    private Dictionary<TableMetadata, IExtractionStrategy> GetTablesWithStrategies(IReadOnlyCollection<TableDto> tables)
    {
        return tables.Select(table =>
            {
                var tableMetadata = _tableAnalyzer.GetTable(table.Schema, table.Name);
                if (tableMetadata == null)
                {
                    _logger.LogWarning($"Table {table.Schema}.{table.Name} was not analyzed. Skipping extraction.");
                    return null;
                }

                return new TableMetadata(tableMetadata, table.TargetSchema, table.TargetName, table.TargetDatabase);
            }).Where(t => t != null)
            .OrderBy(t => t?.TotalTableSizeInMb)
            .ToDictionary(tableMetadata => tableMetadata, tableMetadata =>
                _extractionStrategies.FirstOrDefault(s => s.Qualifies(tableMetadata)));
    }
}

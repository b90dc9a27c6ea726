/*
 * Extracts a large SQL Server table by splitting it into row-number ranges and reading up to four
 * ranges at once. Each range is written to a local data file, and its path goes through a bounded
 * channel to the base class's background uploader, which moves files into the stage in groups.
 * Rows per batch come from the table's average row size and a fixed 150 MB batch size. The channel
 * must be completed after the batch loop so the uploader can flush its last group and end. Errors
 * inside the main try produce a failure result instead of an exception.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using Snowflake.DataMigrator.Core.DataWriters;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.FileTransferServices;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

using System.Diagnostics;
using System.Threading.Channels;

namespace Snowflake.DataMigrator.Core.Extraction.SqlServer;

public class SqlServerBatchExtraction : SqlServerBaseExtraction
{
    private readonly int _batchSizeMb = 150;
    private readonly int _maxBatchesInParallel = 4;
    /// <summary>
    /// Serves both as the channel capacity and as the number of files the uploader groups into one
    /// stage transfer.
    /// </summary>
    private readonly int _maxFilesTransferInParallel = 10;
    private IDbExecutor _dbExecutor;
    private IDataFileWriter _dataFileWriter;
    private IColumnCastingProvider _columnCastingProvider;
    private ILogger<SqlServerBatchExtraction> _logger;

    /// <summary>
    /// 150 × 1024 × 1024 = 157,286,400 bytes, computed in int and then widened to decimal.
    /// </summary>
    private decimal BatchSizeBytes => _batchSizeMb * 1024 * 1024;

    public SqlServerBatchExtraction(
            [FromKeyedServices("sqlserver")]
            IDbExecutor dbExecutor,
            IDataFileWriter dataFileWriter,
            IColumnCastingProvider columnCastingProvider,
            IFileTransferService fileTransferService,
            IFileSystemService fileSystemService,
            ILogger<SqlServerBatchExtraction> logger,
            TimeoutConfiguration timeoutConfiguration)
        : base(fileSystemService, fileTransferService, timeoutConfiguration)
    {
        _dbExecutor = dbExecutor;
        _dataFileWriter = dataFileWriter;
        _columnCastingProvider = columnCastingProvider;
        _logger = logger;
    }

    public override bool Qualifies(TableMetadata tableMetadata)
    {
        var sqlServerColumns = tableMetadata.Columns.Cast<ColumnMetadataSqlServer>();

        // Tables of 250 MB or less never qualify here, whatever their columns, and the base
        // class's column check is not applied.
        if (tableMetadata.TotalTableSizeInMb > 250)
        {
            return sqlServerColumns.Any(c => c.IsDeterministicSortColumn());
        }

        return false;
    }

    public override string Name => "Batch Extraction";

    public override async Task<ExtractionResult> ExtractAsync(
        TableMetadata tableMetadata, CancellationToken cancellationToken = default)
    {
        // This check sits outside the try, so a token that is already cancelled throws instead of
        // returning a failure result.
        cancellationToken.ThrowIfCancellationRequested();
        _logger.LogInformation("Starting batch extraction for table {table}", tableMetadata);
        var totalExtractedRows = 0;   
        var stagePath = SqlServerMigrationHelper.GenerateStageFolderName(tableMetadata);
        var stopwatch = new Stopwatch();
        stopwatch.Start();
        var fileTransferChannel = Channel.CreateBounded<string>(_maxFilesTransferInParallel);
        Task? transferFilesTask = null;
        try
        {
            // The uploader runs alongside the batch loop. If it faults, completing the writer with
            // its exception makes pending and later WriteAsync calls throw, which fails the loop
            // and sends control to the catch below.
            transferFilesTask = TransferFilesAsync(tableMetadata, _maxFilesTransferInParallel, stagePath, fileTransferChannel, cancellationToken);
            // If the uploader stops, closing the channel releases workers waiting to write.
            _ = transferFilesTask.ContinueWith(
                t => fileTransferChannel.Writer.TryComplete(t.Exception),
                CancellationToken.None,
                TaskContinuationOptions.OnlyOnFaulted,
                TaskScheduler.Default);
            // Example: 500-byte rows give 157,286,400 / 500 = 314,572.8, which Convert.ToInt64
            // rounds to 314,573 rows per batch. With 1,000,000 rows, CalculateBatches returns
            // ceil(3.18) = 4 batches.
            var rowsPerBatch = CalculateRowsPerBatch(tableMetadata.AverageRowSizeInBytes, BatchSizeBytes);
            var totalBatches = CalculateBatches(tableMetadata.TotalTableSizeInMb, tableMetadata.AverageRowSizeInBytes, _batchSizeMb, tableMetadata.TotalRows);
            _logger.LogInformation("Calculated a total of {totalBatches} batches with {rowsPerBatch} rows per batch for table {table}", totalBatches, rowsPerBatch, tableMetadata);
            // Built once and shared by every batch; only @RowStart and @RowEnd change per batch.
            var query = BuildQuery(tableMetadata);

            await Parallel.ForEachAsync(
                LongRange(1, totalBatches),
                new ParallelOptions
                {
                    MaxDegreeOfParallelism = _maxBatchesInParallel,
                    CancellationToken = cancellationToken
                },
                async (batchNumber, _) =>
                {
                    try
                    {
                        _logger.LogDebug("Starting batch {batch} of {totalBatches} for table {table}",
                                    batchNumber, totalBatches, tableMetadata);

                        var data = await ExtractBatchWithRetryAsync(query, rowsPerBatch, batchNumber, tableMetadata, cancellationToken);
                        var localFilePath = await _dataFileWriter.CreateDataFileAsync(data, tableMetadata, batchNumber);
                        // Waits while 10 paths sit unread in the channel, which throttles
                        // extraction to the uploader's pace.
                        await fileTransferChannel.Writer.WriteAsync(localFilePath, cancellationToken);
                        // Interlocked is needed because up to four workers add at once; only
                        // batches whose path reached the channel are counted.
                        Interlocked.Add(ref totalExtractedRows, data.Count);

                        _logger.LogDebug("Finished batch {batch} of {totalBatches} for table {table}",
                                    batchNumber, totalBatches, tableMetadata);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Error extracting batch {batchNumber} for table {table}",
                                    batchNumber, tableMetadata);
                        throw;
                    }
                });
            // Completing the writer ends the uploader's ReadAllAsync so it uploads the last
            // partial group; awaiting the task before this would never finish.
            fileTransferChannel.Writer.TryComplete();
            await transferFilesTask;
            stopwatch.Stop();

            _logger.LogDebug("Batch extraction for table {table} completed.", tableMetadata);
            return ExtractionResult.Success(
                tableMetadata, stagePath, stopwatch.Elapsed,
                totalExtractedRows, Name);
        }
        catch (Exception ex)
        {
            // This does nothing if the fault continuation already completed the writer; otherwise
            // it lets the uploader drain and end so its task can be awaited. Upload errors are
            // only logged, and the result carries the extraction exception's message.
            fileTransferChannel.Writer.TryComplete();
            if (transferFilesTask != null)
            {
                try
                {
                    await transferFilesTask;
                }
                catch (Exception transferEx)
                {
                    _logger.LogError(transferEx, "Error transferring files for table {table}", tableMetadata);
                }
            }
            stopwatch.Stop();
            return ExtractionResult.Failure(tableMetadata, stagePath, Name,
               stopwatch.Elapsed, totalExtractedRows, Name + " failed: " + ex.Message);
        }
    }

    private string BuildQuery(TableMetadata tableMetadata)
    {
        var columns = _columnCastingProvider.GetCastExpressions(tableMetadata.Columns);
        var sqlServerColumns = tableMetadata.Columns.Cast<ColumnMetadataSqlServer>().ToList();
        var orderByColumns = DetermineSortingColumns(sqlServerColumns);
        var orderByColumnsString = string.Join(", ", orderByColumns);

        // ROW_NUMBER over deterministic sort keys numbers rows the same way in every separate
        // batch query, so the ranges neither overlap nor skip rows. MAXDOP 2 limits server
        // parallelism for each query, since several run at once.
        return $"""
            WITH NumberedRows AS
            (
                SELECT 
                    {string.Join(", ", columns)},
                    ROW_NUMBER() OVER (ORDER BY {orderByColumnsString}) AS RowNum
                FROM {SqlServerIdentifierHelper.SanitizeIdentifier(tableMetadata.Schema)}.{SqlServerIdentifierHelper.SanitizeIdentifier(tableMetadata.Name)}
            )
            SELECT *
            FROM NumberedRows
            WHERE RowNum BETWEEN @RowStart AND @RowEnd
            OPTION (MAXDOP 2);
            """;
    }

    private async Task<List<Dictionary<string, object>>> ExtractBatchWithRetryAsync(
            string query, long rowsPerBatch, long batchNumber,
            TableMetadata tableMetadata, CancellationToken cancellationToken)
    {
        // Example: batch 2 with 314,573 rows per batch covers rows 314,574 to 629,146. The last
        // batch's end can exceed the row count, in which case BETWEEN simply returns fewer rows.
        var rowStart = ((batchNumber - 1) * rowsPerBatch) + 1;
        var rowEnd = batchNumber * rowsPerBatch;
        var parameters = new Dictionary<string, object>
        {
            { "RowStart", rowStart },
            { "RowEnd", rowEnd }
        };

        // Each attempt reruns the same query and parameters, using the timeout the configuration
        // gives for that attempt number.
        return await ExecuteWithRetryAsync(
            operation: (timeoutSeconds) =>
                _dbExecutor.ExecuteQueryAsync(query, parameters, timeoutSeconds),
            errorMessageFunc: (attempt, timeout) =>
                $"Batch extraction failed for table {tableMetadata}. Attempt: {attempt}. Batch number {batchNumber}. Timeout: {timeout}s.",
            onRetryAction: (ex, attempt, timeout) =>
                _logger.LogError("Batch extraction failed for table {table}. Attempt: {attempt}. Timeout: {timeout}s Error: {message}",
                tableMetadata, attempt, timeout, ex.Message),
            cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Yields start through start + count − 1, so (1, 4) gives 1 to 4 and a count of 0 yields
    /// nothing.
    /// </summary>
    private IEnumerable<long> LongRange(long start, long count)
    {
        for (long i = start; i < start + count; i++)
        {
            yield return i;
        }
    }
}

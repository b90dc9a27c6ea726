/*
 * Streams every row of one SQL Server table, gathers rows into batches sized from table
 * statistics, writes each batch to a data file, and passes the file names through a bounded
 * channel to the upload task returned by TransferFilesAsync. The query loop produces and the
 * upload task consumes at the same time, so file creation and upload overlap. On success the loop
 * completes the channel and waits for the uploader. If the uploader faults, a continuation closes
 * the channel with that exception, which makes a waiting or later WriteAsync throw into the catch
 * block. Every exception, including cancellation, becomes a Failure result with the rows counted
 * so far.
 */
using System.Diagnostics;
using System.Threading.Channels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DataWriters;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.FileTransferServices;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace Snowflake.DataMigrator.Core.Extraction.SqlServer;

public class SqlServerStreamingExtraction : SqlServerBaseExtraction
{
    public SqlServerStreamingExtraction([FromKeyedServices("sqlserver")] IDbStreamExecutor dbExecutor,
        IDataFileWriter dataFileWriter, IColumnCastingProvider columnCastingProvider,
        IFileSystemService fileSystemService, IFileTransferService fileTransferService,
        ILogger<SqlServerSingleQueryExtraction> logger, TimeoutConfiguration timeoutConfiguration) : base(
        fileSystemService,
        fileTransferService, timeoutConfiguration)
    {
        _dbExecutor = dbExecutor;
        _dataFileWriter = dataFileWriter;
        _columnCastingProvider = columnCastingProvider;
        _logger = logger;
    }

    /// <summary>
    /// Target batch size in megabytes; BatchSizeBytes turns 250 into 250 * 1024 * 1024 =
    /// 262,144,000 bytes.
    /// </summary>
    private readonly int _batchSizeMb = 250;
    /// <summary>
    /// Rows per batch used when the computed chunk size is zero, negative or too large for a list
    /// capacity.
    /// </summary>
    private readonly int _maxRowsPerBatchFallback = 10_000_000;

    public override string Name => "Streaming extraction";

    private decimal BatchSizeBytes => _batchSizeMb * 1024 * 1024;

    private IDbStreamExecutor _dbExecutor;

    private IDataFileWriter _dataFileWriter;

    private readonly IColumnCastingProvider _columnCastingProvider;

    private readonly ILogger<SqlServerSingleQueryExtraction> _logger;

    /// <summary>
    /// Every table qualifies for this strategy, whatever its columns.
    /// </summary>
    public override bool Qualifies(TableMetadata tableMetadata) => true;

    public override async Task<ExtractionResult> ExtractAsync(TableMetadata tableMetadata,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var stopwatch = new Stopwatch();
        stopwatch.Start();
        var totalRowsExtracted = 0L;
        var stagePath = tableMetadata.GenerateStageFolderName();
        _logger.LogInformation("Starting streaming extraction for table {table}", tableMetadata);
        const int maxCapacity = 10;
        // With the default Wait mode, WriteAsync pauses once 10 file names are waiting, which
        // bounds how many finished data files sit ahead of the uploader.
        var fileTransferChannel = Channel.CreateBounded<string>(maxCapacity);
        Task? filesUploadAsync = null;
        try
        {
            var sqlQuery = BuildQuery(tableMetadata);
            // The uploader starts before the query runs, so it can pick up files as soon as each
            // batch is written.
            filesUploadAsync =
                TransferFilesAsync(tableMetadata, maxCapacity, stagePath, fileTransferChannel, cancellationToken);
            // If the uploader stops, closing the channel releases the writer waiting on it.
            _ = filesUploadAsync.ContinueWith(
                t => fileTransferChannel.Writer.TryComplete(t.Exception),
                CancellationToken.None,
                TaskContinuationOptions.OnlyOnFaulted,
                TaskScheduler.Default);
            var calculatedBatches = CalculateBatches(tableMetadata.TotalTableSizeInMb,
                tableMetadata.AverageRowSizeInBytes, _batchSizeMb, tableMetadata.TotalRows);
            // With one batch or fewer, the whole table goes in one buffer, so a one-batch table of
            // 5,000 rows uses a chunk of 5,000.
            var rowsChunkSize =
                calculatedBatches > 1 ? CalculateRowsPerBatch(tableMetadata.AverageRowSizeInBytes, BatchSizeBytes)
                : tableMetadata.TotalRows;
            _logger.LogInformation(
                $"Calculated a total of {calculatedBatches} batches with {rowsChunkSize} rows per batch for table {tableMetadata}");

            // SQL Server uses NULL statistics for some tables
            if (rowsChunkSize <= 0)
            {
                // A value of zero or less also covers an empty table; in that case the stream
                // yields nothing, no file is written, and the result is a success with 0 rows.
                _logger.LogWarning(
                    "Total rows per batch is {RowsChunkSize}, likely due to missing table statistics (e.g. memory-optimized tables). Falling back to {Fallback} rows per batch.",
                    rowsChunkSize, _maxRowsPerBatchFallback);
                rowsChunkSize = _maxRowsPerBatchFallback;

            }
            else if (rowsChunkSize >= int.MaxValue)
            {
                // The chunk size is cast to int for the list capacity below, so values at or above
                // int.MaxValue cannot be used.
                _logger.LogWarning(
                    $"Total rows per batch {rowsChunkSize} exceeds maximum allowed value. Falling back to {_maxRowsPerBatchFallback} rows per batch.");
                rowsChunkSize = _maxRowsPerBatchFallback;
            }

            var batch = 1L;
            // Preallocates the full chunk, for example 10,000,000 slots when the fallback applies.
            var rowBuffer = new List<Dictionary<string, object?>>((int)rowsChunkSize);
            await foreach (var row in _dbExecutor.ExecuteQueryStream(sqlQuery, parameters: null, timeoutSeconds: _timeoutConfiguration.SqlServerStreamingTimeoutSeconds, cancellationToken: cancellationToken))
            {
                rowBuffer.Add(row);
                if (rowBuffer.Count >= rowsChunkSize)
                {
                    _logger.LogDebug(
                        "Writing data buffer into parquet files for table {tableMetadata}. Stream Batch #{batch}",
                        tableMetadata, batch);
                    // Batch numbers start at 1 and increase after each full write, so with a chunk
                    // of 10 and 25 rows the full files are batches 1 and 2.
                    var dataFileName =
                        await _dataFileWriter.CreateDataFileAsync(rowBuffer, tableMetadata, batch++);
                    await fileTransferChannel.Writer.WriteAsync(dataFileName, cancellationToken);
                    // Rows are counted only after their file name is queued, so the total reflects
                    // files handed to the uploader.
                    Interlocked.Add(ref totalRowsExtracted, rowBuffer.Count);
                    rowBuffer.Clear();
                    _logger.LogInformation("Batch # {Batch}/{CalculatedBatches} extracted successfully for table {Table}",
                        batch - 1, calculatedBatches, tableMetadata);
                }
            }

            // Dump remaining rows (partial batch)
            if (rowBuffer.Count > 0)
            {
                _logger.LogDebug(
                    "Writing remaining data buffer into parquet files for table {tableMetadata}. Stream Batch #{batch}",
                    tableMetadata, batch);

                // The last partial batch takes the current number without incrementing, so in the
                // 25-row example its 5 rows become batch 3.
                var dataFileName =
                    await _dataFileWriter.CreateDataFileAsync(rowBuffer, tableMetadata, batch);
                await fileTransferChannel.Writer.WriteAsync(dataFileName, cancellationToken);
                totalRowsExtracted += rowBuffer.Count;
                rowBuffer.Clear();
                _logger.LogInformation("Batch # {Batch}/{CalculatedBatches} extracted successfully for table {Table}",
                    batch, calculatedBatches, tableMetadata);
            }


            // Completing the writer lets the uploader finish draining, and awaiting it brings any
            // upload error into the catch block.
            fileTransferChannel.Writer.TryComplete();
            await filesUploadAsync;
            stopwatch.Stop();
            _logger.LogInformation("Streaming extraction for table {table} completed", tableMetadata);
            return ExtractionResult.Success(tableMetadata, stagePath, stopwatch.Elapsed, totalRowsExtracted, Name);
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            // Closing the channel with the error stops the uploader, which is then awaited with
            // its own error suppressed so it has ended before the result is returned.
            fileTransferChannel.Writer.TryComplete(ex);
            if (filesUploadAsync != null)
            {
                try
                {
                    await filesUploadAsync;
                }
                catch
                {
                    // The original error is reported in the result below.
                }
            }

            return ExtractionResult.Failure(tableMetadata, stagePath, Name, stopwatch.Elapsed, totalRowsExtracted,
                $"{Name} failed: {ex.Message}");
        }
    }

    private string BuildQuery(TableMetadata tableMetadata)
    {
        // Cast expressions are joined with a comma and space, and schema and table names go
        // through SanitizeIdentifier before being placed in the query; OPTION (MAXDOP 1) limits
        // the query to one degree of parallelism.
        var columnList = _columnCastingProvider.GetCastExpressions(tableMetadata.Columns);
        var sql =
            $"SELECT {string.Join(", ", columnList)}\n" +
            $"FROM {SqlServerIdentifierHelper.SanitizeIdentifier(tableMetadata.Schema)}.{SqlServerIdentifierHelper.SanitizeIdentifier(tableMetadata.Name)}\n" +
            "OPTION (MAXDOP 1);";

        return sql;
    }
}

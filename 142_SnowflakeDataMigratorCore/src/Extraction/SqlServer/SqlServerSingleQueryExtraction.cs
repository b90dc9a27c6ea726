/*
 * Extracts a whole table with one ordered SELECT, writes every row into a single data file, and
 * hands that file's path to the base class's upload task through a one-slot channel. It applies
 * only to tables of at most 250 MB that have at least one deterministic sort column. Query retries
 * and timeouts come from the base helper. On failure the channel is faulted, the upload task is
 * drained, and a Failure result is returned.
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

public class SqlServerSingleQueryExtraction : SqlServerBaseExtraction
{
    private readonly IDbExecutor _dbExecutor;
    private readonly IDataFileWriter _dataFileWriter;
    private readonly IColumnCastingProvider _columnCastingProvider;
    private readonly ILogger<SqlServerSingleQueryExtraction> _logger;
    /// <summary>
    /// This is the size ceiling for Qualifies. A 250 MB table qualifies, but a 250.1 MB table does
    /// not.
    /// </summary>
    private readonly decimal _batchSizeMb;

    public SqlServerSingleQueryExtraction([FromKeyedServices("sqlserver")]IDbExecutor dbExecutor, IDataFileWriter dataFileWriter, IFileSystemService fileSystemService, IColumnCastingProvider columnCastingProvider, IFileTransferService fileTransferService, ILogger<SqlServerSingleQueryExtraction> logger, TimeoutConfiguration timeoutConfiguration) : 
        base(fileSystemService, fileTransferService, timeoutConfiguration)
    {
        _dbExecutor = dbExecutor;
        _dataFileWriter = dataFileWriter;
        _columnCastingProvider = columnCastingProvider;
        _logger = logger;
        _batchSizeMb = 250;
    }

    public override string Name => "Single Query Extraction";

    public override bool Qualifies(TableMetadata tableMetadata)
    {
        // Cast is lazy. A column that is not ColumnMetadataSqlServer throws only when Any runs,
        // and Any is skipped when the size check already fails.
        var columns = tableMetadata.Columns.Cast<ColumnMetadataSqlServer>();
        return tableMetadata.TotalTableSizeInMb <= _batchSizeMb && columns.Any(c => c.IsDeterministicSortColumn());
    }

    public override async Task<ExtractionResult> ExtractAsync(TableMetadata tableMetadata, CancellationToken cancellationToken = default)
    {
        _logger.LogDebug($"Starting full extraction for table {tableMetadata}");
        var stopwatch = new Stopwatch();
        stopwatch.Start();
        var stagePath = SqlServerMigrationHelper.GenerateStageFolderName(tableMetadata);
        // File transfer channel with bounded capacity to avoid memory issues
        var fileTransferChannel = Channel.CreateBounded<string>(capacity: 1);
        Task? filesUploadAsync = null;
        try
        {
            // Started before the query, so the upload task is already reading the channel when the
            // file path is written.
            filesUploadAsync =
                TransferFilesAsync(tableMetadata, 1, stagePath, fileTransferChannel, cancellationToken);
            var query = GetExtractionQuery(tableMetadata);
            // The full result set is held in memory as one dictionary per row. Its Count becomes
            // the reported row total.
            var data = await GetDataWithRetryAsync(query, tableMetadata, cancellationToken);
            var generatedFilePath = await _dataFileWriter.CreateDataFileAsync(data, tableMetadata);
            await fileTransferChannel.Writer.WriteAsync(generatedFilePath, cancellationToken);
            // Completing after the single write tells the upload loop that no more files are
            // coming. Awaiting it next means success is reported only after the upload finishes.
            fileTransferChannel.Writer.Complete();
            await filesUploadAsync;
            stopwatch.Stop();
            _logger.LogDebug($"Full extraction for table {tableMetadata} completed");
            return ExtractionResult.Success(tableMetadata, stagePath, stopwatch.Elapsed, data.Count, Name);
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            // TryComplete is used because Complete may already have run if the exception came from
            // awaiting the upload. Passing ex faults the channel so its reader sees the error.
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

            // The row count is always 0 here, even if rows were read before the failure.
            return ExtractionResult.Failure(tableMetadata, stagePath, Name, stopwatch.Elapsed, 0, 
                $"{Name} failed: " + ex.Message);
        }
    }

    private string GetExtractionQuery(TableMetadata tableMetadata)
    {
        var sortingColumns = DetermineSortingColumns(tableMetadata.Columns.Cast<ColumnMetadataSqlServer>().ToList());
        var sortOrderClause = string.Join(", ", sortingColumns);
        // Cast expressions and sort columns are inserted into the query exactly as returned. Only
        // the schema and table name go through SanitizeIdentifier.
        var columnCasting = _columnCastingProvider.GetCastExpressions(tableMetadata.Columns);
        return  $"""
                 SELECT {string.Join(", ", columnCasting)}
                    FROM {SqlServerIdentifierHelper.SanitizeIdentifier(tableMetadata.Schema)}.{SqlServerIdentifierHelper.SanitizeIdentifier(tableMetadata.Name)} 
                 ORDER BY {sortOrderClause}
                 """;
    }
    
    private async Task<List<Dictionary<string, object>>> GetDataWithRetryAsync(string query, TableMetadata tableMetadata, CancellationToken cancellationToken)
    {
        // For each attempt the helper supplies the timeout to the query lambda. The second lambda
        // builds the final error text once retries run out, and the third logs each retry.
        return await ExecuteWithRetryAsync(timeoutSeconds =>
            _dbExecutor.ExecuteQueryAsync(query, parameters: null, timeoutSeconds: timeoutSeconds), (attempt, timeoutSeconds) =>
                $"Full extraction failed for table {tableMetadata} after {attempt} attempts with timeout {timeoutSeconds}s.", (ex, attempt, timeoutSeconds) =>
            {
                _logger.LogError(ex, $"Retrying full extraction for table {tableMetadata}. Attempt: {attempt}. Timeout: {timeoutSeconds}s Error: {ex.Message}");
            }, cancellationToken);
    }
}

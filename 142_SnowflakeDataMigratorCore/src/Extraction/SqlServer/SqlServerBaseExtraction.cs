using System.Threading.Channels;

using Microsoft.Extensions.Logging;

using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.FileTransferServices;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace Snowflake.DataMigrator.Core.Extraction.SqlServer;

/// <summary>
/// Base for SQL Server extraction strategies: shares sort-column choice, retry with growing
/// timeouts, batch sizing and grouped upload of written files to the stage.
/// </summary>
public abstract class SqlServerBaseExtraction : IExtractionStrategy
{
    private readonly IFileSystemService _fileSystemService;
    private readonly IFileTransferService _fileTransferService;
    protected readonly TimeoutConfiguration _timeoutConfiguration;

    protected SqlServerBaseExtraction(
        IFileSystemService fileSystemService,
        IFileTransferService fileTransferService,
        TimeoutConfiguration timeoutConfiguration)
    {
        _fileSystemService = fileSystemService;
        _fileTransferService = fileTransferService;
        _timeoutConfiguration = timeoutConfiguration;
    }

    /// <summary>
    /// Extraction pipeline:
    /// 1) Get data
    /// 2) Save into files
    /// 3) Transfer files to snowflake stage
    /// </summary>
    public abstract Task<ExtractionResult> ExtractAsync(
        TableMetadata tableMetadata, CancellationToken cancellationToken = default);

    /// <summary>
    /// Inspects the provided table and returns <c>true</c> if it meets
    /// the requirements for this implementation. When set to false other
    /// implementations can evaluate if they qualify.
    /// </summary>
    /// <param name="tableMetadata">The table to evaluate.</param>
    /// <returns><c>true</c> if handled by this class, otherwise <c>false</c>.</returns>
    public virtual bool Qualifies(TableMetadata tableMetadata)
    {
        return tableMetadata.Columns.Any();
    }

    /// <summary>
    /// Returns a human readable string specifying the name of this extraction strategy
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// Picks the first non-empty group in priority order: clustered index, primary key, unique
    /// index, then identity. Returns an empty list when none apply, which leaves the ORDER BY with
    /// no columns, so callers need a table with at least one such column.
    /// </summary>
    protected static List<string> DetermineSortingColumns(IReadOnlyCollection<ColumnMetadataSqlServer> sqlServerColumns)
    {
        var clusterIndexColumns = sqlServerColumns
            .Where(c => c.IsClusterIndex)
            .OrderBy(c => c.KeyOrdinalPosition)
            .Select(c => SqlServerIdentifierHelper.SanitizeIdentifier(c.Name))
            .ToList();
        var primaryKeyColumns = sqlServerColumns
            .Where(c => c.IsPrimaryKey)
            .OrderBy(c => c.KeyOrdinalPosition)
            .Select(c => SqlServerIdentifierHelper.SanitizeIdentifier(c.Name))
            .ToList();
        var identityColumns = sqlServerColumns
            .Where(c => c.IsIdentity)
            .Select(c => SqlServerIdentifierHelper.SanitizeIdentifier(c.Name))
            .ToList();
        // Unique index and identity columns keep no key order, so their sequence follows the input
        // collection.
        var uniqueIndexColumns = sqlServerColumns
            .Where(c => c.IsUniqueIndex)
            .Select(c => SqlServerIdentifierHelper.SanitizeIdentifier(c.Name))
            .ToList();

        return new[] { clusterIndexColumns, primaryKeyColumns, uniqueIndexColumns, identityColumns }
            .FirstOrDefault(list => list.Any())
        ?? new List<string>();
    }

    /// <summary>
    /// Runs the operation up to three times, passing each attempt its own timeout from the
    /// configuration. Waits 2s, then 4s between attempts. Only the last failure is thrown, wrapped
    /// with the message built from the final attempt and timeout.
    /// </summary>
    protected async Task<T> ExecuteWithRetryAsync<T>(
        Func<int, Task<T>> operation,
        Func<int, int, string> errorMessageFunc,
        Action<Exception, int, int>? onRetryAction = null,
        CancellationToken cancellationToken = default)
    {
        var delay = 2000;
        const int maxRetries = 3;
        var timeoutSeconds = 0;

        for (var attempt = 1; attempt <= maxRetries; attempt++)
        {
            try
            {
                // The timeout is computed before the call so the retry callback and the final
                // error report the value that attempt used.
                timeoutSeconds = _timeoutConfiguration.CalculateSqlServerRetryTimeout(attempt);

                return await operation(timeoutSeconds);
            }
            catch (Exception ex) when (attempt < maxRetries)
            {
                onRetryAction?.Invoke(ex, attempt, timeoutSeconds);

                // Cancellation during the wait ends the loop with a cancellation exception rather
                // than the wrapped error.
                await Task.Delay(delay, cancellationToken);
                delay *= 2;
            }
            catch (Exception ex)
            {
                throw new Exception(errorMessageFunc(attempt, timeoutSeconds), ex);
            }
        }
        // Only reachable if maxRetries were below one; every attempt either returns or throws.
        throw new InvalidOperationException("Unexpected retry loop exit");
    }

    /// <summary>
    /// A table no larger than one batch always gives one batch, before the row size is checked.
    /// Example: 1000 MB, 500-byte rows, 150 MB batches gives 314572 rows per batch, so 2000000 rows
    /// need 7 batches.
    /// </summary>
    protected static long CalculateBatches(
        decimal totalTableSizeMb, decimal averageRowSizeInBytes, decimal batchSizeMb, long totalRows)
    {
        if (totalTableSizeMb <= batchSizeMb) return 1;
        ArgumentOutOfRangeException.ThrowIfLessThanOrEqual(averageRowSizeInBytes, decimal.Zero);

        var batchSizeInBytes = batchSizeMb * 1024 * 1024;
        var rowsPerBatch = CalculateRowsPerBatch(averageRowSizeInBytes, batchSizeInBytes);
        var calculatedBatches = Convert.ToInt64(Math.Ceiling((decimal)totalRows / rowsPerBatch));
        return calculatedBatches;
    }

    protected static long CalculateRowsPerBatch(decimal averageRowSizeInBytes, decimal batchSizeInBytes)
    {
        ArgumentOutOfRangeException.ThrowIfLessThanOrEqual(averageRowSizeInBytes, decimal.Zero);
        // A row larger than the whole batch still yields one row per batch so the count never
        // reaches zero. The division result is rounded to the nearest whole row.
        return averageRowSizeInBytes <= batchSizeInBytes ? Convert.ToInt64(batchSizeInBytes / averageRowSizeInBytes) : 1;
    }

    /// <summary>
    /// Transfers files in batches to the stage path. Collects file paths from a channel and
    /// transfers them in chunks to avoid transferring too many files at once.
    /// </summary>
    /// <param name="tableMetadata">The table being extracted.</param>
    /// <param name="filesUploadThreshold">The minimum batch size before triggering file transfer.</param>
    /// <param name="stagePath">The destination stage path.</param>
    /// <param name="fileTransferChannel">The channel receiving file paths to transfer.</param>
    /// <param name="cancellationToken">Cancellation token to stop the operation.</param>
    protected async Task TransferFilesAsync(
        TableMetadata tableMetadata,
        int filesUploadThreshold,
        string stagePath,
        Channel<string> fileTransferChannel,
        CancellationToken cancellationToken)
    {
        var buffer = new List<string>(filesUploadThreshold);
        string? currentFolder = null;

        // Reads until the writer completes the channel; cancellation stops the loop and leaves
        // buffered files unsent.
        await foreach (var filePath in fileTransferChannel.Reader.ReadAllAsync(cancellationToken))
        {
            // The folder is taken from the first file only, so all files are expected to share one
            // parent directory.
            currentFolder ??= _fileSystemService.GetParentDirectory(filePath);
            buffer.Add(filePath);

            if (buffer.Count >= filesUploadThreshold)
            {
                // A copy is passed because the buffer is cleared and reused while that chunk
                // uploads.
                var chunk = buffer.ToList();
                buffer.Clear();
                await TransferChunkFilesToStageAsync(tableMetadata, currentFolder, chunk, stagePath);
            }
        }

        // Transfer remaining files in buffer.
        if (buffer.Count > 0 && currentFolder != null)
        {
            await TransferChunkFilesToStageAsync(tableMetadata, currentFolder, buffer, stagePath);
        }
    }

    /// <summary>
    /// Moves a chunk of files to a new folder and transfers that folder to the stage path.
    /// </summary>
    /// <param name="tableMetadata">The table being extracted.</param>
    /// <param name="localFolderPath">The source folder containing the files.</param>
    /// <param name="filePaths">The files to move and transfer.</param>
    /// <param name="stagePath">The destination stage path.</param>
    private async Task TransferChunkFilesToStageAsync(
        TableMetadata tableMetadata,
        string localFolderPath,
        List<string> filePaths,
        string stagePath)
    {
        // Each chunk goes to a fresh folder so a folder upload sends only that chunk's files and
        // never files still waiting in the buffer.
        var newDataFolderPath = _fileSystemService.JoinPaths(localFolderPath, Guid.NewGuid().ToString());
        _fileSystemService.CreateDirectory(newDataFolderPath);
        foreach (var filePath in filePaths)
        {
            var destinationFilePath = _fileSystemService.JoinPaths(newDataFolderPath, Path.GetFileName(filePath));
            // Overwrite is allowed so a file left by an earlier run with the same name does not
            // stop the move.
            _fileSystemService.MoveFile(filePath, destinationFilePath, true);
        }

        await _fileTransferService.TransferFolderAsync(newDataFolderPath, stagePath, null, true);
    }
}

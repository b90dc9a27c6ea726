/*
 * Reads a Redshift query-history extract through the injected file-system service and hands it to
 * the shared CSV reader with a comma delimiter. The row callback checks the id, start time and
 * elapsed time, then passes a row to add. Otherwise it returns a message, and the reader warns and
 * skips that row.
 */
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// One SYS_QUERY_HISTORY row, as the Redshift aggregator needs it.
/// </summary>
internal sealed record RedshiftWorkloadInsightsRow(
    string QueryId,
    DateTime StartTime,
    long DurationUs,
    string? StatementType,
    string User,
    string Database,
    string Status,
    long? ReturnedRows);

/// <summary>
/// Reads a headered, comma-delimited extract of SYS_QUERY_HISTORY. elapsed_time is in
/// microseconds; the user is user_name when the extract carries it, else user_id.
/// </summary>
internal sealed class RedshiftWorkloadInsightsEventReader
{
    /// <summary>
    /// Only these columns must exist; returned_rows, user_name and user_id read as null when
    /// absent.
    /// </summary>
    private static readonly string[] RequiredColumns =
    [
        "query_id", "start_time", "elapsed_time", "query_type", "status", "database_name",
    ];

    private readonly IFileSystemService _fileSystem;

    public RedshiftWorkloadInsightsEventReader(IFileSystemService fileSystem)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        _fileSystem = fileSystem;
    }

    public void Read(string path, Action<RedshiftWorkloadInsightsRow> add, Action<string> warn)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        ArgumentNullException.ThrowIfNull(add);
        ArgumentNullException.ThrowIfNull(warn);

        // The stream stays open until every row has been handed to add.
        using var stream = _fileSystem.OpenRead(path);
        WorkloadInsightsCsv.Read(stream, path, ",", RequiredColumns, field =>
        {
            var queryId = field("query_id");
            if (queryId is null)
            {
                // Returning a message skips this row; the shared reader prefixes it with the file
                // name and line.
                return "empty query_id";
            }

            if (!WorkloadInsightsCsv.TryParseTimestamp(field("start_time"), out var start))
            {
                return "unreadable start_time";
            }

            // A negative value is rejected as well as a non-numeric one.
            if (!WorkloadInsightsCsv.TryParseLong(field("elapsed_time"), out var elapsedUs) || elapsedUs < 0)
            {
                return "unreadable elapsed_time";
            }

            // A missing or non-numeric count becomes null; the row is still kept.
            long? returnedRows = WorkloadInsightsCsv.TryParseLong(field("returned_rows"), out var rows) ? rows : null;

            add(new RedshiftWorkloadInsightsRow(
                queryId,
                start,
                elapsedUs,
                field("query_type"),
                field("user_name") ?? field("user_id") ?? string.Empty,
                field("database_name") ?? string.Empty,
                field("status") ?? string.Empty,
                returnedRows));
            // Null tells the shared reader the row was accepted.
            return null;
        }, warn);
    }
}

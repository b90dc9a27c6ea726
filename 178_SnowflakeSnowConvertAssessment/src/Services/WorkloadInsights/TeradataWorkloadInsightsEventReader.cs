/*
 * Reads a pipe-delimited Teradata query-log export through the injected file-system service and
 * the shared CSV reader. The row callback derives the log day, a microsecond duration from two
 * timestamps, the error code, CPU in milliseconds and the I/O count. It rejects the row with a
 * message when a required value cannot be read. AMPCPUTime, TotalIOCount, AppID and
 * DefaultDatabase are optional and default to null or an empty string.
 */
using System.Globalization;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// One DBQL query-log row (DBC.QryLogV), as the Teradata aggregator needs it.
/// </summary>
internal sealed record TeradataWorkloadInsightsRow(
    string QueryId,
    DateOnly LogDate,
    long DurationUs,
    string StatementType,
    string App,
    string User,
    string Database,
    int ErrorCode,
    decimal? AmpCpuMs,
    long? IoCount);

/// <summary>
/// Reads a headered, pipe-delimited DBQL export (columns of DBC.QryLogV). The duration is
/// FirstRespTime − StartTime; AMPCPUTime (seconds) becomes milliseconds.
/// </summary>
internal sealed class TeradataWorkloadInsightsEventReader
{
    private static readonly string[] RequiredColumns =
    [
        "QueryID", "LogDate", "StartTime", "FirstRespTime", "StatementType", "UserName", "ErrorCode",
    ];

    private readonly IFileSystemService _fileSystem;

    public TeradataWorkloadInsightsEventReader(IFileSystemService fileSystem)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        _fileSystem = fileSystem;
    }

    public void Read(string path, Action<TeradataWorkloadInsightsRow> add, Action<string> warn)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        ArgumentNullException.ThrowIfNull(add);
        ArgumentNullException.ThrowIfNull(warn);

        using var stream = _fileSystem.OpenRead(path);
        WorkloadInsightsCsv.Read(stream, path, "|", RequiredColumns, field =>
        {
            var queryId = field("QueryID");
            if (queryId is null)
            {
                return "empty QueryID";
            }

            // A plain date is tried first, with invariant culture.
            if (!DateOnly.TryParse(field("LogDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var logDate))
            {
                // A LogDate exported with a time part still names the day.
                if (!WorkloadInsightsCsv.TryParseTimestamp(field("LogDate"), out var logTimestamp))
                {
                    return "unreadable LogDate";
                }
                // The timestamp is parsed as UTC, and only its day is kept.
                logDate = DateOnly.FromDateTime(logTimestamp);
            }

            if (!WorkloadInsightsCsv.TryParseTimestamp(field("StartTime"), out var start)
                || !WorkloadInsightsCsv.TryParseTimestamp(field("FirstRespTime"), out var firstResponse))
            {
                return "unreadable StartTime or FirstRespTime";
            }

            // Ticks are divided by 10 per microsecond, truncating; a 1.5 s gap gives 15,000,000
            // ticks, which becomes 1,500,000 µs. A first response earlier than the start clamps to
            // 0 instead of going negative.
            var durationUs = Math.Max(0L, (firstResponse - start).Ticks / TimeSpan.TicksPerMicrosecond);

            var errorText = field("ErrorCode");
            // A blank cell reads as null, so a missing error code counts as 0 (success) rather
            // than being rejected.
            if (!int.TryParse(errorText ?? "0", NumberStyles.Integer, CultureInfo.InvariantCulture, out var errorCode))
            {
                return "unreadable ErrorCode";
            }

            // Seconds become milliseconds, so 0.25 gives 250; an unreadable value becomes null
            // without skipping the row.
            decimal? ampCpuMs = WorkloadInsightsCsv.TryParseDecimal(field("AMPCPUTime"), out var ampCpuSeconds)
                ? ampCpuSeconds * 1000m
                : null;
            long? ioCount = WorkloadInsightsCsv.TryParseLong(field("TotalIOCount"), out var io) ? io : null;

            add(new TeradataWorkloadInsightsRow(
                queryId,
                logDate,
                durationUs,
                field("StatementType") ?? string.Empty,
                field("AppID") ?? string.Empty,
                field("UserName") ?? string.Empty,
                field("DefaultDatabase") ?? string.Empty,
                errorCode,
                ampCpuMs,
                ioCount));
            // Null tells the shared reader the row was accepted.
            return null;
        }, warn);
    }
}

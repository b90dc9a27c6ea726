using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Base class for writing command execution log reports (.log files).
/// Provides common structure for pipeline commands like convert, script, etc.
/// Test report commands use TestReportWriterBase instead.
/// </summary>
/// <typeparam name="TResult">Result type with StartTime/EndTime and object results</typeparam>
/// <typeparam name="TOptions">Options type used by the command</typeparam>
public abstract class LogReportWriterBase<TResult, TOptions>
    where TResult : ITimestampedResult
{
    private readonly ILogger _logger;
    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// File prefix for the log report (e.g., "convert_report").
    /// Final filename will be "{prefix}_{timestamp}.log"
    /// </summary>
    protected abstract string FilePrefix { get; }

    /// <summary>
    /// Command name for report header (e.g., "Convert", "Script", "Assess").
    /// Used in log messages and report headers: "{CommandName} log written to"
    /// </summary>
    protected abstract string CommandName { get; }

    /// <summary>
    /// Write the configuration section specific to the command.
    /// Each command defines its own configuration parameters.
    /// </summary>
    /// <param name="sb">StringBuilder to append to</param>
    /// <param name="timestamp">Timestamp for log entries</param>
    /// <param name="options">Command options</param>
    protected abstract void WriteConfiguration(StringBuilder sb, DateTime timestamp, TOptions options);

    /// <summary>
    /// Write detailed results for each object.
    /// The implementation should use the appropriate log level based on status.
    /// </summary>
    /// <param name="sb">StringBuilder to append to</param>
    /// <param name="result">Command execution result</param>
    protected abstract void WriteObjectResults(StringBuilder sb, TResult result);

    /// <summary>
    /// Count successful and failed objects from the result.
    /// </summary>
    /// <param name="result">Command execution result</param>
    /// <returns>Tuple of (totalItems, successfulItems, failedItems)</returns>
    protected abstract (int total, int successful, int failed) CountResults(TResult result);

    protected LogReportWriterBase(ILogger logger, IFileSystem fileSystem)
    {
        _logger = logger;
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Write complete log report to file.
    /// </summary>
    /// <param name="logsDir">Directory to write log file</param>
    /// <param name="result">Command execution result</param>
    /// <param name="options">Command options</param>
    /// <returns>Result indicating success or failure with file path</returns>
    public Result<string> WriteLog(
        string logsDir,
        TResult result,
        TOptions options)
    {
        // Any exception from a section writer or the file write is turned into an RPT0004 failure
        // result, so a broken log never aborts the command that produced it.
        try
        {
            var sb = new StringBuilder();

            // Write sections
            WriteHeader(sb, result.StartTime);
            // Sections are built in a fixed order on one buffer; configuration lines carry the
            // start time while summary lines carry the end time.
            WriteConfiguration(sb, result.StartTime, options);
            WriteObjectResults(sb, result);
            WriteSummary(sb, result);

            // Write to file
            var filePath = LogReportHelper.WriteLogFile(_fileSystem, logsDir, FilePrefix, sb.ToString());

            _logger.LogDebug("{CommandName} log written to {FilePath}", CommandName, filePath);

            return Result<string>.Success(filePath);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to write {CommandName} log to {LogsDir}", CommandName, logsDir);
            return Result<string>.Failure("RPT0004", ex.Message);
        }
    }

    /// <summary>
    /// Write log file header with timestamp.
    /// </summary>
    private void WriteHeader(StringBuilder sb, DateTime timestamp)
    {
        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
        LogReportHelper.AppendInfo(sb, timestamp, $"Starting {CommandName}");
        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
    }

    /// <summary>
    /// Write summary section with statistics.
    /// </summary>
    protected virtual void WriteSummary(StringBuilder sb, TResult result)
    {
        // Subclasses decide what counts as success; total need not equal successful plus failed.
        var (total, successful, failed) = CountResults(result);
        // The hh:mm:ss format drops whole days, so a run of 25 hours prints as 01:00:00.
        var elapsed = result.EndTime - result.StartTime;
        var endTimestamp = result.EndTime;

        LogReportHelper.AppendInfo(sb, endTimestamp, "========================================");
        // Any failure, even one out of many, switches the headline to "Completed with Errors".
        LogReportHelper.AppendInfo(sb, endTimestamp, CompletionHeadline(result, failed));
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Total Objects: {total}");
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Successful: {successful}");
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Failed: {failed}");
        // Command-specific rows land between the counts and the execution time, keeping the banner
        // lines last.
        WriteAdditionalSummary(sb, endTimestamp, result);
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Execution Time: {elapsed:hh\\:mm\\:ss}");
        LogReportHelper.AppendInfo(sb, endTimestamp, "========================================");
    }

    /// <summary>
    /// Headline line written under the "Completed" marker. Override to vary per command.
    /// </summary>
    protected virtual string CompletionHeadline(TResult result, int failed)
    {
        // Zero failures reads as success even when total is zero.
        return failed > 0 ? $"{CommandName} Completed with Errors" : $"{CommandName} Completed Successfully";
    }

    /// <summary>
    /// Hook for command-specific summary rows. Default writes nothing.
    /// </summary>
    protected virtual void WriteAdditionalSummary(StringBuilder sb, DateTime timestamp, TResult result)
    {
    }
}

/*
 * Formats the plain-text log report for the "Code Add" command by overriding the hooks of
 * LogReportWriterBase. It writes the run's options as header lines, then one line per added file,
 * then a closing summary block. Outcomes are all-or-nothing: every file counts as failed when the
 * stage is anything other than Succeeded, and as successful otherwise.
 */
using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public class CodeAddLogWriter : LogReportWriterBase<CodeAddReportData, CodeAddReportOptions>, ICodeAddLogWriter
{
    public const string ReportFilePrefix = "add";

    public CodeAddLogWriter(ILogger<CodeAddLogWriter> logger, IFileSystem fileSystem)
        : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    protected override string CommandName => "Code Add";

    /// <summary>
    /// The whole batch shares one stage, so success is not tracked per file. Three files with a
    /// failed stage give (3, 0, 3), with Succeeded they give (3, 3, 0), and an empty list gives (0,
    /// 0, 0).
    /// </summary>
    protected override (int total, int successful, int failed) CountResults(CodeAddReportData result)
    {
        var isError = result.Stage != Jobs.Services.ConversionEngine.CodeSplitExecutionStage.Succeeded;
        var total = result.Files.Count;
        var failed = isError ? total : 0;
        return (total, total - failed, failed);
    }

    protected override void WriteConfiguration(StringBuilder sb, System.DateTime timestamp, CodeAddReportOptions options)
    {
        LogReportHelper.AppendInfo(sb, timestamp, $"Input Path: {options.InputPath}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Source Dialect: {options.SourceDialect}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Overwrite: {options.Overwrite}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Code Already Split: {options.CodeAlreadySplit}");
        // Source ID is optional, and its line is left out when the value is null, empty or
        // whitespace.
        if (!string.IsNullOrWhiteSpace(options.SourceId))
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Source ID: {options.SourceId}");
        }

        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
    }

    protected override void WriteObjectResults(StringBuilder sb, CodeAddReportData data)
    {
        // An empty file list writes no per-file lines.
        if (data.Files.Count == 0)
        {
            return;
        }

        // Per-file lines carry the run's start time rather than a time of their own.
        var timestamp = data.StartTime;
        foreach (var file in data.Files)
        {
            if (data.Stage == Jobs.Services.ConversionEngine.CodeSplitExecutionStage.Succeeded)
            {
                LogReportHelper.AppendInfo(sb, timestamp, $"Adding {file.FileName} ({file.FileSizeBytes} bytes) -> {file.RelativePath}");
            }
            else
            {
                // On failure, each file line carries the stage's status text from
                // CodeAddCsvReportWriter.MapStatus and the run's error message, or "Unknown error"
                // when that message is null.
                LogReportHelper.AppendWarn(sb, timestamp, $"Adding {file.FileName} ({file.FileSizeBytes} bytes) - {CodeAddCsvReportWriter.MapStatus(data.Stage)}: {data.ErrorMessage ?? "Unknown error"}");
            }
        }
    }

    protected override void WriteSummary(StringBuilder sb, CodeAddReportData data)
    {
        // The counts repeat the all-or-nothing rule of CountResults, so the summary agrees with
        // its totals; summary lines are stamped with the end time.
        var etime = data.EndTime - data.StartTime;
        var isError = data.Stage != Jobs.Services.ConversionEngine.CodeSplitExecutionStage.Succeeded;
        var total = data.Files.Count;
        var failed = isError ? total : 0;
        var success = total - failed;

        LogReportHelper.AppendInfo(sb, data.EndTime, "========================================");
        LogReportHelper.AppendInfo(sb, data.EndTime, isError ? CommandName + " Completed with Errors" : CommandName + " Completed Successfully");
        LogReportHelper.AppendInfo(sb, data.EndTime, $"Total Files: {total}");
        LogReportHelper.AppendInfo(sb, data.EndTime, $"Successful: {success}");
        LogReportHelper.AppendInfo(sb, data.EndTime, $"Failed: {failed}");
        LogReportHelper.AppendInfo(sb, data.EndTime, $"Total Size: {data.TotalSizeBytes} bytes");
        LogReportHelper.AppendInfo(sb, data.EndTime, $"Execution Time: {etime:hh\\:mm\\:ss}");
        LogReportHelper.AppendInfo(sb, data.EndTime, "========================================");
    }
}

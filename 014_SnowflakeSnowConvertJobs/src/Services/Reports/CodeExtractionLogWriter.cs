/*
 * Renders a code extraction result as a timestamped text log by filling in the hooks of
 * LogReportWriterBase. WriteSummary calls CountResults itself, so the headline and totals use the
 * same counts; the configuration block lists source, connection and any filters, and item lines
 * report each file as skipped, extracted or failed.
 */
using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Generates a human-readable log report for a code extraction run.
/// </summary>
public class CodeExtractionLogWriter : LogReportWriterBase<CodeExtractionResult, CodeExtractionOptions>, ICodeExtractionLogWriter
{
    public const string ReportFilePrefix = "extraction";

    public CodeExtractionLogWriter(ILogger<CodeExtractionLogWriter> logger, IFileSystem fileSystem)
        : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    protected override string CommandName => "Code Extraction";

    // "Skipped" objects are files that already existed - a harmless no-op, not a failure.
    // They are listed with a Warn marker but counted separately from Failed.
    protected override (int total, int successful, int failed) CountResults(CodeExtractionResult result)
    {
        // Total counts every file; failed excludes successful and skipped files. For example, 10
        // files with 7 successful, 2 skipped and 1 failed give (10, 7, 1).
        var successful = result.ExtractedObjectFiles.Count(r => r.Success);
        var failed = result.ExtractedObjectFiles.Count(r => !r.Success && !r.Skipped);
        return (result.ExtractedObjectFiles.Count, successful, failed);
    }

    /// <summary>
    /// Overrides the summary so a Skipped line appears, and only when at least one file was
    /// skipped; summary lines are stamped with the end time, and the headline says Completed with
    /// Errors only when failed is above zero.
    /// </summary>
    protected override void WriteSummary(StringBuilder sb, CodeExtractionResult result)
    {
        var (total, successful, failed) = CountResults(result);
        var skipped = result.ExtractedObjectFiles.Count(r => r.Skipped);

        var duration = result.EndTime - result.StartTime;
        var timestamp = result.EndTime;

        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
        LogReportHelper.AppendInfo(sb, timestamp, failed > 0
            ? $"{CommandName} Completed with Errors"
            : $"{CommandName} Completed Successfully");
        LogReportHelper.AppendInfo(sb, timestamp, $"Total Objects: {total}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Successful: {successful}");
        if (skipped > 0)
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Skipped: {skipped}");
        }
        LogReportHelper.AppendInfo(sb, timestamp, $"Failed: {failed}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Execution Time: {duration:hh\\:mm\\:ss}");
        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
    }

    protected override void WriteConfiguration(StringBuilder sb, DateTime timestamp, CodeExtractionOptions options)
    {
        LogReportHelper.AppendInfo(sb, timestamp, $"Source Database: {options.DatabaseType}");
        LogReportHelper.AppendInfo(sb, timestamp, $"Connection ID: {options.CredentialsId}");
        // Filter lines appear only when the list is non-null and non-empty.
        if (options.SchemaFilters is { Count: > 0 })
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Schema Filters: {string.Join(", ", options.SchemaFilters)}");
        }
        if (options.ObjectTypes is { Length: > 0 })
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Object Types: {string.Join(", ", options.ObjectTypes.Select(t => t.ToString()))}");
        }
        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
    }

    protected override void WriteObjectResults(StringBuilder sb, CodeExtractionResult result)
    {
        // An empty result writes no item lines.
        if (result.ExtractedObjectFiles.Count == 0)
        {
            return;
        }

        // Item lines use the run start time. Skipped is checked before Success, so a skipped file
        // is never reported as extracted or failed.
        var timestamp = result.StartTime;
        foreach (var file in result.ExtractedObjectFiles)
        {
            if (file.Skipped)
            {
                LogReportHelper.AppendWarn(sb, timestamp,
                    $"Skipping {file.ObjectType} {file.ObjectName} - File already exists (use --overwrite to replace)");
                continue;
            }

            if (file.Success)
            {
                LogReportHelper.AppendInfo(sb, timestamp,
                    $"Extracting {file.ObjectType} {file.ObjectName} -> {file.FilePath}");
                continue;
            }

            // Anything neither skipped nor successful is a failure; a null error message prints as
            // Unknown error.
            LogReportHelper.AppendWarn(sb, timestamp,
                $"Extracting {file.ObjectType} {file.ObjectName} - FAILED: {file.ErrorMessage ?? "Unknown error"}");
        }
    }
}

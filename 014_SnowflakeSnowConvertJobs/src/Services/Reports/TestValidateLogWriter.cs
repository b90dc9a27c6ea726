/*
 * Writes the testvalidate log through the shared log writer: a configuration block built from the
 * run's options, no per-object section, and a summary that replaces the base one with test-case
 * counts. The summary headline picks one of three outcomes, and a no-baseline line is added only
 * when such cases exist.
 */
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Writes testvalidate execution results to a log file.
/// </summary>
public class TestValidateLogWriter : LogReportWriterBase<TestGenerationResult, TestValidateOptions>, ITestValidateLogWriter
{
    /// <summary>
    /// File prefix for test validate log reports (e.g., testvalidate_20260127_143025.log).
    /// </summary>
    public const string ReportFilePrefix = "testvalidate";

    public TestValidateLogWriter(
        ILogger<TestValidateLogWriter> logger,
        System.IO.Abstractions.IFileSystem fileSystem) : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;
    /// <summary>
    /// Used in the header line "Starting Test Validate" and in every summary headline.
    /// </summary>
    protected override string CommandName => "Test Validate";

    protected override (int total, int successful, int failed) CountResults(TestGenerationResult result)
    {
        return (result.TotalCases, result.Passed, result.Failed);
    }

    /// <summary>
    /// Project root and Create Schema are always written; baseline stage and where filter appear
    /// only when they hold non-blank text, and workers only when a value is set.
    /// </summary>
    protected override void WriteConfiguration(StringBuilder sb, DateTime timestamp, TestValidateOptions options)
    {
        LogReportHelper.AppendInfo(sb, timestamp, "Mode: Validate");
        LogReportHelper.AppendInfo(sb, timestamp, $"Project Root: {options.ProjectRoot}");

        if (!string.IsNullOrWhiteSpace(options.BaselineStage))
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Baseline Stage: {options.BaselineStage}");
        }

        LogReportHelper.AppendInfo(sb, timestamp, $"Create Schema: {options.CreateSchema}");

        if (!string.IsNullOrWhiteSpace(options.Where))
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Where Filter: {options.Where}");
        }

        if (options.Workers.HasValue)
        {
            LogReportHelper.AppendInfo(sb, timestamp, $"Workers: {options.Workers.Value}");
        }

        LogReportHelper.AppendInfo(sb, timestamp, "========================================");
    }

    protected override void WriteObjectResults(StringBuilder sb, TestGenerationResult result)
    {
        // No per-object results tracked yet in orchestrator.
        // Summary counts are captured in CountResults.
    }

    /// <summary>
    /// Failure takes precedence over an empty run, so Failed or Errors above zero gives the errors
    /// headline even if TotalCases is 0; with no failures, 0 cases writes a WARN line instead of
    /// success, e.g. 0 cases, 0 failed, 0 errors writes "Completed with No Test Cases".
    /// </summary>
    protected override void WriteSummary(StringBuilder sb, TestGenerationResult result)
    {
        var isFailure = result.Failed > 0 || result.Errors > 0;
        var elapsed = result.EndTime - result.StartTime;
        var endTimestamp = result.EndTime;

        LogReportHelper.AppendInfo(sb, endTimestamp, "========================================");

        if (isFailure)
        {
            LogReportHelper.AppendInfo(sb, endTimestamp, $"{CommandName} Completed with Errors");
        }
        else if (result.TotalCases == 0)
        {
            LogReportHelper.AppendWarn(sb, endTimestamp, $"{CommandName} Completed with No Test Cases");
        }
        else
        {
            LogReportHelper.AppendInfo(sb, endTimestamp, $"{CommandName} Completed Successfully");
        }

        LogReportHelper.AppendInfo(sb, endTimestamp, $"Total Test Cases: {result.TotalCases}");
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Passed: {result.Passed}");
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Failed: {result.Failed}");
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Errors: {result.Errors}");

        if (result.NoBaseline > 0)
        {
            LogReportHelper.AppendInfo(sb, endTimestamp, $"No Baseline: {result.NoBaseline}");
        }

        // hh\:mm\:ss prints the elapsed hour, minute and second parts, e.g. 1 min 5 s gives
        // 00:01:05; any days part is not shown.
        LogReportHelper.AppendInfo(sb, endTimestamp, $"Execution Time: {elapsed:hh\\:mm\\:ss}");
        LogReportHelper.AppendInfo(sb, endTimestamp, "========================================");
    }
}

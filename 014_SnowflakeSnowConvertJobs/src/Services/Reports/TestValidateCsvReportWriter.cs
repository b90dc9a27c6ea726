/*
 * Turns one testvalidate run result into a single-row CSV report: MapToRows wraps the one row
 * built by MapToRow, and the item count is the run's total test cases rather than the row count.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Writes testvalidate execution results to a CSV report file.
/// </summary>
public class TestValidateCsvReportWriter
    : CsvReportWriterBase<TestGenerationResult, TestValidateReportRow>,
        ITestValidateCsvReportWriter
{
    /// <summary>
    /// File prefix for test validate CSV reports (e.g., TestValidateReport_20260127_143025.csv).
    /// </summary>
    public const string ReportFilePrefix = "TestValidateReport";

    /// <summary>
    /// Status texts written to the STATUS column.
    /// </summary>
    internal const string StatusPassed = "Passed";
    internal const string StatusFailed = "Failed";

    public TestValidateCsvReportWriter(
        ILogger<TestValidateCsvReportWriter> logger,
        System.IO.Abstractions.IFileSystem fileSystem) : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    protected override IEnumerable<TestValidateReportRow> MapToRows(TestGenerationResult result)
    {
        return [MapToRow(result)];
    }

    protected override int CountItems(TestGenerationResult result) => result.TotalCases;

    internal static TestValidateReportRow MapToRow(TestGenerationResult result)
    {
        // Status is Failed when any case failed or errored, while cases without a baseline don't
        // count, e.g. 10 cases, 0 failed, 0 errors and 4 no-baseline gives Passed.
        return new TestValidateReportRow
        {
            TotalCases = result.TotalCases,
            Passed = result.Passed,
            Failed = result.Failed,
            Errors = result.Errors,
            NoBaseline = result.NoBaseline,
            Status = result.Failed > 0 || result.Errors > 0 ? StatusFailed : StatusPassed
        };
    }
}

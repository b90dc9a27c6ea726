/*
 * Contract for writing a test-validate CSV report into a reports directory from a test generation
 * result.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ITestValidateCsvReportWriter
{
    Result<string> WriteReport(string reportsDir, TestGenerationResult result);
}

/*
 * Contract for writing a CSV report of a code deployment result into a reports directory.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ICodeDeploymentCsvReportWriter
{
    Result<string> WriteReport(string reportsDir, CodeDeploymentResult result);
}

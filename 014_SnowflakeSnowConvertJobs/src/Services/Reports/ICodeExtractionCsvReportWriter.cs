/*
 * Contract for writing a CSV report of a code extraction result into a reports directory.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ICodeExtractionCsvReportWriter
{
    Result<string> WriteReport(string reportsDir, CodeExtractionResult result);
}

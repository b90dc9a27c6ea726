/*
 * Contract for writing a code-add CSV report into a reports directory.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ICodeAddCsvReportWriter
{
    Result<string> WriteReport(string reportsDir, CodeAddReportData data);
}

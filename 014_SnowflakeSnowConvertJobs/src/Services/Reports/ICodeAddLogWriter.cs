/*
 * Contract for writing a code-add log into a logs directory, given options.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ICodeAddLogWriter
{
    Result<string> WriteLog(string logsDir, CodeAddReportData data, CodeAddReportOptions options);
}

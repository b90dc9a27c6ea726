/*
 * Contract for writing a test-validate log into a logs directory from a test generation result and
 * validation options.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ITestValidateLogWriter
{
    Result<string> WriteLog(string logsDir, TestGenerationResult result, TestValidateOptions options);
}

/*
 * Contract for writing a code extraction log into a logs directory from the extraction result and
 * its options.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ICodeExtractionLogWriter
{
    Result<string> WriteLog(
        string logsDir,
        CodeExtractionResult result,
        CodeExtractionOptions options
    );
}

/*
 * Contract for writing a code deployment log into a logs directory from the deployment result and
 * its options.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public interface ICodeDeploymentLogWriter
{
    Result<string> WriteLog(
        string logsDir,
        CodeDeploymentResult result,
        CodeDeploymentOptions options
    );
}

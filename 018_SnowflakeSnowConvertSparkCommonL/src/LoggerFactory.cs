/*
 * Creates a file logger for a worker run, or returns null when no parameters are given. It makes
 * sure the logs directory exists and names the file from the log name and the run's start time, so
 * "sma" gives "sma.<start>.log". Console and file output are both set to the Error level.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public static class LoggerFactory
{
    public static ILogger? CreateLogger(string logName, WorkerExecutionParameters? executionParameters)
    {
        if (executionParameters == null)
        {
            return null;
        }

        DirectoriesHelper.TouchDirectory(executionParameters.LogsPath);

        var startTimeShort = DateTimeUtils.GetStartTimeShortFormat(executionParameters.ExecutionMetadata?.ExecutionStartTimestamp);

        return new Logger(
            Path.Combine(executionParameters.LogsPath, $"{logName}.{startTimeShort}.log"),
            showInConsole: true,
            consoleLogLevel: LogLevel.Error,
            saveToFileLogLevel: LogLevel.Error);
    }
}

/*
 * Writes one indented information line per map entry, with the value in brackets followed by the
 * key; with FileIdStorage's path-to-id map this reads "[id] path".
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Logging.FileId;

public static class FileIdLogHelper
{
    private const string FileIdLogMessageFormat = "[{0}] {1}";

    public static void LogFileIdResume(ILogger logger, IDictionary<string, string> storage)
    {
        foreach (var (fileId, path) in storage)
        {
            var messageToWrite = string.Format(FileIdLogMessageFormat, path, fileId);
            var indentedMessage = ILoggerScope.IndentMessage(3, messageToWrite);
            logger.LogInformation(indentedMessage);
        }
    }
}

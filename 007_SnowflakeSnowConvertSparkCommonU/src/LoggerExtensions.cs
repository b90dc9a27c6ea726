/*
 * Writes trace-level markers that open and close a named log scope. Each marker carries a thread
 * id, so open and close lines can be paired per thread.
 */
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class LoggerExtensions
{
    /// <summary>
    /// The fields are joined by LoggingConstants.ColonSignSeparator, so splitting a trace line on
    /// it gives thread id, action and scope name in order.
    /// </summary>
    private const string MessageTemplate = "{ThreadId}{Separator}{ScopeAction}{Separator}{ScopeName}";
    public static void OpenLogScope(this ILogger logger, string scopeName, string threadId)
    {
        logger.LogTrace(MessageTemplate, threadId, LoggingConstants.ColonSignSeparator, LoggingConstants.OpenLogScope, LoggingConstants.ColonSignSeparator, scopeName
        );
    }

    public static void CloseLogScope(this ILogger logger, string scopeName, string threadId)
    {
        logger.LogTrace(MessageTemplate, threadId, LoggingConstants.ColonSignSeparator, LoggingConstants.CloseLogScope, LoggingConstants.ColonSignSeparator, scopeName
        );
    }
}

/*
 * Logs an Error at error or warning level using Error.ToStructuredLog, so code, category and
 * message stay searchable structured fields.
 */
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Results;

public static class LoggerExtensions
{
    public static void LogError(this ILogger logger, Error error)
    {
        var (template, values) = error.ToStructuredLog();
        logger.LogError(template, values);
    }

    public static void LogWarning(this ILogger logger, Error error)
    {
        var (template, values) = error.ToStructuredLog();
        logger.LogWarning(template, values);
    }
}

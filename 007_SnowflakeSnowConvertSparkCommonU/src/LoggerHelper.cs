/*
 * A shared static logger slot that stays null until some code assigns it.
 */
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class LoggerHelper
{
    public static ILogger Logger { get; set; } 
}

/*
 * Action markers and the field separator used by the scope trace lines in LoggerExtensions.
 */
namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class LoggingConstants
{
    public const string OpenLogScope = "OpenLogScope";
    
    public const string CloseLogScope = "CloseLogScope";
    
    public const string ColonSignSeparator = "₡";
}

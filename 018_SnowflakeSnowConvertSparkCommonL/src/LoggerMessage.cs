/*
 * Immutable pair of level and text that scopes buffer; the text is stored already indented by the
 * scope that created it.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public class LoggerMessage : ILoggerMessage
{
    public LogLevel Level { get; }
    public string Description { get; }

    public LoggerMessage(LogLevel level, string description)
    {
        Level = level;
        Description = description;
    }
}

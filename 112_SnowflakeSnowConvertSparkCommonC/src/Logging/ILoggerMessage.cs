using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

/// <summary>
/// The message to log.
/// </summary>
public interface ILoggerMessage
{
    /// <summary>
    /// Severity the message is logged at when scopes are flushed.
    /// </summary>
    public LogLevel Level { get; }

    public string Description { get; }
}

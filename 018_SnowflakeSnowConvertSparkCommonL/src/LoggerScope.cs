/*
 * Represents one nesting level of buffered log entries. The level is fixed at construction, with 1
 * for the outermost scope, and it sets the indentation applied before each entry is stored.
 * HasErrors is set from outside and decides whether the buffer is written.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public class LoggerScope : ILoggerScope
{
    private readonly int scopeLevel;

    public bool HasErrors { get; set; }
    public List<ILoggerMessage> LoggerMessages { get; }

    public LoggerScope(int scopeLevel)
    {
        this.scopeLevel = scopeLevel;
        LoggerMessages = new List<ILoggerMessage>();
    }

    public void LogMessage(LogLevel level, string description)
    {
        var indentedMessage = IndentMessage(description);
        var message = new LoggerMessage(level, indentedMessage);

        LoggerMessages.Add(message);
    }

    public string IndentMessage(string message)
    {
        return ILoggerScope.IndentMessage(scopeLevel, message);
    }
}

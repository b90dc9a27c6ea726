/*
 * Adds indented logging on top of a wrapped logger. The default methods in ISmaLogger build the
 * text with the static ILoggerScope.IndentMessage helper and then pass it to Logger at the
 * matching severity. ILoggerScope keeps a list of saved messages and an error flag.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

public interface ISmaLogger : ILogger, IDisposable
{
    Miberia.Common.Utils.LoggerUtils.ILogger Logger { get; }

    bool EfCritical { get; set; }

    /// <summary>
    /// Minimum log level allowed
    /// </summary>
    LogLevel MinimumLogLevel { get; }

    void LogInfoInLevel(int level, string message)
    {
        string messageLevel = ILoggerScope.IndentMessage(level, message);
        Logger.LogInfo(messageLevel);
    }

    void LogErrorInLevel(int level, string message)
    {
        string messageLevel = ILoggerScope.IndentMessage(level, message);
        Logger.LogError(messageLevel);
    }

    void LogWarningInLevel(int level, string message)
    {
        string messageLevel = ILoggerScope.IndentMessage(level, message);
        Logger.LogWarning(messageLevel);
    }
}

public interface ILoggerScope
{
    bool HasErrors { get; set; }

    /// <summary>
    /// All log messages saved
    /// </summary>
    List<ILoggerMessage> LoggerMessages { get; }

    void LogMessage(LogLevel level, string description);
    string IndentMessage(string message);

    /// <summary>
    /// Indent messages to make them visible as nested
    /// </summary>
    static string IndentMessage(int scopeLevel, string message) {
        // Adds four spaces per level and strips platform newlines so the message stays on one
        // line; for example, level 2 with "Done" gives eight spaces followed by "Done". A negative
        // level throws, and a null message fails at Replace.
        return new string(' ', 4 * scopeLevel) + message.Replace(Environment.NewLine, String.Empty);
    }
}

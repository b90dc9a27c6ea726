/*
 * Implements the Microsoft logging interface on top of the wrapped logger, filtering by a minimum
 * level. Log formats the state once, then dispatches by level to private helpers that add a "[SMA]
 * " prefix and call the matching method of the wrapped logger.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.LoggerUtils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using ILogger = Miberia.Common.Utils.LoggerUtils.ILogger;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public class DebugLogger : ISmaLogger
{
    public DebugLogger(ILogger logger, LogLevel minimumLogLevel = LogLevel.Information)
    {
        Logger = logger;
        EfCritical = false;
        MinimumLogLevel = minimumLogLevel;
    }

    public ILogger Logger { get; }

    public bool EfCritical { get; set; }
    public LogLevel MinimumLogLevel { get; }

    /// <summary>
    /// Disposing this logger also disposes the wrapped logger.
    /// </summary>
    public void Dispose()
    {
        Logger?.Dispose();
    }

    public IDisposable BeginScope<TState>(TState state)
    {
        // No scope object is returned, and the state passed in is not recorded.
        return null;
    }

    public bool IsEnabled(LogLevel logLevel)
    {
        // LogLevel values rise from Trace to None, so with the default Information minimum, Trace
        // and Debug calls are dropped while None passes.
        return MinimumLogLevel <= logLevel;
    }

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
        Func<TState, Exception, string> formatter)
    {
        if (!IsEnabled(logLevel))
        {
            return;
        }

        // The private helpers add the "[SMA] " prefix.
        var message = formatter(state, exception);
        switch (logLevel)
        {
            case LogLevel.Critical:
                Critical(message);
                break;
            case LogLevel.Debug:
                Debug(message);
                break;
            case LogLevel.Error:
                Error(message);
                break;
            case LogLevel.Information:
                Information(message);
                break;
            // Trace entries that pass the level check are discarded without output.
            case LogLevel.Trace:
                break;
            case LogLevel.Warning:
                Warning(message);
                break;
            // None and any unlisted value are written as information.
            case LogLevel.None:
            default:
                Logger.LogInfo($"[SMA] {message}");
                break;
        }
    }

    private void Debug(string message)
    {
        message = $"[SMA] {message}";
        Logger.LogDebug(message);
    }

    private void Information(string message)
    {
        message = $"[SMA] {message}";
        Logger.LogInfo(message);
    }

    private void Warning(string message)
    {
        message = $"[SMA] {message}";
        Logger.LogWarning(message);
    }

    private void Error(string message)
    {
        var friendlySourceMessage = $"[SMA] {message}";

        // Text with a ₡ separator is cut to its last part and written without the prefix, so
        // "f1₡Parse failed" is logged as "Parse failed".
        if (message.Contains("₡"))
        {
            friendlySourceMessage = message.Split("₡").Last();
        }

        Logger.LogError(friendlySourceMessage);
    }

    private void Critical(string message)
    {
        message = $"[SMA] {message}";
        Logger.LogCritical(message);
    }
}

/*
 * Adapts the project's own ILogger to the Microsoft.Extensions.Logging ILogger interface, so code
 * written against that abstraction writes to it. Log formats each entry with the supplied
 * formatter and forwards the text, by level, to the matching wrapper method. Each wrapper calls
 * the wrapped logger through a null-conditional, so a null Logger silently drops messages.
 */
using Miberia.Common.Utils.LoggerUtils;
using Microsoft.Extensions.Logging;
using ILogger = Miberia.Common.Utils.LoggerUtils.ILogger;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace Miberia.Snow.ConversionTool.Tasks;

public class LoggerAdapter(ILogger logger) : Microsoft.Extensions.Logging.ILogger
{
    public ILogger Logger { get; set; } = logger;

    public IDisposable? BeginScope<TState>(TState state) => null;

    /// <summary>
    /// Every level, Trace and None included, reports as enabled, and BeginScope returns no scope.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel) => true;

    public void Log<TState>(
        LogLevel logLevel,
        EventId eventId,
        TState state,
        Exception? exception,
        Func<TState, Exception?, string> formatter)
    {
        // The exception reaches only the formatter and is never passed to the wrapped logger; a
        // null formatter result becomes an empty string.
        switch (logLevel)
        {
            case LogLevel.Information:
                LogInformation(formatter(state, exception) ?? "");
                break;
            case LogLevel.Error:
                LogError(formatter(state, exception) ?? "");
                break;
            case LogLevel.Warning:
                LogWarning(formatter(state, exception) ?? "");
                break;
            case LogLevel.Critical:
                LogCritical(formatter(state, exception) ?? "");
                break;
            case LogLevel.Debug:
                LogDebug(formatter(state, exception) ?? "");
                break;
            // Trace, None and any other level go to the information channel.
            default:
                LogInformation(formatter(state, exception) ?? "");
                break;
        }
    }

    public void LogError(string message)
    {
        Logger?.LogError(message);
    }

    public void LogError(Exception ex)
    {
        Logger?.LogError(ex);
    }

    public void LogInformation(string message)
    {
        Logger?.LogInfo(message);
    }

    public void LogInformation(Exception ex)
    {
        Logger?.LogInfo(ex);
    }

    public void LogWarning(string message)
    {
        Logger?.LogWarning(message);
    }

    public void LogWarning(Exception ex)
    {
        Logger?.LogWarning(ex);
    }

    public void LogCritical(string message)
    {
        Logger?.LogCritical(message);
    }

    public void LogCritical(Exception ex)
    {
        Logger?.LogCritical(ex);
    }

    public void LogDebug(string message)
    {
        Logger?.LogDebug(message);
    }

    public void LogDebug(Exception ex)
    {
        Logger?.LogDebug(ex);
    }
}

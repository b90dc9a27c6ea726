/*
 * Buffers log entries per file inside nested scopes and writes them only when a scope records an
 * error. Messages arrive as ₡-separated text. Trace entries carry a file id, an action and a
 * description, and they open or close a scope. Error and Critical entries with a file id mark that
 * file's open scopes and are buffered in the innermost one. Closing a scope that saw an error
 * writes the file's buffered entries and then the closing description; a clean scope is dropped
 * along with its entries.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.LoggerUtils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using ILogger = Miberia.Common.Utils.LoggerUtils.ILogger;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public class LoggerAdapter : ILoggerAdapter
{
    /// <summary>
    /// Holds one scope stack per file id, created on the first OpenScope for that id.
    /// </summary>
    private readonly ConcurrentDictionary<string, ILoggerScopesHandler> filesLoggerScopesHandlers;

    public LoggerAdapter(
        ILogger logger,
        LogLevel minimumLogLevel = LogLevel.Information)
    {
        Logger = logger;
        EfCritical = false;
        MinimumLogLevel = minimumLogLevel;

        this.filesLoggerScopesHandlers = new ConcurrentDictionary<string, ILoggerScopesHandler>();
    }

    public ILogger Logger { get; }

    public bool EfCritical { get; set; }
    public LogLevel MinimumLogLevel { get; }

    public void Dispose()
    {
        Logger?.Dispose();
    }

    public IDisposable BeginScope<TState>(TState state)
    {
        return null;
    }

    public bool IsEnabled(LogLevel logLevel)
    {
        return MinimumLogLevel <= logLevel;
    }

    public void Log<TState>(
        LogLevel logLevel,
        EventId eventId,
        TState state,
        Exception? exception,
        Func<TState, Exception?, string> formatter)
    {
        var message = formatter(state, exception) ?? "";
        var information = message.Split("₡").ToList();

        // Any failure while routing, such as too few parts, an unknown file id or no open scope,
        // falls back to writing the whole original message directly at its level.
        try
        {
            switch (logLevel)
            {
                case LogLevel.Trace:
                    LogTrace(information);
                    break;
                case LogLevel.Information:
                case LogLevel.Warning:
                    // Information and Warning skip both the scopes and the MinimumLogLevel check,
                    // and they keep any ₡ separators in the text.
                    LogDirect(logLevel, message);
                    break;
                case LogLevel.Error:
                case LogLevel.Critical:
                    LogError(information, logLevel);
                    break;
                default:
                    LogMessage(information, logLevel);
                    break;
            }
        }
        catch
        {
            LogDirect(logLevel, message);
        }
    }

    /// <summary>
    /// The opening description is buffered at Information in the new scope, so it is written only
    /// if an error is logged while that scope is open.
    /// </summary>
    public void OpenScope(string fileId, string description)
    {
        if (!filesLoggerScopesHandlers.Keys.Contains(fileId))
        {
            var loggerScopesHandler = new LoggerScopesHandler();
            filesLoggerScopesHandlers.TryAdd(fileId, loggerScopesHandler);
        }

        filesLoggerScopesHandlers[fileId].Open();
        SetScopeLogMessage(fileId, LogLevel.Information, description);
    }

    public void CloseScope(string fileId, string description)
    {
        var scopeHandler = filesLoggerScopesHandlers[fileId];
        var currentScope = scopeHandler.Scopes.Last();

        // Without errors, Close discards the scope's buffered entries and its closing description
        // is never written.
        if (currentScope.HasErrors)
        {
            // Flushing empties every open scope of the file, outer ones too, so the same entries
            // are not written again when those scopes close.
            Flush(fileId);
            var message = currentScope.IndentMessage(description);
            Logger.LogInfo(message);
        }

        scopeHandler.Close();
    }

    private void Flush(string fileId)
    {
        var messages = filesLoggerScopesHandlers[fileId].Flush();
        foreach (var loggerMessage in messages)
        {
            var messageLevel = loggerMessage.Level;
            var messageDescription = loggerMessage.Description;
            LogDirect(messageLevel, messageDescription);
        }
    }

    private void LogTrace(List<string> information)
    {
        // This throws when fewer than three parts arrive, and Log then writes the raw message
        // instead.
        var fileId = information[0];
        var action = information[1];
        var description = information[2];

        LogTraceManager(fileId, action, description);
    }

    private void LogError(List<string> information, LogLevel logLevel)
    {
        if (information.Count >= 2)
        {
            var fileId = information[0];
            var description = information[1];
            var scopesHandler = filesLoggerScopesHandlers[fileId];

            LogErrorsManager(scopesHandler, logLevel, description);
        }
        else
        {
            // With fewer than two parts the entry is written directly at its own level.
            LogDirect(logLevel, string.Join("₡", information));
        }
    }

    private void LogMessage(List<string> information, LogLevel logLevel)
    {
        // Only this buffered path checks MinimumLogLevel, so Debug entries are skipped under the
        // default minimum.
        if (!IsEnabled(logLevel))
        {
            return;
        }

        var fileId = information[0];
        var description = information[1];
        SetScopeLogMessage(fileId, logLevel, description);
    }

    private void LogDirect(LogLevel logLevel, string description)
    {
        switch (logLevel)
        {
            case LogLevel.Debug:
                Logger.LogDebug(description);
                break;
            case LogLevel.Information:
                Logger.LogInfo(description);
                break;
            case LogLevel.Warning:
                Logger.LogWarning(description);
                break;
            case LogLevel.Error:
                Logger.LogError(description);
                break;
            case LogLevel.Critical:
                Logger.LogCritical(description);
                break;
            default:
                Logger.LogInfo(description);
                break;
        }
    }

    private void LogErrorsManager(ILoggerScopesHandler scopesHandler, LogLevel logLevel, string description)
    {
        var scopes = scopesHandler.Scopes;
        foreach (var scope in scopes)
        {
            // Outer scopes are marked as well, so each enclosing scope also flushes and prints its
            // closing description when it closes.
            scope.HasErrors = true;
        }

        scopes.Last().LogMessage(logLevel, description);
    }

    /// <summary>
    /// Example: Trace "f1₡OpenLogScope₡Parse" opens level 1 for f1 and buffers "Parse". Error
    /// "f1₡Bad token" then marks that scope and buffers the entry. A later Trace "f1₡End₡Parse
    /// done" writes both buffered lines, then the indented "Parse done". The action is matched as a
    /// substring, and any other action closes a scope.
    /// </summary>
    private void LogTraceManager(string fileId, string action, string description)
    {
        const string openLogScopeCommand = "OpenLogScope";
        if (action.Contains(openLogScopeCommand))
        {
            OpenScope(fileId, description);
        }
        else
        {
            CloseScope(fileId, description);
        }
    }

    private void SetScopeLogMessage(string fileId, LogLevel logLevel, string description)
    {
        var scopeHandler = filesLoggerScopesHandlers[fileId];
        var currentScope = scopeHandler.Scopes.Last();

        currentScope.LogMessage(logLevel, description);
    }
}

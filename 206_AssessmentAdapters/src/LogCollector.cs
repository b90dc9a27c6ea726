/*
 * Implements ILogger to keep error and critical messages, formatted, in a list in call order.
 * Lower levels are dropped inside Log, even though IsEnabled reports every level as enabled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using App.Resources;

namespace AssessmentAdapters;

/// <summary>
/// Logger that keeps error and critical entries in memory.
/// </summary>
internal sealed class LogCollector : ILogger
{
    private readonly List<string> entries = new();

    internal List<string> GetEntries() => entries;

    /// <summary>
    /// Scopes are not tracked; every BeginScope call returns the same shared no-op disposable.
    /// </summary>
    public IDisposable BeginScope<TState>(TState state) where TState : notnull => NullScope.Instance;

    public bool IsEnabled(LogLevel logLevel) => true;

    public void Log<TState>(
        LogLevel logLevel,
        EventId eventId,
        TState state,
        Exception? exception,
        Func<TState, Exception?, string> formatter)
    {
        if (logLevel < LogLevel.Error)
        {
            return;
        }

        var message = formatter(state, exception);
        // When an exception is present, its type name and message are appended to the formatted
        // text; its stack trace is not kept.
        GetEntries().Add(exception != null
            ? $"{message}{StringTable.dY()}{exception.GetType().Name}{StringTable.GetString5()}{exception.Message}"
            : message);
    }

    private sealed class NullScope : IDisposable
    {
        internal static readonly NullScope Instance = new();

        public void Dispose()
        {
        }
    }
}

/*
 * Sends System.Diagnostics trace events to an ISmaLogger as entries that carry the timestamp,
 * event type, source, process, thread and call stack. The formatted overload builds the text and
 * hands it to the plain overload, which chooses the level. Text containing one of the listed
 * substrings is logged as an error. Anything else is logged as critical and also sets the logger's
 * EfCritical flag. Write and WriteLine are emptied, so only TraceEvent output reaches the logger.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

[ExcludeFromCodeCoverage]
public class CriticalErrorsTraceListener : TraceListener
{
    private readonly ISmaLogger customLogger;
    /// <summary>
    /// Matching is a case-sensitive substring test: a message such as "null result loading x" is
    /// logged as Error and leaves EfCritical unchanged.
    /// </summary>
    private readonly IReadOnlyList<string> falsePositiveMessages = new[] { "null result loading", "Input string was not in a correct format. Failure to parse" };

    public CriticalErrorsTraceListener(ISmaLogger customLogger)
    {
        this.customLogger = customLogger;
    }

    public override void TraceEvent(TraceEventCache? eventCache, string? source, TraceEventType eventType, int id, string? message)
    {
        message ??= string.Empty;
        var composedMessage = 
            $"[{eventCache?.Timestamp}] [{eventType}] [Source: {source}]" +
            $"\n                           [ProcessId: {eventCache?.ProcessId}] [ThreadId: {eventCache?.ThreadId}]" +
            $"\n                           Message: {message}" +
            $"\n                           CallStack: {eventCache?.Callstack}.";

        if (falsePositiveMessages.Any(message.Contains))
        {
            customLogger.LogError(composedMessage);
        }
        else
        {
            customLogger.LogCritical(composedMessage);
            customLogger.EfCritical = true;
        }

        Flush();
    }

    public override void TraceEvent(TraceEventCache? eventCache, string? source, TraceEventType eventType, int id, string? format, params object?[]? args)
    {
        format ??= string.Empty;
        // The text is formatted with the invariant culture only when arguments are given, so a
        // bare format string is passed through unchanged.
        var message = args != null && args.Any() ? string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args) : format;
        TraceEvent(eventCache, source, eventType, id, message);
    }

    public override void Write(string? message)
    {
        // Empty to disable default behavior.
    }

    public override void WriteLine(string? message)
    {
        // Empty to disable default behavior.
    }
}

/*
 * Forwards trace events to the logger adapter as critical messages. Write and WriteLine do
 * nothing, so only TraceEvent calls produce output.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.ConversionTool.Tasks;

[ExcludeFromCodeCoverage]
public class CriticalErrorsTraceListener : TraceListener
{
    private LoggerAdapter customLogger { get; set; }

    public CriticalErrorsTraceListener(LoggerAdapter customLogger)
    {
        this.customLogger = customLogger;
    }

    public override void TraceEvent(TraceEventCache? eventCache, string source,
        TraceEventType eventType, int id, string message)
    {
        // Passing null args means the message is logged as-is, without string.Format, so braces in
        // the text cannot cause a format error. The listener is flushed afterwards.
        TraceEvent(eventCache, source, eventType, id, message, null);
        Flush();
    }

    public override void TraceEvent(TraceEventCache? eventCache, string source,
        TraceEventType eventType, int id, string exceptionText, params object?[]? args)
    {
        // With args present, the text is used as a composite format string, so "{0} failed" with
        // args {"x"} logs "x failed".
        customLogger.LogCritical(args == null ? exceptionText : string.Format(exceptionText, args));
    }

    public override void Write(string? message)
    {
    }

    public override void WriteLine(string? message)
    {
    }
}

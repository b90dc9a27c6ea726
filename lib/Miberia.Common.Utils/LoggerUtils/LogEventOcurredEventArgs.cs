namespace Miberia.Common.Utils.LoggerUtils;

/// <summary>
/// Raised by a logger for every entry at or above its event-raising level. An entry carries either
/// a message or an exception, plus optional details.
/// </summary>
public delegate void LogEventOcurredHandler(object sender, LogEventOcurredEventArgs args);

public class LogEventOcurredEventArgs : EventArgs
{
    public LogEventOcurredEventArgs(LogLevel level, string? message, Exception? exception, string? details)
    {
        Level = level;
        Message = message;
        Exception = exception;
        Details = details;
        Timestamp = DateTime.Now;
    }

    public LogLevel Level { get; }

    public string? Message { get; }

    public Exception? Exception { get; }

    public string? Details { get; }

    public DateTime Timestamp { get; }
}

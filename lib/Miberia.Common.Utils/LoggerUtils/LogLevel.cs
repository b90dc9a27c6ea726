namespace Miberia.Common.Utils.LoggerUtils;

/// <summary>
/// Severity of a log entry, from the most verbose (method tracing) to the most severe.
/// Loggers compare levels by their order.
/// </summary>
public enum LogLevel
{
    MethodLog = 0,
    Debug = 1,
    Info = 2,
    Warning = 3,
    Error = 4,
    Critical = 5,
}

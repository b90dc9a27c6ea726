namespace Miberia.Common.Utils.LoggerUtils;

/// <summary>
/// The product's logger: one log file per logger, entries by level, each taking either a message
/// or an exception with optional details.
/// </summary>
public interface ILogger : IDisposable
{
    void LogDebug(string message, string? details = null);
    void LogDebug(Exception exception, string? details = null);
    void LogInfo(string message, string? details = null);
    void LogInfo(Exception exception, string? details = null);
    void LogWarning(string message, string? details = null);
    void LogWarning(Exception exception, string? details = null);
    void LogError(string message, string? details = null);
    void LogError(Exception exception, string? details = null);
    void LogCritical(string message, string? details = null);
    void LogCritical(Exception exception, string? details = null);

    /// <summary>
    /// Copies the current log file into the given directory, keeping its file name.
    /// </summary>
    void CopyLogFile(string path);

    /// <summary>
    /// Full path of the file this logger writes to.
    /// </summary>
    string LogFilePath { get; }

    event LogEventOcurredHandler? LogEventOcurred;
}

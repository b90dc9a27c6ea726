using Miberia.Common.Utils.LoggerUtils;

namespace Snowflake.SnowConvertDesktop.Common.Wrappers;

/// <summary>
/// The engine's logger when the client hands it its log file: the client is first told to stop
/// writing to that file (<paramref name="finishWritingToOriginalLog"/>), then the engine appends
/// to it.
/// </summary>
public sealed class LoggerWrapper : ILogger
{
    private readonly Logger logger;

    /// <param name="logFilePath">The client's log file.</param>
    /// <param name="appendToLog">Keep what the client wrote; false starts the file anew.</param>
    /// <param name="minimumEventRaisingLevel">Entries at or above it raise LogEventOcurred.</param>
    /// <param name="finishWritingToOriginalLog">Asks the client to close its writer on the file.</param>
    /// <param name="addTimestamp">Start each line with the date and time.</param>
    /// <param name="showInConsole">Echo entries to the console too.</param>
    public LoggerWrapper(
        string logFilePath,
        bool appendToLog,
        LogLevel minimumEventRaisingLevel,
        Action finishWritingToOriginalLog,
        bool addTimestamp,
        bool showInConsole)
    {
        finishWritingToOriginalLog?.Invoke();
        if (!appendToLog && File.Exists(logFilePath))
        {
            File.Delete(logFilePath);
        }

        logger = new Logger(logFilePath, showInConsole, minimumEventRaisingLevel, addTimestamp);
        logger.LogEventOcurred += (sender, args) => LogEventOcurred?.Invoke(sender, args);
    }

    public string LogFilePath => logger.LogFilePath;

    public event LogEventOcurredHandler? LogEventOcurred;

    public void LogDebug(string message, string? details = null) => logger.LogDebug(message, details);
    public void LogDebug(Exception exception, string? details = null) => logger.LogDebug(exception, details);
    public void LogInfo(string message, string? details = null) => logger.LogInfo(message, details);
    public void LogInfo(Exception exception, string? details = null) => logger.LogInfo(exception, details);
    public void LogWarning(string message, string? details = null) => logger.LogWarning(message, details);
    public void LogWarning(Exception exception, string? details = null) => logger.LogWarning(exception, details);
    public void LogError(string message, string? details = null) => logger.LogError(message, details);
    public void LogError(Exception exception, string? details = null) => logger.LogError(exception, details);
    public void LogCritical(string message, string? details = null) => logger.LogCritical(message, details);
    public void LogCritical(Exception exception, string? details = null) => logger.LogCritical(exception, details);
    public void CopyLogFile(string path) => logger.CopyLogFile(path);
    public void Dispose() => logger.Dispose();
}

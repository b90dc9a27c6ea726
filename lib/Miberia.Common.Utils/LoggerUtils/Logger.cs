using System.Globalization;
using System.Text;

namespace Miberia.Common.Utils.LoggerUtils;

/// <summary>
/// File logger. The file is opened (and its folder created) when the logger is built, so a path
/// that cannot be written fails construction with the IO or access exception. Entries are appended
/// one line each (exceptions with their full text), optionally echoed to the console, and those at
/// or above the event-raising level are also raised through <see cref="LogEventOcurred"/>.
/// </summary>
public class Logger : ILogger
{
    private readonly object lockObject = new();
    private readonly bool showInConsole;
    private readonly LogLevel minimumEventRaisingLevel;
    private readonly LogLevel consoleLogLevel;
    private readonly LogLevel saveToFileLogLevel;
    private readonly bool addTimestamp;
    private StreamWriter? writer;

    /// <param name="logFilePath">File to append to; its folder is created when missing.</param>
    /// <param name="showInConsole">Echo entries at or above <paramref name="consoleLogLevel"/> to the console.</param>
    /// <param name="minimumEventRaisingLevel">Entries at or above this level raise <see cref="LogEventOcurred"/>.</param>
    /// <param name="addTimestamp">Start each line with the local date and time.</param>
    /// <param name="consoleLogLevel">Lowest level echoed to the console.</param>
    /// <param name="saveToFileLogLevel">Lowest level written to the file.</param>
    /// <param name="flushAfterWrite">Flush the file after every entry (otherwise when the writer's buffer fills and on dispose).</param>
    public Logger(
        string logFilePath,
        bool showInConsole = false,
        LogLevel minimumEventRaisingLevel = LogLevel.Error,
        bool addTimestamp = true,
        LogLevel consoleLogLevel = LogLevel.Info,
        LogLevel saveToFileLogLevel = LogLevel.MethodLog,
        bool flushAfterWrite = true)
    {
        this.showInConsole = showInConsole;
        this.minimumEventRaisingLevel = minimumEventRaisingLevel;
        this.addTimestamp = addTimestamp;
        this.consoleLogLevel = consoleLogLevel;
        this.saveToFileLogLevel = saveToFileLogLevel;
        LogFilePath = Path.GetFullPath(logFilePath);
        writer = OpenWriter(LogFilePath, flushAfterWrite);
    }

    /// <summary>
    /// Console echo on, from <paramref name="minimumConsoleLogLevel"/> up.
    /// </summary>
    public Logger(
        string logFilePath,
        bool showInConsole,
        LogLevel minimumEventRaisingLevel,
        LogLevel minimumConsoleLogLevel,
        bool addTimestamp = true)
        : this(logFilePath, showInConsole, minimumEventRaisingLevel, addTimestamp, minimumConsoleLogLevel)
    {
    }

    /// <summary>
    /// Console echo on, from <paramref name="minimumConsoleLogLevel"/> up.
    /// </summary>
    public Logger(
        string logFilePath,
        LogLevel minimumEventRaisingLevel,
        LogLevel minimumConsoleLogLevel,
        bool addTimestamp = true)
        : this(logFilePath, true, minimumEventRaisingLevel, addTimestamp, minimumConsoleLogLevel)
    {
    }

    public string LogFilePath { get; }

    public event LogEventOcurredHandler? LogEventOcurred;

    public void LogDebug(string message, string? details = null) => Write(LogLevel.Debug, message, null, details);
    public void LogDebug(Exception exception, string? details = null) => Write(LogLevel.Debug, null, exception, details);
    public void LogInfo(string message, string? details = null) => Write(LogLevel.Info, message, null, details);
    public void LogInfo(Exception exception, string? details = null) => Write(LogLevel.Info, null, exception, details);
    public void LogWarning(string message, string? details = null) => Write(LogLevel.Warning, message, null, details);
    public void LogWarning(Exception exception, string? details = null) => Write(LogLevel.Warning, null, exception, details);
    public void LogError(string message, string? details = null) => Write(LogLevel.Error, message, null, details);
    public void LogError(Exception exception, string? details = null) => Write(LogLevel.Error, null, exception, details);
    public void LogCritical(string message, string? details = null) => Write(LogLevel.Critical, message, null, details);
    public void LogCritical(Exception exception, string? details = null) => Write(LogLevel.Critical, null, exception, details);

    public void CopyLogFile(string path)
    {
        lock (lockObject)
        {
            writer?.Flush();
            Directory.CreateDirectory(path);
            var target = Path.Combine(path, Path.GetFileName(LogFilePath));
            // The log stays open for writing, so the source is opened with full sharing.
            using var source = new FileStream(LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            using var destination = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None);
            source.CopyTo(destination);
        }
    }

    public void Dispose()
    {
        lock (lockObject)
        {
            writer?.Dispose();
            writer = null;
        }
        GC.SuppressFinalize(this);
    }

    protected virtual void Write(LogLevel level, string? message, Exception? exception, string? details)
    {
        var text = Format(level, message, exception, details);
        lock (lockObject)
        {
            if (writer != null && level >= saveToFileLogLevel)
            {
                writer.WriteLine(text);
            }

            if (showInConsole && level >= consoleLogLevel)
            {
                (level >= LogLevel.Error ? Console.Error : Console.Out).WriteLine(text);
            }
        }

        if (level >= minimumEventRaisingLevel)
        {
            LogEventOcurred?.Invoke(this, new LogEventOcurredEventArgs(level, message, exception, details));
        }
    }

    private string Format(LogLevel level, string? message, Exception? exception, string? details)
    {
        var builder = new StringBuilder();
        if (addTimestamp)
        {
            builder.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)).Append(' ');
        }

        builder.Append('[').Append(level.ToString().ToUpperInvariant()).Append("] ");
        builder.Append(exception != null ? exception.ToString() : message);
        if (!string.IsNullOrEmpty(details))
        {
            builder.Append(Environment.NewLine).Append("    Details: ").Append(details);
        }

        return builder.ToString();
    }

    private static StreamWriter OpenWriter(string path, bool autoFlush)
    {
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
        return new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = autoFlush };
    }
}

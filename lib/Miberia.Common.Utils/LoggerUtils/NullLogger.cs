namespace Miberia.Common.Utils.LoggerUtils;

/// <summary>
/// A logger that writes nowhere; used where no log file could be created. It has no file, so
/// LogFilePath is empty and CopyLogFile copies nothing.
/// </summary>
public sealed class NullLogger : ILogger
{
    public void LogDebug(string message, string? details = null) { }
    public void LogDebug(Exception exception, string? details = null) { }
    public void LogInfo(string message, string? details = null) { }
    public void LogInfo(Exception exception, string? details = null) { }
    public void LogWarning(string message, string? details = null) { }
    public void LogWarning(Exception exception, string? details = null) { }
    public void LogError(string message, string? details = null) { }
    public void LogError(Exception exception, string? details = null) { }
    public void LogCritical(string message, string? details = null) { }
    public void LogCritical(Exception exception, string? details = null) { }
    public void CopyLogFile(string path) { }
    public string LogFilePath => string.Empty;
#pragma warning disable CS0067
    public event LogEventOcurredHandler? LogEventOcurred;
#pragma warning restore CS0067
    public void Dispose() { }
}

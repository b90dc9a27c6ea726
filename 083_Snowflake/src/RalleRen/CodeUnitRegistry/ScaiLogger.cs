using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// Structured logger backed by <c>ScaiLoggerService</c>. Each <see cref="ScaiLogger"/> owns its
/// own <c>ScaiLoggerService</c> instance.
/// </summary>
public sealed class ScaiLogger : IScaiLogger
{
    private ScaiLoggerService? _inner;
    private bool _disposed;

    private ScaiLogger(ScaiLoggerService inner)
    {
        _inner = inner;
    }

    /// <summary>
    /// Initializes the logger. <paramref name="process"/> is the short identifier of the owning
    /// process (e.g., "etl").
    /// </summary>
    /// <param name="process">Short process identifier (e.g., "etl")</param>
    /// <param name="projectId">Optional project ID for per-project logging</param>
    /// <param name="sessionId">Optional session ID</param>
    public static ScaiLogger Init(string process, string? projectId = null, string? sessionId = null)
    {
        try
        {
            // Only a null projectId selects the non-project initializer.
            var inner = projectId != null
                ? ScaiLoggerService.NewInitWithProjectId(process, projectId, sessionId)
                : ScaiLoggerService.NewInit(process, sessionId);
            return new ScaiLogger(inner);
        }
        catch (EnumException<ScaiError> ex)
        {
            // Native errors are rethrown as ScaiException, so callers only handle one exception
            // type.
            throw ToScaiException(ex);
        }
    }

    /// <summary>
    /// Returns true when the logger admits a record with the given
    /// <paramref name="level"/> string ("debug" | "info" | "warn" | "error").
    /// </summary>
    public bool IsEnabled(string level)
    {
        // Checking first gives ObjectDisposedException after Dispose instead of a null dereference
        // on _inner.
        ThrowIfDisposed();
        try
        {
            // The native call returns an integer flag, and any non-zero value counts as enabled.
            return _inner!.IsEnabled(level) != 0;
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>Log a debug message</summary>
    public void Debug(string message)
    {
        ThrowIfDisposed();
        try
        {
            _inner!.Debug(message);
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>Log an info message</summary>
    public void Info(string message)
    {
        ThrowIfDisposed();
        try
        {
            _inner!.Info(message);
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>Log a warning message</summary>
    public void Warn(string message)
    {
        ThrowIfDisposed();
        try
        {
            _inner!.Warn(message);
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>Log an error message</summary>
    public void Error(string message)
    {
        ThrowIfDisposed();
        try
        {
            _inner!.Error(message);
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>Same as <see cref="Warn(string)"/>; provided for parity with <c>Microsoft.Extensions.Logging</c>.</summary>
    public void Warning(string message) => Warn(message);

    /// <summary>Log a debug message with structured telemetry context</summary>
    public void Debug(string message, IReadOnlyDictionary<string, object> context)
        => Log("debug", message, context);

    /// <summary>Log an info message with structured telemetry context</summary>
    public void Info(string message, IReadOnlyDictionary<string, object> context)
        => Log("info", message, context);

    /// <summary>Log a warning message with structured telemetry context</summary>
    public void Warn(string message, IReadOnlyDictionary<string, object> context)
        => Log("warn", message, context);

    /// <summary>Same as <see cref="Warn(string, IReadOnlyDictionary{string, object})"/>; provided for parity with <c>Microsoft.Extensions.Logging</c>.</summary>
    public void Warning(string message, IReadOnlyDictionary<string, object> context)
        => Warn(message, context);

    /// <summary>Log an error message with structured telemetry context</summary>
    public void Error(string message, IReadOnlyDictionary<string, object> context)
        => Log("error", message, context);

    /// <summary>Log an error with exception details attached as structured context</summary>
    public void Error(string message, Exception exception)
        => Log("error", message, BuildExceptionContext(exception, null));

    /// <summary>Log an error with exception details plus caller-supplied context merged in</summary>
    public void Error(string message, Exception exception, IReadOnlyDictionary<string, object> context)
        => Log("error", message, BuildExceptionContext(exception, context));

    /// <summary>Log a message at the given level with structured telemetry context</summary>
    /// <param name="level">"debug" | "info" | "warn" | "error"</param>
    /// <param name="message">Log message</param>
    /// <param name="context">Pre-serialized JSON telemetry context (pass null for no context)</param>
    public void Log(string level, string message, string? context = null)
    {
        ThrowIfDisposed();
        try
        {
            _inner!.Log(level, message, context);
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>Log a message at the given level with structured telemetry context</summary>
    /// <param name="level">"debug" | "info" | "warn" | "error"</param>
    /// <param name="message">Log message</param>
    /// <param name="context">Structured context dictionary — serialized to JSON internally</param>
    public void Log(string level, string message, IReadOnlyDictionary<string, object> context)
    {
        // A null dictionary serializes to the JSON text "null", not to a null context. Values are
        // written using their runtime types.
        var contextJson = JsonSerializer.Serialize(context);
        Log(level, message, contextJson);
    }

    // Builds a structured context dict from the exception — {type, message, stackTrace} — with
    // optional caller-supplied entries merged over the exception fields (caller wins on key
    // collision).
    private static IReadOnlyDictionary<string, object> BuildExceptionContext(
        Exception exception, IReadOnlyDictionary<string, object>? additional)
    {
        ArgumentNullException.ThrowIfNull(exception);
        // FullName can be null for some types, so it falls back to Name. StackTrace is null for an
        // exception that was never thrown.
        var context = new Dictionary<string, object>
        {
            ["type"] = exception.GetType().FullName ?? exception.GetType().Name,
            ["message"] = exception.Message,
            ["stackTrace"] = exception.StackTrace ?? string.Empty,
        };
        if (additional != null)
        {
            foreach (var kvp in additional)
                context[kvp.Key] = kvp.Value;
        }
        return context;
    }

    /// <summary>
    /// Returns the path of the log file currently in effect (e.g., so it can be surfaced to the
    /// end user in a report).
    /// </summary>
    public string LogPath()
    {
        ThrowIfDisposed();
        try
        {
            // The native string handle is released once it has been copied into a managed string.
            using var path = _inner!.LogPath();
            return path.IntoString();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    private void ThrowIfDisposed()
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
    }

    /// <summary>
    /// The finalizer only marks the object disposed and never touches _inner, which may already
    /// have been finalized.
    /// </summary>
    ~ScaiLogger()
    {
        Dispose(disposing: false);
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Repeated Dispose calls are no-ops once _disposed is set.
        if (!_disposed)
        {
            if (disposing)
            {
                if (_inner != null)
                {
                    _inner.Dispose();
                    _inner = null;
                }
            }
            _disposed = true;
        }
    }

    private static ScaiException ToScaiException(EnumException<ScaiError> ex)
    {
        // The message and code come from the native error's info JSON, and the native exception is
        // kept as the inner exception.
        var raw = ex.Value;
        try
        {
            var infoJson = raw.info_json.IntoString();
            using var doc = JsonDocument.Parse(infoJson);
            var info = ErrorInfo.FromJson(doc.RootElement);
            return new ScaiException(info.Message, info.Code, info, ex);
        }
        finally
        {
            // The raw error is released even when reading or parsing its info fails. In that case
            // the parse exception propagates instead of a ScaiException.
            raw.Dispose();
        }
    }
}

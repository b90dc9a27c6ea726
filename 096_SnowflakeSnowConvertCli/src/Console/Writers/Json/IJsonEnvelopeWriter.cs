using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Buffers step-level errors and emits the single stdout JSON envelope at the end of the command.
/// Exposed as an interface so unit tests can inject doubles without instantiating the concrete writer.
/// </summary>
public interface IJsonEnvelopeWriter
{
    /// <summary>
    /// True when stdout is currently buffered under a JSON format flag.
    /// </summary>
    bool IsActive { get; }

    /// <summary>
    /// Buffers an error with an optional suggestion and details; it is emitted only when Flush
    /// runs.
    /// </summary>
    void CaptureError(string code, string message, string suggestion = null, IReadOnlyDictionary<string, object> details = null);

    /// <summary>
    /// Records a soft, process-level warning (e.g., an optional UX writer reported and absorbed an exception).
    /// Recorded warnings are emitted in the final JSON envelope's <c>warnings</c> array and never cause
    /// a failure exit code on their own.
    /// </summary>
    void AddWarning(string code, string message);

    /// <summary>
    /// Snapshot of warnings recorded via <see cref="AddWarning"/> for the current process.
    /// </summary>
    IReadOnlyList<object> Warnings { get; }

    /// <summary>
    /// Sets the payload that Flush writes into the envelope.
    /// </summary>
    void SetResult(object result);

    /// <summary>
    /// Emits the single stdout envelope; call it once, at the end of the command.
    /// </summary>
    void Flush(bool success);
}

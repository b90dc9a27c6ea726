using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// No-op JSON envelope writer. Absorbs any diagnostic, result or flush request,
/// so envelope text never ends up in a non-JSON output stream.
/// </summary>
public sealed class NoopJsonEnvelopeWriter : IJsonEnvelopeWriter
{
    public bool IsActive => false;

    /// <summary>
    /// Every member discards its input, so commands can report to the envelope without checking the
    /// output mode. IsActive is false for callers that need to know.
    /// </summary>
    public void AddWarning(string code, string message) { }

    public IReadOnlyList<object> Warnings => Array.Empty<object>();

    public void CaptureError(
        string code,
        string message,
        string? suggestion = null,
        IReadOnlyDictionary<string, object>? details = null)
    { }

    public void SetResult(object result) { }

    public void Flush(bool success) { }
}

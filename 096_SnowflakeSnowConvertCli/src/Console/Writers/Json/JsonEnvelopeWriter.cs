using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Stdout JSON envelope sink for <c>--output json</c> runs. Owns the single
/// JSON line emitted at the end of a command. Errors are captured here too,
/// so the stream stays a single JSON object on both success and failure paths.
///
/// First failure wins: subsequent <see cref="CaptureError"/> calls during the
/// same run are ignored. This protects against the cascading-failure tail
/// where one root cause produces multiple downstream error events.
/// </summary>
public sealed class JsonEnvelopeWriter : IJsonEnvelopeWriter
{
    private const string SchemaVersion = "1.0";

    /// <summary>
    /// WhenWritingDefault drops null fields and also zeros and false values, so a result count of 0
    /// or a false flag disappears from the output line.
    /// </summary>
    public static readonly JsonSerializerOptions SerializerOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = false,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    private readonly List<object> _warnings = [];
    private bool _flushed;
    private object? _result;
    private string? _errorCode;
    private string? _errorMessage;
    private string? _errorSuggestion;
    private IReadOnlyDictionary<string, object>? _errorDetails;

    public bool IsActive => true;

    public void AddWarning(string code, string message)
    {
        _warnings.Add(new { code, message });
    }

    public IReadOnlyList<object> Warnings => _warnings;

    public void CaptureError(
        string code,
        string message,
        string? suggestion = null,
        IReadOnlyDictionary<string, object>? details = null)
    {
        // First failure wins. Downstream cascades must not overwrite the original cause.
        if (_errorCode is not null)
            return;

        _errorCode = code;
        _errorMessage = message;
        _errorSuggestion = suggestion;
        _errorDetails = details;
    }

    public void SetResult(object result)
    {
        // Only the first result is kept; later SetResult calls during the same run are ignored.
        if (_result is null)
            _result = result;
    }

    public void Flush(bool success)
    {
        // Flush writes at most once, so stdout carries a single JSON line even if several exit
        // paths call it.
        if (_flushed)
            return;

        _flushed = true;

        string line;
        // Once an error has been captured the result is left out, and the envelope carries only
        // the error and the warnings.
        if (_errorCode is not null)
        {
            line = SerializeErrorEnvelope(success, _errorCode, _errorMessage!, _errorSuggestion, _errorDetails, _warnings);
        }
        else
        {
            // Success without a SetResult is allowed but degenerate — emit { success: true }
            // so consumers still get a parseable line. Most commands should call SetResult.
            line = SerializeResultEnvelope(success, _result, _warnings);
        }

        System.Console.Out.WriteLine(line);
    }

    public static string SerializeResultEnvelope(bool success, object? result, IReadOnlyList<object>? warnings = null)
    {
        var envelope = BuildResultEnvelope(success, result, warnings);
        return JsonSerializer.Serialize(envelope, SerializerOptions);
    }

    public static string SerializeErrorEnvelope(
        bool success,
        string code,
        string message,
        string? suggestion,
        IReadOnlyDictionary<string, object>? details,
        IReadOnlyList<object>? warnings = null)
    {
        var envelope = BuildErrorEnvelope(success, code, message, suggestion, details, warnings);
        return JsonSerializer.Serialize(envelope, SerializerOptions);
    }

    private static object BuildResultEnvelope(bool success, object? result, IReadOnlyList<object>? warnings)
        => new
        {
            success = (bool?)success
            ,
            warnings = Normalize(warnings)
            ,
            result
        };

    private static object BuildErrorEnvelope(
        bool success,
        string code,
        string message,
        string? suggestion,
        IReadOnlyDictionary<string, object>? details,
        IReadOnlyList<object>? warnings)
        => new
        {
            success = (bool?)success,
            warnings = Normalize(warnings),
            error = new
            {
                code,
                message,
                suggestion,
                details = (details is not null && details.Count > 0) ? details : null
            }
        };

    /// <summary>
    /// Null warnings become an empty array; an empty array is not a default value, so warnings: []
    /// is still written.
    /// </summary>
    private static IReadOnlyList<object> Normalize(IReadOnlyList<object>? warnings)
        => warnings ?? Array.Empty<object>();
}

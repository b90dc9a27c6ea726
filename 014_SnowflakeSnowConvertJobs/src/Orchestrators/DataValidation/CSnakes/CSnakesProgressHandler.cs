using System;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;

/// <summary>
/// Handles CSnakes yield callbacks for data validation.
/// </summary>
public class CSnakesProgressHandler
{
    /// <summary>
    /// Creates a new handler that routes progress and yield events to the provided context.
    /// </summary>
    /// <param name="context">Job context used to publish progress updates.</param>
    /// <param name="logger">Structured logger for the orchestrator.</param>
    public CSnakesProgressHandler(
        JobContext<DataValidationStateData> context,
        ILogger logger)
    {
        _context = context;
        _logger = logger;
    }

    /// <summary>
    /// Gets the latest validation result yielded by CSnakes.
    /// </summary>
    public CSnakesValidationResult? Result { get; private set; }

    /// <summary>
    /// Gets the normalized error sentinel emitted by the Python data validation layer.
    /// </summary>
    public CSnakesErrorSentinel? ErrorSentinel { get; private set; }

    /// <summary>
    /// The yield <c>type</c> carrying a progress update.
    /// These must match the <c>type</c> strings written by the Python data validation layer.
    /// </summary>
    internal const string ProgressType = "progress";

    /// <summary>The yield <c>type</c> carrying the structured error sentinel.</summary>
    internal const string ErrorType = "error";

    /// <summary>The yield <c>type</c> carrying the final validation result.</summary>
    internal const string ResultType = "result";

    /// <summary>
    /// Processes a yielded payload from CSnakes.
    /// </summary>
    /// <param name="yieldedJson">The raw JSON text yielded by the Python layer.</param>
    /// <remarks>
    /// The payload is a JSON object whose <c>type</c> is <c>progress</c>, <c>error</c> or
    /// <c>result</c>. Progress updates are forwarded to <see cref="ProcessProgress"/>; the
    /// error sentinel and the final validation result are captured here so the caller can
    /// reach them once the job completes. Other types are logged and ignored.
    /// </remarks>
    public void ProcessYield(string yieldedJson)
    {
        // Parsing only the type first means a malformed payload is logged and dropped before any
        // typed deserialization runs, so one bad yield never ends the job.
        string? yieldType;
        try
        {
            using JsonDocument document = JsonDocument.Parse(yieldedJson);
            // A non-object root, a missing type or a non-string type all give null, which falls to
            // the default branch and is ignored rather than rejected.
            yieldType = document.RootElement.ValueKind == JsonValueKind.Object
                && document.RootElement.TryGetProperty("type", out JsonElement typeElement)
                && typeElement.ValueKind == JsonValueKind.String
                    ? typeElement.GetString()
                    : null;
        }
        catch (JsonException ex)
        {
            LogMalformedYield(yieldedJson, ex);
            return;
        }

        // Case labels compare ordinally and case-sensitively, so the strings must match the Python
        // layer exactly.
        switch (yieldType)
        {
            case ProgressType:
                ProcessProgress(yieldedJson);
                break;
            case ErrorType:
                ProcessError(yieldedJson);
                break;
            case ResultType:
                ProcessResult(yieldedJson);
                break;
            default:
                _logger.LogDebug(
                    "[Data Validation Job {JobId}] Ignoring CSnakes yield of type {YieldType}",
                    _context.JobId,
                    yieldType ?? "(none)");
                break;
        }
    }

    /// <summary>
    /// Processes a progress update payload yielded by CSnakes.
    /// </summary>
    /// <param name="progressJson">The JSON payload emitted by the external layer.</param>
    public void ProcessProgress(string progressJson)
    {
        _logger.LogDebug("[Data Validation Job {JobId} | CSnakes progress] {ProgressJson}", _context.JobId, progressJson);

        // A false return means the warning is already logged; a JSON literal null deserializes
        // successfully to null and is handled next.
        if (!TryDeserialize<CSnakesProgressUpdate>(progressJson, out CSnakesProgressUpdate? update))
            return;

        if (update is null)
        {
            _logger.LogWarning("[Data Validation Job {JobId}] Received null progress update from CSnakes", _context.JobId);
            return;
        }

        // Each progress yield is treated as the start of a new table, so every yield advances the
        // counter whether or not it repeats a table.
        UpdateJobState(update);
    }

    private void ProcessError(string errorJson)
    {
        // Malformed or null sentinels leave any earlier sentinel in place.
        if (!TryDeserialize<CSnakesErrorSentinel>(errorJson, out CSnakesErrorSentinel? sentinel) || sentinel is null)
            return;

        if (ErrorSentinel is not null)
            _logger.LogWarning(
                "[Data Validation Job {JobId}] Python generator yielded more than one error. Using the latest.",
                _context.JobId);

        // Last one wins, so a later error replaces an earlier one the caller has not yet read.
        ErrorSentinel = sentinel;

        _logger.LogWarning(
            "[Data Validation Job {JobId}] Data Validation reported {ErrorCode} (trace {TraceId}): {ErrorMessage}",
            _context.JobId,
            sentinel.Code,
            sentinel.TraceId ?? "none",
            sentinel.Message);
    }

    private void ProcessResult(string resultJson)
    {
        // As with errors, a malformed or null result keeps the previously captured result.
        if (!TryDeserialize<CSnakesValidationResult>(resultJson, out CSnakesValidationResult? validationResult)
            || validationResult is null)
            return;

        if (Result is not null)
            _logger.LogWarning(
                "[Data Validation Job {JobId}] Python generator yielded multiple results. Using the latest. This may indicate a Python bug.",
                _context.JobId);

        // Last one wins; the caller only ever sees the final result yielded.
        Result = validationResult;
    }

    /// <summary>
    /// Deserializes a yielded JSON document, logging a warning and returning <c>false</c> when
    /// the content is malformed. A malformed yield must never crash the orchestrator.
    /// </summary>
    private bool TryDeserialize<T>(string json, out T? value) where T : class
    {
        try
        {
            // Returning true with a null value is possible for a literal null, so callers must
            // check the value as well as the return.
            value = JsonSerializer.Deserialize<T>(json, CSnakesJson.ReadOptions);
            return true;
        }
        catch (JsonException ex)
        {
            LogMalformedYield(json, ex);
            value = null;
            return false;
        }
    }

    private void LogMalformedYield(string json, JsonException ex)
    {
        // Only the length and error position are logged, not the payload text, which can be large.
        _logger.LogWarning(
            ex,
            "[Data Validation Job {JobId}] Ignoring malformed CSnakes yield ({YieldLength} chars) at line {LineNumber}, position {BytePosition}: {Reason}",
            _context.JobId,
            json.Length,
            ex.LineNumber,
            ex.BytePositionInLine,
            ex.Message);
    }

    private void UpdateJobState(CSnakesProgressUpdate update)
    {
        _context.ReportProgress(prevState =>
        {
            // The state is cloned because ReportProgress hands in the previous state; mutating it
            // in place would change the published snapshot.
            var newState = prevState.Clone();
            newState.Data.CurrentTable = update.Table;
            // StartedTables grows by one for each table the Python layer starts.
            newState.Data.StartedTables++;

            // (startedTables - 1) = tables that actually completed processing
            //  because startedTables = completed tables + 1
            int completedTables = Math.Max(0, newState.Data.StartedTables - 1);
            // With 10 tables and the 4th just started, completed is 3 and percentage is 0.3; the
            // last table never reaches 1.0 here. TotalTables of zero gives 0 rather than dividing
            // by zero.
            newState.Percentage =
                newState.Data.TotalTables > 0
                    ? (float)completedTables / newState.Data.TotalTables
                    : 0.0f;

            // Capture error message from Python progress callback
            if (!string.IsNullOrEmpty(update.ErrorMessage))
            {
                // An empty message never clears an earlier one, so the last non-empty message
                // persists across later tables.
                newState.Data.ErrorMessage = update.ErrorMessage;
            }

            return newState;
        });
    }

    private readonly JobContext<DataValidationStateData> _context;
    private readonly ILogger _logger;
}

using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// Aggregates code unit outcomes during a conversion run and builds
/// telemetry event payloads with embedded codeUnits and unresolvedObjects lists.
/// </summary>
public class CodeUnitTelemetryEvent
{
    private readonly string _command;
    private readonly long _durationMs;
    private readonly List<object> _codeUnits = new();
    private readonly List<object> _unresolvedObjects = new();
    private readonly string _projectId;
    private readonly string _projectName;
    private int _completedCount;
    private int _failedCount;
    private string? _commandOutcome;
    private string? _errorMessage;

    /// <summary>
    /// Creates a new aggregator for a single job execution.
    /// </summary>
    /// <param name="command">Job type (e.g. "ExecuteAssessment", "ExecuteConversion", "ExecuteProjectValidation").</param>
    /// <param name="durationMs">Total job execution time in milliseconds.</param>
    /// <param name="projectId">Migration project ID.</param>
    /// <param name="projectName">Migration project name.</param>
    public CodeUnitTelemetryEvent(string command, long durationMs, string projectId, string projectName)
    {
        _command = command;
        _durationMs = durationMs;
        _projectId = projectId;
        _projectName = projectName;
    }

    /// <summary>
    /// Adds a code unit's outcome to the aggregation.
    /// </summary>
    /// <param name="cu">The CodeUnit from the registry.</param>
    /// <param name="status">
    /// Outcome status: <see cref="CodeUnitPayloadFields.StatusCompleted"/> or
    /// <see cref="CodeUnitPayloadFields.StatusFailed"/>.
    /// </param>
    /// <param name="name">Object name (populated on failed entries).</param>
    /// <param name="objectType">SQL object type (populated on failed entries).</param>
    public void AddCodeUnit(Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit cu, string status, string? name = null, string? objectType = null)
    {
        _codeUnits.Add(BuildUnitPayload(cu, status, name, objectType));

        // Only the two known status values move a counter; any other string is still listed in
        // codeUnits and counted in totalCodeUnits, so completedCount plus failedCount can be less
        // than the total.
        if (status == CodeUnitPayloadFields.StatusCompleted)
            _completedCount++;
        else if (status == CodeUnitPayloadFields.StatusFailed)
            _failedCount++;
    }

    /// <summary>
    /// Adds an unresolved object entry to the aggregation.
    /// </summary>
    /// <param name="status">Unresolved status code.</param>
    /// <param name="codeUnitId">Code unit ID that references this object.</param>
    /// <param name="name">Object name.</param>
    /// <param name="objectType">SQL object type.</param>
    public void AddUnresolvedObject(string status, string? codeUnitId = null, string? name = null, string? objectType = null)
    {
        // Optional keys are left out rather than written as null or empty, so consumers see a key
        // only when it carries a value.
        var entry = new Dictionary<string, object?> { ["status"] = status };
        if (!string.IsNullOrEmpty(codeUnitId))
            entry["codeUnitId"] = codeUnitId;
        if (!string.IsNullOrEmpty(name))
            entry["name"] = name;
        if (!string.IsNullOrEmpty(objectType))
            entry["objectType"] = objectType;
        _unresolvedObjects.Add(entry);
    }

    /// <summary>
    /// Sets the outcome of the command for telemetry reporting.
    /// </summary>
    /// <param name="outcome">The command outcome.</param>
    /// <param name="errorMessage">Optional error message for failures or cancellations.</param>
    internal void SetCommandOutcome(CommandOutcome outcome, string? errorMessage)
    {
        // ToCamelCaseString throws for any value outside the four defined outcomes, leaving the
        // previous outcome in place.
        _commandOutcome = outcome.ToCamelCaseString();
        // Null and empty messages both become null, so Build omits errorMessage entirely instead
        // of sending an empty string.
        _errorMessage = string.IsNullOrEmpty(errorMessage) ? null : ErrorMessageSanitizer.Sanitize(errorMessage);
    }

    /// <summary>
    /// Builds the telemetry payload(s), ready for <c>AddEvent</c>.
    ///
    /// When the code units exceed <see cref="TelemetryPayloadChunker.DefaultMaxChunkSizeBytes"/>,
    /// returns one entry per chunk. Each chunk contains a subset of the code units populated in
    /// its <c>codeUnits</c> list; non-codeUnit fields (totalCodeUnits, completedCount, etc.) are
    /// repeated in every chunk entry.
    /// Each entry will contain: command, durationMs, executionId, totalCodeUnits,
    /// completedCount, failedCount and codeUnits[]; the first entry also holds unresolvedObjects[] if any.
    /// </summary>
    /// <param name="executionId">UUID string shared by all chunks of this event.</param>
    public List<Dictionary<string, object?>> Build(string? executionId = null)
    {
        // Generated when not supplied so every chunk of this one Build call shares the same id; a
        // second Build call without an id produces a different one.
        executionId ??= System.Guid.NewGuid().ToString();

        // These fields are copied into every chunk, so their size is paid once per chunk against
        // the chunk limit.
        var basePayload = new Dictionary<string, object?>
        {
            ["command"] = _command,
            ["durationMs"] = _durationMs,
            ["executionId"] = executionId,
            ["totalCodeUnits"] = _codeUnits.Count,
            ["completedCount"] = _completedCount,
            ["failedCount"] = _failedCount,
            ["totalUnresolvedObjects"] = _unresolvedObjects.Count,
            ["projectId"] = _projectId,
            ["projectName"] = _projectName,
            ["commandOutcome"] = _commandOutcome ?? "",
        };

        if (!string.IsNullOrEmpty(_errorMessage))
            basePayload["errorMessage"] = _errorMessage;

        // The chunker always returns at least one chunk, even with no code units, so payloads[0]
        // below always exists.
        var payloads = TelemetryPayloadChunker.CreateChunkedPayloads(basePayload, _codeUnits);

        // Attach unresolvedObjects only to the first chunk to avoid duplicate data.
        if (_unresolvedObjects.Count > 0)
            payloads[0]["unresolvedObjects"] = _unresolvedObjects;

        // unresolvedObjects is added after chunk sizes were measured, so the first chunk can
        // exceed the size limit by that list's serialized size.
        return payloads;
    }

    /// <summary>
    /// The issues list is projected to anonymous objects holding only code and count.
    /// </summary>
    private static Dictionary<string, object?> BuildUnitPayload(
        Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit cu,
        string status,
        string? name,
        string? objectType)
    {
        var payload = new Dictionary<string, object?>
        {
            ["codeUnitId"] = cu.Id ?? "",
            ["status"] = status,
            // Emit empty string when Planning or Wave is missing — never 0, which is a valid real wave number.
            ["wave"] = cu.Planning?.Wave as object ?? "",
        };

        if (!string.IsNullOrEmpty(name))
            payload["name"] = name;
        if (!string.IsNullOrEmpty(objectType))
            payload["objectType"] = objectType;

        if (cu.Issues is not null)
            payload["issues"] = cu.Issues
                .Select(i => new { code = i.Code, count = i.Count })
                .ToList();

        return payload;
    }
}

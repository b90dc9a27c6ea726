/*
 * Collects the per-code-unit outcomes of one command run and sends them as codeUnitCommandExecuted
 * telemetry. The factory builds each emitter with the command, duration, project and a tracking
 * start time, and all of these go into one CodeUnitTelemetryEvent. Callers add code units
 * directly, by registry lookup, or by scanning the registry for units updated since the tracking
 * time. They then call Emit once the outcome is known. Emit records the outcome and sends each
 * payload the event builds as a separate telemetry event.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

public class CodeUnitTelemetryEmitter
{
    private readonly ITelemetryService _telemetryService;
    private readonly ILogger _logger;
    private readonly string _projectRoot;
    /// <summary>
    /// This bounds the registry queries: only code units whose updatedAt is at or after this time
    /// count as touched by the command.
    /// </summary>
    private readonly DateTimeOffset _trackingSince;
    private readonly CodeUnitTelemetryEvent _event;

    public CodeUnitTelemetryEmitter(
        ITelemetryService telemetryService,
        ILogger logger,
        string projectRoot,
        string command,
        long durationMs,
        string projectId,
        string projectName,
        DateTimeOffset trackingSince)
    {
        _telemetryService = telemetryService;
        _logger = logger;
        _projectRoot = projectRoot;
        _trackingSince = trackingSince;
        _event = new CodeUnitTelemetryEvent(command, durationMs, projectId, projectName);
    }

    public void AddCodeUnit(CodeUnit cu, string status, string? name = null, string? objectType = null)
        => _event.AddCodeUnit(cu, status, name, objectType);

    public void AddUnresolvedObject(string status, string? codeUnitId = null, string? name = null, string? objectType = null)
        => _event.AddUnresolvedObject(status, codeUnitId, name, objectType);

    /// <summary>
    /// The outcome is set before Build, so every payload built afterwards carries it; each payload
    /// becomes its own TrackEvent call under the same event name.
    /// </summary>
    public void Emit(CommandOutcome outcome, string? errorMessage = null)
    {
        _event.SetCommandOutcome(outcome, errorMessage);
        foreach (var payload in _event.Build(null))
        {
            _telemetryService.TrackEvent(CodeUnitPayloadFields.EventName, payload);
        }
    }

    /// <summary>
    /// The O format gives the round-trip ISO 8601 form with its offset, so the updatedAt comparison
    /// keeps sub-second precision.
    /// </summary>
    public Result<IReadOnlyList<CodeUnit>> FindUpdatedCodeUnits(ICodeUnitRegistryProvider provider)
        => provider.FindAll(_projectRoot, new FindOptions { Filter = $"updatedAt >= '{_trackingSince:O}'" });

    /// <summary>
    /// Returns an empty dictionary when the query fails or has no data, so later lookups fall back
    /// to unresolved entries; units without an Id are skipped, and ToDictionary throws if two units
    /// share an Id.
    /// </summary>
    public Dictionary<string, CodeUnit> BuildRegistryLookup(ICodeUnitRegistryProvider provider)
    {
        var findResult = FindUpdatedCodeUnits(provider);
        if (!findResult.Ok || findResult.Data == null)
        {
            _logger.LogWarning("Failed to load code units for telemetry registry lookup: {Error}",
                findResult.Error?.Message);
            return new Dictionary<string, CodeUnit>();
        }

        return findResult.Data
            .Where(cu => cu.Id != null)
            .ToDictionary(cu => cu.Id!, cu => cu);
    }

    /// <summary>
    /// An id missing from the lookup is still reported, as an unresolved object carrying the id and
    /// status.
    /// </summary>
    public void AddFromRegistryOrUnresolved(
        string codeUnitId,
        string status,
        Dictionary<string, CodeUnit> registryLookup)
    {
        if (registryLookup.TryGetValue(codeUnitId, out var cu))
        {
            _event.AddCodeUnit(cu, status);
        }
        else
        {
            _logger.LogWarning("Code unit {CodeUnitId} not found in registry during telemetry emission", codeUnitId);
            _event.AddUnresolvedObject(status, codeUnitId);
        }
    }

    /// <summary>
    /// Populate code units from the registry, using a provider-specific function to resolve each code unit's status.
    /// </summary>
    /// <param name="provider">SnowConvert core provider to fetch code units from.</param>
    /// <param name="resolveStatus">
    /// Given a code unit from the registry, returns the status string to use (e.g. "Completed", "Failed", or "Unknown").
    /// </param>
    public void PopulateFromRegistry(ICodeUnitRegistryProvider provider, Func<CodeUnit, string> resolveStatus)
    {
        var findResult = FindUpdatedCodeUnits(provider);

        // On a failed query the method only logs and returns, and no registry units are added.
        if (!findResult.Ok || findResult.Data == null)
        {
            _logger.LogWarning("Failed to load code units for telemetry population: {Error}", findResult.Error?.Message);
            return;
        }
        foreach (var cu in findResult.Data)
        {
            var status = resolveStatus(cu);
            // The unit is still added with the Unknown status after the warning.
            if (status == CodeUnitPayloadFields.StatusUnknown)
            {
                _logger.LogWarning("Code unit {CodeUnitId} has no status after command completed — reporting as Unknown", cu.Id);
            }
            _event.AddCodeUnit(cu, status);
        }
    }
}

/// <summary>
/// Each emitter gets its own typed logger, while all emitters share one telemetry service.
/// </summary>
public class CodeUnitTelemetryEmitterFactory : ICodeUnitTelemetryEmitterFactory
{
    private readonly ITelemetryService _telemetryService;
    private readonly ILoggerFactory _loggerFactory;

    public CodeUnitTelemetryEmitterFactory(ITelemetryService telemetryService, ILoggerFactory loggerFactory)
    {
        _telemetryService = telemetryService;
        _loggerFactory = loggerFactory;
    }

    public CodeUnitTelemetryEmitter Create(
        string projectRoot,
        string command,
        long durationMs,
        string projectId,
        string projectName,
        DateTimeOffset trackingSince)
        => new(
            _telemetryService,
            _loggerFactory.CreateLogger<CodeUnitTelemetryEmitter>(),
            projectRoot,
            command,
            durationMs,
            projectId,
            projectName,
            trackingSince);
}

using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Constants;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Cross-cutting helpers for the InfPc variable definition sources and reference
/// extractors that don't have a cleaner home in a per-component visitor.
/// </summary>
public static class InfPcVariableDefinitionSourceUtilities
{
    /// <summary>
    /// Placeholder name used in variable ids when the workflow or session is absent, so the dotted
    /// id keeps all five segments.
    /// </summary>
    public const string UnknownValue = "unknown";

    /// <summary>The only database type InfPC permits for Mapping Parameters and Variables.</summary>
    public const string DateTimeDataType = "date/time";

    /// <summary>Informatica task-type literal for a <c>&lt;TASK TYPE="Session"&gt;</c> element.</summary>
    public const string SessionTaskType = "Session";

    /// <summary>Informatica task-type literal for a <c>&lt;TASK TYPE="Worklet"&gt;</c> element.</summary>
    public const string WorkletTaskType = "Worklet";

    /// <summary>
    /// Shared singleton mapper; every source maps declared dtypes to warehouse types through this
    /// one instance.
    /// </summary>
    public static InfPcToSnowflakeTypeMapper TypeMapper => InfPcToSnowflakeTypeMapper.Instance;

    /// <summary>
    /// Null becomes an empty string, so callers can interpolate the result into ids without null
    /// checks.
    /// </summary>
    public static string Clean(string? input) => input?.Trim() ?? string.Empty;

    /// <summary>
    /// Looks up the canonical default for a declared dtype. Returns <c>true</c> when the dtype
    /// is recognised, letting callers distinguish "no declaration" from "declared with a supported type".
    /// </summary>
    public static bool TryGetTypeDefault(string? dataType, [NotNullWhen(true)] out string? value) =>
        InfPcVariableTypeDefaults.TryGetTypeDefault(dataType, out value);

    /// <summary>
    /// Resolves the persisted fallback for an Informatica variable. Uses the
    /// explicit declared value when present; otherwise falls back to the
    /// canonical per-dtype default. <c>date/time</c> literals are normalized
    /// to <c>yyyy-MM-dd HH:mm:ss.ffffff</c> so the emitted <c>state.json</c> and
    /// downstream <c>Convert.ToDateTime</c> read the same shape regardless of the
    /// input format (declared value or dtype default).
    /// </summary>
    public static string GetDefaultValue(string? rawValue, string? dataType, ILogger logger)
    {
        // The return value is ignored; typeDefault stays null for an unrecognised dtype, which
        // then resolves to an empty string below.
        TryGetTypeDefault(dataType, out var typeDefault);
        // A whitespace-only declared value counts as absent, so the dtype default replaces it.
        var resolved = string.IsNullOrWhiteSpace(rawValue) ? typeDefault ?? string.Empty : rawValue;
        // Only date/time values are reformatted; every other dtype, and an empty date/time result,
        // is returned as resolved.
        if (
            !string.Equals(dataType, DateTimeDataType, StringComparison.OrdinalIgnoreCase)
            || string.IsNullOrWhiteSpace(resolved)
        )
        {
            return resolved;
        }
        // Parsing is exact and invariant-culture, so a literal matching none of the listed input
        // formats falls through to the warning rather than being guessed.
        if (
            DateTime.TryParseExact(
                resolved,
                InfPcDateTimeFormatConstants.InputFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var parsed
            )
        )
        {
            // Six fractional digits keep microseconds, for example a parsed 2020-01-02 03:04:05
            // becomes "2020-01-02 03:04:05.000000".
            return parsed.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
        }

        logger.LogWarning(
            "InfPc date/time literal '{RawValue}' did not match any known input format ({Formats}); "
                + "passing through unchanged. Downstream Convert.ToDateTime may throw FormatException.",
            resolved,
            string.Join(", ", InfPcDateTimeFormatConstants.InputFormats)
        );
        // Unparseable literals are kept verbatim rather than dropped, so the declared value is not
        // lost.
        return resolved;
    }

    /// <summary>
    /// Builds the <see cref="EtlVariableDefinition.Id"/> for a mapping-scoped
    /// variable. <paramref name="instanceName"/> is the Session / TaskInstance
    /// / Worklet instance name; when null, falls back to
    /// <see cref="InfPcSession.Name"/>.
    /// </summary>
    public static string BuildMappingVariableId(
        string? fileName,
        InfPcWorkflow? workflow,
        InfPcSession? session,
        string? mappingName,
        string? variableName,
        string? instanceName = null
    )
    {
        // Shape is file.workflow.instance.mapping.variable; a missing workflow or session yields
        // the "unknown" segment, not an empty one.
        var workflowName = Clean(workflow?.Name.Value.AsString() ?? UnknownValue);
        // An explicit instance name is used as given, without trimming, while the session fallback
        // is trimmed.
        var instance = instanceName ?? Clean(session?.Name.Value.AsString() ?? UnknownValue);
        return $"{fileName}.{workflowName}.{instance}.{Clean(mappingName)}.{Clean(variableName)}";
    }

    /// <summary>
    /// Single-element ScopeHierarchy for every mapping-scoped variable.
    /// </summary>
    public static string[] BuildMappingScopeHierarchy(string? mappingName) => [Clean(mappingName)];

    /// <summary>
    /// Resolves the owner runtime scope (workflow, instance) and the scope string
    /// used by every variable the mapping owns: the scope chain joined by <c>_</c>,
    /// or <c>{Wf}_{Instance}</c> when no chain is given.
    /// </summary>
    public static (string WorkflowName, string Scope) ResolveRuntimeScope(
        InfPcWorkflow? workflow,
        InfPcSession? session,
        string? instanceName,
        string[]? scopeChain
    )
    {
        // Unlike the id builder, a missing workflow name here becomes empty rather than "unknown".
        var workflowName = Clean(workflow?.Name.Value.AsString() ?? string.Empty);
        if (scopeChain is { Length: > 0 })
        {
            // A non-empty scope chain overrides the workflow name with its first element.
            workflowName = scopeChain[0];
        }

        var instance = instanceName ?? Clean(session?.Name.Value.AsString() ?? string.Empty);
        var scope = workflowName + "_" + instance;
        // Any non-null chain replaces the default scope, even an empty one, which yields an empty
        // scope string while the workflow name keeps the cleaned value.
        if (scopeChain != null)
        {
            scope = string.Join("_", scopeChain);
        }

        return (workflowName, scope);
    }

    /// <summary>
    /// Locates a sibling <see cref="InfPcWorklet"/> by its definition name
    /// within the folder that declares it. Used when resolving
    /// <c>TASK TYPE="Worklet"</c> task-instances to the nested body for
    /// transitive mapping/worklet discovery.
    /// </summary>
    public static InfPcWorklet? FindWorkletByName(InfPcFolder folder, string definitionName) =>
        folder.Worklets?.FirstOrDefault(candidate =>
            string.Equals(Clean(candidate.Name.Value.AsString()), definitionName, StringComparison.OrdinalIgnoreCase)
        );
}

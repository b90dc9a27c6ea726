using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Reserves the deterministic DBT model/CTE base name for a transformation inside one consolidated
/// mapping, suffixing the *base* name (e.g. <c>NAME_2</c>, <c>NAME_3</c>) when two
/// transformations would otherwise collide.
/// </summary>
public sealed class InfPcConsolidatedModelNameRegistry
{
    /// <summary>
    /// Identity includes the mapping, so the same transformation id in two mappings gets separate
    /// allocations within one registry.
    /// </summary>
    private readonly record struct ModelIdentity(
        string MappingName,
        string TransformationId,
        string CandidateBaseName,
        ReferencedModelKind ModelKind);

    private readonly Dictionary<ModelIdentity, string> allocatedBaseNames = new();
    /// <summary>
    /// Case-insensitive, so formatted names differing only in case are treated as a collision.
    /// </summary>
    private readonly HashSet<string> usedFormattedNames = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Resolves the base model name for one reference. The same (mapping, transformation id,
    /// candidate base name, model kind) is handed the same result on repeat calls.
    ///
    /// The collision check runs against the *formatted* name (via
    /// <see cref="DbtModelNameFormatter"/>), not the raw base, so two bases that collapse to the
    /// same formatted name are never both reserved.
    /// </summary>
    public string Resolve(string mappingName, string transformationId, string candidateBaseName, ReferencedModelKind modelKind, out bool renamed)
    {
        renamed = false;

        var key = new ModelIdentity(mappingName, transformationId, candidateBaseName, modelKind);
        // A repeat call returns the cached name and leaves renamed false, even when that name was
        // suffixed.
        if (allocatedBaseNames.TryGetValue(key, out var existing))
        {
            return existing;
        }

        var allocated = candidateBaseName;
        // Suffixes start at _2; for example, if NAME is taken and NAME_2 is free, the result is
        // NAME_2.
        var suffix = 1;
        // Always terminates, because each iteration tries a new suffix and the set is finite.
        while (usedFormattedNames.Contains(DbtModelNameFormatter.FormatModelName(allocated, modelKind)))
        {
            suffix++;
            allocated = $"{candidateBaseName}_{suffix}";
        }

        allocatedBaseNames[key] = allocated;
        // The formatted name is reserved, not the base, so later candidates collide on what is
        // actually emitted.
        usedFormattedNames.Add(DbtModelNameFormatter.FormatModelName(allocated, modelKind));
        renamed = !string.Equals(candidateBaseName, allocated, StringComparison.Ordinal);
        return allocated;
    }
}

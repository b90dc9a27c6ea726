/*
 * Allocates dbt model base names so that, within one instance, no two allocations share a
 * formatted model name for any kind they request. Repeated requests with the same identity return
 * the earlier answer, so the results depend on call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Deterministically reserves logical source models for a fixed package and
/// consolidated-task traversal. The physical dbt names are always derived from
/// <see cref="DbtModelNameFormatter.FormatModelName(string, ReferencedModelKind)"/>.
/// </summary>
public sealed class SsisConsolidatedModelNameRegistry
{
    /// <summary>
    /// Holds each identity's allocated name, so repeat calls are answered from here whatever kinds
    /// they pass.
    /// </summary>
    private readonly Dictionary<ModelIdentity, string> allocatedBaseNames = new();
    /// <summary>
    /// Every formatted name (base name plus kind) reserved so far, compared case-sensitively.
    /// </summary>
    private readonly HashSet<string> usedFormattedNames = new(StringComparer.Ordinal);

    public string Resolve(
        string dataFlowName,
        string transformationId,
        string candidateBaseName,
        params ReferencedModelKind[] modelKinds)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(dataFlowName);
        ArgumentException.ThrowIfNullOrWhiteSpace(transformationId);
        ArgumentException.ThrowIfNullOrWhiteSpace(candidateBaseName);
        ArgumentNullException.ThrowIfNull(modelKinds);
        if (modelKinds.Length == 0)
        {
            throw new ArgumentException("At least one model kind is required.", nameof(modelKinds));
        }

        var identity = new ModelIdentity(dataFlowName, transformationId, candidateBaseName);
        // A repeat returns the stored name without reserving formatted names for any new kinds in
        // this call.
        if (allocatedBaseNames.TryGetValue(identity, out var baseName))
        {
            return baseName;
        }

        // The first retry is "_2": candidate "orders" goes to "orders_2", then "orders_3", until
        // no kind's formatted name is taken.
        var suffix = 1;
        baseName = candidateBaseName;
        while (HasFormattedNameClash(baseName, modelKinds, usedFormattedNames))
        {
            suffix++;
            baseName = $"{candidateBaseName}_{suffix}";
        }

        allocatedBaseNames.Add(identity, baseName);
        // All requested kinds are reserved, not only the ones that were checked for a clash.
        foreach (var modelKind in modelKinds)
        {
            usedFormattedNames.Add(DbtModelNameFormatter.FormatModelName(baseName, modelKind));
        }

        return baseName;
    }

    private static bool HasFormattedNameClash(
        string baseName,
        IEnumerable<ReferencedModelKind> modelKinds,
        IReadOnlySet<string> usedFormattedNames)
    {
        return modelKinds
            .Select(modelKind => DbtModelNameFormatter.FormatModelName(baseName, modelKind))
            .Any(usedFormattedNames.Contains);
    }

    /// <summary>
    /// The candidate name is part of the identity, so one transformation asking with two candidates
    /// gets two allocations.
    /// </summary>
    private readonly record struct ModelIdentity(
        string DataFlowName,
        string TransformationId,
        string CandidateBaseName);
}

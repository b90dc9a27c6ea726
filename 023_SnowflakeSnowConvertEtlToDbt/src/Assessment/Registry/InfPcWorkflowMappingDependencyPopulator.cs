using Miberia.Snow.Assessment;

using Microsoft.Extensions.Logging;

using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Final InfPc relation phase of Parse-and-Assess (§6.3.x): after the workflow and mapping
/// upserts both exist, build the workflow → mapping ROOT edges, resolved by exact mapping
/// NAME over the batch's mapping units, unmatched references recorded unit-free with
/// <c>IsMissing</c>, and merge in the SQL lineage of the workflow units. The edge list is
/// a stable full replacement.
///
/// <para>Unit-level only — this populator never populates the missing-references section;
/// names that resolve to nothing surface as unit-free <c>IsMissing</c> dependencies (the
/// documented v1 gap, spec §6.11). Separated from <see cref="InfPcRegistryParseAndAssess"/>
/// so the wiring is locatable/reviewable in isolation.</para>
/// </summary>
internal static class InfPcWorkflowMappingDependencyPopulator
{
    /// <param name="ops">Registry wrapper (cache already loaded by the caller).</param>
    /// <param name="workflows">The whole InfPc inventory lists — <c>MappingRefs</c> per workflow.</param>
    /// <param name="workflowUnits">Registered workflow units with their source paths.</param>
    /// <param name="mappingUnits">Registered mapping units (ids + source fqnames).</param>
    /// <param name="referenceCalculator">
    /// Live parse graph; its lineage is merged into the workflow updates — strictly
    /// additive, dedup-keyed on Id.
    /// </param>
    public static void Populate(
        RegistryOperations ops,
        IReadOnlyDictionary<string, InfPcWorkflowMetadata> workflows,
        IReadOnlyList<(string RelativeFilePath, CodeUnit Unit)> workflowUnits,
        IReadOnlyList<CodeUnit> mappingUnits,
        IObjectReferenceCalculator referenceCalculator,
        Microsoft.Extensions.Logging.ILogger logger)
    {
        var registry = ops.Registry;
        // With no registry or no workflows there is nothing to relink, and stored dependencies are
        // left as they are.
        if (registry == null || workflows.Count == 0)
        {
            return;
        }

        // Workflow paths are matched case-insensitively; ids exactly.
        var workflowIdByPath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var unitByWorkflowId = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var (path, unit) in workflowUnits)
        {
            if (!string.IsNullOrEmpty(unit.Id))
            {
                // A later entry with the same path, compared case-insensitively, overwrites the
                // earlier one.
                workflowIdByPath[path] = unit.Id!;
                unitByWorkflowId[unit.Id!] = unit;
            }
        }

        var mappingIdByName = InfPcWorkflowMappingDependencyBuilder.BuildMappingIdIndex(mappingUnits, logger);
        var relations = InfPcWorkflowMappingDependencyBuilder.Build(workflows, workflowIdByPath, mappingIdByName);

        // Session-lineage ROOT deps per workflow unit; merged below into the workflow →
        // mapping edge update of each workflow via AppendDistinct.
        var sessionLineageByWorkflowId = BuildSessionLineage(ops, workflowUnits, referenceCalculator);

        // Returning here issues no write at all, so existing dependencies are kept rather than
        // cleared.
        if (relations.Count == 0 && sessionLineageByWorkflowId.Count == 0)
        {
            return;
        }

        var updates = new List<(string Id, IDictionary<string, object?> Updates)>();
        var updatedIds = new HashSet<string>(StringComparer.Ordinal);
        foreach (var (workflowId, dependsOn) in relations)
        {
            // Mapping edges come first; lineage is only appended after them, so a lineage dep
            // whose id matches an edge is dropped.
            var merged = new List<Dependency>(dependsOn);
            if (unitByWorkflowId.TryGetValue(workflowId, out var unit) &&
                sessionLineageByWorkflowId.TryGetValue(unit, out var sessionDeps))
            {
                AppendDistinct(merged, sessionDeps);
            }

            // The update replaces the whole dependencies value, so it must carry both edges and
            // lineage. Writing them separately would overwrite one with the other.
            updates.Add((workflowId, DependencyUpdate(merged)));
            updatedIds.Add(workflowId);
        }

        // Units with session lineage but WITHOUT a workflow edge still get their lineage.
        foreach (var (unit, sessionDeps) in sessionLineageByWorkflowId)
        {
            if (!string.IsNullOrEmpty(unit.Id) && !updatedIds.Contains(unit.Id!))
            {
                updates.Add((unit.Id!, DependencyUpdate(sessionDeps)));
            }
        }

        if (updates.Count == 0)
        {
            return;
        }

        // NoChecksum writes: only dependencies change, not the source content that the checksum
        // covers.
        registry.UpdateBatch(updates, RegistryWriteOptions.NoChecksumOptions);
    }

    /// <summary>
    /// Resolves the lineage of the workflow units through the shared
    /// <see cref="EtlRootDependencyBuilder"/> over the parse graph's references (missing
    /// references excluded), grouped per workflow unit.
    /// </summary>
    private static IReadOnlyDictionary<CodeUnit, IReadOnlyList<Dependency>> BuildSessionLineage(
        RegistryOperations ops,
        IReadOnlyList<(string RelativeFilePath, CodeUnit Unit)> workflowUnits,
        IObjectReferenceCalculator referenceCalculator)
    {
        var sourceUnits = new List<CodeUnit>(workflowUnits.Count);
        foreach (var (_, unit) in workflowUnits)
        {
            sourceUnits.Add(unit);
        }

        // SESSION → MAPPING EXECUTE relations are left out: the workflow → mapping edge
        // already carries them.
        var references = referenceCalculator.GetObjectReferences()
            .Where(reference => !IsSessionToMappingExecute(reference))
            .ToList();
        
        return EtlRootDependencyBuilder.Build(
            sourceUnits, references, ops.FindExistingTolerant, ops.NameComparer);
    }

    private static bool IsSessionToMappingExecute(Reference reference)
    {
        // Exact ordinal comparisons on the relation type and the referenced element type.
        return string.Equals(reference.RelationType, "EXECUTE", StringComparison.Ordinal) &&
               string.Equals(reference.ReferencedElementType, "INFA MAPPING", StringComparison.Ordinal);
    }

    private static void AppendDistinct(List<Dependency> target, IReadOnlyList<Dependency> additions)
    {
        foreach (var addition in additions)
        {
            // Deps with a null id are always appended, since there is no id to dedupe on. Multiple
            // missing deps therefore all survive.
            if (addition.Id == null || !target.Any(existing => existing.Id == addition.Id))
            {
                target.Add(addition);
            }
        }
    }

    private static Dictionary<string, object?> DependencyUpdate(IReadOnlyList<Dependency> dependsOn)
    {
        return new Dictionary<string, object?>
        {
            ["dependencies"] = new Dependencies { DependsOn = new List<Dependency>(dependsOn) },
        };
    }
}

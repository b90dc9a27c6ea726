using Microsoft.Extensions.Logging;

using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Pure planning for the v1 InfPc "workflow → mapping" edge: for every inventoried
/// workflow, turn each of its <see cref="InfPcWorkflowMetadata.MappingRefs"/> name
/// (SESSION → MAPPINGNAME, the Informatica "Execute" relationship) into a ROOT
/// <see cref="Dependency"/> on the resolved mapping unit id — or, when the name resolves to
/// no unit in the current batch, a unit-free dependency flagged <c>IsMissing</c>.
///
/// <para>Unit-level only: mapping units are registry entries from the workspace scan, this
/// builder never populates the missing-references section. Separated from the registry
/// wiring so the resolution rules are unit-testable without a registry.</para>
/// </summary>
public static class InfPcWorkflowMappingDependencyBuilder
{
    /// <summary>
    /// One relation type value (exact <c>"MAPPING"</c>) tags every InfPc workflow → mapping
    /// edge, resolved or missing: the Informatica "Execute" relationship (a workflow launches
    /// its mappings). Navigation resolves deps per listed relation_type, so an empty list
    /// would leave the edge inert.
    /// </summary>
    public const string WorkflowToMappingRelation = "MAPPING";

    public static IReadOnlyList<(string WorkflowId, IReadOnlyList<Dependency> DependsOn)> Build(
        IReadOnlyDictionary<string, InfPcWorkflowMetadata> workflows,
        IReadOnlyDictionary<string, string> workflowIdByPath,
        IReadOnlyDictionary<string, string> mappingIdByName)
    {
        var result = new List<(string WorkflowId, IReadOnlyList<Dependency> DependsOn)>();

        foreach (var workflow in workflows.Values)
        {
            // No id = no registry entry for this workflow — nothing to relink.
            if (!workflowIdByPath.TryGetValue(workflow.RelativeFilePath, out var workflowId) ||
                string.IsNullOrEmpty(workflowId))
            {
                continue;
            }

            var mappingRefs = workflow.MappingRefs;
            // Skipping, rather than emitting an empty list, avoids an update that would wipe
            // stored deps.
            if (mappingRefs.Count == 0)
            {
                // No Execute mapping edge: the build emits no active write for this
                // workflow, so stored mapping deps stay untouched.
                continue;
            }

            var dependencies = new List<Dependency>(mappingRefs.Count);
            foreach (var mappingName in mappingRefs)
            {
                // An unmatched name leaves mappingId null. Every listed name, even a repeated one,
                // yields one dependency, so duplicates in MappingRefs produce duplicate edges.
                mappingIdByName.TryGetValue(mappingName, out var mappingId);
                dependencies.Add(new Dependency
                {
                    Id = mappingId, // null when unmatched (IsMissing edge)
                    IsMissing = string.IsNullOrEmpty(mappingId),
                    RelationTypes = new List<string> { WorkflowToMappingRelation },
                });
            }

            result.Add((workflowId, dependencies));
        }

        return result;
    }

    /// <summary>
    /// Mapping name → registry id index over the batch's mapping units (source name =
    /// mapping fqname). Duplicate names are tolerated defensively: the first
    /// deterministic (path-sorted) unit wins, with a warning naming the ambiguity.
    /// </summary>
    public static IReadOnlyDictionary<string, string> BuildMappingIdIndex(
        IReadOnlyList<CodeUnit> mappingUnits,
        Microsoft.Extensions.Logging.ILogger logger)
    {
        // Names match case-insensitively, so "M_Load" and "m_load" count as the same mapping and
        // trigger the duplicate warning.
        var byName = new Dictionary<string, (string Id, string Path)>(StringComparer.OrdinalIgnoreCase);
        foreach (var unit in mappingUnits
                     .Where(u => !string.IsNullOrEmpty(u.Id) && !string.IsNullOrEmpty(u.Source?.Name))
                     .OrderBy(u => u.Files?.Source?.Path ?? string.Empty, StringComparer.Ordinal))
        {
            var name = unit.Source!.Name!; // guarded non-null by the Where clause
            var path = unit.Files?.Source?.Path ?? string.Empty;
            if (byName.TryGetValue(name, out var kept))
            {
                logger.LogWarning(
                    "[CUR-INFPC] Mapping name '{Name}' is shared by units at '{KeptPath}' and '{DroppedPath}'; the workflow-to-mapping edge resolves to the first by path.",
                    name,
                    kept.Path,
                    path);
                // The later unit is dropped from the index only; its registry entry stays.
                continue;
            }

            byName[name] = (unit.Id!, path);
        }

        return byName.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Id, StringComparer.OrdinalIgnoreCase);
    }
}

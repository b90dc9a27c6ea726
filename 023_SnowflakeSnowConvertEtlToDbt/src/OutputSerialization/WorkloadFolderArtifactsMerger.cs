/*
 * Combines an earlier merged result for one workload folder with newly generated mapping
 * artifacts, variables and package references into a fresh WorkloadPackageArtifacts labelled with
 * "folder" and "mapping". A new mapping replaces an existing one of the same name, and a mapping
 * flagged as an override gets an extra location override artifact. Variables and references are
 * deduplicated and sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>
/// Merges generated contents for one consolidated workload folder boundary.
/// </summary>
public static class WorkloadFolderArtifactsMerger
{
    public static WorkloadPackageArtifacts Merge(
        WorkloadPackageArtifacts? existing,
        string folderName,
        IEnumerable<KeyValuePair<string, EtlDbtProjectContents>> artifactsByMapping,
        IEnumerable<EtlVariableDefinition> variables,
        IEnumerable<string> packageReferences,
        IEnumerable<KeyValuePair<string, MappingLocationOverrideMetadata>>? overrideMetadataByMapping)
    {
        // Ignore-case keys merge "Orders" and "ORDERS" into one entry and keep the output in a
        // stable alphabetical order.
        var mappings = new SortedDictionary<string, WorkloadDataFlowArtifacts>(StringComparer.OrdinalIgnoreCase);
        foreach (var (mappingName, mapping) in existing?.ArtifactsByDataFlow ?? new Dictionary<string, WorkloadDataFlowArtifacts>())
        {
            mappings[mappingName] = mapping;
        }

        Dictionary<string, MappingLocationOverrideMetadata> overrideMetadata = overrideMetadataByMapping?
            .ToDictionary(entry => entry.Key, entry => entry.Value, StringComparer.OrdinalIgnoreCase)
            ?? [];
        foreach (var (mappingName, mapping) in artifactsByMapping)
        {
            var dbtArtifacts = mapping.DbtArtifacts;
            // Only mappings whose metadata is present and has IsOverrideMapping set get the extra
            // artifact; all others keep their list as is.
            if (overrideMetadata.TryGetValue(mappingName, out var overrideMetadataForMapping) &&
                overrideMetadataForMapping.IsOverrideMapping)
            {
                // Copying into a new list leaves the incoming artifact sequence unchanged.
                var withOverrideArtifact = new List<IDbtArtifact>();
                withOverrideArtifact.AddRange(dbtArtifacts);
                withOverrideArtifact.Add(new MappingLocationOverrideArtifact(mappingName, overrideMetadataForMapping));
                dbtArtifacts = withOverrideArtifact;
            }

            mappings[mappingName] = new WorkloadDataFlowArtifacts(
                dbtArtifacts,
                mapping.MartsOnSchemaChange);
        }

        var mergedVariables = new Dictionary<string, EtlVariableDefinition>(StringComparer.Ordinal);
        foreach (var variable in (existing?.Variables ?? []).Concat(variables))
        {
            // Existing variables are enumerated first, so a new definition with the same
            // case-sensitive ConstantReference replaces the older one.
            mergedVariables[variable.ConstantReference] = variable;
        }

        // Existing ["b","A"] plus new ["a"] gives ["A","b"]: Distinct keeps the first "A" seen,
        // then the sort ignores case.
        var mergedReferences = (existing?.PackageReferences ?? [])
            .Concat(packageReferences)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(reference => reference, StringComparer.OrdinalIgnoreCase)
            .ToList();

        return new WorkloadPackageArtifacts(
            folderName,
            mappings,
            mergedVariables.Values.OrderBy(variable => variable.ConstantReference, StringComparer.Ordinal).ToList(),
            mergedReferences,
            "folder",
            "mapping");
    }
}

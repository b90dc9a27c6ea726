/*
 * Turns each data flow's dbt artifacts into project-variable defaults and one override source
 * spec. BuildProjectVariables walks the data flows that have a binding and yields the
 * location-override variable defaults of each override-mapping artifact. TryWriteSourceSpec merges
 * the location-override metadata of all artifacts and passes the result to the injected writer. It
 * returns false, writing nothing, when the merge yields null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// INFAPC session-override adapter: builds project-variable defaults for the
/// location-override mappings of each bound data flow and writes the single
/// override source spec (<see cref="MappingLocationOverrideArtifact"/> metadata
/// merged across data flows).
/// </summary>
[Export(typeof(IWorkloadSessionOverrides))]
public class InfPcWorkloadSessionOverrides : IWorkloadSessionOverrides
{
    private readonly IDbtSourceSpecWriter sourceSpecWriter;

    [ImportingConstructor]
    public InfPcWorkloadSessionOverrides(IDbtSourceSpecWriter sourceSpecWriter)
    {
        this.sourceSpecWriter = sourceSpecWriter;
    }

    /// <summary>
    /// The results are produced by an iterator, so no defaults are built until the caller
    /// enumerates them.
    /// </summary>
    public IEnumerable<EtlVariableDefinition> BuildProjectVariables(
        IReadOnlyDictionary<string, IReadOnlyList<IDbtArtifact>> artifactsByDataFlow,
        IReadOnlyDictionary<string, DbtBindingResolution> bindingsByDataFlow)
    {
        foreach (var (dataFlowName, artifacts) in artifactsByDataFlow)
        {
            // The variable defaults are built from the binding, so a data flow with no binding
            // resolution is skipped.
            if (!bindingsByDataFlow.TryGetValue(dataFlowName, out var binding))
            {
                continue;
            }

            foreach (var metadata in artifacts.OfType<MappingLocationOverrideArtifact>())
            {
                // Artifacts whose metadata is not marked as an override mapping add no variables.
                if (!metadata.Metadata.IsOverrideMapping)
                {
                    continue;
                }

                foreach (var defaultDefinition in DbtProjectGenerator.BuildLocationOverrideVarDefaults(
                             metadata.Metadata, binding))
                {
                    yield return defaultDefinition;
                }
            }
        }
    }

    public bool TryWriteSourceSpec(
        IEnumerable<IDbtArtifact> artifacts,
        IEnumerable<DbtSourceEntry> sources,
        string outputPath,
        DbtBindingResolution binding)
    {
        var metadata = MappingLocationOverrideMetadataMerger.Merge(
            artifacts.OfType<MappingLocationOverrideArtifact>().Select(overrideArtifact => overrideArtifact.Metadata));
        // A null merge result means there is nothing to write, and false tells the caller that no
        // spec was written.
        if (metadata is null)
        {
            return false;
        }

        sourceSpecWriter.WriteOverrideSourceSpec(metadata, sources, outputPath, binding);
        return true;
    }
}

using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Optional per-DataFlow override of how a workload project writes its
/// project vars and sources.yml. Implementations are selected by the caller;
/// the default workload behavior is to bake the literal binding value (schema)
/// and to keep a placeholder (database) once per package into a single sources.yml.
/// This interface lets a caller replace that baked-value state for a specific DataFlow.
/// </summary>
public interface IWorkloadSessionOverrides
{
    /// <summary>
    /// Builds the extra project Vars entries for the DataFlows of the workload.
    /// These are appended to the workload project vars.
    /// </summary>
    /// <param name="artifactsByDataFlow">The converted artifacts, keyed by DataFlow.</param>
    /// <param name="bindingsByDataFlow">The resolved binding of each DataFlow target scope, keyed by DataFlow.</param>
    /// <returns>The extra variable definitions, or an empty collection.</returns>
    IEnumerable<EtlVariableDefinition> BuildProjectVariables(
        IReadOnlyDictionary<string, IReadOnlyList<IDbtArtifact>> artifactsByDataFlow,
        IReadOnlyDictionary<string, DbtBindingResolution> bindingsByDataFlow);

    /// <summary>
    /// Tries to write one sources.yml for a DataFlow using its selected binding.
    /// </summary>
    /// <param name="artifacts">The converted DataFlow artifacts.</param>
    /// <param name="sources">The DataFlow sources.yml entries.</param>
    /// <param name="outputPath">The DataFlow project output path.</param>
    /// <param name="binding">The resolved binding for the DataFlow target scope.</param>
    /// <returns>True when the override wrote the source spec; otherwise false.</returns>
    bool TryWriteSourceSpec(
        IEnumerable<IDbtArtifact> artifacts,
        IEnumerable<DbtSourceEntry> sources,
        string outputPath,
        DbtBindingResolution binding);
}

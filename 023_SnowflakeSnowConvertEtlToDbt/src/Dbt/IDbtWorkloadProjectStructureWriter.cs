using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes the scaffolding of a multi-package workload project.
/// </summary>
public interface IDbtWorkloadProjectStructureWriter
{
    /// <summary>
    /// Writes shared workload pipeline scaffolding.
    /// </summary>
    /// <param name="outputPath">The workload project output path.</param>
    /// <param name="workloadProjectName">The workload project name.</param>
    /// <param name="packages">Ordered per-package artifacts.</param>
    /// <param name="variables">Workload-level variable definitions.</param>
    /// <param name="renamedModels">Model names changed by cross-package collision handling.</param>
    /// <param name="profileBinding">The pre-validated shared profile binding. Defaults to connection_1.</param>
    /// <returns>True when the writer succeeded, false when it skipped writing.</returns>
    bool InitializeProjectStructure(
        string outputPath,
        string workloadProjectName,
        IReadOnlyList<WorkloadPackageArtifacts> packages,
        IEnumerable<EtlVariableDefinition> variables,
        IReadOnlyList<WorkloadModelRename> renamedModels,
        WorkloadProfileBinding profileBinding);
}

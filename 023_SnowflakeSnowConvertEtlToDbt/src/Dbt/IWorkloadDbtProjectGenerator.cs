using Snowflake.SnowConvert.EtlToDbt.Bindings;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Generates one shared-profile DBT project from multiple converted packages.
/// </summary>
public interface IWorkloadDbtProjectGenerator
{
    /// <summary>
    /// Adds workload artifacts. The workload project output path is computed by
    /// combining the caller base output path with a generator-owned folder name.
    /// </summary>
    bool AddWorkloadArtifacts(
        IReadOnlyList<WorkloadPackageArtifacts> packages,
        string workloadProjectName,
        string outputPath,
        string etlBasePath);
}

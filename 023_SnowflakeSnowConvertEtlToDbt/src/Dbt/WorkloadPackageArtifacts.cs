using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Groups a package's per-data-flow artifacts together with the bag-level concerns that span every
/// data flow inside the package: cross-data-flow package variables and package references.
/// </summary>
/// <param name="PackageName">Name of the SSIS package this bag belongs to.</param>
/// <param name="ArtifactsByDataFlow">Conversion artifacts keyed by data flow name.</param>
/// <param name="Variables">Resolved dbt project variables for the package (e.g., file paths shared across data flows).</param>
/// <param name="PackageReferences">
/// Converted package outputs this package depends on, or <see langword="null"/> when there are none.
/// </param>
/// <param name="GroupLabel">Label used for the package grouping.</param>
/// <param name="DataFlowLabel">Label used for the data flows inside the package.</param>
public sealed record WorkloadPackageArtifacts(
    string PackageName,
    IReadOnlyDictionary<string, WorkloadDataFlowArtifacts> ArtifactsByDataFlow,
    IReadOnlyList<EtlVariableDefinition> Variables,
    IReadOnlyCollection<string> PackageReferences = null,
    string GroupLabel = "package",
    string DataFlowLabel = "data flow");

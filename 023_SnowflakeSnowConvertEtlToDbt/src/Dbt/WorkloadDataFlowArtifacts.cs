using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>The emitted dbt artifacts plus the project-level opt-ins the artifacts
/// imply. The opt-ins trigger only when some artifact in the workload actually uses
/// the feature (<see cref="MartsOnSchemaChange"/> non-empty, <see cref="StrategyAwareReplay"/>,
/// <see cref="TagMartsByTarget"/>), so an emission that owns no marts leaves the
/// consuming project YML identical. The kind of each artifact (mart vs. macro call
/// vs. macro body vs. upstream) is already carried by the concrete
/// <see cref="IDbtArtifact"/> type — it is not restated on the DTO.</summary>
public sealed record WorkloadDataFlowArtifacts(
    IEnumerable<IDbtArtifact> DbtArtifacts,
    string? MartsOnSchemaChange = null,
    bool StrategyAwareReplay = false,
    bool TagMartsByTarget = false);

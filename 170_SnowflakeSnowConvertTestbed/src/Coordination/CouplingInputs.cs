using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Pre-loaded, per-cluster coupling inputs.
/// </summary>
internal sealed record CouplingInputs(
    IReadOnlyDictionary<string, TestbedTableState> TablesByName,
    IReadOnlyList<ITestbedConstraintSource> ConstraintSources);

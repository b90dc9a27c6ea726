using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// The table-level enrichment inputs the testbed hands the cluster coordinator;
/// the table-level analog of <see cref="CouplingInputs"/>. The testbed holds
/// tables as <see cref="TestbedTableState"/> rather than table-unit
/// depositions, so the coordinator's table-deposition source and the
/// equality-set transition derivation best effort (which walk
/// <see cref="TableSchemaResult"/>-typed columns) are bypassed here.
///
/// The three remaining derivations — identity-join, qualifier-bound, and
/// temporal adjacency — read only stream-typed sources with no dependence on
/// table-unit deposition state, so the testbed feeds the equivalent reshaped
/// inputs directly.
/// </summary>
/// <param name="Tables">
/// The testbed's accumulated base-table rows. Qualifier-bound enrichment builds
/// its (database, schema, table) → table identity index from these rows.
/// </param>
/// <param name="BranchSources">
/// The procedure-wide branch-ordered stream (keyless today — see
/// <see cref="ProcedurePreWriteBranchesState"/>) read by the identity-join
/// source for cross-branch read pairs.
/// </param>
/// <param name="ConstraintSources">
/// Per-source going-forward constraint access — joins, WHERE predicates, and
/// semi/anti-join (EXISTS / IN / NOT EXISTS / NOT IN) references — read by both
/// the edge source (cluster edges) and the identity-join source (same-undirected-edge
/// branch deduplication). Fed <see cref="SelectViewSource.Constraint"/> slices
/// from the testbed's <see cref="DmlReadWriteState"/>s plus each per-project
/// view's <see cref="SqlModelState.TestbedSelectViews"/>.
/// </param>
[SuppressMessage("Design", "CA1711:Identifiers should not have incorrect suffix", Justification = "Terminology spec: 'inputs' is the design names for enrichment input record")]
internal sealed record TableEnrichmentInputs(
  IReadOnlyList<TestbedTableState> Tables,
  IReadOnlyList<ITestbedBranchSource> BranchSources,
  IReadOnlyList<ITestbedConstraintSource> ConstraintSources);

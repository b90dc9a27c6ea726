using Snowflake.SnowConvert.Testbed;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The fully-built per-run generation context: the cross-table FK plan, the branch-coverage source, the
/// optional row-count and seed overrides, the acyclic correlated-group binder (<c>correlated-group-coherence</c>),
/// the temporal-window binder, the cardinality and merge provenance sources, the key-universe and
/// branch-predicate indexes, the LIKE syntax, the CURRENT latest-run witness (<c>current-version-latest-run</c>),
/// and the parent-join-filter index (<c>parent-join-filter-coherence</c>).
/// Built once in the orchestrator and threaded through the plan/move/fill entry points.
/// </summary>
internal sealed record RunContext(
    ForeignKeyPlan FkPlan,
    BranchCoverageSource BranchSource,
    int? RowsOverride,
    int? SeedOverride,
    CorrelatedGroupBinder Binder,
    TemporalWindowBinder Temporal,
    CardinalitySource CardinalitySource,
    MergeArmProvenanceSource MergeArmProvenanceSource,
    MergeBySourceProvenanceSource MergeBySource,
    KeyUniverseIndex KeyUniverses,
    BranchPredicateIndex BranchPredicates,
    LikeSyntax LikeSyntax,
    LatestRunWitness LatestRuns,
    ParentJoinFilters JoinFilters);

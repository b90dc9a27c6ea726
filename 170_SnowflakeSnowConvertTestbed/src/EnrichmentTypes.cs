/*
 * Fifteen string constants that name enrichment types. Each value is the snake_case form of its
 * member name; for example, TemporalWindowBindings is "temporal_window_bindings". A new entry that
 * keeps this pattern stays consistent with the existing ones.
 */
namespace Snowflake.SnowConvert.Testbed;

internal static class EnrichmentTypes
{
    internal const string InferredEnum = "inferred_enum";
    internal const string MustInclude = "must_include";
    internal const string BranchValues = "branch_values";
    internal const string FkChains = "fk_chains";
    internal const string CorrelatedGroups = "correlated_groups";
    internal const string NullFractionOverride = "null_fraction_override";
    internal const string TemporalAlignment = "temporal_alignment";
    internal const string AntiJoinTables = "anti_join_tables";
    internal const string TemporalWindowBindings = "temporal_window_bindings";
    internal const string PredicateFills = "predicate_fills";
    internal const string UniqueWhere = "unique_where";
    internal const string Derivation = "derivation";
    internal const string JoinRows = "join_rows";
    internal const string ParamValues = "param_values";
    internal const string ValueBound = "value_bound";
}

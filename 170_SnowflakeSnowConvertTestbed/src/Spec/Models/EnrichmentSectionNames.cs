namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>The enrichment document's section names, as its JSON spells them.</summary>
internal static class SectionKey
{
    internal const string FkChains = "fk_chains";
    internal const string JoinRows = "join_rows";
}

/// <summary>The directive types a column enrichment entry carries, one per constraint it declares.</summary>
internal static class ColumnEnrichmentTypes
{
    internal const string InferredEnum = "inferred_enum";
    internal const string MustInclude = "must_include";
    internal const string NullFractionOverride = "null_fraction_override";
}

/// <summary>The directive types that span tables rather than one column.</summary>
internal static class GraphLevelEnrichmentTypes
{
    internal const string FkChains = SectionKey.FkChains;
    internal const string TemporalAlignment = "temporal_alignment";
}

using System.Collections.Frozen;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// How a relational claim becomes directives, by the rows it is stated for.
///
/// Entries with no directive say why, so a contract is never silently half-translated.
/// </summary>
internal static class ContractFactDirectiveRegistry
{
    /// <summary>
    /// A fact with no stated rows level is read as stated for some rows, the weaker claim, so it
    /// never becomes a column-wide directive by default.
    /// </summary>
    internal static string EffectiveRows(string? rows) => rows ?? "some";

    /// <summary>
    /// A mapping is column-wide unless it only reports or asks for values in some rows.
    /// </summary>
    internal static bool IsColumnWide(ContractFactMapping mapping)
    {
        // Report and MustInclude leave the rest of the column free; every other mapping constrains
        // all its rows.
        return mapping is not (ContractFactMapping.Report
            or ContractFactMapping.MustInclude);
    }

    /// <summary>
    /// One rule per fact kind, so no fact is dropped silently even when no directive is possible.
    /// </summary>
    internal static readonly FrozenDictionary<string, ContractFactRule> ByKind =
        new Dictionary<string, ContractFactRule>(StringComparer.Ordinal)
        {
            // "every X is non-null" is a cardinality guarantee; "some rows" is a frequency. Only
            // the column-wide rule may map to the directive.
            ["not_null"] = new(
                ContractFactMapping.NullFractionZero,
                ContractFactMapping.Report,
                "a some-rows not_null asks nothing of generation"),

            ["unique"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "the unique directive is not on this build"),

            ["join_key"] = new(
                ContractFactMapping.FkChain,
                ContractFactMapping.Report,
                "a join_key fact names no row count and no user, which join_rows requires"),

            ["row_filter"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "a row_filter carries no operator, and a filter over a join needs correlated_groups, which is blocked"),

            ["value_set"] = new(ContractFactMapping.InferredEnum, ContractFactMapping.MustInclude, string.Empty),

            ["value_bound"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "a value_bound fact states no min, max or max_length, which the value_bound directive requires"),

            ["value_format"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "no directive states a value format"),

            ["derivation"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "a derivation fact is read only as view lineage; no directive is made from it"),

            ["duplicates_required"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "the duplicates_required directive is not on this build"),

            ["param_gate"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "the param_values directive is not on this build"),

            ["temporal_order"] = new(
                ContractFactMapping.TemporalAlignment,
                ContractFactMapping.Report,
                "a some-rows temporal_order cannot become a column-wide temporal_alignment"),

            ["other"] = new(
                ContractFactMapping.Report,
                ContractFactMapping.Report,
                "no directive states this claim"),
        }.ToFrozenDictionary(StringComparer.Ordinal);
}

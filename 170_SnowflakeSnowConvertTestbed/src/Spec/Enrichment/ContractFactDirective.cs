using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// One requirement the data model must come to satisfy, about one column, with its source
/// evidence attached. A directive carries the directive type, the table, the column, and
/// the evidence. A satisfied directive is not applied at all, because applying overwrites.
/// <see cref="ColumnEnrichmentDirective"/> forwards to
/// <see cref="EnrichmentWorkingState.ApplyColumnEnrichment"/>.
/// </summary>
internal abstract record ContractFactDirective(
    string Type,
    string Table,
    string Column,
    IReadOnlyList<ContractFactRef> Sources)
{
    /// <summary>
    /// Yields a one-line summary of the type, the table.column and the required values or share.
    /// </summary>
    internal abstract string Describe();

    /// <summary>The evidence the directive carries, rendered as spans rather than a provenance id.</summary>
    internal string Evidence => string.Join("; ", Sources.Select(source => source.Render()));

    /// <summary>Whether the realization already satisfies this directive.</summary>
    internal abstract bool IsSatisfiedBy(EnrichmentWorkingState state);

    /// <summary>Applies the requirement to the working state.</summary>
    internal abstract void ApplyTo(EnrichmentWorkingState state, EnrichmentContext ctx);
}

/// <summary>
/// A directive backed by a column enrichment entry. The entry names the column itself.
/// </summary>
internal sealed record ColumnEnrichmentDirective(
    string Type,
    ColumnEnrichmentEntry Entry,
    IReadOnlyList<ContractFactRef> Sources)
    : ContractFactDirective(Type, Entry.Table, Entry.Column, Sources)
{
    /// <summary>
    /// Any type other than the two enum-like ones is rendered as a null-fraction override, so its
    /// value must be present or the dereference throws.
    /// </summary>
    internal override string Describe() => Type switch
    {
        "inferred_enum" => $"{Type} {Table}.{Column} [{string.Join(",", Entry.InferredEnum!)}]",
        "must_include" => $"{Type} {Table}.{Column} [{string.Join(",", Entry.MustInclude!)}]",
        _ => $"{Type} {Table}.{Column} {Entry.NullFractionOverride!.Value.ToString(CultureInfo.InvariantCulture)}",
    };

    /// <summary>
    /// A missing table or column counts as unsatisfied, so the directive is still applied.
    /// </summary>
    internal override bool IsSatisfiedBy(EnrichmentWorkingState state)
    {
        if (!state.TryGetTableIndex(Table, out var tableIndex)
            || state[tableIndex].FindColumn(Entry.Column) is not { } column)
        {
            return false;
        }

        // An inferred enum is satisfied only by an inferred set with the same values in the same
        // order under ordinal comparison. A must_include directive, like any unknown type, never
        // counts as satisfied and is always applied.
        return Type switch
        {
            "inferred_enum" => column.Enum is not null && column.EnumInferred
                && column.Enum.SequenceEqual(Entry.InferredEnum!, StringComparer.Ordinal),
            "null_fraction_override" => column.NullFraction == Entry.NullFractionOverride,
            _ => false,
        };
    }

    /// <summary>
    /// Stamps the rendered evidence onto a copy of the entry, leaving the shared entry unchanged.
    /// </summary>
    internal override void ApplyTo(EnrichmentWorkingState state, EnrichmentContext ctx) =>
        state.ApplyColumnEnrichment(Entry with { SourceEvidence = Evidence }, ctx);
}

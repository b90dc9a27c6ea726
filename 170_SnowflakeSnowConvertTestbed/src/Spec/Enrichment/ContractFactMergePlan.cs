using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// The directives the report-driven merge applies, in application order, plus the report,
/// the skips, and the facts allowed to overwrite the inferred value sets.
/// </summary>
internal sealed record ContractFactMergePlan(
    IReadOnlyList<ContractFactDirective> Directives,
    IReadOnlyList<ContractFactReport> Report,
    IReadOnlyList<ContractFactSkip> Skips,
    IReadOnlyList<ContractFactAllowedValues> Allowed);

/// <summary>One expectation extracted from the contract: a reference's object and its source spans.</summary>
internal sealed record ContractFactRef(string Object, IReadOnlyList<SourceSpanState> Evidence)
{
    /// <summary>
    /// Copies the fact's object and evidence list into a reference, dropping every other field of
    /// the fact.
    /// </summary>
    internal static ContractFactRef Of(ContractFactState fact) => new(fact.Object, fact.Evidence);

    /// <summary>
    /// Each span renders as file:line "quote", spans joined by "; ". A reference to object X with
    /// one span at a.sql line 3 quoting "status" gives X: a.sql:3 "status". An empty evidence list
    /// leaves just "X: ".
    /// </summary>
    internal string Render() =>
        $"{Object}: " + string.Join("; ", Evidence.Select(span => $"{span.File}:{span.Line} \"{span.Quote}\""));
}

/// <summary>A fact about a column that is skipped, with the reason and its sources.</summary>
internal sealed record ContractFactSkip(string Table, string Column, string Reason, IReadOnlyList<ContractFactRef> Sources);

/// <summary>A fact establishing a column's exact finite-value set.</summary>
internal sealed record ContractFactAllowedValues(
    string Table,
    string Column,
    IReadOnlySet<string> Keys,
    string Objects);

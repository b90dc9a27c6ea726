using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

// -----------------------------------------------------------------------------
// Framework-internal carriers for the typed `contract_facts` groups. Parsed from the
// enrichment envelope by EnrichmentParser.
// -----------------------------------------------------------------------------

/// <summary>One column/value pair of a unique-row filter.</summary>
internal sealed record UniqueWhereFilterEntry(
    [property: JsonRequired] string Column,
    [property: JsonRequired] string Value);

/// <summary>One named parameter and the value bound to it.</summary>
internal sealed record ParameterBindingEntry(
    [property: JsonRequired] string Name,
    string Value);

/// <summary>
/// A typed test-contract group for one object. Each fact is an independent relation that
/// carries its evidence.
/// </summary>
internal sealed record ContractFactGroupEntry(
    [property: JsonRequired] string Object,
    [property: JsonRequired] IReadOnlyList<ContractFactEntry> Facts)
{
    /// <summary>
    /// Builds a one-based fact label for messages, so index 0 reads as "fact 1". Throws when
    /// factIndex is outside Facts.
    /// </summary>
    internal string Label(int factIndex)
    {
        ContractFactEntry fact = Facts[factIndex];
        // With Object "orders" and index 2 this gives "contract_facts: object 'orders' fact 3
        // (Kind on Table)".
        return $"contract_facts: object '{Object}' fact {factIndex + 1} ({fact.Kind} on {fact.Table})";
    }
}

/// <summary>One typed fact. Per-kind payload is carried in <c>Values</c>, <c>Rows</c> or
/// <c>Other</c>.</summary>
internal sealed record ContractFactEntry(
    [property: JsonRequired] string Table,
    [property: JsonRequired] IReadOnlyList<string> Columns,
    [property: JsonRequired] string Kind,
    [property: JsonRequired] IReadOnlyList<SourceSpanEntry> Evidence,
    IReadOnlyList<string>? Values = null,
    string? Other = null,
    string? Rows = null);

/// <summary>One evidence span: a file, a line in it and the quoted text.</summary>
internal sealed record SourceSpanEntry(
    [property: JsonRequired] string File,
    [property: JsonRequired] int Line,
    [property: JsonRequired] string Quote);

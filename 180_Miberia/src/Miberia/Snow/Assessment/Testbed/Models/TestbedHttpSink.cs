/*
 * Immutable record naming a table, by name or expression, with its database, field-to-column
 * mappings and issues.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedHttpSink(
    string? Table,
    string? TableExpression,
    string? Database,
    IReadOnlyList<TestbedHttpSinkField>? Fields,
    IReadOnlyList<TestbedHttpSinkIssue>? Issues)
{
    /// <summary>
    /// Init-only, outside the positional constructor, like ClrIssues.
    /// </summary>
    public string? ClrClass { get; init; }

    public IReadOnlyList<TestbedHttpClrIssue>? ClrIssues { get; init; }
}

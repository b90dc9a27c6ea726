using System;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Aggregate coverage and reconciliation totals for a full coverage run.
/// </summary>
public sealed record RunSummary
{
    /// <summary>Number of procedures in the input inventory.</summary>
    [JsonPropertyName("total_procedures")]
    public int TotalProcedures { get; init; }

    /// <summary>Number of procedures that produced usable coverage metrics.</summary>
    [JsonPropertyName("counted_procedures")]
    public int CountedProcedures { get; init; }

    /// <summary>Number of inventory procedures missing from report.json.</summary>
    [JsonPropertyName("missing_inventory_procedures")]
    public int MissingInventoryProcedures => Math.Max(0, TotalProcedures - CountedProcedures);

    /// <summary>
    /// Initialized so a summary built without coverage still serializes an empty view instead of
    /// null.
    /// </summary>
    [JsonPropertyName("converted")]
    public CoverageView Converted { get; init; } = new();

    [JsonPropertyName("source")]
    public CoverageView Source { get; init; } = new();

    /// <summary>
    /// Also defaults to an empty instance, so readers never need a null check here.
    /// </summary>
    [JsonPropertyName("reconciliation")]
    public CoverageReconciliation Reconciliation { get; init; } = new();
}

/*
 * Records for reconciliation counts and coverage scope totals, plus settable options for the
 * report command. CoverageScope derives two ratios from its node counts on read, and Total folds
 * many scopes into one by summing counts and merging gap counts per key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

public sealed record CoverageReconciliation
{
    /// <summary>
    /// Computed with no setter, so every instance serializes this same fixed text.
    /// </summary>
    [JsonPropertyName("basis")]
    public string Basis =>
        "legacy_per_procedure_count_difference_not_unmatched_relationships";

    [JsonPropertyName("converted_hit")]
    public int ConvertedHit { get; init; }

    [JsonPropertyName("source_credited")]
    public int SourceCredited { get; init; }

    [JsonPropertyName("converted_only_credited")]
    public int ConvertedOnlyCredited { get; init; }

    [JsonPropertyName("source_only_credited")]
    public int SourceOnlyCredited { get; init; }
}

public sealed record CoverageScope
{
    [JsonPropertyName("executable_nodes")]
    public int ExecutableNodes { get; init; }

    [JsonPropertyName("structural_nodes")]
    public int StructuralNodes { get; init; }

    [JsonPropertyName("assessable_nodes")]
    public int AssessableNodes { get; init; }

    [JsonPropertyName("covered_nodes")]
    public int CoveredNodes { get; init; }

    [JsonPropertyName("gap_counts")]
    public IReadOnlyDictionary<string, int> GapCounts { get; init; } = new Dictionary<string, int>();

    /// <summary>
    /// A fraction, not a percent: 30 assessable of 40 executable gives 0.75; null when
    /// ExecutableNodes is zero, avoiding division by zero.
    /// </summary>
    [JsonPropertyName("assessable_pct")]
    public double? AssessablePct =>
        ExecutableNodes > 0 ? (double)AssessableNodes / ExecutableNodes : null;

    /// <summary>
    /// Null when AssessableNodes is zero; otherwise covered over assessable, for example 15 of 30
    /// gives 0.5.
    /// </summary>
    [JsonPropertyName("coverage_pct")]
    public double? CoveragePct =>
        AssessableNodes > 0 ? (double)CoveredNodes / AssessableNodes : null;

    public static CoverageScope Total(IEnumerable<CoverageScope> scopes)
    {
        // Materialized once because the list is enumerated five times below.
        var values = scopes.ToList();
        // Gap counts are grouped by ordinal key and summed, so {a:2} and {a:3,b:1} give {a:5,b:1};
        // the ratios are then recomputed from summed counts rather than averaged.
        return new CoverageScope
        {
            ExecutableNodes = values.Sum(scope => scope.ExecutableNodes),
            StructuralNodes = values.Sum(scope => scope.StructuralNodes),
            AssessableNodes = values.Sum(scope => scope.AssessableNodes),
            CoveredNodes = values.Sum(scope => scope.CoveredNodes),
            GapCounts = values.SelectMany(scope => scope.GapCounts)
                .GroupBy(pair => pair.Key, StringComparer.Ordinal)
                .ToDictionary(group => group.Key, group => group.Sum(pair => pair.Value)),
        };
    }
}

/// <summary>
/// Options for the coverage report command.
/// </summary>
public class CoverageReportOptions
{
    public required string ProjectRoot { get; set; }

    public required string OutputDirectory { get; set; }

    public bool Debug { get; set; }
}

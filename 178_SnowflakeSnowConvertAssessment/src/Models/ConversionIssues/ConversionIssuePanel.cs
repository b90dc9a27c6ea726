#nullable enable

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.ConversionIssues;

/// <summary>
/// One panel of the conversion-issues document: the summary panel or one object type, with its
/// ranked (code, description) rows.
/// </summary>
public sealed class ConversionIssuePanel
{
    /// <summary>"summary" for the summary panel, else the object type.</summary>
    [JsonPropertyName("id")]
    public string Id { get; init; } = "";

    [JsonPropertyName("label")]
    public string Label { get; init; } = "";

    /// <summary>Marker occurrences counted in this panel.</summary>
    [JsonPropertyName("instance_count")]
    public int InstanceCount { get; init; }

    /// <summary>Distinct (code, description) pairs, one per row.</summary>
    [JsonPropertyName("distinct_pairs")]
    public int DistinctPairs { get; init; }

    [JsonPropertyName("rows")]
    public IReadOnlyList<ConversionIssueRow> Rows { get; init; } = Array.Empty<ConversionIssueRow>();
}

/// <summary>
/// One (code, description) pair of a panel, ranked by occurrences, with one sample unit.
/// </summary>
public sealed class ConversionIssueRow
{
    /// <summary>1-based rank inside the panel.</summary>
    [JsonPropertyName("rank")]
    public int Rank { get; init; }

    [JsonPropertyName("code")]
    public string Code { get; init; } = "";

    /// <summary>Friendly name from the issue catalog, or the description's first sentence.</summary>
    [JsonPropertyName("name")]
    public string Name { get; init; } = "";

    /// <summary>"Parsing Issue" or "EWI".</summary>
    [JsonPropertyName("issue_type")]
    public string IssueType { get; init; } = "";

    [JsonPropertyName("description")]
    public string Description { get; init; } = "";

    /// <summary>Occurrences of the pair in the panel.</summary>
    [JsonPropertyName("count")]
    public int Count { get; init; }

    /// <summary>Share of the panel's occurrences, in percent with one decimal.</summary>
    [JsonPropertyName("percent")]
    public double Percent { get; init; }

    [JsonPropertyName("object_types")]
    public IReadOnlyList<string> ObjectTypes { get; init; } = Array.Empty<string>();

    [JsonPropertyName("objects_with_only_this_ewi")]
    public int ObjectsWithOnlyThisEwi { get; init; }

    [JsonPropertyName("total_partial_objects")]
    public int TotalPartialObjects { get; init; }

    /// <summary>Filled from an updates file; empty until then.</summary>
    [JsonPropertyName("problem_description")]
    public string ProblemDescription { get; set; } = "";

    [JsonPropertyName("sample")]
    public ConversionIssueSample Sample { get; init; } = new();
}

/// <summary>
/// The sample unit of a row: where it lives, its source code and the converted excerpt around
/// the marker.
/// </summary>
public sealed class ConversionIssueSample
{
    [JsonPropertyName("source_path")]
    public string? SourcePath { get; init; }

    [JsonPropertyName("converted_path")]
    public string? ConvertedPath { get; init; }

    [JsonPropertyName("source_code")]
    public string SourceCode { get; init; } = "";

    [JsonPropertyName("converted_excerpt")]
    public string ConvertedExcerpt { get; init; } = "";

    /// <summary>Package component holding the finding; package units only.</summary>
    [JsonPropertyName("component")]
    public string? Component { get; init; }

    /// <summary>Zip entry of the attached package, set when the bundle is written.</summary>
    [JsonPropertyName("package_entry")]
    public string? PackageEntry { get; set; }
}

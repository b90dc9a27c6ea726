#nullable enable

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.ConversionIssues;

/// <summary>
/// The conversion-issues document — panel rows plus the top-level <c>customer</c>/<c>share_url</c>.
/// </summary>
public sealed class ConversionIssuesArtifact
{
    /// <summary>The public share URL.</summary>
    public const string ShareFormUrl = "https://docs.google.com/forms/d/e/FORM_ID/viewform?usp=dialog";

    /// <summary>The marker left inside a workaround example that still needs to be filled in.</summary>
    public const string AgentMustFill = "<!-- ewi-skill:agent-must-fill -->";

    /// <summary>Zip basename the share encoder produced.</summary>
    [JsonPropertyName("zip_path")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ZipPath { get; init; }

    /// <summary>
    /// Counts default to zero and are always written, since only ZipPath is skipped when null.
    /// </summary>
    [JsonPropertyName("total_instances")]
    public int TotalInstances { get; init; }

    [JsonPropertyName("distinct_pairs")]
    public int DistinctPairs { get; init; }

    [JsonPropertyName("units_missing_converted")]
    public int UnitsMissingConverted { get; init; }

    /// <summary>
    /// Schema version is a string here, unlike the integer in the data-lineage result.
    /// </summary>
    [JsonPropertyName("schema_version")]
    public string SchemaVersion { get; init; } = "1";

    /// <summary>
    /// Empty-string defaults keep these keys present and non-null in the output.
    /// </summary>
    [JsonPropertyName("customer")]
    public string Customer { get; init; } = "";

    [JsonPropertyName("source_language")]
    public string SourceLanguage { get; init; } = "";

    /// <summary>
    /// Defaults to the share form constant, so every artifact carries a link unless overridden.
    /// </summary>
    [JsonPropertyName("share_url")]
    public string ShareUrl { get; init; } = ShareFormUrl;

    /// <summary>
    /// An empty list means the registry and marker counts agreed for every pair.
    /// </summary>
    [JsonPropertyName("count_mismatches")]
    public IReadOnlyList<MarkerCountMismatch> CountMismatches { get; init; } = Array.Empty<MarkerCountMismatch>();

    [JsonPropertyName("panels")]
    public IReadOnlyList<ConversionIssuePanel> Panels { get; init; } = Array.Empty<ConversionIssuePanel>();
}

/// <summary>
/// Plain CLR carrier for the calculated <see cref="Panels"/> and <see cref="CountMismatches"/>.
/// </summary>
public sealed class ConversionIssuesModel
{
    /// <summary>
    /// Mirrors the artifact's counts and lists without JSON names, so it carries no customer,
    /// language or share data.
    /// </summary>
    public int TotalInstances { get; init; }

    public int DistinctPairs { get; init; }

    public IReadOnlyList<MarkerCountMismatch> CountMismatches { get; init; } = Array.Empty<MarkerCountMismatch>();

    public IReadOnlyList<ConversionIssuePanel> Panels { get; init; } = Array.Empty<ConversionIssuePanel>();
}

/// <summary>
/// One registry-vs-marker disagreement inside a code unit.
/// </summary>
public sealed class MarkerCountMismatch
{
    /// <summary>
    /// A mismatch exists when this differs from MarkerCount for the same code unit and code.
    /// </summary>
    [JsonPropertyName("registry_count")]
    public int RegistryCount { get; init; }

    [JsonPropertyName("marker_count")]
    public int MarkerCount { get; init; }

    /// <summary>The disagreeing pair's <c>code_unit_id</c>.</summary>
    [JsonPropertyName("code_unit_id")]
    public string CodeUnitId { get; init; } = "";

    /// <summary>
    /// Empty-string default; together with CodeUnitId it identifies the pair.
    /// </summary>
    [JsonPropertyName("code")]
    public string Code { get; init; } = "";
}

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Side-by-side aggregated report for a full coverage run.
/// </summary>
public sealed record RunReport
{
    /// <summary>
    /// Supported schema revision for <c>report.json</c>.
    /// </summary>
    public const string CurrentSchemaVersion = "1.4";

    /// <summary>
    /// Defaults to the current revision so newly built reports always carry it; a value read from
    /// an older report.json is kept as written.
    /// </summary>
    [JsonPropertyName("schema_version")]
    public string SchemaVersion { get; init; } = CurrentSchemaVersion;

    [JsonPropertyName("run_id")]
    public required string RunId { get; init; }

    [JsonPropertyName("generated_at")]
    public required string GeneratedAt { get; init; }

    /// <summary>False when one or more per-procedure analysis/conversion steps failed.</summary>
    [JsonPropertyName("complete")]
    public bool Complete { get; init; } = true;

    /// <summary>Human-readable reasons the report is incomplete.</summary>
    [JsonPropertyName("incomplete_reasons")]
    public IReadOnlyList<string> IncompleteReasons { get; init; } = System.Array.Empty<string>();

    /// <summary>
    /// Totals for the whole run; the converted and source views sit side by side inside it.
    /// </summary>
    [JsonPropertyName("summary")]
    public required RunSummary Summary { get; init; }

    /// <summary>
    /// One entry per procedure that reached the report, so it can hold fewer entries than the
    /// summary's inventory total.
    /// </summary>
    [JsonPropertyName("procedures")]
    public required IReadOnlyList<ProcedureReport> Procedures { get; init; }

    /// <summary>
    /// Uncovered branches of the converted code are listed separately from those of the source code
    /// below.
    /// </summary>
    [JsonPropertyName("converted_uncovered_branches")]
    public required IReadOnlyList<UncoveredBranch> ConvertedUncoveredBranches { get; init; }

    [JsonPropertyName("source_uncovered_branches")]
    public required IReadOnlyList<UncoveredBranch> SourceUncoveredBranches { get; init; }
}

using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Represents an EWI/NORVEVEX/PRF/OOSS summary entry from a conversion report.
/// The Level field controls the entry's severity, while Description remains available for display.
/// </summary>
[ExcludeFromCodeCoverage]
public record EwiSummaryEntry
{
    /// <summary>
    /// The EWI/NORVEVEX/PRF/OOSS error code (e.g., "SSC-EWI-TS0056", "SSC-NORVEVEX-001").
    /// </summary>
    [JsonProperty("ErrorCode")]
    public string ErrorCode { get; init; } = string.Empty;

    /// <summary>
    /// The detailed description of the issue.
    /// </summary>
    [JsonProperty("Description")]
    public string Description { get; init; } = string.Empty;

    /// <summary>
    /// The number of occurrences (instances) in the codebase.
    /// </summary>
    [JsonProperty("Instances")]
    public int Instances { get; init; }

    /// <summary>
    /// The issue level text (e.g., "Critical", "High", "Medium", "Low").
    /// This controls entry severity.
    /// </summary>
    [JsonProperty("Level")]
    public string Level { get; init; } = string.Empty;

    /// <summary>
    /// The URI to the detailed documentation for this issue code.
    /// </summary>
    [JsonProperty("uri")]
    public string Uri { get; init; }

    /// <summary>
    /// Maps the <see cref="Level"/> text to a typed EWI severity.
    /// Unknown or empty values map to <see cref="EwiSeverity.None"/>.
    /// </summary>
    public EwiSeverity Severity => Level?.ToUpperInvariant() switch
    {
        "CRITICAL" => EwiSeverity.Critical,
        "HIGH" => EwiSeverity.High,
        "MEDIUM" => EwiSeverity.Medium,
        "LOW" => EwiSeverity.Low,
        _ => EwiSeverity.None,
    };
}

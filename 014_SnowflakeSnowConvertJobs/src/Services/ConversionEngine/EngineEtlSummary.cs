using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Outcome of the ETL conversion performed by the conversion engine.
/// </summary>
public sealed record EngineEtlSummary()
{
    /// <summary>
    /// Shared instance returned by the parser when details are null or empty, so callers may get
    /// this same object back.
    /// </summary>
    public static EngineEtlSummary Empty { get; } = new();

    /// <summary>
    /// One shared empty map keeps every dictionary property non-null when its key is absent from
    /// the engine details.
    /// </summary>
    private static IReadOnlyDictionary<string, int> EmptyDictionary { get; } = new Dictionary<string, int>(0);

    /// <summary>True when the engine wrote any ETL output.</summary>
    [JsonPropertyName("EngineEtlOutputPresent")]
    public bool OutputPresent { get; init; }

    /// <summary>Number of ETL source files processed by the converter.</summary>
    [JsonPropertyName("EngineEtlProcessedFiles")]
    public int ProcessedFiles { get; init; }

    /// <summary>Total of conversion issues reported by the engine.</summary>
    [JsonPropertyName("EngineEtlTotalIssues")]
    public int TotalIssues { get; init; }

    /// <summary>Total of EWI counts.</summary>
    [JsonPropertyName("EngineEtlTotalEwis")]
    public int TotalEwis { get; init; }

    /// <summary>Total of NORVEVEX counts.</summary>
    [JsonPropertyName("EngineEtlTotalFdms")]
    public int TotalFdms { get; init; }

    /// <summary>Total of PRF counts.</summary>
    [JsonPropertyName("EngineEtlTotalPrfs")]
    public int TotalPrfs { get; init; }

    /// <summary>Per-platform count of ETL packages.</summary>
    [JsonPropertyName("EngineEtlPackagesByPlatform")]
    public IReadOnlyDictionary<string, int> PackagesByPlatform { get; init; } = EmptyDictionary;

    /// <summary>Per-platform breakdown of issue counts.</summary>
    [JsonPropertyName("EngineEtlIssuesByPlatform")]
    public IReadOnlyDictionary<string, int> IssuesByPlatform { get; init; } = EmptyDictionary;

    /// <summary>Per-platform breakdown of EWI counts.</summary>
    [JsonPropertyName("EngineEtlEwisByPlatform")]
    public IReadOnlyDictionary<string, int> EwisByPlatform { get; init; } = EmptyDictionary;

    /// <summary>Per-platform breakdown of NORVEVEX counts.</summary>
    [JsonPropertyName("EngineEtlFdmsByPlatform")]
    public IReadOnlyDictionary<string, int> FdmsByPlatform { get; init; } = EmptyDictionary;

    /// <summary>Per-platform breakdown of PRF counts.</summary>
    [JsonPropertyName("EngineEtlPrfsByPlatform")]
    public IReadOnlyDictionary<string, int> PrfsByPlatform { get; init; } = EmptyDictionary;

    /// <summary>
    /// Excluded from JSON so the engine field list stays unchanged; processed items are judged by
    /// the output flag alone, not by file or issue counts.
    /// </summary>
    [JsonIgnore]
    public bool HasProcessedItems => OutputPresent;
}

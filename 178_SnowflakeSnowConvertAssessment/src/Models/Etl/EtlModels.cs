using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Etl;

/// <summary>
/// AI analysis placeholder for ETL platforms.
/// Contains analysis status and generated content.
/// </summary>
public sealed record EtlAiAnalysis
{
    /// <summary>
    /// Status of the AI analysis, "PENDING" by default
    /// </summary>
    public string Status { get; init; } = "PENDING";

    /// <summary>
    /// AI-generated summary of the platform migration analysis
    /// </summary>
    public string Analysis { get; init; } = string.Empty;

    /// <summary>
    /// Classification assigned by AI analysis
    /// </summary>
    public string Classification { get; init; } = string.Empty;
}

/// <summary>
/// Issue counts by severity for any ETL platform
/// </summary>
public sealed record EtlIssueCounts
{
    [JsonPropertyName("errors")]
    public int Errors { get; init; }

    [JsonPropertyName("warnings")]
    public int Warnings { get; init; }

    [JsonPropertyName("info")]
    public int Info { get; init; }

    [JsonPropertyName("total_ewis")]
    public int TotalEwis { get; init; }

    [JsonPropertyName("total_fdms")]
    public int TotalFdms { get; init; }

    [JsonPropertyName("total_prfs")]
    public int TotalPrfs { get; init; }

    [JsonPropertyName("unique_ewis")]
    public IReadOnlyList<string> UniqueEwis { get; init; } = [];

    [JsonPropertyName("unique_fdms")]
    public IReadOnlyList<string> UniqueFdms { get; init; } = [];

    [JsonPropertyName("unique_prfs")]
    public IReadOnlyList<string> UniquePrfs { get; init; } = [];
}

/// <summary>
/// Conversion rate percentages
/// </summary>
public sealed record EtlConversionRates
{
    /// <summary>
    /// No attribute, so the JSON name follows the serializer options, for example "SuccessRate"
    /// with the default options.
    /// </summary>
    public double SuccessRate { get; init; }

    public double PartialRate { get; init; }

    public double NotSupportedRate { get; init; }
}

/// <summary>
/// Not supported elements breakdown
/// </summary>
public sealed record EtlNotSupportedElements
{
    /// <summary>
    /// Nullable, unlike the summary dictionaries in the workflow metrics, so it serializes as null
    /// when unset instead of as an empty object.
    /// </summary>
    [JsonPropertyName("transformations")]
    public IReadOnlyDictionary<string, int>? Transformations { get; init; }

    [JsonPropertyName("components")]
    public IReadOnlyDictionary<string, int>? Components { get; init; }

    [JsonPropertyName("total_count")]
    public int TotalCount { get; init; }

    [JsonPropertyName("component_types")]
    public IReadOnlyList<string> ComponentTypes { get; init; } = [];
}

/// <summary>
/// Package complexity indicators
/// </summary>
public sealed record EtlPackageComplexity
{
    [JsonPropertyName("connection_managers")]
    public int ConnectionManagers { get; init; }

    [JsonPropertyName("flags")]
    public EtlFlags Flags { get; init; } = new();

    /// <summary>Issue counts by severity (first letter upper, rest lower).</summary>
    [JsonPropertyName("severity_frequency")]
    public IReadOnlyDictionary<string, int> SeverityFrequency { get; init; } = new Dictionary<string, int>();

    /// <summary>One of the five complexity levels, from "Very Easy" to "Very Complex".</summary>
    [JsonPropertyName("complexity")]
    public string Complexity { get; init; } = string.Empty;
}

/// <summary>
/// Boolean flags for ETL platform features
/// </summary>
public sealed record EtlFlags
{
    [JsonPropertyName("has_scripts")]
    public bool HasScripts { get; init; }
}

/// <summary>
/// Platform-agnostic component issue counts
/// </summary>
public sealed record EtlComponentIssueCounts
{
    [JsonPropertyName("ewis")]
    public int Ewis { get; init; }

    [JsonPropertyName("fdms")]
    public int Fdms { get; init; }

    [JsonPropertyName("prfs")]
    public int Prfs { get; init; }
}

/// <summary>
/// Issue type enumeration shared across ETL platforms
/// </summary>
public enum EtlIssueType
{
    /// <summary>
    /// The order matters only to numeric values. JSON goes through the string converter, so
    /// reordering leaves the JSON output unchanged.
    /// </summary>
    Ewi,
    Norvevex,
    Prf,
    Unknown
}

/// <summary>
/// A single ETL conversion issue (EWI/NORVEVEX/PRF) with its code, type, description,
/// and severity.
/// </summary>
public sealed record EtlIssue
{
    [JsonPropertyName("code")]
    public required string Code { get; init; }

    /// <summary>
    /// The custom converter writes the short codes EWI, NORVEVEX and PRF rather than enum numbers or
    /// member names.
    /// </summary>
    [JsonPropertyName("type")]
    [JsonConverter(typeof(EtlIssueTypeStringConverter))]
    public required EtlIssueType Type { get; init; }

    [JsonPropertyName("description")]
    public required string Description { get; init; }

    [JsonPropertyName("severity")]
    public required string Severity { get; init; }
}

/// <summary>
/// JSON converter for EtlIssueType that serializes it as EWI/NORVEVEX/PRF strings.
/// </summary>
internal sealed class EtlIssueTypeStringConverter : JsonConverter<EtlIssueType>
{
    public override EtlIssueType Read(
        ref System.Text.Json.Utf8JsonReader reader,
        Type typeToConvert,
        System.Text.Json.JsonSerializerOptions options)
    {
        // GetString returns null for a JSON null token, and that null falls through to Unknown
        // like any unrecognised text.
        var value = reader.GetString();
        // Matching is case-sensitive, so "ewi" or "Ewi" also reads as Unknown.
        return value switch
        {
            "EWI" => EtlIssueType.Ewi,
            "NORVEVEX" => EtlIssueType.Norvevex,
            "PRF" => EtlIssueType.Prf,
            _ => EtlIssueType.Unknown
        };
    }

    public override void Write(
        System.Text.Json.Utf8JsonWriter writer,
        EtlIssueType value,
        System.Text.Json.JsonSerializerOptions options)
    {
        // Unknown, and any enum value not listed, is written as "UNKNOWN". Reading that text back
        // also yields Unknown, so it round-trips.
        var str = value switch
        {
            EtlIssueType.Ewi => "EWI",
            EtlIssueType.Norvevex => "NORVEVEX",
            EtlIssueType.Prf => "PRF",
            _ => "UNKNOWN"
        };
        writer.WriteStringValue(str);
    }
}

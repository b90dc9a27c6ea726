using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// Single source of truth for the workload-insights JSON serializer options.
///
/// Settings rationale:
///   - WriteIndented: preserves the pretty-printed JSON shape consumers expect.
///   - PropertyNamingPolicy.SnakeCaseLower: emits snake_case keys while the model files keep
///     idiomatic PascalCase members without [JsonPropertyName] on every property.
///   - DefaultIgnoreCondition.Never: explicit nulls survive, so consumers find the key present
///     with a null value.
/// </summary>
internal static class WorkloadInsightsJsonOptions
{
    /// <summary>
    /// Returns a fresh options object; it is called once, so every caller shares the single
    /// Instance.
    /// </summary>
    private static JsonSerializerOptions Build() => new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never,
    };

    /// <summary>
    /// Shared across calls because System.Text.Json caches type metadata per options instance;
    /// building new options on each serialize would repeat that work.
    /// </summary>
    public static readonly JsonSerializerOptions Instance = Build();
}

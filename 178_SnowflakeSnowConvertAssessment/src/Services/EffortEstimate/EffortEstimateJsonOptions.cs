using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Serialization options shared by the effort-estimate emitters so every JSON artifact uses a consistent snake_case
/// convention.
/// </summary>
internal static class EffortEstimateJsonOptions
{
    /// <summary>
    /// A single shared instance. JsonSerializerOptions locks once it is first used for
    /// serialization, so callers must not modify it.
    /// </summary>
    public static readonly JsonSerializerOptions Instance = Build();

    private static JsonSerializerOptions Build()
    {
        var options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        };
        // Enums are written as snake_case strings rather than numbers, matching the property
        // names.
        options.Converters.Add(
            new JsonStringEnumConverter(JsonNamingPolicy.SnakeCaseLower)
        );
        return options;
    }
}

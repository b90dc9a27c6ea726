using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// Shared <see cref="JsonSerializerOptions"/> for the anti-patterns pipeline. Centralizes the
/// snake_case naming so the assessment output JSON uses one convention.
/// </summary>
internal static class AntiPatternsJsonOptions
{
    /// <summary>
    /// Built once and reused for every serialization, so callers must not mutate it; changing any
    /// setting here changes every assessment file written.
    /// </summary>
    public static readonly JsonSerializerOptions Instance = Build();

    private static JsonSerializerOptions Build()
    {
        return new JsonSerializerOptions
        {
            WriteIndented = true,
            // snake_case for property names and enum values alike.
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters =
            {
                new JsonStringEnumConverter(JsonNamingPolicy.SnakeCaseLower, allowIntegerValues: true),
            },
        };
    }
}

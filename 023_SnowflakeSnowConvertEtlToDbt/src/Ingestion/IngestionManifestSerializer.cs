/*
 * Converts ingestion manifests to and from JSON. Validation runs before writing and after reading,
 * so an invalid manifest is neither written out nor returned.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal static class IngestionManifestSerializer
{
    /// <summary>
    /// Property names and enum values are camelCase. Null properties are omitted. Numeric enum
    /// values are still accepted when reading.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, allowIntegerValues: true) },
    };

    internal static string Serialize(IngestionManifest manifest)
    {
        IngestionManifestValidator.Validate(manifest);
        return JsonSerializer.Serialize(manifest, Options);
    }

    internal static IngestionManifest Deserialize(string json)
    {
        // Blank text is rejected before parsing. The JSON literal null deserializes to null and is
        // rejected by the ?? throw.
        if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("ingestion manifest JSON cannot be empty.", nameof(json));
        var manifest = JsonSerializer.Deserialize<IngestionManifest>(json, Options)
            ?? throw new ArgumentException("ingestion manifest JSON produced no manifest.", nameof(json));
        IngestionManifestValidator.Validate(manifest);
        return manifest;
    }
}

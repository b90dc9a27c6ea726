using System.Text.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;

/// <summary>
/// Shared JSON options and type-marker extraction for CSnakes orchestration.
/// Payloads are written with camelCase property names and nulls omitted;
/// reads match property names case-insensitively.
/// </summary>
internal static class CSnakesJson
{
    internal const string ResultTypeMarker = "result";

    internal static string ReadYieldType(string json)
    {
        try
        {
            // Disposing the document returns its pooled buffers; the string from GetString is
            // independent of the document, so returning it is fine.
            using var document = JsonDocument.Parse(json);
            // A missing "type" property gives null, and so does a JSON null value.
            return document.RootElement.TryGetProperty("type", out var type) ? type.GetString() : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    internal static readonly JsonSerializerOptions WriteOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    };

    internal static readonly JsonSerializerOptions ReadOptions = new()
    {
        PropertyNameCaseInsensitive = true
    };
}

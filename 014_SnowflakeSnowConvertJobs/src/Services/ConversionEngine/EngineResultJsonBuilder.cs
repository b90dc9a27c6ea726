using System.Collections.Generic;
using Snowflake.SnowConvert.Results;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

internal static class EngineResultJsonBuilder
{
    /// <summary>
    /// Caps how much of a bad value is echoed in a failure; 200 characters become the first 128
    /// plus an ellipsis.
    /// </summary>
    private const int MaxValueSnippetLength = 128;

    /// <summary>
    /// Validates each value in <paramref name="details"/> as JSON and assembles them into a single
    /// JSON object before deserializing into <typeparamref name="T"/>. Source values stay parseable
    /// JSON nodes, never raw strings. Input must be valid JSON.
    /// </summary>
    public static Result<T> Parse<T>(
        IReadOnlyDictionary<string, string>? details,
        IReadOnlyList<string> keys,
        T empty) where T : class
    {
        // No details at all means no engine output, which is success with the caller's empty value
        // rather than an error.
        if (details is null || details.Count == 0)
        {
            return Result<T>.Success(empty);
        }

        var jsonObject = new JsonObject();
        foreach (var key in keys)
        {
            // Missing or blank values are skipped, so the property keeps its default instead of
            // failing the parse.
            if (!details.TryGetValue(key, out var newValue) || string.IsNullOrWhiteSpace(newValue))
            {
                continue;
            }

            try
            {
                // Parsing each value on its own lets a failure name the exact key and show its
                // text.
                jsonObject[key] = JsonNode.Parse(newValue);
            }
            catch (JsonException ex)
            {
                return Result<T>.Failure("CVT0022", [
                    ("key", key),
                    ("value", Truncate(newValue)),
                    ("reason", ex.Message)
                ]);
            }
        }

        try
        {
            var deserialized = JsonSerializer.Deserialize<T>(jsonObject);
            // A JSON null result falls back to the empty value so success never carries null.
            return Result<T>.Success(deserialized ?? empty);
        }
        catch (JsonException ex)
        {
            // Type mismatches, such as a string where an int is expected, surface here; the key
            // comes from the error path, or an empty string when the path is the root.
            var inferredKey = InferKeyFromPath(ex.Path) ?? string.Empty;
            return Result<T>.Failure("CVT0022", [
                ("key", inferredKey),
                ("reason", ex.Message)
            ]);
        }
    }

    /// <summary>
    /// Strips the leading <c>$</c> and <c>.</c> characters from a JSONPath like <c>$.EngineEtlTotalEwis</c>
    /// so the user-facing failure message can name the offending field.
    /// </summary>
    private static string? InferKeyFromPath(string? path)
    {
        // A root-only path names no field, so no key can be inferred.
        if (string.IsNullOrWhiteSpace(path) || path == "$")
        {
            return null;
        }

        return path.TrimStart('$', '.');
    }

    private static string Truncate(string value) => value.Length <= MaxValueSnippetLength
        ? value
        : value[..MaxValueSnippetLength] + "…";
}

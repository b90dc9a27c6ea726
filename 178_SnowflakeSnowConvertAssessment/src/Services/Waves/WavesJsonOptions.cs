/*
 * Holds the shared JSON serializer settings for Waves output, plus a converter that writes
 * string-to-int dictionaries as objects with ordinally sorted keys. Build runs once, in the static
 * field initializer, and the same options instance is reused for every write.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// The <see cref="JsonSerializerOptions"/> used to write Waves output: camel case, indented,
/// nulls omitted, and string-to-int dictionaries written with ordinally sorted keys.
/// </summary>
internal static class WavesJsonOptions
{
    public static readonly JsonSerializerOptions Instance = Build();

    private static JsonSerializerOptions Build() => new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new OrderedStringIntDictionaryConverter() },
    };
}

internal sealed class OrderedStringIntDictionaryConverter : JsonConverter<IReadOnlyDictionary<string, int>>
{
    /// <summary>
    /// Accepts the generic definitions IReadOnlyDictionary and Dictionary only when they are closed
    /// over string and int, so other dictionary shapes keep the default handling.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        if (!typeToConvert.IsGenericType)
        {
            return false;
        }

        var genericTypeDefinition = typeToConvert.GetGenericTypeDefinition();
        if (genericTypeDefinition != typeof(IReadOnlyDictionary<,>) && genericTypeDefinition != typeof(Dictionary<,>))
        {
            return false;
        }

        var args = typeToConvert.GetGenericArguments();
        return args[0] == typeof(string) && args[1] == typeof(int);
    }

    public override IReadOnlyDictionary<string, int> Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Reading ignores the passed options and deserializes into a plain Dictionary; a null
        // result becomes an empty dictionary.
        return JsonSerializer.Deserialize<Dictionary<string, int>>(ref reader) ?? new Dictionary<string, int>();
    }

    public override void Write(
        Utf8JsonWriter writer, IReadOnlyDictionary<string, int> value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        // Ordinal key order makes the output the same whatever the dictionary's insertion order,
        // and keys are written exactly as stored.
        foreach (var pair in value.OrderBy(p => p.Key, StringComparer.Ordinal))
        {
            writer.WriteNumber(pair.Key, pair.Value);
        }

        writer.WriteEndObject();
    }
}

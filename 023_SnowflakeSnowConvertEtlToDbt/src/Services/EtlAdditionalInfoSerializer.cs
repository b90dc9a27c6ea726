/*
 * Turns a nested dictionary into one JSON object string by walking it recursively with a
 * Utf8JsonWriter and decoding the written bytes as UTF-8. For example {"a": 1, "b": ["x"]}
 * serializes to {"a":1,"b":["x"]}.
 */
#nullable enable
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Serializes a per-element AdditionalInfo dictionary (string keys plus
/// string/int/bool/string[]/Dictionary values, as built by the DataStage converters) into
/// a single JSON object string for the conversion-log persistence layer.
/// </summary>
public static class EtlAdditionalInfoSerializer
{
    public static string Serialize(Dictionary<string, object> additionalInfos)
    {
        using var stream = new MemoryStream();
        var writer = new Utf8JsonWriter(stream);
        WriteJsonValue(additionalInfos, writer);
        // The writer buffers its output, so it must be flushed before the stream's bytes are read;
        // without this the result could be empty or truncated.
        writer.Flush();
        stream.Flush();
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    private static void WriteJsonValue(object? value, Utf8JsonWriter writer)
    {
        // Case order matters: string and IDictionary both implement IEnumerable, so they must
        // match first, or strings would become arrays of characters and dictionaries arrays of
        // entries.
        switch (value)
        {
            case string stringValue:
                writer.WriteStringValue(stringValue);
                break;
            case int intValue:
                writer.WriteNumberValue(intValue);
                break;
            case bool boolValue:
                writer.WriteBooleanValue(boolValue);
                break;
            case IDictionary dictionary:
                writer.WriteStartObject();
                // Keys that are not strings are skipped, together with their values.
                foreach (var key in dictionary.Keys.OfType<string>())
                {
                    writer.WritePropertyName(key);
                    WriteJsonValue(dictionary[key], writer);
                }
                writer.WriteEndObject();
                break;
            case IEnumerable enumerable:
                writer.WriteStartArray();
                foreach (var item in enumerable)
                {
                    WriteJsonValue(item, writer);
                }
                writer.WriteEndArray();
                break;
            // Null and every other type, including long or double, are written as JSON null.
            default:
                writer.WriteNullValue();
                break;
        }
    }
}

using System.Text.Json;
using System.Text.Json.Serialization;
using System.Globalization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints.JsonClasses;

/// <summary>
/// This class allows converting floats contained under json checkpoint's attribute "sample" using  US culture settings.
/// </summary>
public class JsonConverterFloatString : JsonConverter<float>
{
    /// <summary>
    /// Used when the "sample" attribute needs to be read from the checkpoints json
    /// </summary>
    /// <returns>float, Supported types: JsonTokenType.String |JsonTokenType.Number </returns>
    public override float Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Accepts both "0.5" and 0.5. Strings are parsed with the invariant culture, so the
        // decimal separator is always '.'.
        return reader.TokenType switch
        {
            JsonTokenType.String => float.Parse(reader.GetString() ?? string.Empty, CultureInfo.InvariantCulture),
            JsonTokenType.Number => reader.GetSingle(),
            _ => throw new JsonException($"Unexpected token type {reader.TokenType} when parsing a float value.")
        };
    }

    /// <summary>
    /// Used when the "sample" attribute needs to be written to the final checkpoints.json
    /// </summary>
    public override void Write(Utf8JsonWriter writer, float value, JsonSerializerOptions options)
    {
        // Written as a string with one to three decimals: 1 gives "1.0", 0.5 gives "0.5", 0.12345
        // gives "0.123".
        writer.WriteStringValue(value.ToString("0.0##", CultureInfo.InvariantCulture));
    }
}

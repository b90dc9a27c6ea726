using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Represents a single variable entry in the config.yml file.
/// Schema:
/// {
///   "value": &lt;typed literal&gt;,
///   "type": "VARCHAR" | "NUMBER" | "BOOLEAN" | "TIMESTAMP" | "TIMESTAMP_NTZ",
///   "is_parameter": true|false,
///   "is_persistent"?: true|false
/// }
/// </summary>
[JsonConverter(typeof(VariableConfigEntryJsonConverter))]
public sealed class VariableConfigEntry
{
    /// <summary>
    /// The literal value of the variable; formatted according to <see cref="Type"/> when written.
    /// </summary>
    public object? Value { get; init; }

    /// <summary>
    /// The SSIS data type (e.g. VARCHAR, NUMBER, BOOLEAN, TIMESTAMP, TIMESTAMP_NTZ).
    /// </summary>
    public string Type { get; init; } = string.Empty;

    /// <summary>
    /// True when the variable originates from a parameter; false otherwise.
    /// </summary>
    public bool IsParameter { get; init; }

    /// <summary>
    /// True when the variable should be persisted between Control Flow and Data Flow execution.
    /// Null means the flag was not set (not relevant for this variable).
    /// </summary>
    public bool? IsPersistent { get; init; }

    /// <summary>
    /// Original SSIS variable value captured before transformation to the target dbt config format.
    /// </summary>
    public string? SourceValue { get; init; }

}



/// <summary>
/// Custom JSON converter for VariableConfigEntry that produces the exact schema required by dbt-ssis.
/// Handles type-specific value formatting (e.g. NUMBER as number, BOOLEAN as true/false).
/// </summary>
public class VariableConfigEntryJsonConverter : JsonConverter<VariableConfigEntry>
{
    /// <summary>
    /// Reading is not supported; this converter is for writing Variable JSON strings only.
    /// </summary>
    public override bool CanRead => false;

    /// <summary>
    /// Write-only converter: reading always throws <see cref="NotSupportedException"/>.
    /// </summary>
    public override VariableConfigEntry ReadJson(
        JsonReader reader,
        Type objectType,
        VariableConfigEntry? existingValue,
        bool hasExistingValue,
        JsonSerializer serializer)
    {
        throw new NotSupportedException("VariableConfigEntry JSON is write-only.");
    }

    /// <summary>
    /// Writes the JSON representation of a <see cref="VariableConfigEntry"/> with type-specific formatting.
    /// </summary>
    public override void WriteJson(JsonWriter writer, VariableConfigEntry? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        // Value is normalized per Type before anything is written, so an empty NUMBER, BOOLEAN or
        // TIMESTAMP comes out as null instead of "".
        object? parsedValue = ParseValue(value.Value, value.Type);

        // The is_persistent key is left out entirely when the flag is null, rather than written as
        // null.
        var isPersistentJson = value.IsPersistent.HasValue
            ? $", \"is_persistent\": {(value.IsPersistent.Value ? "true" : "false")}"
            : string.Empty;

        // source_value is omitted for both null and empty strings, so an empty original value
        // cannot be told apart from an absent one.
        var sourceValueJson = string.IsNullOrEmpty(value.SourceValue)
            ? string.Empty
            : $", \"source_value\": {JsonConvert.SerializeObject(value.SourceValue)}";

        // Key order is fixed as value, type, is_parameter, then the optional keys. Each value goes
        // through JsonConvert so quotes and escapes stay valid JSON.
        var jsonString =
            $"{{\"value\": {JsonConvert.SerializeObject(parsedValue)}, " +
            $"\"type\": {JsonConvert.SerializeObject(value.Type)}, " +
            $"\"is_parameter\": {(value.IsParameter ? "true" : "false")}" +
            $"{isPersistentJson}{sourceValueJson}}}";

        // Written raw, so the serializer's own formatting settings do not apply to this object.
        writer.WriteRawValue(jsonString);
    }

    private static object? ParseValue(object? value, string dataType)
    {
        if (value == null)
            return null;

        // Matching is case-insensitive, so "number" and "NUMBER" are treated the same.
        string upperDataType = dataType.ToUpperInvariant();
        string? stringVal = value.ToString();

        // For temporal and numeric/boolean types, preserve internal ETL empty-string sentinels as null.
        // VARCHAR/string variables keep "" unchanged.
        if (string.IsNullOrWhiteSpace(stringVal) && RequiresNullForEmptyValue(upperDataType))
        {
            return null;
        }

        // Any type not listed, including TIMESTAMP_NTZ, passes through as its string form.
        return upperDataType switch
        {
            "VARCHAR" => stringVal,
            "NUMBER" when stringVal?.Contains('.') == true => Convert.ToDecimal(
                value,
                CultureInfo.InvariantCulture
            ),
            "NUMBER" when
                int.TryParse(
                    stringVal,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out int intVal
                ) => intVal,
            "NUMBER" when
                long.TryParse(
                    stringVal,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out long longVal
                ) => longVal,
            "NUMBER" => new JRaw(stringVal),
            "BOOLEAN" => stringVal != "0",
            "TIMESTAMP" => Convert
                .ToDateTime(value, CultureInfo.InvariantCulture)
                .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            "TIMESTAMP_NTZ" => stringVal,
            _ => stringVal,
        };
    }

    private static bool RequiresNullForEmptyValue(string upperDataType)
    {
        return upperDataType == "NUMBER"
               || upperDataType == "BOOLEAN"
               || upperDataType == "TIMESTAMP";
    }
}

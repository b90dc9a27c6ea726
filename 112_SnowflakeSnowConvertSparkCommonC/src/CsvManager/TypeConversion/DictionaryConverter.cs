using System.Collections.Generic;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System.Text.Json;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager.TypeConversion;

/// <summary>
/// Converts a dictionary to a string to save it in a CSV file
/// </summary>
public class DictionaryConverter<TValue> : ITypeConverter
{
    /// <inheritdoc />
    public object ConvertFromString(string? text, IReaderRow row, MemberMapData memberMapData)
    {
        // Expects a JSON object; null cell text makes Deserialize throw, and the JSON literal null
        // yields null.
        return JsonSerializer.Deserialize<Dictionary<string, TValue>>(text);
    }

    /// <inheritdoc />
    public string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
    {
        // Uses default serializer options, so dictionary keys keep their original casing.
        return JsonSerializer.Serialize(value);
    }
}

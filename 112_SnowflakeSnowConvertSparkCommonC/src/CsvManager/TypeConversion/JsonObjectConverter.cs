/*
 * Lets CsvHelper store any object of type TObject in one CSV cell as its JSON text and rebuild it
 * from that text.
 */
using CsvHelper;
using CsvHelper.TypeConversion;
using System.Text.Json;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager.TypeConversion;

/// <summary>
/// Converts objects to/from string by using their JSON serialization
/// </summary>
public class JsonObjectConverter<TObject> : ITypeConverter
{
    /// <inheritdoc />
    public object ConvertFromString(string text, IReaderRow row, CsvHelper.Configuration.MemberMapData memberMapData)
    {
        // The cell text must hold valid JSON for TObject; a null cell makes the serializer throw,
        // while the literal "null" yields null.
        return JsonSerializer.Deserialize<TObject>(text);
    }

    /// <inheritdoc />
    public string ConvertToString(object value, IWriterRow row, CsvHelper.Configuration.MemberMapData memberMapData)
    {
        // The value is passed as object, so it is written using its runtime type.
        return JsonSerializer.Serialize(value);
    }
}

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

/// <summary>
/// JSON converter for MigrationSettings that handles platform-specific derived class deserialization.
/// This converter properly identifies the Platform property and uses it to deserialize the correct derived class
/// (RedshiftMigrationSettings, MigrationSettings, etc.)
/// </summary>
public class MigrationSettingsConverter : JsonConverter<MigrationSettings>
{
    /// <summary>
    /// Reads JSON and deserializes it to the appropriate MigrationSettings derived class based on Platform.
    /// </summary>
    /// <exception cref="JsonSerializationException">Thrown when deserialization fails, preventing null that could cause NullReferenceException downstream.</exception>
    public override MigrationSettings ReadJson(
        JsonReader reader,
        Type objectType,
        MigrationSettings? existingValue,
        bool hasExistingValue,
        JsonSerializer serializer)
    {
        var jsonObject = JObject.Load(reader);
        // Both the lower and upper case key are accepted, and the value is lower-cased, so
        // "Redshift" and "REDSHIFT" both select the Redshift settings.
        var platform = (jsonObject["platform"] ?? jsonObject["Platform"])?.Value<string>()?.ToLowerInvariant();

        // The nested serializer must not include this converter, or deserializing the derived type
        // would call back into ReadJson without end.
        var safeSerializer = CreateSafeSerializer(serializer);

        // A missing or unknown platform falls back to the base settings type; the platform name is
        // passed only to enrich the error message.
        return platform switch
        {
            "redshift" => DeserializeOrThrow<RedshiftMigrationSettings>(jsonObject, safeSerializer),
            "sqlserver" => DeserializeOrThrow<MigrationSettings>(jsonObject, safeSerializer),
            _ => DeserializeOrThrow<MigrationSettings>(jsonObject, safeSerializer, platform)
        };
    }

    /// <summary>
    /// Writes MigrationSettings to JSON using standard serialization.
    /// </summary>
    public override void WriteJson(JsonWriter writer, MigrationSettings? value, JsonSerializer serializer)
    {
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        var safeSerializer = CreateSafeSerializer(serializer);
        // Serialization goes through the safe serializer so the runtime derived type's properties
        // are written without re-entering this converter.
        var jsonObject = JObject.FromObject(value, safeSerializer);
        jsonObject.WriteTo(writer);
    }

    /// <summary>
    /// Creates a serializer that doesn't use this converter to prevent infinite recursion
    /// when deserializing derived class types.
    /// </summary>
    private static JsonSerializer CreateSafeSerializer(JsonSerializer serializer)
    {
        // Only converters are carried over; other settings of the incoming serializer, such as
        // contract resolvers or null handling, are not copied.
        var settings = new JsonSerializerSettings
        {
            Converters = serializer.Converters.Where(c => c.GetType() != typeof(MigrationSettingsConverter)).ToList()
        };
        return JsonSerializer.Create(settings);
    }

    /// <summary>
    /// Deserializes a JObject to the target type, throwing if the result is null.
    /// </summary>
    /// <typeparam name="T">The type to deserialize to.</typeparam>
    /// <param name="jsonObject">The JSON object to deserialize.</param>
    /// <param name="serializer">The JSON serializer to use.</param>
    /// <param name="platform">Optional platform name for error context.</param>
    /// <returns>The deserialized object.</returns>
    /// <exception cref="JsonSerializationException">Thrown when deserialization returns null.</exception>
    private static T DeserializeOrThrow<T>(JObject jsonObject, JsonSerializer serializer, string? platform = null)
        where T : MigrationSettings
    {
        var result = jsonObject.ToObject<T>(serializer);
        // Throwing here keeps a null result from reaching the required MigrationSettings property.
        if (result == null)
        {
            var typeName = typeof(T).Name;
            throw new JsonSerializationException(
                platform != null
                    ? $"Failed to deserialize {typeName} for platform: {platform}"
                    : $"Failed to deserialize {typeName}");
        }
        return result;
    }
}

using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Cli.Services.Connection;

/// <summary>
/// Deep-copies SnowConvert credentials so command-level overrides can be
/// applied without mutating the credential object owned by another command or
/// test. The polymorphic type is preserved.
/// </summary>
internal static class SnowflakeCredentialsCopy
{
    internal static BaseSnowflakeCredentials WithWarehouse(this BaseSnowflakeCredentials source, string warehouse)
    {
        // A JSON round trip copies the object, so only members the serializer writes and reads
        // survive into the copy.
        var serialized = JsonConvert.SerializeObject(source);
        // Deserializing to the runtime type rather than the declared base keeps the derived
        // credential class and its extra fields.
        var copy = JsonConvert.DeserializeObject(serialized, source.GetType())
            as BaseSnowflakeCredentials;

        if (copy is null)
        {
            throw new InvalidOperationException(
                $"Could not copy {source.GetType().Name} credentials.");
        }

        // The override is applied only to the copy; the caller's source object keeps its original
        // warehouse.
        copy.Warehouse = warehouse;
        return copy;
    }
}

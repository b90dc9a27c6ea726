/*
 * Converts database-object contracts to and from JSON with one shared options set: camelCase
 * names, camelCase enum strings and omitted nulls. The contract is validated in both directions,
 * so an invalid one is neither written nor returned.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public static class RelationalObjectContractSerializer {
    private static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) },
    };

    public static string Serialize(RelationalObjectContract contract) {
        RelationalObjectContractValidator.Validate(contract);
        return JsonSerializer.Serialize(contract, Options);
    }

    public static RelationalObjectContract Deserialize(string json) {
        ArgumentException.ThrowIfNullOrWhiteSpace(json);
        // A JSON literal null deserializes to null, which is turned into an ArgumentException
        // instead of being returned.
        var contract = JsonSerializer.Deserialize<RelationalObjectContract>(json, Options)
            ?? throw new ArgumentException(
                "Database-object contract JSON produced no contract.",
                nameof(json));
        RelationalObjectContractValidator.Validate(contract);
        return contract;
    }
}

using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Writes a generated data migration or validation config as YAML. The keys are the configs'
/// JSON names (camelCase) and unset values are left out, so the file reads back through
/// <see cref="WorkflowConfigSnowflakeJson.Parse{T}"/> into the same config.
/// </summary>
public static class DataConfigYamlSerializer
{
    private static readonly JsonSerializer Json = JsonSerializer.Create(new JsonSerializerSettings
    {
        NullValueHandling = NullValueHandling.Ignore,
    });

    private static readonly ISerializer Yaml = new SerializerBuilder()
        .WithQuotingNecessaryStrings()
        .DisableAliases()
        .Build();

    /// <summary>The config as a YAML document, keys in the order the config declares them.</summary>
    public static string Serialize(object config)
    {
        var tree = JToken.FromObject(config, Json);
        return Yaml.Serialize(ToPlain(tree));
    }

    /// <summary>
    /// Turns the JSON tree into dictionaries, lists and scalars the YAML writer understands; empty
    /// objects are kept so an explicitly present section stays present.
    /// </summary>
    private static object? ToPlain(JToken token) => token switch
    {
        JObject obj => obj.Properties()
            .Where(property => property.Value.Type != JTokenType.Null)
            .ToDictionary(property => property.Name, property => ToPlain(property.Value)),
        JArray array => array.Select(ToPlain).ToList(),
        JValue value => value.Value,
        _ => token.ToString(),
    };
}

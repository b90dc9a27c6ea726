using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Writes a generated data migration or validation config as YAML. The keys are the ones
/// <see cref="WorkflowConfigSnowflakeJson.Parse{T}"/> reads (the property names in camelCase, or
/// their YAML aliases) and unset values are left out, so the file reads back into the same config.
/// </summary>
public static class DataConfigYamlSerializer
{
    private static readonly ISerializer Yaml = new SerializerBuilder()
        .WithNamingConvention(CamelCaseNamingConvention.Instance)
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
        .WithQuotingNecessaryStrings()
        .DisableAliases()
        .Build();

    /// <summary>The config as a YAML document, keys in the order the config declares them.</summary>
    public static string Serialize(object config) => Yaml.Serialize(config);
}

/*
 * Groups three model layers, staging, intermediate and marts, each with its own
 * DbtProjectModelsConfigurationOptions. The constructor sets all three as passed and does not
 * check for null. Because the properties are init-only, the grouping cannot change after
 * construction.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProjectModelsConfiguration
    {
        [YamlMember(Alias = "staging")]
        public DbtProjectModelsConfigurationOptions Staging { get; init; }

        [YamlMember(Alias = "intermediate")]
        public DbtProjectModelsConfigurationOptions Intermediate { get; init; }

        [YamlMember(Alias = "marts")]
        public DbtProjectModelsConfigurationOptions Marts { get; init; }

        public DbtProjectModelsConfiguration(
            DbtProjectModelsConfigurationOptions staging,
            DbtProjectModelsConfigurationOptions intermediate,
            DbtProjectModelsConfigurationOptions marts
        )
        {
            Staging = staging;
            Intermediate = intermediate;
            Marts = marts;
        }
    }
}

/*
 * Materialized is required by the constructor and is fixed after that. The on-schema-change
 * setting and the hook lists can be set later and stay null otherwise. The aliases keep the
 * leading '+' that dbt project files use for config keys.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProjectModelsConfigurationOptions
    {
        [YamlMember(Alias = "+materialized")]
        public string Materialized { get; init; }

        [YamlMember(Alias = "+on_schema_change")]
        public string OnSchemaChange { get; set; }

        [YamlMember(Alias = "+pre-hook")]
        public List<string> PreHook { get; set; }

        [YamlMember(Alias = "+post-hook")]
        public List<string> PostHook { get; set; }

        public DbtProjectModelsConfigurationOptions(string materialized)
        {
            Materialized = materialized;
        }
    }
}

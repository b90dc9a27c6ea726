using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    /// <summary>
    /// Represents quoting configuration in dbt YAML files.
    /// Used to control whether identifiers should be quoted.
    /// Reference: https://docs.getdbt.com/reference/resource-configs/quoting
    /// </summary>
    public class DbtYamlQuoting
    {
        /// <summary>
        /// Whether to quote table/column names (identifiers).
        /// </summary>
        [YamlMember(Alias = "identifier")]
        public bool Identifier { get; set; }
    }
}

using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    /// <summary>
    /// Represents a table definition within a dbt source.
    /// </summary>
    public class DbtSourceTableDefinition
    {
        /// <summary>
        /// The name of the source table (used in source() function).
        /// Reference: https://docs.getdbt.com/reference/source-properties#name
        /// </summary>
        [YamlMember(Alias = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The actual name of the table in the database, if it differs from 'name'.
        /// Reference: https://docs.getdbt.com/reference/source-properties#identifier
        /// </summary>
        [YamlMember(Alias = "identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Quoting configuration for the table.
        /// </summary>
        [YamlMember(Alias = "quoting")]
        public DbtYamlQuoting Quoting { get; set; }
    }
}

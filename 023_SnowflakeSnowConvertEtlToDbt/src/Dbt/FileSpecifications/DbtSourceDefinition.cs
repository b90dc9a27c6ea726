using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    /// <summary>
    /// Represents a dbt source definition in YAML format.
    /// Used to define external data sources (tables not managed by dbt).
    /// </summary>
    public class DbtSourceDefinition
    {
        /// <summary>
        /// The name/identifier of the source (used in source() function).
        /// Reference: https://docs.getdbt.com/reference/source-properties
        /// </summary>
        [YamlMember(Alias = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The default schema that the source resides in.
        /// Reference: https://docs.getdbt.com/reference/source-properties#schema
        /// </summary>
        [YamlMember(Alias = "schema")]
        public string Schema { get; set; }

        /// <summary>
        /// The database that the source resides in.
        /// Reference: https://docs.getdbt.com/reference/source-properties#database
        /// </summary>
        [YamlMember(Alias = "database")]
        public string Database { get; set; }

        /// <summary>
        /// List of table definitions within this source.
        /// </summary>
        [YamlMember(Alias = "tables")]
        public List<DbtSourceTableDefinition> Tables { get; set; }
    }
}

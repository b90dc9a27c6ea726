using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    /// <summary>
    /// Represents the root structure of a dbt sources.yml file.
    /// </summary>
    public class DbtSourcesSpec
    {
        /// <summary>
        /// The version of the sources file specification. Currently only version 2 is supported.
        /// Reference: https://docs.getdbt.com/reference/resource-configs/version
        /// </summary>
        [YamlMember(Alias = "version")]
        public int Version { get; set; }

        /// <summary>
        /// List of source definitions.
        /// Each source represents an external data source (database) that dbt can reference.
        /// </summary>
        [YamlMember(Alias = "sources")]
        public List<DbtSourceDefinition> Sources { get; set; }
    }
}

using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    /// <summary>
    /// Outer key is the package name and inner key the folder. Each folder carries the three layer
    /// configs, so one project can scope configs per package.
    /// </summary>
    public class DbtWorkloadProjectModelsFolderStructure
    {
        /// <summary>
        /// Package-centric model configuration for consolidated workloads.
        /// Structure: { "PackageName": { "staging": { ... }, "intermediate": { ... }, "marts": { ... } } }
        /// </summary>
        [YamlMember(Alias = "YOUR_PROJECT_NAME")]
        public Dictionary<string, Dictionary<string, DbtProjectModelsConfiguration>> Packages { get; init; } = new();
    }
}

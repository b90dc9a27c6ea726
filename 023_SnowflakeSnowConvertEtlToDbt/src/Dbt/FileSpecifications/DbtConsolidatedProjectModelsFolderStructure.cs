/*
 * Models a YAML document whose single top-level key holds named models configurations.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;

public class DbtConsolidatedProjectModelsFolderStructure
{
    /// <summary>
    /// YamlDotNet writes this dictionary under the key YOUR_PROJECT_NAME instead of the property
    /// name.
    /// </summary>
    [YamlMember(Alias = "YOUR_PROJECT_NAME")]
    public Dictionary<string, DbtProjectModelsConfiguration> DataFlows { get; init; } = new();
}

/*
 * Its single property is written under the literal key YOUR_PROJECT_NAME, whatever the project's
 * own name is.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProjectModelsFolderStructure
    {
        [YamlMember(Alias = "YOUR_PROJECT_NAME")]
        public DbtProjectModelsConfiguration ProjectConfiguration { get; init; }
    }
}

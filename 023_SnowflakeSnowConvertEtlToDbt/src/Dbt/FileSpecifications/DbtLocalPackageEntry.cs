/*
 * Serializes as a single 'local' key whose value is the path given to the constructor.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtLocalPackageEntry
    {
        [YamlMember(Alias = "local")]
        public string Local { get; init; }

        public DbtLocalPackageEntry(string localPath)
        {
            Local = localPath;
        }
    }
}

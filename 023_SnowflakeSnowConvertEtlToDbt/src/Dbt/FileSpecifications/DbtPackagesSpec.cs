/*
 * Wraps a list of DbtLocalPackageEntry under a 'packages' key, so each entry becomes one item with
 * its own 'local' path.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtPackagesSpec
    {
        [YamlMember(Alias = "packages")]
        public List<DbtLocalPackageEntry> Packages { get; init; }

        public DbtPackagesSpec(List<DbtLocalPackageEntry> packages)
        {
            Packages = packages;
        }
    }
}

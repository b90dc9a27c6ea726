/*
 * Describes a smaller project-file shape: name, version, config-version and macro-paths, all set
 * once by the constructor. Vars is the only settable member and stays null until it is assigned.
 * Unlike the other project specs, ConfigVersion is a string here.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtPackageProjectSpec
    {
        [YamlMember(Alias = "name")]
        public string Name { get; init; }

        [YamlMember(Alias = "version")]
        public string Version { get; init; }

        [YamlMember(Alias = "config-version")]
        public string ConfigVersion { get; init; }

        [YamlMember(Alias = "macro-paths")]
        public List<string> MacroPaths { get; init; }

        [YamlMember(Alias = "vars")]
        public Dictionary<string, object> Vars { get; set; }

        public DbtPackageProjectSpec(
            string name,
            string version,
            string configVersion,
            List<string> macroPaths
        )
        {
            Name = name;
            Version = version;
            ConfigVersion = configVersion;
            MacroPaths = macroPaths;
        }
    }
}

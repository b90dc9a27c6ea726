/*
 * Holds the fields of a dbt project file for YAML output, with each property written under its
 * YamlMember alias. It has the same members as the consolidated and workload project specs except
 * for the type of Models. Here Models nests one DbtProjectModelsConfiguration, with staging,
 * intermediate and marts options, under a single fixed key. The constructor assigns every
 * init-only property exactly as passed, without validation.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProjectSpec
    {
        [YamlMember(Alias = "name")]
        public string Name { get; init; }

        [YamlMember(Alias = "version")]
        public string Version { get; init; }

        [YamlMember(Alias = "config-version")]
        public int ConfigVersion { get; init; }

        [YamlMember(Alias = "profile")]
        public string Profile { get; init; }

        [YamlMember(Alias = "model-paths")]
        public List<string> ModelPaths { get; init; }

        [YamlMember(Alias = "analysis-paths")]
        public List<string> AnalysisPaths { get; init; }

        [YamlMember(Alias = "test-paths")]
        public List<string> TestPaths { get; init; }

        [YamlMember(Alias = "seed-paths")]
        public List<string> SeedPaths { get; init; }

        [YamlMember(Alias = "macro-paths")]
        public List<string> MacroPaths { get; init; }

        [YamlMember(Alias = "snapshot-paths")]
        public List<string> SnapshotPaths { get; init; }

        /// <summary>
        /// Written under 'models'. The key inside it comes from DbtProjectModelsFolderStructure and
        /// is a literal, not this spec's Name.
        /// </summary>
        [YamlMember(Alias = "models")]
        public DbtProjectModelsFolderStructure Models { get; init; }

        /// <summary>
        /// This is the only mutable property, and the constructor leaves it null.
        /// </summary>
        [YamlMember(Alias = "vars")]
        public Dictionary<string, object> Vars { get; set; }

        public DbtProjectSpec(
            string name,
            string version,
            int configVersion,
            string profile,
            List<string> modelPaths,
            List<string> analysisPaths,
            List<string> testPaths,
            List<string> seedPaths,
            List<string> macroPaths,
            List<string> snapshotPaths,
            DbtProjectModelsFolderStructure modelsFolderStructure
        )
        {
            Name = name;
            Version = version;
            ConfigVersion = configVersion;
            Profile = profile;
            ModelPaths = modelPaths;
            AnalysisPaths = analysisPaths;
            TestPaths = testPaths;
            SeedPaths = seedPaths;
            MacroPaths = macroPaths;
            SnapshotPaths = snapshotPaths;
            Models = modelsFolderStructure;
        }
    }
}

/*
 * Describes a dbt project file as an object that YamlDotNet writes out as YAML, with each property
 * stored under the key in its YamlMember alias rather than under its C# name. The constructor
 * fills every property except Vars. Those properties are init-only, so the project's shape is
 * fixed once it is built, while Vars keeps a public setter for values a caller adds afterwards.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtConsolidatedProjectSpec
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

        [YamlMember(Alias = "models")]
        public DbtConsolidatedProjectModelsFolderStructure Models { get; init; }

        /// <summary>
        /// The constructor leaves this null, and it stays null until a caller assigns it after
        /// construction.
        /// </summary>
        [YamlMember(Alias = "vars")]
        public Dictionary<string, object> Vars { get; set; }

        public DbtConsolidatedProjectSpec(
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
            DbtConsolidatedProjectModelsFolderStructure models
        )
        {
            // Each argument is stored as given, with no null checks and no copies, so later
            // changes to a passed list show up in this spec.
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
            Models = models;
        }
    }
}

/*
 * Builds the object that YamlDotNet writes as a workload project file, with every property emitted
 * under its YamlMember alias. Models points to DbtWorkloadProjectModelsFolderStructure. Its
 * Packages dictionary maps each package name to a further dictionary of
 * DbtProjectModelsConfiguration entries, all nested under one fixed key. Apart from Vars, which
 * has a public setter and starts null, every property is init-only and taken straight from the
 * constructor.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    /// <summary>
    /// Represents a unified dbt_project.yml for a consolidated workload containing
    /// multiple SSIS packages. Model configurations are keyed by package name
    /// (e.g., models:my_project:SalesDW_LOAD_DimDate:staging) instead of by
    /// pattern name (e.g., models:my_project:staging).
    /// </summary>
    public class DbtWorkloadProjectSpec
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
        /// Stored as passed: if null is given, no structure is created here, even though a
        /// structure that does exist always starts with an empty Packages dictionary.
        /// </summary>
        [YamlMember(Alias = "models")]
        public DbtWorkloadProjectModelsFolderStructure Models { get; init; }

        [YamlMember(Alias = "vars")]
        public Dictionary<string, object> Vars { get; set; }

        public DbtWorkloadProjectSpec(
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
            DbtWorkloadProjectModelsFolderStructure models
        )
        {
            // Every parameter is assigned without checks or copies, so the spec shares the
            // caller's list and dictionary instances.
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

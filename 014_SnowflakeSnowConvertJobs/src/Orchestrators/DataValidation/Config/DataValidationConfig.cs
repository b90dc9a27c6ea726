/*
 * Models the top-level data validation YAML file, mapping each snake_case key to a property and
 * nesting the table entries and the validation and comparison sections. Keys missing from the YAML
 * keep their initializer values, so the target platform, thread count and both sections have
 * defaults.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Config;

public class DataValidationConfig
{
    private const string DefaultTargetPlatform = "Snowflake";

    [YamlMember(Alias = "source_platform")]
    public required string SourcePlatform { get; set; }

    [YamlMember(Alias = "target_platform")]
    public string TargetPlatform { get; set; } = DefaultTargetPlatform;

    [YamlMember(Alias = "output_directory_path")]
    public required string OutputDirectoryPath { get; set; }

    /// <summary>
    /// Defaults to a single thread when max_threads is not given.
    /// </summary>
    [YamlMember(Alias = "max_threads")]
    public int MaxThreads { get; set; } = 1;

    [YamlMember(Alias = "tables")]
    public required TableConfigItem[] Tables { get; set; }

    [YamlMember(Alias = "database_mappings")]
    public required Dictionary<string, string> DatabaseMappings { get; set; }

    [YamlMember(Alias = "schema_mappings")]
    public required Dictionary<string, string> SchemaMappings { get; set; }

    [YamlMember(Alias = "validation_configuration")]
    public ValidationConfigurationSection ValidationConfiguration { get; set; } = new();

    [YamlMember(Alias = "comparison_configuration")]
    public ComparisonConfigurationSection ComparisonConfiguration { get; set; } = new();
}

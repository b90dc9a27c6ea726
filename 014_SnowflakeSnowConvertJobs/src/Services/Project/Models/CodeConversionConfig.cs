/*
 * Carries a code conversion configuration as YAML: an optional schema_version and a settings map
 * of string pairs.
 */
using System.Diagnostics.CodeAnalysis;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

[ExcludeFromCodeCoverage]
public class CodeConversionConfig
{
    public const string CurrentSchemaVersion = "1.0";

    [YamlMember(Alias = "schema_version", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SchemaVersion { get; set; }

    /// <summary>
    /// The map starts empty rather than null.
    /// </summary>
    [YamlMember(Alias = "settings")]
    public Dictionary<string, string> Settings { get; set; } = new();
}

/*
 * Holds per-environment YAML values: an optional description plus a Snowflake database and schema
 * name, each key left out of the output while its property is null.
 */
using System.Diagnostics.CodeAnalysis;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

[ExcludeFromCodeCoverage]
public class EnvironmentConfig
{
    [YamlMember(Alias = "description", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Description { get; set; }

    [YamlMember(Alias = "snowflake_database", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeDatabase { get; set; }

    [YamlMember(Alias = "snowflake_schema", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeSchema { get; set; }
}

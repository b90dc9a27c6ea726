/*
 * Models optional connection and Snowflake defaults that map to snake_case YAML keys, each left
 * out of the output while null, and reports whether any of them is set. The YamlMember aliases on
 * these properties also decide which keys ProjectLocalMetadataYaml treats as typed when it merges
 * new YAML into an existing file.
 */
using System.Diagnostics.CodeAnalysis;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

[ExcludeFromCodeCoverage]
public sealed class ProjectLocalMetadata : IProjectDefaultsTarget
{
    [YamlMember(Alias = "source_connection", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SourceConnection { get; set; }

    [YamlMember(Alias = "snowflake_connection", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeConnection { get; set; }

    [YamlMember(Alias = "snowflake_warehouse", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeWarehouse { get; set; }

    [YamlMember(Alias = "snowflake_database", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeDatabase { get; set; }

    [YamlMember(Alias = "snowflake_schema", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeSchema { get; set; }

    [YamlMember(Alias = "snowflake_role", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeRole { get; set; }

    [YamlMember(Alias = "default_affinity", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? DefaultAffinity { get; set; }

    [YamlMember(Alias = "snowflake_ingest_warehouse", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SnowflakeIngestWarehouse { get; set; }

    /// <summary>
    /// A null map and an empty map both count as empty for IsEmpty.
    /// </summary>
    [YamlMember(Alias = "database_bindings", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public Dictionary<string, string>? DatabaseBindings { get; set; }

    /// <summary>
    /// True only when every string property is null, empty or whitespace and the bindings map is
    /// null or has no entries; for example, SnowflakeRole = " " with nothing else set still gives
    /// true. YamlIgnore keeps this value out of the YAML.
    /// </summary>
    [YamlIgnore]
    public bool IsEmpty =>
        string.IsNullOrWhiteSpace(SourceConnection) &&
        string.IsNullOrWhiteSpace(SnowflakeConnection) &&
        string.IsNullOrWhiteSpace(SnowflakeWarehouse) &&
        string.IsNullOrWhiteSpace(SnowflakeDatabase) &&
        string.IsNullOrWhiteSpace(SnowflakeSchema) &&
        string.IsNullOrWhiteSpace(SnowflakeRole) &&
        string.IsNullOrWhiteSpace(DefaultAffinity) &&
        string.IsNullOrWhiteSpace(SnowflakeIngestWarehouse) &&
        (DatabaseBindings == null || DatabaseBindings.Count == 0);
}

using System.Diagnostics.CodeAnalysis;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Selectors.Models;

/// <summary>
/// Domain model representing the full object-mapping YAML file.
/// </summary>
[ExcludeFromCodeCoverage]
public class ObjectSelectorFile
{
    /// <summary>
    /// Defaults to 1 when the key is absent from the YAML.
    /// </summary>
    [YamlMember(Alias = "schema_version")]
    public int SchemaVersion { get; set; } = 1;

    [YamlMember(Alias = "source_report")]
    public string SourceReport { get; set; } = string.Empty;

    /// <summary>
    /// DateTime default is DateTime.MinValue when the key is missing.
    /// </summary>
    [YamlMember(Alias = "generated_at_utc")]
    public DateTime GeneratedAtUtc { get; set; }

    /// <summary>
    /// Initialised so code can iterate Objects without a null check when the file lists none.
    /// </summary>
    [YamlMember(Alias = "objects")]
    public List<SelectorObject> Objects { get; set; } = new();
}

/// <summary>
/// Domain model for a single object mapping entry.
/// </summary>
[ExcludeFromCodeCoverage]
public class SelectorObject
{
    [YamlMember(Alias = "code_unit_id")]
    public string CodeUnitId { get; set; } = string.Empty;

    [YamlMember(Alias = "type")]
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// Source and Target start as empty locations, so a missing mapping side reads as empty
    /// strings, not null.
    /// </summary>
    [YamlMember(Alias = "source")]
    public ObjectLocation Source { get; set; } = new();

    [YamlMember(Alias = "target")]
    public ObjectLocation Target { get; set; } = new();
}

/// <summary>
/// Domain model for an object location (source or target) containing database, schema, and name.
/// </summary>
[ExcludeFromCodeCoverage]
public class ObjectLocation
{
    [YamlMember(Alias = "database")]
    public string Database { get; set; } = string.Empty;

    [YamlMember(Alias = "schema")]
    public string Schema { get; set; } = string.Empty;

    [YamlMember(Alias = "name")]
    public string Name { get; set; } = string.Empty;
}

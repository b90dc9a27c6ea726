using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>A freshly parsed <c>databases.yaml</c>: every database's current schema version.</summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class DatabaseBindings
{
    /// <summary>
    /// Defaults to empty when the key is absent. Each binding's SchemaVersion is a plain int, so a
    /// binding without schema_version reads as 0, not null.
    /// </summary>
    [JsonPropertyName("databases")]
    public List<DatabaseBinding> Databases { get; set; } = [];
}

/// <summary>One source database binding as found in <c>databases.yaml</c>.</summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class DatabaseBinding
{
    /// <summary>Source group, from the <c>[SourceGroupName]</c> section header.</summary>
    [JsonPropertyName("source_group_name")]
    public string? SourceGroupName { get; set; }

    /// <summary>Source database name. Part of the id's identity.</summary>
    [JsonPropertyName("source_database_name")]
    public string? SourceDatabaseName { get; set; }

    /// <summary>Schema version this database is queried under. The mechanical stamp.</summary>
    [JsonPropertyName("schema_version")]
    public int SchemaVersion { get; set; }
}

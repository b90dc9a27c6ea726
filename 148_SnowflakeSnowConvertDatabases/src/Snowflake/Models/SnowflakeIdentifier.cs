/*
 * Three-part database, schema and name identifier, serialized under lowercase JSON keys and
 * rendered as a dotted name or a stage reference.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

[Serializable]
public readonly struct SnowflakeIdentifier
{
    [JsonProperty("database")]
    public string Database { get; }

    [JsonProperty("schema")]
    public string Schema { get; }

    [JsonProperty("name")]
    public string Name { get; }

    /// <summary>
    /// Each part must be non-blank, or an ArgumentException is thrown before any field is set.
    /// </summary>
    public SnowflakeIdentifier(string database, string schema, string name)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(database);
        ArgumentException.ThrowIfNullOrWhiteSpace(schema);
        ArgumentException.ThrowIfNullOrWhiteSpace(name);

        Database = database;
        Schema = schema;
        Name = name;
    }

    public string AsIdentifierForStage => $"@{Database}.{Schema}.{Name}";

    public string AsFullyQualifiedName => $"{Database}.{Schema}.{Name}";
}

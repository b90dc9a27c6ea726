/*
 * Holds an immutable Snowflake stage location made of database, schema and name, and rejects any
 * part that is null, empty or whitespace.
 */
using System.Text.Json.Serialization;

namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

public class SnowflakeStageDto
{
    public string Database { get; }

    public string Schema { get; }
    public string Name { get; }

    [JsonConstructor]
    public SnowflakeStageDto(string database, string schema, string name)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(database, nameof(database));
        ArgumentException.ThrowIfNullOrWhiteSpace(schema, nameof(schema));
        ArgumentException.ThrowIfNullOrWhiteSpace(name, nameof(name));
        // Values are trimmed after they pass validation, so " db " is stored as "db".
        this.Database = database.Trim();
        this.Schema = schema.Trim();
        this.Name = name.Trim();
    }
}

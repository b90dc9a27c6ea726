using System.Text.Json.Serialization;

namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// Represents a source-target mapping for a specific database table in migration configuration files.
/// </summary>
/// <param name="database">The name of the source database containing the table.</param>
/// <param name="schema">The schema name of the source table.</param>
/// <param name="name">The name of the source table to be migrated.</param>
/// <param name="targetDatabase">The name of the target database. Defaults to the source database if not specified.</param>
/// <param name="targetSchema">The target schema name. Defaults to the source schema if not specified.</param>
/// <param name="targetName">The target table name. Defaults to the source table name if not specified.</param>
/// <remarks>
/// This class enables flexible table migration scenarios where target database objects can have different names
/// than their source equivalents, while maintaining backward compatibility with configurations that didn't
/// specify target information.
/// </remarks>
public class TableDto
{
    public string Database { get; }
    public string Schema { get; }
    public string Name { get; }
    public string TargetDatabase { get; }
    public string TargetSchema { get; }
    public string TargetName { get; }

    [JsonConstructor]
    public TableDto(
        string database,
        string schema,
        string name,
        string? targetDatabase = null,
        string? targetSchema = null,
        string? targetName = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(database);
        ArgumentException.ThrowIfNullOrWhiteSpace(schema);
        ArgumentException.ThrowIfNullOrWhiteSpace(name);

        // Values are trimmed after validation, so " dbo " and "dbo" yield the same mapping.
        Database = database.Trim();
        Schema = schema.Trim();
        Name = name.Trim();
        // Blank or whitespace-only target parts fall back to the already trimmed source values, so
        // older configurations without target fields map each table onto itself.
        TargetDatabase = string.IsNullOrWhiteSpace(targetDatabase) ? Database : targetDatabase.Trim();
        TargetSchema = string.IsNullOrWhiteSpace(targetSchema) ? Schema : targetSchema.Trim();
        TargetName = string.IsNullOrWhiteSpace(targetName) ? Name : targetName.Trim();
    }
}

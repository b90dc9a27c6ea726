namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// Wraps the permissions information for SQLServer sourcePlatform.
/// </summary>
public class SqlServerPermissionsDto
{
    /// <summary>
    /// Gets the name of the permissions to be validated.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Gets a value indicating whether the migration user has enough permissions to perform the migration.
    /// </summary>
    public bool HasPermission { get; init; }
}

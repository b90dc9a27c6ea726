using System.Data.Common;
using Microsoft.Extensions.Logging;

namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// Turns on every secondary role granted to the user for a Snowflake session, so objects reachable
/// through any of the user's roles can be used. Switching the primary role resets the secondary
/// roles, so this runs again after each USE ROLE.
/// </summary>
public static class SnowflakeSecondaryRoles
{
    private const string UseAllSecondaryRolesSql = "USE SECONDARY ROLES ALL";

    /// <summary>
    /// Runs USE SECONDARY ROLES ALL on the open <paramref name="connection"/>; a failure is thrown
    /// to the caller.
    /// </summary>
    public static async Task ApplyAllAsync(DbConnection connection, ILogger? logger, CancellationToken cancellationToken = default)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = UseAllSecondaryRolesSql;
        await command.ExecuteNonQueryAsync(cancellationToken).ConfigureAwait(false);
        logger?.LogDebug("Secondary roles enabled for the Snowflake session.");
    }
}

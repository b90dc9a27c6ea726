using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Extension methods for IDatabaseOperationsFactory to handle connection string creation.
/// </summary>
internal static class DatabaseOperationsFactoryExtensions
{
    /// <summary>
    /// Creates target database operations from Snowflake credentials.
    /// This method handles the async connection string creation from credentials.
    /// </summary>
    /// <param name="factory">The database operations factory.</param>
    /// <param name="credentials">The Snowflake credentials.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Target database operations instance.</returns>
    internal static async Task<ITargetDatabaseOperations> CreateTargetOperationsAsync(
        this IDatabaseOperationsFactory factory,
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken)
    {
        // The connection string is awaited before the factory call because the factory takes a
        // finished string. A failure while building it propagates before any operations object is
        // created.
        var connectionString = await credentials.ToConnectionString();
        // The token is handed to the factory, not used to cancel building the connection string
        // above.
        return factory.CreateTargetOperations(connectionString, cancellationToken);
    }
}

/*
 * Tests connectivity to a Snowflake database by opening a native connection and running the query
 * provider's test query. The result is reported as a MaybeError instead of an exception. The
 * connection string is normalized once. That one value is used both to build the connection
 * through the injected factory and to pick how a failure message is formatted. Opening goes
 * through a shared static helper that also applies secondary roles. A failure is worded by the
 * authentication formatter or from the innermost Snowflake exception details.
 */
using System.Data.Common;
using Microsoft.Extensions.Logging;
using Snowflake.Data.Client;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Utils;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public partial class SnowflakeSourceDatabaseOperations : DefaultSourceDatabaseOperations
{
    private IQueryProvider _queryProvider;
    private ILogger<SnowflakeSourceDatabaseOperations> _logger;
    /// <summary>
    /// Builds a DbConnection from the normalized connection string; the constructor rejects null.
    /// </summary>
    private readonly Func<string, DbConnection> _connectionFactory;

    internal SnowflakeSourceDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IMetadataOperations metadataOperations,
        IDataMigrationOperations dataMigrationOperations,
        IObjectDefinitionOperations objectDefinitionOperations,
        IDeploymentOperations deploymentOperations,
        Func<string, DbConnection> connectionFactory,
        ILogger<SnowflakeSourceDatabaseOperations>? logger = null)
        : this(queryProvider, executorProvider, metadataOperations, dataMigrationOperations,
              objectDefinitionOperations, deploymentOperations, logger ?? NullLogger<SnowflakeSourceDatabaseOperations>.Instance)
    {
        _connectionFactory = connectionFactory ?? throw new ArgumentNullException(nameof(connectionFactory));
    }

    public override async Task<MaybeError<string>> TestConnectionAsync(CancellationToken ct = default)
    {
        var normalizedConnectionString = SnowflakeConnectionStringUtils.NormalizeForNativeDriver(GetConnectionString());
        // Declared outside the try so that the finally block can close a connection even when
        // opening or the query throws.
        DbConnection? connection = null;
        try
        {
            connection = _connectionFactory(normalizedConnectionString);
            await OpenNativeConnectionAsync(connection, ct, _logger);
            await using var command = connection.CreateCommand();
            command.CommandText = _queryProvider.TestConnectionQuery;
            // The query's result is ignored; success means only that the query ran without
            // throwing.
            await command.ExecuteNonQueryAsync(ct);
            return MaybeError<string>.NoError();
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            // Only cancellations requested through ct propagate; other cancellation exceptions
            // fall to the general catch and become a failure result.
            throw;
        }
        catch (Exception ex)
        {
            return MaybeError<string>.Failure(FormatConnectionFailure(normalizedConnectionString, ex));
        }
        finally
        {
            // Null when the factory itself threw, so there is nothing to close.
            if (connection is not null)
            {
                await connection.CloseAsync();
                await connection.DisposeAsync();
            }
        }
    }

    internal static async Task OpenNativeConnectionAsync(
        DbConnection connection,
        CancellationToken cancellationToken,
        ILogger logger)
    {
        // The coordinator receives the connection string and the connection's own OpenAsync as the
        // callback that performs the open.
        await SnowflakeOAuthConnectionCoordinator.OpenAsync(
            connection.ConnectionString,
            connection.OpenAsync,
            cancellationToken);
        // Runs after opening because it works on the live connection.
        await SnowflakeSecondaryRoles.ApplyAllAsync(connection, logger, cancellationToken);
    }

    internal static string FormatConnectionFailure(string connectionString, Exception exception)
    {
        var authenticator = SnowflakeConnectionStringUtils.GetAuthenticator(connectionString);
        // For authenticators that need safe handling, the authentication formatter words the
        // message; for others, the native driver's error details are shown.
        var safeMessage = SnowflakeAuthenticationErrorFormatter.RequiresSafeHandling(authenticator)
            ? SnowflakeAuthenticationErrorFormatter.Format(authenticator, exception)
            : FormatNativeException(exception);
        return $"An error occurred while testing the database connection: {safeMessage}";
    }

    private static string FormatNativeException(Exception exception)
    {
        var snowflakeException = ExceptionUtils.GetInnermostSnowflakeDbException(exception);
        // Falls back to the innermost message when the chain holds no Snowflake exception;
        // otherwise appends its error code and SQL state.
        return snowflakeException is null
            ? ExceptionUtils.GetInnermostExceptionMessage(exception)
            : $"{snowflakeException.Message} " +
              $"(Snowflake Error Code: {snowflakeException.ErrorCode}, " +
              $"SQL State: {snowflakeException.SqlState})";
    }
}

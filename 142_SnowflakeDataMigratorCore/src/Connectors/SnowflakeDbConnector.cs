using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.Data.Client;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.DbExecutors;

namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// Opens Snowflake sessions with the secondary roles enabled and, when the configuration asks for
/// it, MULTI_STATEMENT_COUNT = 0. A login that prompts for MFA each time borrows the one
/// <see cref="SnowflakeSharedSession"/> of its connection string instead of logging in again, and
/// logs in anew only while that session is lent to another caller.
/// </summary>
public class SnowflakeDbConnector : IDbConnector
{
    private const string EnableMultiStatementCountSql = "ALTER SESSION SET MULTI_STATEMENT_COUNT = 0";

    private readonly string _connectionString;
    private readonly bool _reuseSession;
    private readonly IDbExecutionConfiguration _configuration;
    private readonly ILogger<SnowflakeDbConnector> _logger;

    public SnowflakeDbConnector(
        [FromKeyedServices("snowflake")] IConnectionStringBuilder connectionStringBuilder,
        [FromKeyedServices("snowflake")] IDbExecutionConfiguration configuration,
        ILogger<SnowflakeDbConnector> logger)
    {
        _connectionString = connectionStringBuilder.Build();
        _reuseSession = connectionStringBuilder is SnowflakeConnectionStringBuilder { PromptsForMfaOnEveryLogin: true };
        _configuration = configuration;
        _logger = logger;
    }

    /// <summary>
    /// Virtual so tests can supply a different connection.
    /// </summary>
    public virtual DbConnection CreateConnection() => new SnowflakeDbConnection(_connectionString);

    public async Task<DbConnection> OpenConnectionAsync()
    {
        try
        {
            if (_reuseSession)
            {
                var lent = await SnowflakeSharedSession.For(_connectionString, _logger)
                    .TryLendAsync(OpenSessionAsync, _configuration.EnableMultiStatementCount);
                if (lent is not null)
                {
                    return lent;
                }

                _logger.LogDebug("The shared Snowflake session is in use; opening another session.");
            }

            return await OpenSessionAsync();
        }
        catch (Exception e)
        {
            throw new ConnectorException($"Failed to open Snowflake connection: {e.Message}", e);
        }
    }

    private async Task<DbConnection> OpenSessionAsync()
    {
        var connection = CreateConnection();
        try
        {
            await connection.OpenAsync();
            await SnowflakeSecondaryRoles.ApplyAllAsync(connection, _logger);
            if (_configuration.EnableMultiStatementCount)
            {
                await using var command = connection.CreateCommand();
                command.CommandText = EnableMultiStatementCountSql;
                await command.ExecuteNonQueryAsync();
            }

            return connection;
        }
        catch
        {
            await connection.DisposeAsync();
            throw;
        }
    }
}

/*
 * Executes SQL Server queries through the base executor with the keyed sqlserver configuration. It
 * adds streaming overloads that forward to the base streaming implementation and binds parameters
 * by name.
 */
using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;

namespace Snowflake.DataMigrator.Core.DbExecutors;

public class SqlServerDbExecutor(
    IDbConnector dbConnector,
    ILogger<SqlServerDbExecutor> logger,
    [FromKeyedServices("sqlserver")] IDbExecutionConfiguration dbExecutionConfiguration)
    : BaseDbExecutor(dbConnector, logger, dbExecutionConfiguration), IDbStreamExecutor
{
    /// <summary>
    /// This overload passes no timeout, leaving the choice to the base implementation.
    /// </summary>
    public IAsyncEnumerable<Dictionary<string, object?>> ExecuteQueryStream(string query, Dictionary<string, object>? parameters = null, CancellationToken cancellationToken = default)
    {
        return ExecuteQueryStreamImplementationAsync(query, parameters, cancellationToken: cancellationToken);
    }

    public IAsyncEnumerable<Dictionary<string, object?>> ExecuteQueryStream(string query, Dictionary<string, object>? parameters, int? timeoutSeconds, CancellationToken cancellationToken = default)
    {
        return ExecuteQueryStreamImplementationAsync(query, parameters, timeoutSeconds, cancellationToken);
    }

    protected override void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
    {
        if (parameters == null) return;

        foreach (var param in parameters)
        {
            var parameter = command.CreateParameter();
            // An "@" prefix is added to each key, so key tableName binds as @tableName; a null map
            // adds nothing.
            parameter.ParameterName = "@" + param.Key;
            parameter.Value = param.Value;
            command.Parameters.Add(parameter);
        }
    }
}

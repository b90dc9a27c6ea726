/*
 * Executes Teradata queries through the base executor with the keyed teradata connector and
 * configuration, overriding only parameter binding.
 */
using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;

namespace Snowflake.DataMigrator.Core.DbExecutors;

public class TeradataDbExecutor(
    [FromKeyedServices("teradata")] IDbConnector dbConnector,
    ILogger<TeradataDbExecutor> logger,
    [FromKeyedServices("teradata")] IDbExecutionConfiguration dbExecutionConfiguration)
    : BaseDbExecutor(dbConnector, logger, dbExecutionConfiguration)
{
    protected override void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
    {
        if (parameters == null) return;

        foreach (var param in parameters)
        {
            var parameter = command.CreateParameter();
            // Keys are used unchanged as parameter names, unlike the prefixed SQL Server and
            // PostgreSQL bindings; a null map adds nothing.
            parameter.ParameterName = param.Key;
            parameter.Value = param.Value;
            command.Parameters.Add(parameter);
        }
    }
}

/*
 * Executes PostgreSQL queries through the base executor with the keyed postgresql connector and
 * configuration, overriding only parameter binding.
 */
using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;

namespace Snowflake.DataMigrator.Core.DbExecutors
{
    public class PostgresDbExecutor(
        [FromKeyedServices("postgresql")] IDbConnector dbConnector,
        ILogger<PostgresDbExecutor> logger,
        [FromKeyedServices("postgresql")] IDbExecutionConfiguration dbExecutionConfiguration)
        : BaseDbExecutor(dbConnector, logger, dbExecutionConfiguration)
    {
        protected override void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
        {
            if (parameters == null) return;

            foreach (var param in parameters)
            {
                var parameter = command.CreateParameter();
                // Each key gets an "@" prefix, so key id binds as @id. Keys are bound in
                // dictionary enumeration order, and a null map adds nothing.
                parameter.ParameterName = "@" + param.Key;
                parameter.Value = param.Value;
                command.Parameters.Add(parameter);
            }
        }
    }
}

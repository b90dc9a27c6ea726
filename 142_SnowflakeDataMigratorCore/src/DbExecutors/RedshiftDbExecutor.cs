using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;

namespace Snowflake.DataMigrator.Core.DbExecutors
{
    /// <summary>
    /// Redshift executor: caps each statement on the server through the session's statement_timeout
    /// as well as the client command timeout.
    /// </summary>
    public class RedshiftDbExecutor(
        [FromKeyedServices("redshift")] IDbConnector dbConnector,
        ILogger<RedshiftDbExecutor> logger,
        [FromKeyedServices("redshift")] IDbExecutionConfiguration dbExecutionConfiguration)
        : BaseDbExecutor(dbConnector, logger, dbExecutionConfiguration)
    {
        private readonly IDbConnector _dbConnector = dbConnector;

        // Sets the server-side statement timeout for the session to the given command timeout,
        // or resets it when no positive timeout is given.
        protected override async Task PrepareSessionAsync(DbConnection connection, int commandTimeoutSeconds)
        {
            await using var command = connection.CreateCommand();
            command.CommandText = StatementTimeoutSql(commandTimeoutSeconds);
            // Zero tells ADO.NET to wait with no client-side limit, so a non-positive timeout
            // never cuts off the RESET.
            command.CommandTimeout = commandTimeoutSeconds > 0 ? commandTimeoutSeconds : 0;
            await command.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Example: 30 s gives "SET statement_timeout TO 30000;". 3,000,000 s would be
        /// 3,000,000,000 ms, which is above int.MaxValue, so it becomes 2147483647.
        /// </summary>
        internal static string StatementTimeoutSql(int commandTimeoutSeconds)
        {
            // statement_timeout is given in milliseconds and is an int32;
            // saturate rather than produce a negative or wrapped value.
            if (commandTimeoutSeconds <= 0)
                return "RESET statement_timeout;";
            const long maxMs = int.MaxValue;
            // Widening to long before multiplying keeps the product from overflowing int.
            long ms = Math.Min(commandTimeoutSeconds * 1000L, maxMs);
            return $"SET statement_timeout TO {ms};";
        }

        protected override void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
        {
            if (parameters == null)
                return;
            foreach (var param in parameters)
            {
                var parameter = command.CreateParameter();
                // Keys are given without "@". The prefix is added here.
                parameter.ParameterName = "@" + param.Key;
                parameter.Value = param.Value;
                command.Parameters.Add(parameter);
            }
        }
    }
}

/*
 * Executes Snowflake queries through the base executor, adding streaming query overloads,
 * positional parameter binding and detection of queries to treat as sensitive. Both stream
 * overloads forward to the base streaming implementation; the shorter one leaves the timeout
 * unset.
 */
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;

namespace Snowflake.DataMigrator.Core.DbExecutors;

public class SnowflakeDbExecutor(
    IDbConnector dbConnector,
    ILogger<SnowflakeDbExecutor> logger,
    [FromKeyedServices("snowflake")] IDbExecutionConfiguration dbExecutionConfiguration)
    : BaseDbExecutor(dbConnector, logger, dbExecutionConfiguration), IDbStreamExecutor
{
    /// <summary>
    /// Matches the <c>SECRET</c> keyword; a query containing it is treated as sensitive.
    /// </summary>
    private static readonly Regex SecretKeywordPattern =
        new(@"\bSECRET\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.NonBacktracking);

    public IAsyncEnumerable<Dictionary<string, object?>> ExecuteQueryStream(string query, Dictionary<string, object>? parameters = null, CancellationToken cancellationToken = default)
    {
        return ExecuteQueryStreamImplementationAsync(query, parameters, cancellationToken: cancellationToken);
    }

    public IAsyncEnumerable<Dictionary<string, object?>> ExecuteQueryStream(string query, Dictionary<string, object>? parameters, int? timeoutSeconds, CancellationToken cancellationToken = default)
    {
        return ExecuteQueryStreamImplementationAsync(query, parameters, timeoutSeconds, cancellationToken);
    }

    /// <summary>
    /// Whole-word, case-insensitive match: "create secret s" counts, while MY_SECRET or SECRETS do
    /// not, because underscores and letters are word characters.
    /// </summary>
    protected override bool IsSensitiveQuery(string query) => SecretKeywordPattern.IsMatch(query);

    protected override void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
    {
        if (parameters == null || parameters.Count == 0)
        {
            return;
        }

        // Snowflake's .NET Binding only supports positional parameters
        int position = 1;
        // Keys are sorted as strings before numbering, so p1, p2 and p10 bind as positions 1, 2
        // and 3 in the order p1, p10, p2. A null or empty map adds nothing.
        foreach (var param in parameters.OrderBy(p => p.Key))
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = position.ToString();
            parameter.Value = param.Value;
            command.Parameters.Add(parameter);
            position++;
        }
    }
}

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Turns a query template with placeholder tokens into SQL the source accepts, together with the
/// parameters that carry the list of tables.
/// </summary>
public interface IQueryBuilder
{
    Task<string> BuildQueryAsync(string queryTemplate);

    /// <summary>
    /// <paramref name="tableEntries"/> is a comma-separated list such as "dbo.A,sales.B".
    /// </summary>
    Task<Dictionary<string, object>> BuildParameters(string tableEntries);

    Task<(string query, Dictionary<string, object> parameters)> BuildCompleteQueryAsync(string queryTemplate, string tableEntries);
}

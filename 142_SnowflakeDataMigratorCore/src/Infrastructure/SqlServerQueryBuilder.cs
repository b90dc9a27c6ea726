using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Provides SQL Server-specific query building functionality with compatibility awareness.
/// </summary>
public class SqlServerQueryBuilder : ISqlServerQueryBuilder, IQueryBuilder
{
    private readonly ICompatibilityHelper _compatibilityHelper;

    /// <summary>
    /// Initializes a new instance of the SqlServerQueryBuilder class.
    /// </summary>
    /// <param name="compatibilityHelper">Helper for compatibility-aware query operations</param>
    public SqlServerQueryBuilder(ICompatibilityHelper compatibilityHelper)
    {
        _compatibilityHelper = compatibilityHelper;
    }

    /// <summary>
    /// Builds a complete SQL query by applying SQL Server-specific function replacements.
    /// </summary>
    /// <param name="queryTemplate">The base query template with placeholder tokens</param>
    /// <returns>A complete SQL Server query with compatibility-appropriate functions</returns>
    public async Task<string> BuildQueryAsync(string queryTemplate)
    {
        // Replacements come from the injected helper, which caches them, so repeated builds do not
        // query the server again.
        var replacements = await _compatibilityHelper.GetFunctionReplacementsAsync();
        
        var query = queryTemplate;
        // Each token is replaced everywhere it occurs; a token not present in the template leaves
        // the query unchanged.
        foreach (var replacement in replacements)
        {
            query = query.Replace(replacement.Key, replacement.Value);
        }

        return query;
    }

    /// <summary>
    /// Builds SQL Server parameter dictionary for table entries.
    /// </summary>
    /// <param name="tableEntries">Comma-separated list of table entries</param>
    /// <returns>Dictionary containing SQL Server parameters</returns>
    public Task<Dictionary<string, object>> BuildParameters(string tableEntries)
    {
        // SQL Server takes a string parameter and splits it using STRING_SPLIT or XML functions
        return Task.FromResult(new Dictionary<string, object>
        {
            { "TableEntries", tableEntries }
        });
    }

    /// <summary>
    /// Builds both the query and parameters together.
    /// </summary>
    /// <param name="queryTemplate">The query template</param>
    /// <param name="tableEntries">The table entries to filter by</param>
    /// <returns>Tuple containing the compatible query and parameters</returns>
    public async Task<(string query, Dictionary<string, object> parameters)> BuildCompleteQueryAsync(
        string queryTemplate, 
        string tableEntries)
    {
        // The query is built first; parameters do not depend on the compatibility level.
        var query = await BuildQueryAsync(queryTemplate);
        var parameters = await BuildParameters(tableEntries);

        return (query, parameters);
    }
}

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Supplies the source-specific SQL fragments that replace placeholder tokens in query templates.
/// </summary>
public interface ICompatibilityHelper
{
    /// <summary>
    /// Placeholder token (for example "{TABLE_SPLIT_CTE}") mapped to the SQL that replaces it.
    /// </summary>
    Task<Dictionary<string, string>> GetFunctionReplacementsAsync();
}

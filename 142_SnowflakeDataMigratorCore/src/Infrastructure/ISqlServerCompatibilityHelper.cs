namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Provides compatibility-aware functionality for SQL Server migration operations.
/// </summary>
public interface ISqlServerCompatibilityHelper
{
    /// <summary>
    /// Gets compatibility-aware function replacements for SQL Server queries.
    /// </summary>
    /// <returns>Dictionary of function replacements based on SQL Server compatibility level</returns>
    Task<Dictionary<string, string>> GetFunctionReplacementsAsync();

    /// <summary>
    /// Gets the current SQL Server compatibility level.
    /// </summary>
    /// <returns>The database compatibility level</returns>
    Task<int> GetCompatibilityLevelAsync();
}

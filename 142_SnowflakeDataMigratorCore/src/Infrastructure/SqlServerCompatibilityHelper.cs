using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Provides compatibility-aware functionality for SQL Server migration operations.
/// </summary>
public class SqlServerCompatibilityHelper : ISqlServerCompatibilityHelper, ICompatibilityHelper
{
    private readonly IDbExecutor _dbExecutor;
    private readonly ILogger<SqlServerCompatibilityHelper> _logger;
    private int? _cachedCompatibilityLevel;
    private Dictionary<string, string>? _cachedReplacements;

    /// <summary>
    /// Initializes a new instance of the SqlServerCompatibilityHelper class.
    /// </summary>
    /// <param name="dbExecutor">Database executor for running SQL commands</param>
    /// <param name="logger">Logger for diagnostic information</param>
    public SqlServerCompatibilityHelper(
        [FromKeyedServices("sqlserver")] IDbExecutor dbExecutor, 
        ILogger<SqlServerCompatibilityHelper> logger)
    {
        _dbExecutor = dbExecutor;
        _logger = logger;
    }

    /// <summary>
    /// Gets compatibility-aware function replacements for SQL Server queries.
    /// </summary>
    /// <returns>Dictionary of function replacements based on SQL Server compatibility level</returns>
    public async Task<Dictionary<string, string>> GetFunctionReplacementsAsync()
    {
        // Both caches are plain fields with no lock, so two first calls running at once can each
        // query the database; the later write wins and the results are equal.
        if (_cachedReplacements != null)
        {
            return _cachedReplacements;
        }

        // Any failure, including a failed level lookup, falls back to the XML splitter rather than
        // throwing, so the query still builds on any server.
        try
        {
            var compatibilityLevel = await GetCompatibilityLevelAsync();
            _cachedReplacements = BuildFunctionReplacements(compatibilityLevel);
            
            _logger.LogInformation(
                "Built function replacements for compatibility level {CompatibilityLevel}", 
                compatibilityLevel);
            
            return _cachedReplacements;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, 
                "Failed to get function replacements. Using legacy implementations for safety.");
            
            // Fallback to legacy implementations for safety
            _cachedReplacements = BuildFunctionReplacements(120); // Compatibility level 120 = SQL Server 2014
            return _cachedReplacements;
        }
    }

    /// <summary>
    /// Gets the current SQL Server compatibility level.
    /// </summary>
    /// <returns>The database compatibility level</returns>
    public async Task<int> GetCompatibilityLevelAsync()
    {
        if (_cachedCompatibilityLevel.HasValue)
        {
            return _cachedCompatibilityLevel.Value;
        }

        try
        {
            // compatibility_level is a tinyint column, so it is read as byte and widened to int.
            var result = await _dbExecutor.ExecuteScalarAsync<byte>(
                "SELECT compatibility_level FROM sys.databases WHERE name = DB_NAME()", null);
            
            _cachedCompatibilityLevel = result;
            
            _logger.LogInformation(
                "SQL Server compatibility level detected: {CompatibilityLevel}", 
                result);
            
            return _cachedCompatibilityLevel.Value;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to retrieve SQL Server compatibility level");
            // Unlike GetFunctionReplacementsAsync, this rethrows; a failure leaves the cache empty
            // so the next call queries again.
            throw;
        }
    }

    /// <summary>
    /// Determines if STRING_SPLIT is supported based on compatibility level.
    /// </summary>
    /// <param name="compatibilityLevel">The database compatibility level</param>
    /// <returns>True if STRING_SPLIT is supported</returns>
    private bool SupportsStringSplitAsync(int compatibilityLevel)
    {
        // Level 130 is the threshold: 130 and above gets STRING_SPLIT, 120 or below gets the XML
        // form.
        return compatibilityLevel >= 130; // SQL Server 2016+
    }

    /// <summary>
    /// Builds function replacements based on the compatibility level.
    /// </summary>
    /// <param name="compatibilityLevel">The database compatibility level</param>
    /// <returns>Dictionary of function replacements</returns>
    private Dictionary<string, string> BuildFunctionReplacements(int compatibilityLevel)
    {
        // Keys are placeholder tokens that SqlServerQueryBuilder replaces verbatim in the
        // template; both branches must define the same keys and produce a SPLIT_VALUE column.
        var replacements = new Dictionary<string, string>();

        var supportsStringSplitAsync = SupportsStringSplitAsync(compatibilityLevel);
        
        if (supportsStringSplitAsync)
        {
            // Use modern STRING_SPLIT (SQL Server 2016+ with compatibility level 130+)
            replacements["{TABLE_SPLIT_CTE}"] = "StringSplitCTE AS (\n    SELECT value AS SPLIT_VALUE\n    FROM STRING_SPLIT(@TableEntries, ',')\n)";
        }
        else
        {
            // Use legacy XML-based splitting for older versions
            replacements["{TABLE_SPLIT_CTE}"] = "StringSplitCTE AS (\n    SELECT LTRIM(RTRIM(x.f.value('.', 'varchar(255)'))) AS SPLIT_VALUE\n    FROM (\n        SELECT CAST('<v><i>' + REPLACE(@TableEntries, ',', '</i><i>') + '</i></v>' AS xml) AS x\n    ) AS d\n    CROSS APPLY x.nodes('//v/i') x(f)\n    WHERE LTRIM(RTRIM(x.f.value('.', 'varchar(255)'))) <> ''\n)";
        }

        _logger.LogInformation(
            "Using {Implementation} implementations for compatibility level {CompatibilityLevel}",
            supportsStringSplitAsync ? "modern" : "legacy",
            compatibilityLevel);

        return replacements;
    }
}

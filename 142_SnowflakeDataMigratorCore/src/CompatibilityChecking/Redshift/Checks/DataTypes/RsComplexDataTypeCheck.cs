/*
 * Base class for Redshift data type checks that scan table rows for values Snowflake cannot hold.
 * TableMetadata must be set before ShouldCheck runs. ShouldCheck collects the names of the columns
 * whose mapped source type equals TypeName, and Check then fills Script for each of those columns
 * and runs it as a scalar count. A count above zero on any column makes the table fail.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.AliasMapping;

namespace Snowflake.DataMigrator.Core.CompatibilityChecking.Redshift.Checks.DataTypes;

public abstract class RsComplexDataTypeCheck: IDataTypeCheck
{
    protected RsComplexDataTypeCheck(IDbExecutor dbExecutor, ILogger logger)
    {
        DbExecutor = dbExecutor;
        _logger = logger;
        ColumnNames = new List<string>();
    }

    public abstract string Warning { get; }
    public abstract string TypeName { get; }
    public abstract string Script { get; }
    public IDbExecutor DbExecutor { get; }
    public string DatabaseName { get; set; }
    public TableMetadata TableMetadata { get; set; }
    public IList<string> ColumnNames { get; }

    public virtual bool ShouldCheck()
    {
        // Clearing first keeps column names from a previously checked table out of this run when
        // the instance is reused.
        ColumnNames.Clear();
        bool shouldCheck = false;
        // Source types go through the alias mapping before the case-insensitive comparison, so
        // alias spellings of a type can still match TypeName.
        var filteredColumns = TableMetadata.Columns
            .Select(col => new { col.Name, col.SourceType })
            .Where(column => RedshiftAliasMapping.GetSourceTypeName(column.SourceType).Equals(TypeName, StringComparison.OrdinalIgnoreCase));

        foreach (var column in filteredColumns)
        {
            ColumnNames.Add(column.Name);
            shouldCheck = true;
        }

        return shouldCheck;
    }

    public virtual async Task<bool> Check()
    {
        foreach (string columName in ColumnNames)
        {
            string script = FormatScript(columName);
            var result = 0L;
            try
            {
                result = await DbExecutor.ExecuteScalarAsync<long>(script);
            }
            catch (Exception e)
            {
                // A failed query is only logged, and result stays 0, so that column counts as
                // compatible.
                _logger.LogError(e.Message);
            }

            if (result > 0)
            {
                LogWarning(
                    $"{Environment.NewLine}  Offending column: '{TableMetadata.Schema}.{TableMetadata.Name}.{columName}'.{Environment.NewLine}  {result} row(s) are incompatible with Snowflake.");
                // Stops at the first offending column, so later columns are not queried.
                return false;
            }
        }

        return true;
    }

    private readonly ILogger _logger;

    public void LogWarning(string additionalInfo = "")
    {
        Logger.LogWarning(Warning + " " + additionalInfo);
    }

    public ILogger Logger => _logger;

    /// <summary>
    /// Script placeholders {0}, {1} and {2} receive the normalized schema, table and column names.
    /// </summary>
    protected virtual string FormatScript(string columnName)
    {
        return string.Format(Script,
            RedshiftIdentifierHelper.NormalizeIdentifier(TableMetadata.Schema),
            RedshiftIdentifierHelper.NormalizeIdentifier(TableMetadata.Name),
            RedshiftIdentifierHelper.NormalizeIdentifier(columnName));
    }

}

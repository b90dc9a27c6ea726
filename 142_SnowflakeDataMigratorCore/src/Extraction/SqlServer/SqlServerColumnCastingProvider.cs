/*
 * Builds the SELECT-list expressions for SQL Server columns in table order. Most columns are just
 * a sanitized name, while a few source types are converted into forms that can be written to
 * files.
 */
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.Extraction.SqlServer;

public class SqlServerColumnCastingProvider : IColumnCastingProvider
{
    /// <summary>
    /// Keyed by exact source type name. Datetimeoffset values are shifted to UTC and lose their
    /// offset, and spatial types become well-known text; each keeps its column name as alias.
    /// </summary>
    private static readonly Dictionary<string, Func<string, string>> _castingRules = new()
    {
        { "datetimeoffset", columnName => $"CAST(SWITCHOFFSET({SqlServerIdentifierHelper.SanitizeIdentifier(columnName)}, '+00:00') AS DATETIME2) AS {SqlServerIdentifierHelper.SanitizeIdentifier(columnName)}" },
        { "geography", columnName => $"{SqlServerIdentifierHelper.SanitizeIdentifier(columnName)}.STAsText() AS {SqlServerIdentifierHelper.SanitizeIdentifier(columnName)}" },
        { "geometry", columnName => $"{SqlServerIdentifierHelper.SanitizeIdentifier(columnName)}.STAsText() AS {SqlServerIdentifierHelper.SanitizeIdentifier(columnName)}" }
    };

    public List<string> GetCastExpressions(IReadOnlyCollection<ColumnMetadata> columns)
    {
        var sqlServerColumns = columns.Cast<ColumnMetadataSqlServer>();
        // Sorting by OrdinalPosition keeps the select order matching the table's column order,
        // whatever order the collection arrives in.
        return [.. sqlServerColumns.OrderBy(c => c.OrdinalPosition)
                .Select(c => _castingRules.TryGetValue(c.SourceType, out var cast)
                    ? cast(c.Name)
                    : SqlServerIdentifierHelper.SanitizeIdentifier(c.Name))];
    }
}

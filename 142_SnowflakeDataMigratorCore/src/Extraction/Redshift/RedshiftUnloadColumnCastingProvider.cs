/*
 * Builds the Redshift SELECT list used when unloading a table, one expression per column in the
 * given order. Types that cannot leave Redshift as plain values are turned into text: binary data
 * to hex, geometry and geography to hex EWKB, and time to VARCHAR, each aliased back to its own
 * column name so the load side can read it by name.
 */
using Snowflake.DataMigrator.Core.AliasMapping;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.Extraction.Redshift;

/// <inheritdoc />
public class RedshiftUnloadColumnCastingProvider : IColumnCastingProvider
{
    /// <inheritdoc />
    public List<string> GetCastExpressions(IReadOnlyCollection<ColumnMetadata> columns)
    {
        List<string> expressions = [];
        // Input order is kept as is; unlike the load provider, nothing is sorted by
        // OrdinalPosition.
        foreach (var column in columns)
        {
            expressions.Add(GetColumnString(column.Name, column.SourceType));
        }

        return expressions;
    }

    private string GetColumnString(string columnName, string dataType)
    {
        string columnNameFormatted = RedshiftIdentifierHelper.NormalizeIdentifier(columnName);

        string sourceType = RedshiftAliasMapping.GetSourceTypeName(dataType.ToLower());
        return sourceType switch
        {
            "varbyte" => $"TO_HEX({columnNameFormatted}) AS {columnNameFormatted}",
            "geometry" => $"TO_HEX(ST_AsEWKB({columnNameFormatted})) AS {columnNameFormatted}",
            "geography" => $"TO_HEX(ST_AsEWKB({columnNameFormatted}::geometry)) AS {columnNameFormatted}",
            "time" => $"{columnNameFormatted}::VARCHAR AS {columnNameFormatted}",
            _ => columnNameFormatted
        };
    }
}

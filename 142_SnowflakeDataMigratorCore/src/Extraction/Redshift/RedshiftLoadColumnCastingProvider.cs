/*
 * Builds the Snowflake SELECT list that reads unloaded Redshift rows from the first staged column,
 * one expression per column in ordinal order. Binary and spatial columns come back as hex text, as
 * written by the unload casting, so they are decoded to binary and then converted to geometry or
 * geography; every other column is read as is.
 */
using Snowflake.DataMigrator.Core.AliasMapping;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.Extraction.Redshift;

/// <inheritdoc />
public class RedshiftLoadColumnCastingProvider : IColumnCastingProvider
{
    /// <inheritdoc />
    public List<string> GetCastExpressions(IReadOnlyCollection<ColumnMetadata> columns)
    {
        List<string> expressions = [];

        var redshiftDataTypeColumns = columns.Cast<ColumnMetadataRedshift>().ToList();

        // Sorting by OrdinalPosition puts the expressions in table column order, whatever order
        // the columns arrive in.
        string[] columnNamesWithCasting = redshiftDataTypeColumns.OrderBy(col => col.OrdinalPosition)
            .Select(col => GetColumnString(col.Name, col.SourceType)).ToArray();
        expressions.AddRange(columnNamesWithCasting);
        return expressions;
    }

    private string GetColumnString(string columnName, string dataType)
    {
        string columnNameFormatted = SnowflakeIdentifierHelper.NormalizeIdentifierPreservingCase(columnName);

        // The type is lowercased before the alias lookup, so names match the lowercase keys in the
        // switch.
        string sourceType = RedshiftAliasMapping.GetSourceTypeName(dataType.ToLower());
        return sourceType switch
        {
            "varbyte" => $"HEX_DECODE_BINARY($1:{columnNameFormatted}) AS {columnNameFormatted}",
            "geometry" => $"ST_GEOMETRYFROMWKB(HEX_DECODE_BINARY($1:{columnNameFormatted})) AS {columnNameFormatted}",
            "geography" =>
                $"TO_GEOGRAPHY(ST_GEOMETRYFROMWKB(HEX_DECODE_BINARY($1:{columnNameFormatted}))) AS {columnNameFormatted}",
            _ => $"$1:{columnNameFormatted}"
        };
    }
}

/*
 * Casts a source SQL expression to a column's external-metadata type when that type or its size
 * differs from the column's own type, precision or scale. Apply asks NeedsCast first, then
 * TryBuildCast. It keeps the expression uncast whenever no cast is needed or no target type can be
 * built. Character and numeric types are cast only with a positive length or precision, while a
 * fixed set of other names maps to sizeless type aliases.
 */
using System;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class ExternalMetadataCastHelper
{
    /// <summary>
    /// Upper-case names matched after ToUpperInvariant, so metadata such as "varchar" still
    /// matches.
    /// </summary>
    private const string VarcharTypeName = "VARCHAR";
    private const string CharTypeName = "CHAR";
    private const string TextTypeName = "TEXT";
    private const string NumberTypeName = "NUMBER";
    private const string NumericTypeName = "NUMERIC";
    private const string DecimalTypeName = "DECIMAL";
    private const string FloatTypeName = "FLOAT";
    private const string IntTypeName = "INT";
    private const string IntegerTypeName = "INTEGER";
    private const string BigintTypeName = "BIGINT";
    private const string BooleanTypeName = "BOOLEAN";
    private const string DateTypeName = "DATE";
    private const string TimestampTypeName = "TIMESTAMP";
    private const string TimestampNtzTypeName = "TIMESTAMP_NTZ";
    private const string TimeTypeName = "TIME";
    private const string BinaryTypeName = "BINARY";
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    internal static SqlExpr Apply(SqlExpr sourceExpression, Column column)
    {
        if (!NeedsCast(column))
        {
            return sourceExpression;
        }

        // A null from TryBuildCast means an unlisted type name, or a character or numeric type
        // without a positive size, and leaves the expression uncast.
        return TryBuildCast(sourceExpression, column) ?? sourceExpression;
    }

    private static bool NeedsCast(Column column)
    {
        // Without an external type there is nothing to cast to, whatever the length, precision or
        // scale say.
        if (string.IsNullOrEmpty(column.ExternalMetadataDataType))
        {
            return false;
        }

        // Names are compared ignoring case, so "number" vs NUMBER is no difference; equal names
        // still fall through to the size checks.
        if (!string.Equals(
                column.ExternalMetadataDataType,
                column.DataType,
                StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // The external length is compared with the column's Precision; a null external length
        // never forces a cast.
        if (column.ExternalMetadataLength.HasValue
            && column.ExternalMetadataLength.Value != column.Precision)
        {
            return true;
        }

        if (column.ExternalMetadataPrecision.HasValue
            && column.ExternalMetadataPrecision.Value != column.Precision)
        {
            return true;
        }

        // Example: DECIMAL on both sides, precision 10 on both, external scale 2 vs scale 0
        // returns true.
        return column.ExternalMetadataScale.HasValue
            && column.ExternalMetadataScale.Value != column.Scale;
    }

    private static SqlExpr TryBuildCast(SqlExpr sourceExpression, Column column)
    {
        var metadataType = column.ExternalMetadataDataType.ToUpperInvariant();
        var isCharacterType = metadataType is VarcharTypeName or CharTypeName or TextTypeName;
        var isNumericType = metadataType is NumberTypeName or NumericTypeName or DecimalTypeName;

        // `is > 0` is false for null, so a missing or zero length skips this branch. CHAR maps to
        // CHARACTER, while VARCHAR and TEXT both become Varchar; for example, TEXT with length 100
        // casts to Varchar sized 100.
        if (isCharacterType && column.ExternalMetadataLength is > 0)
        {
            var typeAlias = metadataType == CharTypeName
                ? SqlTypeAlias.CHARACTER
                : SqlTypeAlias.Varchar;
            var dataType = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(typeAlias),
                Sql.DataTypeSize(Sql.LiteralPrecision(column.ExternalMetadataLength.Value))
            );
            return Sql.ExplicitCast(sourceExpression, dataType);
        }

        if (isNumericType && column.ExternalMetadataPrecision is > 0)
        {
            var typeAlias = metadataType switch
            {
                NumericTypeName => SqlTypeAlias.NUMERIC,
                DecimalTypeName => SqlTypeAlias.DECIMAL,
                _ => SqlTypeAlias.NUMBER
            };
            // Scale is emitted only when positive: precision 10 with scale 2 gives a size of (10,
            // 2), while scale 0 or null gives just (10).
            var sizeArgs = column.ExternalMetadataScale is > 0
                ? Sql.DataTypeSize(
                    Sql.LiteralPrecision(column.ExternalMetadataPrecision.Value),
                    true,
                    Sql.LiteralPrecision(column.ExternalMetadataScale.Value))
                : Sql.DataTypeSize(Sql.LiteralPrecision(column.ExternalMetadataPrecision.Value));
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias), sizeArgs);
            return Sql.ExplicitCast(sourceExpression, dataType);
        }

        // A character or numeric type here has no positive length or precision, so no cast is
        // built.
        if (isCharacterType || isNumericType)
        {
            return null;
        }

        // TIMESTAMP and TIMESTAMP_NTZ both map to TIMESTAMP_NTZ, and INT and INTEGER both map to
        // INTEGER; any unlisted name yields null.
        SqlTypeAlias? simpleTypeAlias = metadataType switch
        {
            FloatTypeName => SqlTypeAlias.FLOAT,
            IntTypeName or IntegerTypeName => SqlTypeAlias.INTEGER,
            BigintTypeName => SqlTypeAlias.BIGINT,
            BooleanTypeName => SqlTypeAlias.BOOLEAN,
            DateTypeName => SqlTypeAlias.DATE,
            TimestampTypeName or TimestampNtzTypeName => SqlTypeAlias.TIMESTAMP_NTZ,
            TimeTypeName => SqlTypeAlias.TIME,
            BinaryTypeName => SqlTypeAlias.BINARY,
            _ => null
        };
        if (simpleTypeAlias.HasValue)
        {
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(simpleTypeAlias.Value));
            return Sql.ExplicitCast(sourceExpression, dataType);
        }

        return null;
    }
}

/*
 * Turns a column conversion's target type and its length, precision and scale text into a SQL data
 * type. ConvertToSqlDataType maps the type through the SSIS-to-Snowflake mapper and attaches a
 * size that GetDimension builds from whichever of those fields parse as integers.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Models.Columns;
using Transformations.SsisToEtlEr;

/// <summary>
/// Emits a <see cref="ColumnConversion"/>'s target SSIS type as a SQL data type.
/// </summary>
public static class DataTypeConverter
{
    public static SqlDataType ConvertToSqlDataType(ColumnConversion columnConversion, SqlEmit sql)
    {
        var dtsType = columnConversion.TargetType;
        // GUID takes no dimension.
        SqlDataTypeSize? dimension = null;
        if (!string.Equals(dtsType, "GUID", StringComparison.OrdinalIgnoreCase))
        {
            dimension = GetDimension(columnConversion, sql);
        }

        var sfDataType = SsisToSnowflakeTypeMapper.Instance.MapDataConvertCastType(dtsType);
        return SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(sfDataType, dimension);
    }

    private static int? ParseNullableInt(string? value)
    {
        // Null, empty or non-integer text gives null, which counts as an absent field in
        // GetDimension.
        return int.TryParse(value, out var result) ? result : null;
    }

    private static SqlDataTypeSize GetDimension(ColumnConversion columnConversion, SqlEmit sql)
    {
        var length = ParseNullableInt(columnConversion.TargetLength);
        var precision = ParseNullableInt(columnConversion.TargetPrecision);
        var scale = ParseNullableInt(columnConversion.TargetScale);

        // Precision with scale wins even when a length is also set. Any other mix, such as length
        // with precision but no scale, falls through to the null return.
        var hasOnlyLength = length.HasValue && !precision.HasValue && !scale.HasValue;
        var hasPrecisionAndScale = precision.HasValue && scale.HasValue;
        var hasOnlyPrecision = precision.HasValue && !length.HasValue && !scale.HasValue;
        var hasOnlyScale = scale.HasValue && !precision.HasValue && !length.HasValue;

        if (hasOnlyLength)
        {
            return sql.DataTypeSize(sql.LiteralPrecision(length ?? default));
        }

        if (hasPrecisionAndScale)
        {
            return sql.DataTypeSize(sql.LiteralPrecision(precision ?? default), true, sql.LiteralPrecision(scale ?? default));
        }

        if (hasOnlyPrecision)
        {
            return sql.DataTypeSize(sql.LiteralPrecision(precision ?? default));
        }

        if (hasOnlyScale)
        {
            // A scale alone gets precision 38, so a scale of "4" yields (38, 4).
            return sql.DataTypeSize(sql.LiteralPrecision(38), true, sql.LiteralPrecision(scale ?? default));
        }

        // A null dimension is passed on to GetSqlDataTypeFromSfType the same way as for GUID.
        return null!;
    }
}

/*
 * Maps a DataSet column's SQL type code to a Snowflake column type, and maps the same code to a
 * literal for filling a not-null column. Length, precision and scale handling is delegated to two
 * helpers that drop missing or non-positive sizes. An unrecognised code renders as VARCHAR but has
 * a null default literal, and binary codes likewise get a type with no default literal.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Renders a parsed DataSet column declaration into a Snowflake column type and a
/// default literal.
/// </summary>
public static class DsxDataSetTypeRenderer
{
    private const string NumberType = "NUMBER";
    private const string VarcharType = "VARCHAR";
    private const string CharType = "CHAR";
    private const string FloatType = "FLOAT";
    private const string DateType = "DATE";
    private const string TimeType = "TIME";
    /// <summary>
    /// Timestamps map to the no-time-zone variant, which matches the TIMESTAMP_NTZ default literal
    /// below.
    /// </summary>
    private const string TimestampType = "TIMESTAMP_NTZ";
    private const string BooleanType = "BOOLEAN";
    private const string BinaryType = "BINARY";

    /// <summary>
    /// Renders the Snowflake type for a column from its SQL type code.
    /// </summary>
    public static string RenderType(DsxDataSetColumn column) =>
        column.SqlTypeCode switch
        {
            DataSetSqlTypeCodes.Char or DataSetSqlTypeCodes.WChar =>
                WithLength(CharType, column.Precision),
            DataSetSqlTypeCodes.Varchar or DataSetSqlTypeCodes.WVarchar =>
                WithLength(VarcharType, column.Precision),
            DataSetSqlTypeCodes.LongVarchar or DataSetSqlTypeCodes.WLongVarchar =>
                VarcharType,
            DataSetSqlTypeCodes.Numeric or DataSetSqlTypeCodes.Decimal =>
                WithPrecisionAndScale(column),
            DataSetSqlTypeCodes.BigInt
                or DataSetSqlTypeCodes.TinyInt
                or DataSetSqlTypeCodes.Integer
                or DataSetSqlTypeCodes.SmallInt =>
                "NUMBER(38, 0)",
            DataSetSqlTypeCodes.Double
                or DataSetSqlTypeCodes.Real
                or DataSetSqlTypeCodes.Float =>
                FloatType,
            DataSetSqlTypeCodes.Date or DataSetSqlTypeCodes.IbmDate => DateType,
            DataSetSqlTypeCodes.Time or DataSetSqlTypeCodes.IbmTime => TimeType,
            DataSetSqlTypeCodes.Timestamp or DataSetSqlTypeCodes.IbmTimestamp => TimestampType,
            DataSetSqlTypeCodes.Bit or DataSetSqlTypeCodes.Boolean => BooleanType,
            DataSetSqlTypeCodes.Binary or DataSetSqlTypeCodes.VarBinary or DataSetSqlTypeCodes.LongVarBinary =>
                BinaryType,
            _ => VarcharType,
        };

    /// <summary>
    /// Renders the constant used when a not-null output column has no incoming counterpart.
    /// String-family columns take the empty string; numeric columns take zero; temporal
    /// columns take their smallest value; boolean columns take <c>FALSE</c>. Returns <c>null</c>
    /// for types this renderer does not support.
    /// </summary>
    public static string? RenderDefaultLiteral(DsxDataSetColumn column) =>
        column.SqlTypeCode switch
        {
            DataSetSqlTypeCodes.Char or DataSetSqlTypeCodes.WChar
                or DataSetSqlTypeCodes.Varchar or DataSetSqlTypeCodes.LongVarchar
                or DataSetSqlTypeCodes.WVarchar or DataSetSqlTypeCodes.WLongVarchar =>
                "''",
            DataSetSqlTypeCodes.Numeric or DataSetSqlTypeCodes.Decimal => "0",
            DataSetSqlTypeCodes.BigInt
                or DataSetSqlTypeCodes.TinyInt
                or DataSetSqlTypeCodes.Integer
                or DataSetSqlTypeCodes.SmallInt =>
                "0",
            DataSetSqlTypeCodes.Double
                or DataSetSqlTypeCodes.Real
                or DataSetSqlTypeCodes.Float =>
                "0",
            DataSetSqlTypeCodes.Date or DataSetSqlTypeCodes.IbmDate => "DATE '0001-01-01'",
            DataSetSqlTypeCodes.Time or DataSetSqlTypeCodes.IbmTime => "TIME '00:00:00'",
            DataSetSqlTypeCodes.Timestamp or DataSetSqlTypeCodes.IbmTimestamp => "TIMESTAMP_NTZ '0001-01-01 00:00:00'",
            DataSetSqlTypeCodes.Bit or DataSetSqlTypeCodes.Boolean => "FALSE",
            _ => null,
        };

    /// <summary>
    /// A null or non-positive precision gives the bare type: Varchar with precision 50 gives
    /// VARCHAR(50), and with 0 or null it gives VARCHAR.
    /// </summary>
    private static string WithLength(string typeName, int? precision)
    {
        if (precision is null or <= 0)
            return typeName;
        return $"{typeName}({precision})";
    }

    /// <summary>
    /// Without a positive precision the result is bare NUMBER whatever the scale; with precision 10
    /// and scale 2 it gives NUMBER(10, 2).
    /// </summary>
    private static string WithPrecisionAndScale(DsxDataSetColumn column)
    {
        if (column.Precision is null or <= 0)
            return NumberType;

        // A null or negative scale becomes 0, so precision 10 with scale null or -1 renders as
        // NUMBER(10, 0).
        int? scale = column.Scale is null or < 0 ? 0 : column.Scale;
        return $"{NumberType}({column.Precision}, {scale})";
    }
}

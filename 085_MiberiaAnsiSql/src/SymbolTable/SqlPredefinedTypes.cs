namespace Miberia.AnsiSql.SymbolTable;

using Miberia.AnsiSql.AST;

/// <summary>
/// Provides predefined SQL symbol types.
/// </summary>
public static class SqlPredefinedTypes
{
    // NUMBER TYPES

    /// <summary>
    /// Represents a predefined SQL type for exact numeric values.
    /// </summary>
    public static readonly SqlSymbolType ExactNumeric = new SqlSymbolType(SqlType.ExactNumeric, SqlType.ExactNumeric.ToString());

    /// <summary>
    /// Represents an approximate numeric SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType AproxNumeric = new SqlSymbolType(SqlType.AproxNumeric, SqlType.AproxNumeric.ToString());

    /// <summary>
    /// Represents the predefined string SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType String = new SqlSymbolType(SqlType.String, SqlType.String.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type for datetime values.
    /// </summary>
    public static readonly SqlSymbolType Datetime = new SqlSymbolType(SqlType.Datetime, SqlType.Datetime.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type for integer values.
    /// </summary>
    public static readonly SqlSymbolType Integer = new SqlSymbolType(SqlType.Integer, SqlType.Integer.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type for float values.
    /// </summary>
    public static readonly SqlSymbolType Float = new SqlSymbolType(SqlType.Float, SqlType.Float.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type for bigint values.
    /// </summary>
    public static readonly SqlSymbolType Bigint = new SqlSymbolType(SqlType.Bigint, SqlType.Bigint.ToString());

    /// <summary>
    /// Represents the predefined "Decimal" SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Decimal = new SqlSymbolType(SqlType.Decimal, SqlType.Decimal.ToString());

    /// <summary>
    /// Represents the predefined "Number" SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Number = new SqlSymbolType(SqlType.Number, SqlType.Number.ToString());

    // DATE TIME TYPES

    /// <summary>
    /// Represents a date SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Date = new SqlSymbolType(SqlType.Date, SqlType.Date.ToString());

    /// <summary>
    /// Represents the Timestamp SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Timestamp = new SqlSymbolType(SqlType.Timestamp, SqlType.Timestamp.ToString());

    /// <summary>
    /// Represents an SQL symbol type for intervals.
    /// </summary>
    public static readonly SqlSymbolType Interval = new SqlSymbolType(SqlType.Interval, SqlType.Interval.ToString());

    /// <summary>
    /// Represents an SQL symbol type for real values.
    /// </summary>
    public static readonly SqlSymbolType Real = new SqlSymbolType(SqlType.Real, SqlType.Real.ToString());

    /// <summary>
    /// Represents an SQL symbol type for time.
    /// </summary>
    public static readonly SqlSymbolType Time = new SqlSymbolType(SqlType.Time, SqlType.Time.ToString());

    // BOOLEAN TYPES

    /// <summary>
    /// Represents an SQL symbol type for boolean values.
    /// </summary>
    public static readonly SqlSymbolType Boolean = new SqlSymbolType(SqlType.Boolean, SqlType.Boolean.ToString());

    // BINARY TYPES

    /// <summary>
    /// Represents a predefined SQL symbol type for varbinary.
    /// </summary>
    public static readonly SqlSymbolType Varbinary = new SqlSymbolType(SqlType.Varbinary, SqlType.Varbinary.ToString());

    // CHARACTER STRING TYPES

    /// <summary>
    /// Represents a predefined SQL character type.
    /// </summary>
    public static readonly SqlSymbolType Char = new SqlSymbolType(SqlType.Char, SqlType.Char.ToString());
    /// <summary>
    /// Represents a predefined SQL type for NCHAR.
    /// </summary>
    public static readonly SqlSymbolType NChar = new SqlSymbolType(SqlType.NChar, SqlType.NChar.ToString());

    /// <summary>
    /// Represents a predefined SQL symbol type for varchar.
    /// </summary>
    public static readonly SqlSymbolType Varchar = new SqlSymbolType(SqlType.Varchar, SqlType.Varchar.ToString());

    /// <summary>
    /// Represents the binary SQL type.
    /// </summary>
    public static readonly SqlSymbolType Binary = new SqlSymbolType(SqlType.Binary, SqlType.Binary.ToString());

    /// <summary>
    /// Represents the predefined "smallint" SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Smallint = new SqlSymbolType(SqlType.Smallint, SqlType.Smallint.ToString());

    /// <summary>
    /// Represents a predefined SQL type for a bit value.
    /// </summary>
    public static readonly SqlSymbolType Bit = new SqlSymbolType(SqlType.Bit, SqlType.Bit.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type for tinyint values.
    /// </summary>
    public static readonly SqlSymbolType Tinyint = new SqlSymbolType(SqlType.Tinyint, SqlType.Tinyint.ToString());

    /// <summary>
    /// Represents the predefined "Clob" SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Clob = new SqlSymbolType(SqlType.Clob, SqlType.Clob.ToString());

    /// <summary>
    /// Represents a predefined SQL type for NCLOB (National Character Large Object).
    /// </summary>
    public static readonly SqlSymbolType Nclob = new SqlSymbolType(SqlType.NClob, SqlType.NClob.ToString());

    /// <summary>
    /// Represents the Blob SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Blob = new SqlSymbolType(SqlType.Blob, SqlType.Blob.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type Float 4.
    /// </summary>
    public static readonly SqlSymbolType Float4 = new SqlSymbolType(SqlType.Float4, SqlType.Float4.ToString());

    /// <summary>
    /// Represents an SQL float8 symbol type.
    /// </summary>
    public static readonly SqlSymbolType Float8 = new SqlSymbolType(SqlType.Float8, SqlType.Float8.ToString());

    /// <summary>
    /// Represents the predefined SQL symbol type for "int8".
    /// </summary>
    public static readonly SqlSymbolType Int8 = new SqlSymbolType(SqlType.Int8, SqlType.Int8.ToString());

    /// <summary>
    /// Represents the Timestamptz SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Timestamptz = new SqlSymbolType(SqlType.Timestamptz, SqlType.Timestamptz.ToString());

    /// <summary>
    /// Represents the Timetz SQL symbol type.
    /// </summary>
    public static readonly SqlSymbolType Timetz = new SqlSymbolType(SqlType.Timetz, SqlType.Timetz.ToString());

    // GEOGRAPHY TYPES
    /// <summary>
    /// Represents a SQL geography symbol type.
    /// </summary>
    public static readonly SqlSymbolType Geography = new SqlSymbolType(SqlType.Geography, SqlType.Geography.ToString());

    /// <summary>
    /// Represents a predefined SQL symbol type for Byte Integer values.
    /// </summary>
    public static readonly SqlSymbolType Byteint = new SqlSymbolType(SqlType.Byteint, SqlType.Byteint.ToString());
}

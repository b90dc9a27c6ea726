/*
 * Turns a projected column's source data-type name into Snowflake column-type text by checking a
 * fixed series of case-insensitive name sets, and the first set that contains the trimmed name
 * decides the type. Numeric and character types take their size from the column's Precision, Scale
 * and Length. Floating-point, boolean, binary, date, time and timestamp names map to fixed unsized
 * types. A blank or unrecognized name becomes VARIANT. The class holds no state beyond its
 * read-only sets.
 */
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Maps already-normalized connector data-type names to valid Snowflake
/// landing-table DDL. Numeric precision is applied only when it is positive,
/// with a missing scale treated as zero; character lengths fall back to the
/// precision when no positive length is present.
/// </summary>
public static class RelationalLandingColumnTypeMapper
{
    /// <summary>
    /// Upper bound for VARCHAR(n): a column length of 20_000_000 is emitted as VARCHAR(16777216).
    /// </summary>
    private const int SnowflakeMaximumVarcharLength = 16_777_216;
    private const int SnowflakeMaximumNumberPrecision = 38;

    /// <summary>
    /// Every set uses OrdinalIgnoreCase, so "INT", "Int" and "int" all match the same entry.
    /// </summary>
    private static readonly HashSet<string> NumberTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "bigint", "byte", "decimal", "DT_CY", "DT_DECIMAL", "DT_I1", "DT_I2", "DT_I4", "DT_I8",
        "DT_NUMERIC", "DT_UI1", "DT_UI2", "DT_UI4", "DT_UI8", "I1", "I2", "I4", "I8", "integer",
        "int", "int16", "int32", "int64", "long", "number", "numeric", "short", "smallint", "tinyint",
        "UI1", "UI2", "UI4", "UI8"
    };
    private static readonly HashSet<string> FloatingPointTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "double", "DT_R4", "DT_R8", "float", "float4", "float8", "R4", "R8", "real"
    };
    private static readonly HashSet<string> VarcharTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "char", "DT_GUID", "DT_NTEXT", "DT_STR", "DT_TEXT", "DT_WSTR", "GUID", "nchar", "nstring",
        "NTEXT", "nvarchar", "string", "STR", "TEXT", "varchar", "varchar2", "WSTR"
    };
    private static readonly HashSet<string> BooleanTypes = new(StringComparer.OrdinalIgnoreCase)
        { "bool", "boolean", "DT_BOOL" };
    private static readonly HashSet<string> BinaryTypes = new(StringComparer.OrdinalIgnoreCase)
        { "binary", "bytes", "DT_BYTES", "DT_IMAGE", "image", "raw", "varbinary" };
    private static readonly HashSet<string> DateTypes = new(StringComparer.OrdinalIgnoreCase)
        { "date", "DBDATE", "DT_DBDATE" };
    private static readonly HashSet<string> TimeTypes = new(StringComparer.OrdinalIgnoreCase)
        { "DBTIME", "DBTIME2", "DT_DBTIME", "time" };
    /// <summary>
    /// The time-zone variants are included here too, so Map gives them the same TIMESTAMP_NTZ type
    /// as the plain names.
    /// </summary>
    private static readonly HashSet<string> TimestampTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "datetime", "DBTIMESTAMP", "DBTIMESTAMP2", "DBTIMESTAMPOFFSET", "DT_DATE", "DT_DBTIMESTAMP",
        "DT_FILETIME", "FILETIME", "timestamp", "timestamp with local time zone",
        "timestamp with time zone"
    };

    /// <summary>
    /// Returns a Snowflake type for <paramref name="column"/>. Missing or
    /// unsupported metadata degrades to <c>VARIANT</c>.
    /// </summary>
    public static string Map(RelationalObjectProjectedColumn column)
    {
        if (string.IsNullOrWhiteSpace(column.SourceDataType))
        {
            return "VARIANT";
        }

        // Trimming lets a name such as " int " still match its set.
        var sourceType = column.SourceDataType.Trim();
        if (NumberTypes.Contains(sourceType)) return BuildNumberType(column);
        if (FloatingPointTypes.Contains(sourceType)) return "FLOAT";
        if (VarcharTypes.Contains(sourceType)) return BuildVarcharType(column);
        if (BooleanTypes.Contains(sourceType)) return "BOOLEAN";
        if (BinaryTypes.Contains(sourceType)) return "BINARY";
        if (DateTypes.Contains(sourceType)) return "DATE";
        if (TimeTypes.Contains(sourceType)) return "TIME";
        if (TimestampTypes.Contains(sourceType)) return "TIMESTAMP_NTZ";
        return "VARIANT";
    }

    private static string BuildNumberType(RelationalObjectProjectedColumn column)
    {
        // A null Precision means plain NUMBER, and Scale is then ignored. Example: Precision 10
        // with Scale null gives NUMBER(10,0).
        var precision = column.Precision ?? 0;
        var scale = column.Scale ?? 0;
        if (precision <= 0)
        {
            return "NUMBER";
        }

        precision = Math.Min(precision, SnowflakeMaximumNumberPrecision);
        // Scale must lie between 0 and the capped precision. Example: Precision 50 with Scale 60
        // is capped to 38, and the scale is clamped to 38, giving NUMBER(38,38). A negative scale
        // becomes 0.
        scale = Math.Clamp(scale, 0, precision);
        return $"NUMBER({precision},{scale})";
    }

    private static string BuildVarcharType(RelationalObjectProjectedColumn column)
    {
        // Example: Length null with Precision 20 gives VARCHAR(20). Length 0 with Precision null
        // gives unsized VARCHAR.
        var length = column.Length ?? 0;
        if (length <= 0)
        {
            length = column.Precision ?? 0;
        }

        if (length <= 0)
        {
            return "VARCHAR";
        }

        return $"VARCHAR({Math.Min(length, SnowflakeMaximumVarcharLength)})";
    }
}

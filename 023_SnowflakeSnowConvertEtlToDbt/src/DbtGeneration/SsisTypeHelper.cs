using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Provides centralized type handling for SSIS to Snowflake type conversion.
/// </summary>
public static class SsisTypeHelper
{
    // SSIS/SQL Server type constants
    private const string TypeNumber = "NUMBER";
    /// <summary>
    /// Constants are compared against the upper-cased base type, so they must stay upper case or
    /// the switch arm never matches.
    /// </summary>
    private const string TypeInteger = "INTEGER";
    private const string TypeInt = "INT";
    private const string TypeBigInt = "BIGINT";
    private const string TypeSmallInt = "SMALLINT";
    private const string TypeTinyInt = "TINYINT";
    private const string TypeFloat = "FLOAT";
    private const string TypeDouble = "DOUBLE";
    private const string TypeReal = "REAL";
    private const string TypeDecimal = "DECIMAL";
    private const string TypeNumeric = "NUMERIC";
    private const string TypeBoolean = "BOOLEAN";
    private const string TypeBool = "BOOL";
    private const string TypeVarchar = "VARCHAR";
    private const string TypeString = "STRING";
    private const string TypeText = "TEXT";
    private const string TypeChar = "CHAR";
    private const string TypeNChar = "NCHAR";
    private const string TypeNVarchar = "NVARCHAR";
    private const string TypeDate = "DATE";
    private const string TypeTime = "TIME";
    private const string TypeTimestamp = "TIMESTAMP";
    private const string TypeTimestampNtz = "TIMESTAMP_NTZ";
    private const string TypeTimestampLtz = "TIMESTAMP_LTZ";
    private const string TypeTimestampTz = "TIMESTAMP_TZ";
    private const string TypeDatetime = "DATETIME";
    private const string TypeBinary = "BINARY";
    private const string TypeVarBinary = "VARBINARY";
    private const string TypeVariant = "VARIANT";

    /// <summary>
    /// Gets an appropriate default value SQL expression for a column based on its SSIS data type.
    /// </summary>
    /// <param name="ssisType">The SSIS data type of the column (e.g., "NUMBER", "STRING", "DATE", "BOOLEAN")</param>
    /// <returns>A SQL expression that provides an appropriate default value for the data type</returns>
    public static SqlExpr GetDefaultSnowflakeValueForSsisType(string? ssisType)
    {
        // Extract the base type (remove precision/scale/length information)
        var baseType = ssisType?.Split('(')[0].Trim().ToUpperInvariant() ?? TypeVariant;

        // Lookup is exact on the base name only, so "VARCHAR(50)" and "varchar" both land on the
        // string arm, while any name not listed here, including VARIANT, falls through to NULL.
        return baseType switch
        {
            // Numeric types - default to 0
            TypeNumber or TypeBigInt or TypeDouble or TypeInteger
                or TypeTinyInt or TypeDecimal or TypeNumeric or TypeInt or TypeSmallInt
                or TypeFloat or TypeReal =>
                LiteralExpr("0", LiteralKind.NumberLiteral),

            // Boolean types - default to FALSE
            TypeBoolean or TypeBool =>
                SqlEmit.Instance.SingleNameExpr("FALSE"),

            // String/text types - default to empty string
            TypeString or TypeVarchar or TypeNVarchar or TypeNChar or TypeText or TypeChar =>
                LiteralExpr("''", LiteralKind.StringLiteral),

            // Date types - default to a legacy date
            TypeDate =>
                LiteralExpr("'1900-01-01'", LiteralKind.StringLiteral),

            // Time type - default to midnight
            TypeTime =>
                LiteralExpr("'00:00:00'", LiteralKind.StringLiteral),

            // Timestamp/datetime types - default to a legacy timestamp
            TypeDatetime or TypeTimestamp
                or TypeTimestampNtz or TypeTimestampLtz or TypeTimestampTz =>
                LiteralExpr("'1900-01-01 00:00:00'", LiteralKind.StringLiteral),

            // Binary types - default to binary
            TypeBinary or TypeVarBinary =>
                SqlEmit.Instance.FunctionExpr(
                    SqlEmit.Instance.SingleNameExpr("TO_BINARY"),
                    SqlEmit.Instance.ArgumentList(
                        new[] { SqlEmit.Instance.Argument(LiteralExpr("''", LiteralKind.StringLiteral)) }
                    )
                ),

            // Variant/semi-structured types - default to NULL
            // Fallback - default to NULL for unknown types
            _ => SqlEmit.Instance.SingleNameExpr("NULL")
        };
    }

    /// <summary>
    /// Every literal is built through this one helper so the literal kind travels with the text;
    /// the text is emitted as given, so quotes must already be part of it.
    /// </summary>
    private static SqlLiteralExpr LiteralExpr(string text, LiteralKind kind) =>
        SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(text, kind));
}

/*
 * Maps a column's typeCode, or failing that its nativeType, to a SQL type code held as a string,
 * and falls back to the character code when neither matches. The codes follow the ODBC SQL type
 * numbering, so negative values such as "-5" for BIGINT are valid.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO;

/// <summary>Resolves a .pjb column's SQL type (the <c>SqlType</c> subrecord field) from its
/// <c>typeCode</c> or <c>nativeType</c> attribute.</summary>
internal static class PjbSqlTypeMap
{
    /// <summary>
    /// Kept as strings, so the result can be written directly as field text without a conversion.
    /// </summary>
    private const string SqlChar = "1", SqlNumeric = "2", SqlDecimal = "3", SqlInteger = "4",
        SqlSmallInt = "5", SqlFloat = "6", SqlReal = "7", SqlDouble = "8", SqlDate = "9", SqlTime = "10",
        SqlTimestamp = "11", SqlVarChar = "12", SqlLongVarChar = "-1", SqlBinary = "-2",
        SqlVarBinary = "-3", SqlLongVarBinary = "-4", SqlBigInt = "-5", SqlTinyInt = "-6", SqlBit = "-7",
        SqlWChar = "-8", SqlWVarChar = "-9", SqlWLongVarChar = "-10";

    // typeCode attribute -> SQL type.
    private static readonly Dictionary<string, string> ByTypeCode = new()
    {
        ["Date"] = SqlDate,
        ["Time"] = SqlTime,
        ["Timestamp"] = SqlTimestamp,
        ["Decimal"] = SqlDecimal,
        ["Numeric"] = SqlNumeric,
        ["Integer"] = SqlInteger,
        ["Int32"] = SqlInteger,
        ["SmallInt"] = SqlSmallInt,
        ["TinyInt"] = SqlTinyInt,
        ["BigInt"] = SqlBigInt,
        ["Float"] = SqlFloat,
        ["Real"] = SqlReal,
        ["Double"] = SqlDouble,
        ["Bit"] = SqlBit,
        ["Binary"] = SqlBinary,
        ["VarBinary"] = SqlVarBinary,
        ["LongVarBinary"] = SqlLongVarBinary,
        ["Char"] = SqlChar,
        ["String"] = SqlChar,
        ["VarChar"] = SqlVarChar,
        ["LongVarChar"] = SqlLongVarChar,
        ["WChar"] = SqlWChar,
        ["WVarChar"] = SqlWVarChar,
        ["WLongVarChar"] = SqlWLongVarChar,
        ["Unicode"] = SqlWVarChar,
    };

    // nativeType attribute (uppercase) -> SQL type, for when typeCode does not resolve.
    private static readonly Dictionary<string, string> ByNativeType = new()
    {
        ["CHAR"] = SqlChar,
        ["VARCHAR"] = SqlVarChar,
        ["DATE"] = SqlDate,
        ["TIME"] = SqlTime,
        ["TIMESTAMP"] = SqlTimestamp,
        ["DECIMAL"] = SqlDecimal,
        ["INTEGER"] = SqlInteger,
        ["SMALLINT"] = SqlSmallInt,
        ["TINYINT"] = SqlTinyInt,
        ["BIGINT"] = SqlBigInt,
        ["FLOAT"] = SqlFloat,
        ["DOUBLE"] = SqlDouble,
        ["BIT"] = SqlBit,
    };

    public static string Resolve(string? typeCode, string? nativeType)
    {
        // Dictionary lookups use the default ordinal comparer and are case-sensitive, so "decimal"
        // misses "Decimal". A typeCode match wins even if nativeType says otherwise. Worked:
        // typeCode "Int32" gives "4".
        if (typeCode is not null && ByTypeCode.TryGetValue(typeCode, out var sql))
        {
            return sql;
        }

        // Reached only when typeCode is null or unknown, and only uppercase keys match. Worked:
        // typeCode "Unknown" with nativeType "BIGINT" gives "-5".
        if (nativeType is not null && ByNativeType.TryGetValue(nativeType, out sql))
        {
            return sql;
        }

        // Null or unmatched inputs on both sides, including an empty string, resolve to "1", the
        // CHAR code.
        return SqlChar;
    }
}

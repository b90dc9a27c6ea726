namespace Snowflake.SnowConvert.Dsx.Parser.Cp4d
{
    /// <summary>
    /// Maps CP4D column metadata to the numeric type code carried by the
    /// <c>SqlType</c> column property. The codes are the ODBC SQL type codes.
    /// </summary>
    public static class Cp4dSqlTypeMap
    {
        // ODBC SQL type codes
        private const string SqlChar = "1";

        private const string SqlNumeric = "2";
        private const string SqlDecimal = "3";
        private const string SqlInteger = "4";
        private const string SqlSmallInt = "5";
        private const string SqlFloat = "6";
        private const string SqlReal = "7";
        private const string SqlDouble = "8";
        private const string SqlDate = "9";
        private const string SqlTime = "10";
        private const string SqlTimestamp = "11";
        private const string SqlVarChar = "12";
        private const string SqlLongVarChar = "-1";
        private const string SqlBinary = "-2";
        private const string SqlVarBinary = "-3";
        private const string SqlLongVarBinary = "-4";
        private const string SqlBigInt = "-5";
        private const string SqlTinyInt = "-6";
        private const string SqlBit = "-7";
        private const string SqlWChar = "-8";
        private const string SqlWVarChar = "-9";
        private const string SqlWLongVarChar = "-10";

        /// <summary>
        /// Maps the ODBC type name first (<c>CHAR</c>, <c>VARCHAR</c>,
        /// <c>INTEGER</c>, ...), then the field type token (<c>string</c>,
        /// <c>integer</c>, ...). Anything else resolves to <c>CHAR</c>.
        /// </summary>
        public static string Resolve(string? odbcType, string? fieldType)
        {
            // The ODBC type name takes precedence, so "DECIMAL" with field type "string" resolves
            // to "3".
            if (odbcType is not null && ByOdbcType.TryGetValue(odbcType, out string? sqlType))
            {
                return sqlType;
            }

            // Both lookups ignore case, so "Integer" and "INTEGER" both resolve to "4".
            if (fieldType is not null && ByFieldType.TryGetValue(fieldType, out sqlType))
            {
                return sqlType;
            }

            // A type that is unknown or null falls back to CHAR ("1"), never to null.
            return SqlChar;
        }

        /// <summary>
        /// Whether the native type is an exact fixed-point type whose declared <c>Precision</c>
        /// and <c>Scale</c> must survive the translation.
        /// </summary>
        public static bool IsExactNumeric(string sqlType) =>
            sqlType == SqlDecimal || sqlType == SqlNumeric;

        /// <summary>
        /// Each name maps to the constant of the same ODBC type; changing a code here also changes
        /// the IsExactNumeric checks.
        /// </summary>
        private static readonly Dictionary<string, string> ByOdbcType = new(StringComparer.OrdinalIgnoreCase)
        {
            ["CHAR"] = SqlChar,
            ["NUMERIC"] = SqlNumeric,
            ["DECIMAL"] = SqlDecimal,
            ["INTEGER"] = SqlInteger,
            ["SMALLINT"] = SqlSmallInt,
            ["FLOAT"] = SqlFloat,
            ["REAL"] = SqlReal,
            ["DOUBLE"] = SqlDouble,
            ["DATE"] = SqlDate,
            ["TIME"] = SqlTime,
            ["TIMESTAMP"] = SqlTimestamp,
            ["VARCHAR"] = SqlVarChar,
            ["LONGVARCHAR"] = SqlLongVarChar,
            ["BINARY"] = SqlBinary,
            ["VARBINARY"] = SqlVarBinary,
            ["LONGVARBINARY"] = SqlLongVarBinary,
            ["BIGINT"] = SqlBigInt,
            ["TINYINT"] = SqlTinyInt,
            ["BIT"] = SqlBit,
            ["WCHAR"] = SqlWChar,
            ["WVARCHAR"] = SqlWVarChar,
            ["WLONGVARCHAR"] = SqlWLongVarChar,
        };

        /// <summary>
        /// A field type of "string" becomes VARCHAR rather than CHAR, and CHAR is used only for the
        /// fallback.
        /// </summary>
        private static readonly Dictionary<string, string> ByFieldType = new(StringComparer.OrdinalIgnoreCase)
        {
            ["string"] = SqlVarChar,
            ["integer"] = SqlInteger,
            ["double"] = SqlDouble,
            ["date"] = SqlDate,
            ["time"] = SqlTime,
            ["timestamp"] = SqlTimestamp,
            ["binary"] = SqlVarBinary,
        };
    }
}

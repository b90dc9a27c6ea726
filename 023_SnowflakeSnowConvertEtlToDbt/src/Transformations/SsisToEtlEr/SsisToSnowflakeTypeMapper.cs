/*
 * Maps SSIS data type names and numeric type codes to Snowflake type names, and gives "VARIANT"
 * for anything it does not recognise. The general table accepts names with and without the DT_
 * prefix as well as numeric codes, and its lookups ignore case. Project parameters use their own
 * code table. Data-conversion casts consult an override table first, then an allow list of
 * unprefixed names, and only then the general table. The tables are static and read-only, and a
 * single shared Instance is exposed.
 */
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

public class SsisToSnowflakeTypeMapper : BaseSnowflakeTypeMapper
{
    /// <summary>
    /// Cast overrides send every integer type to INTEGER rather than NUMBER, and R8 to FLOAT8;
    /// DBTIME2, DBTIMESTAMP2 and DBTIMESTAMPOFFSET have no name entry in TypeMapping, so without
    /// these entries they would become VARIANT.
    /// </summary>
    private static readonly Dictionary<string, string> DataConvertCastOverrides = new(StringComparer.OrdinalIgnoreCase)
    {
        { "I1", "INTEGER" },
        { "I2", "INTEGER" },
        { "I4", "INTEGER" },
        { "I8", "INTEGER" },
        { "UI1", "INTEGER" },
        { "UI2", "INTEGER" },
        { "UI4", "INTEGER" },
        { "UI8", "INTEGER" },
        { "DECIMAL", "DECIMAL" },
        { "R8", "FLOAT8" },
        { "DBTIME2", "TIME" },
        { "DBTIMESTAMP2", "TIMESTAMP" },
        { "DBTIMESTAMPOFFSET", "TIMESTAMP_TZ" }
    };

    /// <summary>
    /// Only unprefixed names are allowed, so a DT_ name such as "DT_I4" passed to
    /// MapDataConvertCastType yields VARIANT even though TypeMapping knows it.
    /// </summary>
    private static readonly HashSet<string> DataConvertTargetTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "BOOL", "BYTES", "CY", "DBDATE", "DBTIME", "DBTIME2", "DBTIMESTAMP", "DBTIMESTAMP2", "DBTIMESTAMPOFFSET",
        "DATE", "DECIMAL", "R8", "I8", "UI8", "FILETIME", "R4", "I4", "UI4", "IMAGE", "NUMERIC", "I1", "UI1",
        "STR", "TEXT", "I2", "UI2", "WSTR", "NTEXT", "GUID"
    };

    /// <summary>
    /// The comparer ignores case, so "dt_i4" and "DT_I4" resolve alike; note that unprefixed DATE
    /// maps to DATE while DT_DATE maps to TIMESTAMP_NTZ.
    /// </summary>
    private static readonly Dictionary<string, string> TypeMapping = new(StringComparer.OrdinalIgnoreCase)
    {
        // SSIS/DTS 2000 Data Types (without DT_ prefix)
        { "I1", "NUMBER" }, { "I2", "NUMBER" }, { "I4", "NUMBER" }, { "I8", "NUMBER" },
        { "UI1", "NUMBER" }, { "UI2", "NUMBER" }, { "UI4", "NUMBER" }, { "UI8", "NUMBER" },
        { "DECIMAL", "NUMBER" }, { "NUMERIC", "NUMBER" },
        { "R4", "FLOAT" }, { "R8", "FLOAT" },
        { "CY", "NUMBER" }, { "BOOL", "BOOLEAN" },
        { "DATE", "DATE" }, { "DBDATE", "DATE" },
        { "FILETIME", "TIMESTAMP" }, { "DBTIME", "TIME" }, { "DBTIMESTAMP", "TIMESTAMP" },
        { "STR", "VARCHAR" }, { "WSTR", "VARCHAR" }, { "NTEXT", "TEXT" }, { "TEXT", "TEXT" },
        { "IMAGE", "BINARY" }, { "BYTES", "BINARY" }, { "GUID", "VARCHAR" },

        // SSIS/DTS 2000 Data Types (with DT_ prefix)
        { "DT_I1", "NUMBER" }, { "DT_I2", "NUMBER" }, { "DT_I4", "NUMBER" }, { "DT_I8", "NUMBER" },
        { "DT_UI1", "NUMBER" }, { "DT_UI2", "NUMBER" }, { "DT_UI4", "NUMBER" }, { "DT_UI8", "NUMBER" },
        { "DT_DECIMAL", "NUMBER" }, { "DT_NUMERIC", "NUMBER" },
        { "DT_R4", "FLOAT" }, { "DT_R8", "FLOAT" },
        { "DT_CY", "NUMBER" }, { "DT_BOOL", "BOOLEAN" },
        { "DT_DATE", "TIMESTAMP_NTZ" }, { "DT_DBDATE", "DATE" },
        { "DT_FILETIME", "TIMESTAMP" }, { "DT_DBTIME", "TIME" }, { "DT_DBTIMESTAMP", "TIMESTAMP" },
        { "DT_STR", "VARCHAR" }, { "DT_WSTR", "VARCHAR" }, { "DT_NTEXT", "TEXT" }, { "DT_TEXT", "TEXT" },
        { "DT_IMAGE", "BINARY" }, { "DT_BYTES", "BINARY" }, { "DT_GUID", "VARCHAR" },

        // IDTSOutputColumn100 DataType Numeric Codes
        { "1", "VARIANT" },     // DT_NULL
        { "2", "NUMBER" },      // DT_I2
        { "3", "NUMBER" },      // DT_I4
        { "4", "FLOAT" },       // DT_R4
        { "5", "FLOAT" },       // DT_R8
        { "6", "NUMBER" },      // DT_CY
        { "7", "TIMESTAMP_NTZ" },       // DT_DATE
        { "8", "VARCHAR" },     // DT_BSTR
        { "11", "BOOLEAN" },     // DT_BOOL
        { "13", "VARIANT" },    // DT_VARIANT
        { "14", "NUMBER" },     // DT_DECIMAL
        { "16", "NUMBER" },     // DT_I1
        { "17", "NUMBER" },     // DT_UI1
        { "18", "NUMBER" },     // DT_UI2
        { "19", "NUMBER" },     // DT_UI4
        { "20", "NUMBER" },     // DT_I8
        { "21", "NUMBER" },     // DT_UI8
        { "22", "NUMBER" },     // DT_INT
        { "23", "NUMBER" },     // DT_UINT

        // IDTSInput100 & IDTSOutput100 DataType Numeric Codes
        { "64", "TIMESTAMP" },             // DI_FILETIME
        { "72", "VARCHAR" },            // DI_GUID
        { "129", "VARCHAR" },            // DI_STRING
        { "130", "VARCHAR" },            // DI_WSTRING
        { "131", "NUMBER" },            // DI_NUMERIC
        { "133", "DATE" },              // DI_DBDATE
        { "134", "TIME" },              // DI_DBTIME
        { "135", "TIMESTAMP" },         // DI_DBTIMESTAMP
        { "139", "NUMBER" },            // DI_UI8 or DI_BIGINT
        { "145", "TIME" },              // DI_DBTIME2
        { "146", "TIMESTAMP" },         // DI_DBTIMESTAMP2
    };

    /// <summary>
    /// This table uses the default comparer, so its numeric-code keys must match exactly.
    /// </summary>
    private static readonly Dictionary<string, string> ProjectParamsDataTypes = new()
    {
        { "3", "BOOLEAN" },
        { "6", "NUMBER" },
        { "7", "NUMBER" },
        { "9", "NUMBER" },
        { "10", "NUMBER" },
        { "11", "NUMBER" },
        { "12", "NUMBER" },
        { "5", "NUMBER" },
        { "13", "FLOAT" },
        { "14", "FLOAT" },
        { "15", "NUMBER" },
        { "16", "DATE" },
        { "18", "VARCHAR" }
    };

    public static SsisToSnowflakeTypeMapper Instance { get; } = new SsisToSnowflakeTypeMapper();

    //Necessary mappings for the project parameters
    public string MapProjectParamsDataType(string dataTypeString)
    {
        // A missing code returns null from GetValueOrDefault, and that becomes VARIANT; for
        // example "3" gives BOOLEAN and "4" gives VARIANT.
        return ProjectParamsDataTypes.GetValueOrDefault(dataTypeString) ?? "VARIANT";
    }

    public override string MapToSnowflakeType(string ssisType, ref int precision, ref int scale)
    {
        // When the type is unknown, precision and scale are returned untouched.
        if (!TypeMapping.TryGetValue(ssisType, out var sfType))
        {
            return "VARIANT";
        }

        // Set precision and scale for exact numeric types
        if (ssisType == "DT_DECIMAL" || ssisType == "DT_NUMERIC")
        {
            // This test is case-sensitive, unlike the lookup above, so "dt_decimal" maps to NUMBER
            // but keeps the caller's precision and scale.
            precision = 38;   // Maximum precision in Snowflake
            scale = 0;          // Default scale
        }

        return sfType;
    }

    /// <summary>
    /// Overload for string-based lookup (numeric codes for DTSX)
    /// </summary>
    /// <param name="ssisType">String representation of SSIS data type or numeric code</param>
    /// <returns>Snowflake data type string or "VARIANT" if unknown</returns>
    public string MapToSnowflakeType(string ssisType)
    {
        // Uses the same table as the ref overload but never alters precision or scale.
        if (TypeMapping.TryGetValue(ssisType, out var sfType))
        {
            return sfType;
        }
        return "VARIANT";
    }

    public string MapDataConvertCastType(string ssisType)
    {
        // Examples: "I4" gives INTEGER through the override; "NUMERIC" is allowed and maps through
        // the table to NUMBER; "DT_NUMERIC" gives VARIANT.
        if (DataConvertCastOverrides.TryGetValue(ssisType, out var overrideType))
        {
            return overrideType;
        }

        if (!DataConvertTargetTypes.Contains(ssisType))
        {
            return "VARIANT";
        }

        return MapToSnowflakeType(ssisType);
    }

    /// <summary>
    /// Gets the SqlDataType object from SSIS type string
    /// </summary>
    /// <param name="ssisDataType">SSIS data type string</param>
    /// <returns>SqlDataType object</returns>
    public Miberia.AnsiSql.AST.SqlDataType GetSqlDataTypeFromSsisType(string ssisDataType)
    {
        // An unknown type arrives here as "VARIANT" and is converted like any other Snowflake type
        // name.
        var sfType = MapToSnowflakeType(ssisDataType);
        return GetSqlDataTypeFromSfType(sfType);
    }

}

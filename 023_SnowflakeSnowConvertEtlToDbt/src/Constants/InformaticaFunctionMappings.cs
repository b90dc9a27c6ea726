/*
 * Maps Informatica PowerCenter function names to the Snowflake function names used in generated
 * SQL. The table is built once as a read-only frozen dictionary, so lookups ignore case: "SUBSTR",
 * "Substr" and "substr" all give SUBSTR.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Informatica PowerCenter function name to Snowflake SQL function name mappings.
/// Informatica and Snowflake share Oracle SQL heritage, so most names match identically.
/// </summary>
public static class InformaticaFunctionMappings
{
    /// <summary>
    /// Not every name maps to itself. chrcode and ascii both give ASCII, reg_match gives RLIKE, and
    /// enc_base64 gives BASE64_ENCODE. to_date gives TRY_TO_DATE, so an unparseable input yields
    /// NULL in Snowflake instead of raising an error.
    /// </summary>
    public static readonly FrozenDictionary<string, string> FunctionMappings =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Aggregate
            { "avg", "AVG" },
            { "count", "COUNT" },
            { "max", "MAX" },
            { "median", "MEDIAN" },
            { "min", "MIN" },
            { "sum", "SUM" },

            // Conversion
            { "chrcode", "ASCII" },
            { "to_date", "TRY_TO_DATE" },

            // Date
            { "last_day", "LAST_DAY" },

            // Encoding
            { "enc_base64", "BASE64_ENCODE" },

            // Math
            { "abs", "ABS" },
            { "ceil", "CEIL" },
            { "exp", "EXP" },
            { "floor", "FLOOR" },
            { "ln", "LN" },
            { "log", "LOG" },
            { "mod", "MOD" },
            { "power", "POWER" },
            { "round", "ROUND" },
            { "sign", "SIGN" },
            { "sqrt", "SQRT" },
            { "trunc", "TRUNC" },

            // String
            { "ascii", "ASCII" },
            { "chr", "CHR" },
            { "concat", "CONCAT" },
            { "decode", "DECODE" },
            { "greatest", "GREATEST" },
            { "initcap", "INITCAP" },
            { "least", "LEAST" },
            { "length", "LENGTH" },
            { "lower", "LOWER" },
            { "lpad", "LPAD" },
            { "ltrim", "LTRIM" },
            { "reg_match", "RLIKE" },
            { "reverse", "REVERSE" },
            { "rpad", "RPAD" },
            { "rtrim", "RTRIM" },
            { "substr", "SUBSTR" },
            { "upper", "UPPER" },
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
}

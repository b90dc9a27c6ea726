/*
 * Holds two fixed, case-insensitive sets of Oracle function names: those treated as supported, and
 * a smaller set with functional differences. Each property returns its shared HashSet itself, so a
 * caller that adds or removes a name changes it for every later lookup.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OracleSupportedFunctions
    {
        /// <summary>
        /// OrdinalIgnoreCase lets "nvl" and "NVL" both match. EXTRACT, EXTRACTVALUE, XMLSEQUENCE
        /// and XMLTABLE also appear in OracleXmlFunctions, so such a name tests true in both
        /// classes.
        /// </summary>
        private static readonly HashSet<string> s_validFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "ABS",
            "ACOS",
            "ADD_MONTHS",
            "ANY_VALUE",
            "APPROX_COUNT_DISTINCT",
            "ASCII",
            "ASIN",
            "ATAN",
            "ATAN2",
            "AVG",
            "BIT_AND_AGG",
            "BITAND",
            "BITMAP_BIT_POSITION",
            "BITMAP_BUCKET_NUMBER",
            "BITMAP_CONSTRUCT_AGG",
            "BITMAP_COUNT",
            "BITMAP_OR_AGG",
            "BIT_OR_AGG",
            "BIT_XOR_AGG",
            "CAST",
            "CEIL",
            "CHR",
            "COALESCE",
            "COLLECT",
            "COLLATION",
            "CONCAT",
            "CORR",
            "COS",
            "COSH",
            "COUNT",
            "COVAR_POP",
            "COVAR_SAMP",
            "CUBE_TABLE",
            "CUME_DIST",
            "CURRENT_DATE",
            "CURRENT_TIMESTAMP",
            "DECODE",
            "DENSE_RANK",
            "EMPTY_BLOB",
            "EMPTY_CLOB",
            "EXP",
            "EXTRACT",
            "EXTRACTVALUE",
            "FIRST",
            "FIRST_VALUE",
            "FLOOR",
            "FROM_TZ",
            "GREATEST",
            "GROUPING",
            "GROUPING_ID",
            "INITCAP",
            "INSTR",
            "LAG",
            "LAST_DAY",
            "LAST_VALUE",
            "LAST",
            "LEAD",
            "LEAST",
            "LENGTH",
            "LISTAGG",
            "LN",
            "LOCALTIMESTAMP",
            "LOG",
            "LOWER",
            "LPAD",
            "LTRIM",
            "MAX",
            "MEDIAN",
            "MIN",
            "MOD",
            "MONTHS_BETWEEN",
            "NANVL",
            "NEXT_DAY",
            "NLSSORT",
            "NULLIF",
            "NVL",
            "NVL2",
            "ORA_HASH",
            "PERCENT_RANK",
            "PERCENTILE_CONT",
            "PERCENTILE_DISC",
            "POWER",
            "RANK",
            "RATIO_TO_REPORT",
            "REGEXP_COUNT",
            "REGEXP_INSTR",
            "REGEXP_LIKE",
            "REGEXP_REPLACE",
            "REGEXP_SUBSTR",
            "REGR_AVGX",
            "REGR_AVGY",
            "REGR_COUNT",
            "REGR_INTERCEPT",
            "REGR_R2",
            "REGR_SLOPE",
            "REGR_SXX",
            "REGR_SXY",
            "REGR_SYY",
            "REPLACE",
            "REVERSE",
            "ROLLUP",
            "ROUND",
            "ROW_NUMBER",
            "RPAD",
            "RTRIM",
            "SIGN",
            "SINH",
            "SOUNDEX",
            "SQRT",
            "STDDEV_POP",
            "STDDEV_SAMP",
            "STDDEV",
            "SUBSTR",
            "SUM",
            "SYS_CONNECT_BY_PATH",
            "SYS_CONTEXT",
            "SYSDATE",
            "SYSTIMESTAMP",
            "TAN",
            "TANH",
            "TO_CHAR",
            "TO_CLOB",
            "TO_DATE",
            "TO_NUMBER",
            "TO_TIMESTAMP_TZ",
            "TO_TIMESTAMP",
            "TRANSLATE",
            "TRIM",
            "TRUNC",
            "UNISTR",
            "UPPER",
            "USER",
            "VAR_POP",
            "VAR_SAMP",
            "VARIANCE",
            "WIDTH_BUCKET",
            "XMLSEQUENCE",
            "XMLTABLE"
        };

        /// <summary>
        /// Both names here are also in s_validFunctions, so a name can be supported and still be
        /// listed as behaving differently.
        /// </summary>
        private static readonly HashSet<string> s_functionsWithFunctionalDifferences = new(StringComparer.OrdinalIgnoreCase)
        {
            "BITMAP_BUCKET_NUMBER",
            "COLLATION"
        };

        /// <summary>
        /// Returns the field directly, not a copy, so any change made through it is seen by every
        /// other caller.
        /// </summary>
        public static HashSet<string> SupportedFunctions => s_validFunctions;
        public static HashSet<string> FunctionsWithFunctionalDifferences => s_functionsWithFunctionalDifferences;
    }
}

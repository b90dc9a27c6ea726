/*
 * Overrides NewMappings from SqlBuiltInFunctionsExprReplacer with a table of BigQuery built-in
 * function names for the BQ->Snow composition key. Each entry pairs a source function name with a
 * single target name given to FunctionMapping. Some targets keep the same name, such as SPLIT or
 * TRUNC. Others are different native names, such as LOGICAL_AND to BOOLAND_AGG, and some are names
 * ending in _UDF, such as SAFE_DIVIDE to SAFE_DIVIDE_UDF.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Bigquery built-in functions: https://cloud.google.com/bigquery/docs/reference/standard-sql/functions-and-operators
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQBuiltInFunctionsReplacer : SqlBuiltInFunctionsExprReplacer
    {
        /// <summary>
        /// Lookups ignore case through StringComparer.OrdinalIgnoreCase, so a call written as
        /// array_length matches the ARRAY_LENGTH key. The property is expression-bodied, so every
        /// read builds a new dictionary. ImmutableDictionary.Add throws ArgumentException on a
        /// duplicate key, and it judges duplicates with the same ignore-case comparer, so a new key
        /// that differs from an existing one only in case fails as soon as the property is read.
        /// Dotted keys such as SAFE.POW are single whole strings. The keys LAX_INT and LAX_INT64
        /// share the target LAX_INT64_UDF.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings => ImmutableDictionary
                .Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
                .Add("ARRAY_LENGTH", new FunctionMapping("ARRAY_SIZE"))
                .Add("ARRAY_REVERSE", new FunctionMapping("ARRAY_REVERSE"))
                .Add("BIT_AND", new FunctionMapping("BITAND_AGG"))
                .Add("BIT_COUNT", new FunctionMapping("BITCOUNT"))
                .Add("BIT_OR", new FunctionMapping("BITOR_AGG"))
                .Add("BIT_XOR", new FunctionMapping("BITXOR_AGG"))
                .Add("CONTAINS_SUBSTR", new FunctionMapping("CONTAINS"))
                .Add("CURRENT_DATE", new FunctionMapping("CURRENT_DATE"))
                .Add("ERROR", new FunctionMapping("ERROR_UDF"))
                .Add("FROM_BASE64", new FunctionMapping("TRY_BASE64_DECODE_BINARY"))
                .Add("FROM_HEX", new FunctionMapping("TRY_HEX_DECODE_BINARY"))
                .Add("GENERATE_UUID", new FunctionMapping("UUID_STRING"))
                .Add("JSON_VALUE_ARRAY", new FunctionMapping("JSON_VALUE_ARRAY_UDF"))
                .Add("LAX_BOOL", new FunctionMapping("LAX_BOOL_UDF"))
                .Add("LAX_INT", new FunctionMapping("LAX_INT64_UDF"))
                .Add("LAX_INT64", new FunctionMapping("LAX_INT64_UDF"))
                .Add("LOGICAL_AND", new FunctionMapping("BOOLAND_AGG"))
                .Add("LOGICAL_OR", new FunctionMapping("BOOLOR_AGG"))
                .Add("REGEXP_EXTRACT", new FunctionMapping("REGEXP_SUBSTR"))
                .Add("SPLIT", new FunctionMapping("SPLIT"))
                .Add("ST_WITHIN", new FunctionMapping("ST_WITHIN"))
                .Add("ST_CONTAINS", new FunctionMapping("ST_CONTAINS"))
                .Add("ST_INTERSECTS", new FunctionMapping("ST_INTERSECTS"))
                .Add("STARTS_WITH", new FunctionMapping("STARTSWITH"))
                .Add("SAFE.TIMESTAMP_SECONDS", new FunctionMapping("SAFE_TIMESTAMP_SECONDS_UDF"))
                .Add("TO_BASE64", new FunctionMapping("BASE64_ENCODE"))
                .Add("TO_HEX", new FunctionMapping("HEX_ENCODE"))
                .Add("SAFE_DIVIDE", new FunctionMapping("SAFE_DIVIDE_UDF"))
                .Add("ENDS_WITH", new FunctionMapping("ENDSWITH"))
                .Add("REGEXP_REPLACE", new FunctionMapping("REGEXP_REPLACE"))
                .Add("MD5", new FunctionMapping("MD5_BINARY"))
                .Add("REGEXP_EXTRACT_ALL", new FunctionMapping("REGEXP_SUBSTR_ALL"))
                .Add("SHA256", new FunctionMapping("SHA2_BINARY"))
                .Add("SAFE_MULTIPLY", new FunctionMapping("SAFE_MULTIPLY_UDF"))
                .Add("SAFE_SUBTRACT", new FunctionMapping("SAFE_SUBTRACT_UDF"))
                .Add("SAFE_ADD", new FunctionMapping("SAFE_ADD_UDF"))
                .Add("JSON_TYPE", new FunctionMapping("TYPEOF"))
                .Add("SAFE.POW", new FunctionMapping("SAFE_POW_UDF"))
                .Add("SAFE.SUBSTR", new FunctionMapping("SAFE_SUBSTR_UDF"))
                .Add("TO_JSON", new FunctionMapping("TO_JSON"))
                .Add("ST_X", new FunctionMapping("ST_X"))
                .Add("ST_Y", new FunctionMapping("ST_Y"))
                .Add("ST_UNION_AGG", new FunctionMapping("ST_UNION_AGG"))
                .Add("UNICODE", new FunctionMapping("UNICODE"))
                .Add("ST_ASTEXT", new FunctionMapping("ST_ASWKT"))
                .Add("TRUNC", new FunctionMapping("TRUNC"));
    }
}

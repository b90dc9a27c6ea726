/*
 * Supplies the T-SQL to Snowflake function-name table, exported under its own type so the built-in
 * functions replacer can import it. Each entry pairs a source function name with the target name
 * held by a FunctionMapping. Several sources share a target: LCASE maps to LOWER, STUFF and INSERT
 * both map to INSERT, and USER_NAME and ORIGINAL_LOGIN both map to CURRENT_USER.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export(typeof(TSqlBuiltInFunctionMappings))]
public class TSqlBuiltInFunctionMappings : BuiltInFunctionMappings
{
    /// <summary>
    /// The expression-bodied property builds a fresh dictionary on every read. Keys compare with
    /// OrdinalIgnoreCase, so isnull and ISNULL find the same entry, and a new key differing from an
    /// existing one only by case would collide with it when added.
    /// </summary>
    public override ImmutableDictionary<string, FunctionMapping> NewMappings => ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
        .Add("BIT_LENGTH", new FunctionMapping("BIT_LENGTH"))
        .Add("CAST", new FunctionMapping("CAST"))
        .Add("CHAR", new FunctionMapping("CHAR"))
        .Add("CONCAT_WS", new FunctionMapping("CONCAT_WS"))
        .Add("COUNT_BIG", new FunctionMapping("COUNT"))
        .Add("DATALENGTH", new FunctionMapping("OCTET_LENGTH"))
        .Add("DATEFROMPARTS", new FunctionMapping("DATE_FROM_PARTS"))
        .Add("GETUTCDATE", new FunctionMapping("SYSDATE"))
        .Add("GET_BIT", new FunctionMapping("GETBIT"))
        .Add("INSERT", new FunctionMapping("INSERT"))
        .Add("ISJSON", new FunctionMapping("CHECK_JSON"))
        .Add("ISNULL", new FunctionMapping("NVL"))
        .Add("LCASE", new FunctionMapping("LOWER"))
        .Add("LEFT", new FunctionMapping("LEFT"))
        .Add("LEFT_SHIFT", new FunctionMapping("BITSHIFTLEFT"))
        .Add("LOCATE", new FunctionMapping("CHARINDEX"))
        .Add("LOG", new FunctionMapping("LN"))
        .Add("NCHAR", new FunctionMapping("CHAR"))
        .Add("NEWID", new FunctionMapping("UUID_STRING"))
        .Add("ORIGINAL_LOGIN", new FunctionMapping("CURRENT_USER"))
        .Add("OCTECT_LENGTH", new FunctionMapping("OCTECT_LENGTH"))
        .Add("RAND", new FunctionMapping("RANDOM"))
        .Add("RIGHT_SHIFT", new FunctionMapping("BITSHIFTRIGHT"))
        .Add("SQUARE", new FunctionMapping("SQUARE"))
        .Add("STDEVP", new FunctionMapping("STDDEV_POP"))
        .Add("STRING_SPLIT", new FunctionMapping("SPLIT_TO_TABLE"))
        .Add("STUFF", new FunctionMapping("INSERT"))
        .Add("SYSDATETIME", new FunctionMapping("CURRENT_TIMESTAMP"))
        .Add("TIMEFROMPARTS", new FunctionMapping("TIME_FROM_PARTS"))
        .Add("UNICODE", new FunctionMapping("UNICODE"))
        .Add("USER_NAME", new FunctionMapping("CURRENT_USER"))
        .Add("COL_LENGTH", new FunctionMapping("COL_LENGTH_UDF"))
        .Add("XACT_STATE", new FunctionMapping("CURRENT_TRANSACTION"))
        ;


    /// <summary>
    /// Only LOG is listed here, a name that also has an entry in NewMappings.
    /// </summary>
    public override IEnumerable<string> InvalidMappings => new string[] { "LOG" };
}

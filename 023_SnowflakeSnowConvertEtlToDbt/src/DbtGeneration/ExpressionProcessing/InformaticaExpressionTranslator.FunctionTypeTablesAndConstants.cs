using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

/// <summary>
/// Translates Informatica expressions to Snowflake SQL expressions using InfExprParser and SqlEmit.
/// This provides a more robust, AST-based approach compared to string manipulation.
/// </summary>
public partial class InformaticaExpressionTranslator
{
    /// <summary>
    /// Set of Informatica data types that are considered decimal/numeric types.
    /// Used to validate that QUANTILE methods are applied to valid types.
    /// </summary>
    private static readonly HashSet<string> DecimalDataTypes = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "decimal",
        "number",
        "number(p,s)",
        "numeric"
    };

    // Functions whose declared return type is always a string, regardless of argument
    // types. Used by the GetVariable return-type detection path: for a variable declared
    // with no dataType, the InitialValue SQL is the only available signal, and these
    // call prefixes reliably identify string-producing initializers. Conservative on
    // purpose — functions whose return type depends on their arguments (LAST, FIRST,
    // MIN/MAX) or whose return is unconditionally numeric (IN, INSTR) are excluded.
    private static readonly HashSet<string> StringReturningFunctions = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "chr",
        "concat",
        "enc_base64",
        "initcap",
        "lower",
        "lpad",
        "ltrim",
        "md5",
        "reg_extract",
        "reg_replace",
        "replacechr",
        "replacestr",
        "reverse",
        "rpad",
        "rtrim",
        "substr",
        "to_char",
        "upper"
    };

    // Functions whose declared return type is always a date/datetime, regardless of
    // argument types. Used by the GetVariable return-type detection path to route
    // timezone-aware default wrapping (CURRENT_TIMESTAMP, etc.) to date-producing
    // Informatica expressions.
    private static readonly HashSet<string> DateReturningFunctions = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "add_to_date",
        "last_day",
        "make_date_time",
        "set_date_part",
        "to_date"
    };

    // Matches a standalone RR year token (not part of a longer run of R's).
    private static readonly Regex RRFormatRegex = new(
        @"(?<!R)RR(?!R)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Update-strategy constants become numeric literals 0 to 3, each with an inline block comment
    /// naming the action so the emitted SQL stays readable, for example DD_UPDATE emits 1 followed
    /// by an UPDATE comment.
    /// </summary>
    private static readonly Dictionary<string, SqlExpr> builtinConstants = new(System.StringComparer.OrdinalIgnoreCase)
    {
        ["DD_INSERT"] = AddBlockCommentToTheRight(SqlEmit.Instance.LiteralExpr(0), "INSERT"),
        ["DD_UPDATE"] = AddBlockCommentToTheRight(SqlEmit.Instance.LiteralExpr(1), "UPDATE"),
        ["DD_DELETE"] = AddBlockCommentToTheRight(SqlEmit.Instance.LiteralExpr(2), "DELETE"),
        ["DD_REJECT"] = AddBlockCommentToTheRight(SqlEmit.Instance.LiteralExpr(3), "REJECT"),
    };
    /// <summary>
    /// Many Informatica format tokens collapse to one date part, so YY, YYYY and Y all map to
    /// "year". MS and US are left out here and added only for add_to_date through
    /// AddToDateAdditionalFormatMappings.
    /// </summary>
    private static readonly Dictionary<string, string> InformaticaDateFormatMappings = new(System.StringComparer.OrdinalIgnoreCase)
    {
        {"Y", "year"},
        {"YY", "year"},
        {"YYY", "year"},
        {"YYYY", "year"},
        {"MM", "month"},
        {"MON", "month"},
        {"MONTH", "month"},
        {"D", "day"},
        {"DD", "day"},
        {"DDD", "day"},
        {"DY", "day"},
        {"DAY", "day"},
        {"HH", "hour"},
        {"HH12", "hour"},
        {"HH24", "hour"},
        {"MI", "minute"},
        {"SS", "second"},
        {"NS", "nanosecond"},
    };

    // Parts whose delta semantically only makes sense for a time-of-day value. Others
    // (year, month, day, week, quarter, millisecond, microsecond) are date-calendar parts:
    // applying dateadd to a DATE (not datetime) is lossless.
    private static readonly HashSet<string> TimeOfDayDateParts = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "hour",
        "minute",
        "second",
        "nanosecond"
    };


    // Format-aware rewriter for TO_DATE inputs.
    private static readonly InformaticaToDateFormatInformationProvider ToDateFormatProvider = new();

    // add_to_date accepts millisecond / microsecond in addition to the format-model parts. Layered on
    // top of the format-model-derived mapping so these extras don't leak into the other date-part lookups.
    private static readonly Dictionary<string, string> AddToDateAdditionalFormatMappings = new(System.StringComparer.OrdinalIgnoreCase)
    {
        {"MS", "millisecond"},
        {"US", "microsecond"},
    };

    // Functions that emit a datetime/date value (or NULL). Used by post-translation
    // checks where the receiving Column is only known at the call site.
    private static readonly HashSet<string> DateProducingFunctions = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "add_to_date",
        "last_day",
        "make_date_time",
        "set_date_part",
        "to_date",
    };

    // Format vocab for TRUNC(date, fmt): Informatica's TRUNC accepts HH/HH12/HH24/MI/SS/MS/US
    // alongside YYYY/MM/DD/DY/DAY, and the Snowflake output uses DATE_TRUNC's
    // uppercase keyword shape.
    private static readonly Dictionary<string, string> TruncDateFormatToSnowflakePart = new(System.StringComparer.OrdinalIgnoreCase)
    {
        {"Y", "YEAR"}, {"YY", "YEAR"}, {"YYY", "YEAR"}, {"YYYY", "YEAR"},
        {"MM", "MONTH"}, {"MON", "MONTH"}, {"MONTH", "MONTH"},
        {"D", "DAY"}, {"DD", "DAY"}, {"DDD", "DAY"}, {"DY", "DAY"}, {"DAY", "DAY"},
        {"HH", "HOUR"}, {"HH12", "HOUR"}, {"HH24", "HOUR"},
        {"MI", "MINUTE"}, {"SS", "SECOND"}, {"MS", "MILLISECOND"}, {"US", "MICROSECOND"},
    };

    // Built-in Informatica variables whose values carry a time-of-day component.
    private static readonly HashSet<string> TimestampTypedBuiltInVariables = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "SYSDATE",
        "SYSTIMESTAMP",
        "SESSSTARTTIME",
    };

    // Bare Informatica format strings accepted by TO_CHAR(datetime, format).
    private static readonly Dictionary<string, string> InformaticaDateFormatToSnowflakePart = new(System.StringComparer.OrdinalIgnoreCase)
    {
        {"Y", "YEAR"}, {"YY", "YEAR"}, {"YYY", "YEAR"}, {"YYYY", "YEAR"},
        {"MM", "MONTH"}, {"MON", "MONTH"}, {"MONTH", "MONTH"},
        {"D", "DAY"}, {"DD", "DAY"}, {"DDD", "DAY"}, {"DY", "DAY"}, {"DAY", "DAY"},
        {"HH", "HOUR"}, {"HH12", "HOUR"}, {"HH24", "HOUR"},
        {"MI", "MINUTE"}, {"SS", "SECOND"}, {"MS", "MILLISECOND"}, {"US", "MICROSECOND"},
    };

    // Informatica UDF names that map directly onto a Snowflake built-in function, so the
    // Snowflake function is emitted directly instead of routing through UdfManager.
    private static readonly Dictionary<string, string> KnownUdfMappings = new(StringComparer.OrdinalIgnoreCase)
    {
        { "UDF_TO_DATE_CONVERSION", "TRY_TO_DATE" },
        { "UDF_DATE_TO_CHAR", "TO_CHAR" },
        { "UDF_TO_NUMBER", "TRY_TO_NUMBER" },
        { "UDF_TO_INTEGER", "TRY_TO_NUMBER" },
        { "UDF_TRIM", "TRIM" },
        { "UDF_UPPER", "UPPER" },
        { "UDF_LOWER", "LOWER" },
        { "UDF_SUBSTR", "SUBSTR" },
        { "UDF_LENGTH", "LENGTH" },
        { "UDF_REPLACE", "REPLACE" },
        { "UDF_NVL", "NVL" },
        { "UDF_CONCAT", "CONCAT" },
    };
}

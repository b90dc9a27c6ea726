/*
 * Holds Informatica PowerCenter built-in function names as lowercase strings, and workflow and
 * system variable names as uppercase strings, so visitors and converters share one spelling for
 * each. The class has no state or methods. Regions only group the members, and because every value
 * is a const, it is copied into referencing assemblies at build time.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Identifiers for Informatica PowerCenter built-in functions and variables.
/// </summary>
public static class InformaticaFunctionNames
{
    #region Aggregate functions

    /// <summary>
    /// Aggregate names are lowercase, so an ordinal comparison matches them only after the source
    /// name has been lowercased.
    /// </summary>
    public const string Avg = "avg";
    public const string Count = "count";
    public const string Cume = "cume";
    public const string First = "first";
    public const string Last = "last";
    public const string Max = "max";
    public const string Median = "median";
    public const string Min = "min";
    public const string Percentile = "percentile";
    public const string Stddev = "stddev";
    public const string Variance = "variance";

    #endregion

    #region Workflow variables

    /// <summary>
    /// Workflow and system variables are uppercase, unlike the function names, so the two groups
    /// need different case handling before an ordinal match.
    /// </summary>
    public const string PMSessionName = "PMSESSIONNAME";

    public const string SessStartTime = "SESSSTARTTIME";

    public const string WorkflowStartTime = "WORKFLOWSTARTTIME";

    public const string PMWorkflowName = "PMWORKFLOWNAME";

    public const string PMWorkflowRunId = "PMWORKFLOWRUNID";

    public const string PMMappingName = "PMMAPPINGNAME";

    public const string PMRepositoryUserName = "PMREPOSITORYUSERNAME";

    public const string PMFolderName = "PMFOLDERNAME";

    public const string PMSourceFileDir = "PMSOURCEFILEDIR";

    public const string PMLookupFileDir = "PMLOOKUPFILEDIR";

    public const string PMRepositoryServiceName = "PMREPOSITORYSERVICENAME";

    #endregion

    #region System variables

    public const string Sysdate = "SYSDATE";

    public const string Systimestamp = "SYSTIMESTAMP";

    #endregion

    #region Expected primitive values

    /// <summary>
    /// These three values are filed under expected primitive values rather than with the
    /// conditional or string functions.
    /// </summary>
    public const string Abort = "abort";

    public const string Concat = "concat";

    public const string Error = "error";

    #endregion

    #region Conditional functions

    public const string Decode = "decode";

    /// <summary>
    /// InformaticaFunctionConstants sets the arity for IIF: at least 2 arguments, and 3 for a fully
    /// formed conditional. A call such as IIF(c, x) meets the minimum but lacks the third argument.
    /// </summary>
    public const string Iif = "iif";

    /// <summary>
    /// IN and INDEXOF each require at least 2 arguments, according to InformaticaFunctionConstants.
    /// </summary>
    public const string In = "in";

    public const string IndexOf = "indexof";

    public const string IsNumber = "is_number";

    public const string IsSpaces = "is_spaces";

    public const string IsNull = "isnull";

    #endregion

    #region Custom functions

    public const string Greatest = "greatest";

    public const string Least = "least";

    /// <summary>
    /// The four set-variable names are distinct whole strings, and none of them is a prefix of
    /// another.
    /// </summary>
    public const string SetMaxVariable = "setmaxvariable";

    public const string SetMinVariable = "setminvariable";

    public const string SetCountVariable = "setcountvariable";

    public const string SetVariable = "setvariable";

    #endregion

    #region Date functions

    /// <summary>
    /// InformaticaFunctionConstants gives the arities for this group: ADD_TO_DATE 3, DATE_COMPARE
    /// 2, DATE_DIFF 3, GET_DATE_PART 2, SET_DATE_PART 3, MAKE_DATE_TIME 3 to 7, and IS_DATE 1 to 2.
    /// A one-argument IS_DATE falls back to the format MM/DD/YYYY HH24:MI:SS.
    /// </summary>
    public const string AddToDate = "add_to_date";

    public const string DateCompare = "date_compare";

    public const string DateDiff = "date_diff";

    public const string GetDatePart = "get_date_part";

    public const string IsDate = "is_date";

    public const string LastDay = "last_day";

    public const string MakeDateTime = "make_date_time";

    public const string SetDatePart = "set_date_part";

    public const string ToChar = "to_char";

    public const string ToDate = "to_date";

    #endregion

    #region Scientific functions

    public const string Abs = "abs";

    /// <summary>
    /// The values ceil, floor and mod differ from the DataStage CEIL, FLOOR and MOD only in case,
    /// so a case-insensitive comparison treats them as equal.
    /// </summary>
    public const string Ceil = "ceil";

    public const string Exp = "exp";

    public const string Floor = "floor";

    public const string Ln = "ln";

    public const string Log = "log";

    public const string Mod = "mod";

    public const string Power = "power";

    /// <summary>
    /// ROUND, TO_BIGINT, TO_DECIMAL and TO_INTEGER each take 1 to 2 arguments, while TO_FLOAT takes
    /// exactly 1, per InformaticaFunctionConstants.
    /// </summary>
    public const string Round = "round";

    public const string Sign = "sign";

    public const string Sqrt = "sqrt";

    /// <summary>
    /// Sum is listed with the scientific functions rather than with the aggregates. The region has
    /// no effect on its value.
    /// </summary>
    public const string Sum = "sum";

    public const string ToBigint = "to_bigint";

    public const string ToDecimal = "to_decimal";

    public const string ToFloat = "to_float";

    public const string ToInteger = "to_integer";

    public const string Trunc = "trunc";

    #endregion

    #region String functions

    public const string Ascii = "ascii";

    public const string Chr = "chr";

    public const string ChrCode = "chrcode";

    public const string Crc32 = "crc32";

    public const string Initcap = "initcap";

    /// <summary>
    /// INSTR needs at least 2 arguments, and both a missing start position and a missing occurrence
    /// fall back to the literal 1. So INSTR(s, 'x') is read as INSTR(s, 'x', 1, 1).
    /// </summary>
    public const string Instr = "instr";

    public const string Length = "length";

    public const string Lower = "lower";

    public const string Lpad = "lpad";

    public const string Ltrim = "ltrim";

    public const string Md5 = "md5";

    public const string RegMatch = "reg_match";

    public const string RegExtract = "reg_extract";

    public const string RegReplace = "reg_replace";

    public const string ReplaceChr = "replacechr";

    public const string ReplaceStr = "replacestr";

    public const string Reverse = "reverse";

    public const string Rpad = "rpad";

    public const string Rtrim = "rtrim";

    public const string Substr = "substr";

    public const string Upper = "upper";

    #endregion

    #region Encoding functions

    public const string EncBase64 = "enc_base64";

    #endregion
}

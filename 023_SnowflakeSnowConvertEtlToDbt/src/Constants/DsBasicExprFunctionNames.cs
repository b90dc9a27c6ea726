/*
 * Holds the uppercase spellings of DataStage BASIC built-in function names as string constants, so
 * code that inspects a normalized function call compares against one shared value per built-in
 * instead of a repeated literal. The class has no state and no methods. Every member is a
 * compile-time const, so its value is copied into each referencing assembly when that assembly is
 * built.
 */
using System;

namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// String values of the built-in function names a DataStage BASIC expression function call
/// resolves to after normalization. Visitors use these to recognize specific built-ins.
/// </summary>
public static class DsBasicExprFunctionNames
{
    /// <summary>
    /// The null-handling names run from NullToEmpty to Nvl. IsNull and IsNotNull are separate
    /// values, so recognizing both polarities takes two checks.
    /// </summary>
    public const string NullToEmpty = "NULLTOEMPTY";

    public const string NullToZero = "NULLTOZERO";

    public const string IsNull = "ISNULL";

    public const string IsNotNull = "ISNOTNULL";

    public const string NullToValue = "NULLTOVALUE";

    public const string SetNull = "SETNULL";

    public const string Nvl = "NVL";

    public const string Trim = "TRIM";

    public const string Mod = "MOD";

    public const string Fabs = "FABS";

    public const string Div = "DIV";

    public const string Cos = "COS";

    public const string Sin = "SIN";

    public const string Acos = "ACOS";

    /// <summary>
    /// CEIL and FLOOR here are the same strings as the Ceil and Floor rounding-type names in
    /// DsDecimalToDecimalRoundingTypeNames. The value alone cannot tell a function name from a
    /// rounding-type argument.
    /// </summary>
    public const string Ceil = "CEIL";

    public const string Floor = "FLOOR";

    /// <summary>
    /// The RoundingType field of this function takes its values from
    /// DsDecimalToDecimalRoundingTypeNames.
    /// </summary>
    public const string DecimalToDecimal = "DECIMALTODECIMAL";

    public const string Num = "NUM";

    public const string StrToNum = "STRTONUM";

    public const string AsFloat = "ASFLOAT";

    public const string AsInteger = "ASINTEGER";

    public const string MantissaFromDecimal = "MANTISSAFROMDECIMAL";

    /// <summary>
    /// The flags this call may carry are spelled in DsDecimalToStringFlagNames.
    /// </summary>
    public const string DecimalToString = "DECIMALTOSTRING";

    public const string StringToDecimal = "STRINGTODECIMAL";

    public const string Left = "LEFT";

    public const string Right = "RIGHT";

    public const string Len = "LEN";

    public const string UpCase = "UPCASE";

    public const string DownCase = "DOWNCASE";

    /// <summary>
    /// TRIM, TRIMB, TRIMF and TRIMLEADINGTRAILING are four distinct values, so each needs its own
    /// comparison. A prefix test on TRIM would match all four.
    /// </summary>
    public const string TrimB = "TRIMB";

    public const string TrimF = "TRIMF";

    public const string TrimLeadingTrailing = "TRIMLEADINGTRAILING";

    public const string StripWhiteSpace = "STRIPWHITESPACE";

    /// <summary>
    /// SPACE is a prefix of SPACES, so only an exact comparison keeps the two apart.
    /// </summary>
    public const string Space = "SPACE";

    public const string Spaces = "SPACES";

    public const string Str = "STR";

    /// <summary>
    /// Inside this class the simple name Char binds to this string rather than to System.Char. The
    /// char keyword is unaffected.
    /// </summary>
    public const string Char = "CHAR";

    /// <summary>
    /// Inside this class the simple name Convert binds to this string, so System.Convert must be
    /// written out in full here.
    /// </summary>
    public const string Convert = "CONVERT";

    public const string UstringToString = "USTRINGTOSTRING";

    public const string StringToUstring = "STRINGTOUSTRING";

    public const string RawToString = "RAWTOSTRING";


    public const string Field = "FIELD";

    public const string Substrings = "SUBSTRINGS";

    public const string Index = "INDEX";

    public const string Change = "CHANGE";

    public const string Ereplace = "EREPLACE";

    public const string Iconv = "ICONV";

    public const string Oconv = "OCONV";

    public const string PadString = "PADSTRING";

    public const string CurrentDate = "CURRENTDATE";

    public const string CurrentTime = "CURRENTTIME";

    public const string CurrentTimestamp = "CURRENTTIMESTAMP";

    /// <summary>
    /// CURRENTTIMESTAMP is a prefix of CURRENTTIMESTAMPMS, so a prefix test on the former also
    /// matches the latter.
    /// </summary>
    public const string CurrentTimestampMs = "CURRENTTIMESTAMPMS";

    public const string MonthFromDate = "MONTHFROMDATE";

    public const string YearFromDate = "YEARFROMDATE";

    public const string MonthDayFromDate = "MONTHDAYFROMDATE";

    public const string WeekdayFromDate = "WEEKDAYFROMDATE";

    public const string YearWeekFromDate = "YEARWEEKFROMDATE";

    public const string DaysInMonth = "DAYSINMONTH";

    public const string JulianDayFromDate = "JULIANDAYFROMDATE";

    /// <summary>
    /// DsDateTimeFormatConstants.JulianDayNumberAtUnixEpoch holds the fixed offset between days
    /// since 1970-01-01 and a Julian Day Number. For example, day 1 (1970-01-02) corresponds to
    /// 2,440,589.
    /// </summary>
    public const string DateFromJulianDay = "DATEFROMJULIANDAY";

    public const string DateOffsetByDays = "DATEOFFSETBYDAYS";

    public const string TimestampOffsetBySeconds = "TIMESTAMPOFFSETBYSECONDS";

    public const string DateOffsetByComponents = "DATEOFFSETBYCOMPONENTS";

    public const string TimestampOffsetByComponents = "TIMESTAMPOFFSETBYCOMPONENTS";

    public const string DateFromDaysSince = "DATEFROMDAYSSINCE";

    public const string DaysSinceFromDate = "DAYSSINCEFROMDATE";

    /// <summary>
    /// This value differs from DaysSinceFromDate only by its trailing 2, so the two are matched
    /// independently.
    /// </summary>
    public const string DaysSinceFromDate2 = "DAYSSINCEFROMDATE2";

    public const string DateFromComponents = "DATEFROMCOMPONENTS";

    public const string NextWeekdayFromDate = "NEXTWEEKDAYFROMDATE";

    /// <summary>
    /// The three string-conversion pairs (date, timestamp, time) sit together. The date/time
    /// visitors compare format arguments ordinally against the defaults in
    /// DsDateTimeFormatConstants.
    /// </summary>
    public const string StringToDate = "STRINGTODATE";
    public const string DateToString = "DATETOSTRING";

    public const string StringToTimestamp = "STRINGTOTIMESTAMP";
    public const string TimestampToString = "TIMESTAMPTOSTRING";

    public const string StringToTime = "STRINGTOTIME";
    public const string TimeToString = "TIMETOSTRING";

    public const string TimestampToDate = "TIMESTAMPTODATE";

    public const string DecimalToDate = "DECIMALTODATE";

    public const string DecimalToTimestamp = "DECIMALTOTIMESTAMP";

    public const string TimeToDecimal = "TIMETODECIMAL";
    /// <summary>
    /// DATE and TIME are prefixes of many other values here, such as DATECOMP and TIMETOSTRING.
    /// Only an exact comparison identifies them.
    /// </summary>
    public const string Date = "DATE";

    public const string Time = "TIME";

    public const string GetGmtTime = "GETGMTTIME";

    public const string DateComp = "DATECOMP";
}

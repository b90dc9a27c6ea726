/*
 * Holds uppercase string constants, mostly SQL function names plus a few quoted argument literals,
 * alias texts and a library qualifier, so that name comparisons and generated SQL share one
 * spelling. The class is static and has only const fields, so it keeps no state and has no call
 * order. C# copies const values into the code that references them, so a changed value reaches
 * other assemblies only after they are rebuilt.
 */
using System;

namespace Miberia.Snow.T12ToSnow.Utilities
{
  /// <summary>
  /// Teradata-derived DBMS-function names.
  /// </summary>
  public static class TdFunctionsConstants
  {
    /// <summary>REGEXP_SPLIT_TO_TABLE: splits a string on a regular expression into a table of tokens.</summary>
    public const string RegexpSplitToTable = "REGEXP_SPLIT_TO_TABLE";

    public const string Ceil = "CEIL";

    public const string Chr = "CHR";

    /// <summary>
    /// The value keeps its single quotes, so it is a quoted SQL string literal rather than a bare
    /// identifier.
    /// </summary>
    public const string CompatibleArgument = "'COMPATIBLE'";

    public const string DayNumberOfMonth = "DAYNUMBER_OF_MONTH";

    public const string DayNumberOfWeek = "DAYNUMBER_OF_WEEK";

    public const string DayNumberOfYear = "DAYNUMBER_OF_YEAR";

    public const string GetQueryBandValue = "GETQUERYBANDVALUE";

    public const string HashRow = "HASHROW";

    public const string Hour = "HOUR";

    public const string Index = "INDEX";

    public const string INSTR = "INSTR";

    public const string Left = "LEFT";

    /// <summary>
    /// Quoted in the same way as CompatibleArgument, so the quotes are part of the value and text
    /// built from it already contains them.
    /// </summary>
    public const string IsoArgument = "'ISO'";

    public const string JsonCheck = "JSON_CHECK";

    public const string JsonExtract = "JSONEXTRACT";

    public const string JsonExtractValue = "JSONEXTRACTVALUE";

    public const string JsonPublish = "JSON_PUBLISH";

    public const string Locate = "LOCATE";

    /// <summary>
    /// The member name is spelled out but the value is the short form NVP, so any match against
    /// source text sees only the three letters.
    /// </summary>
    public const string NameValuePair = "NVP";

    public const string NormalizeOverlapMeet = "TD_NORMALIZE_OVERLAP_MEET";

    public const string Next = "NEXT";

    public const string OReplace = "OREPLACE";

    public const string OTranslate = "OTRANSLATE";

    public const string Prior = "PRIOR";

    public const string QuarterOfYear = "TD_QUARTER_OF_YEAR";

    public const string QuarterNumberOfYear = "QUARTERNUMBER_OF_YEAR";

    public const string RegexpReplace = "REGEXP_REPLACE";

    public const string RegexpSubstr = "REGEXP_SUBSTR";

    public const string RegexpSubstrGpl = "REGEXP_SUBSTR_GPL";

    public const string Rtrim = "RTRIM";

    public const string SetBit = "SETBIT";

    public const string Sign = "SIGN";

    public const string Strtok = "STRTOK";

    /// <summary>
    /// This is not a function name but a three-letter alias text, SRC; TargetTableAlias below holds
    /// the matching TGT.
    /// </summary>
    public const string SourceTableAlias = "SRC";

    public const string StSphericalDistance = "ST_SPHERICALDISTANCE";

    public const string Substr = "SUBSTR";

    /// <summary>
    /// This is a separate value from Substr, so an exact comparison against one spelling never
    /// matches the other.
    /// </summary>
    public const string Substring = "SUBSTRING";

    public const string Friday = "TD_FRIDAY";

    public const string Monday = "TD_MONDAY";

    public const string Thursday = "TD_THURSDAY";

    public const string Sunday = "TD_SUNDAY";

    public const string TargetTableAlias = "TGT";

    public const string TranslateChk = "TRANSLATE_CHK";

    public const string ToBytes = "TO_BYTES";

    public const string ToChar = "TO_CHAR";

    public const string ToDate = "TO_DATE";

    public const string ToDsInterval = "TO_DSINTERVAL";

    /// <summary>
    /// This is not a function but the qualifier text TD_SYSFNLIB, kept beside the function names so
    /// its spelling is shared with them.
    /// </summary>
    public const string TdSysFnLib = "TD_SYSFNLIB";

    public const string Tdwm = "TDWM";

    public const string TdwmThrottleStatistics = "TDWMTHROTTLESTATISTICS";

    public const string UdfSReplace = "UDFSREPLACE";

    public const string VariantType = "VARIANT_TYPE";

    public const string Week = "WEEK";

    public const string WeekNumberOfMonth = "WEEKNUMBER_OF_MONTH";

    public const string WeekNumberOfQuarter = "WEEKNUMBER_OF_QUARTER";

    public const string WeekNumberOfYear = "WEEKNUMBER_OF_YEAR";

    public const string WeekOfCalendar = "TD_WEEK_OF_CALENDAR";

    public const string Xmlagg = "XMLAGG";

    public const string XmlParse = "XMLPARSE";

    public const string YearBegin = "TD_YEAR_BEGIN";

    public const string YearEnd = "TD_YEAR_END";

    public const string YearNumberOfCalendar = "YEARNUMBER_OF_CALENDAR";

    public const string Extract = "EXTRACT";

    public const string MonthBegin = "TD_MONTH_BEGIN";

    public const string MonthEnd = "TD_MONTH_END";

    public const string MonthNumberOfYear = "MONTHNUMBER_OF_YEAR";

    public const string Abs = "ABS";

    public const string Avg = "AVG";

    public const string Coalesce = "COALESCE";

    public const string Count = "COUNT";

    public const string Max = "MAX";

    public const string Min = "MIN";

    public const string NullIfZero = "NULLIFZERO";

    public const string Sum = "SUM";

    public const string ZeroIfNull = "ZEROIFNULL";

    /// <summary>
    /// This is close to NormalizeOverlapMeet but it is a different string, so exact comparisons
    /// keep the two apart.
    /// </summary>
    public const string NormalizeMeet = "TD_NORMALIZE_MEET";
  }
}

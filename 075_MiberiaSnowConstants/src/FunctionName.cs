/*
 * Holds SQL function names as uppercase strings. Several entries are different spellings of
 * related names, such as DATEADD and DATE_ADD, LEN, LENGTH and TEXTLEN, or SUBSTR and SUBSTRING,
 * and each one is a separate string. Blank lines split the list into groups, and the order of
 * these constants carries no meaning.
 */
namespace Miberia.Snow.Constants;

public static class FunctionName
{
    /// <summary>
    /// Every value is uppercase, so matching lowercase or mixed-case SQL text needs a
    /// case-insensitive comparison such as OrdinalIgnoreCase.
    /// </summary>
    public const string AddMonths = "ADD_MONTHS";
    public const string Age = "AGE";
    public const string Array = "ARRAY";
    public const string ArrayConcat = "ARRAY_CONCAT";
    public const string ArrayFlatten = "ARRAY_FLATTEN";
    public const string GetArrayLength = "GET_ARRAY_LENGTH";
    public const string Avg = "AVG";
    public const string Btrim = "BTRIM";
    public const string Cast = "CAST";
    public const string Ceiling = "CEILING";
    /// <summary>
    /// CHAR_LENGTH and CHARACTER_LENGTH are two separate strings, so a check for one does not match
    /// the other.
    /// </summary>
    public const string CharLength = "CHAR_LENGTH";
    public const string CharacterLength = "CHARACTER_LENGTH";
    public const string ClockTimestamp = "CLOCK_TIMESTAMP";
    public const string Coalesce = "COALESCE";
    public const string Convert = "CONVERT";
    public const string Count = "COUNT";

    public const string Crc32 = "CRC32";

    public const string CurrentTimestamp = "CURRENT_TIMESTAMP";
    public const string CurrentSetting = "CURRENT_SETTING";
    /// <summary>
    /// DATEADD and DATE_ADD differ only by the underscore and are distinct strings; DATEDIFF and
    /// DATE_DIFF below follow the same pattern.
    /// </summary>
    public const string DateAdd = "DATEADD";
    public const string DateUnderscoreAdd = "DATE_ADD";
    /// <summary>
    /// Date_Part holds DATE_PART, while DatePart further down holds DATEPART; the member names
    /// differ by an underscore just as the values do.
    /// </summary>
    public const string Date_Part = "DATE_PART";
    public const string DatePartYear = "DATE_PART_YEAR";
    public const string Decode = "DECODE";

    public const string Dexp = "DEXP";
    /// <summary>
    /// DLOG1 is a prefix of DLOG10, so a StartsWith test for DLOG1 also accepts DLOG10; only
    /// whole-name comparisons tell them apart.
    /// </summary>
    public const string Dlog1 = "DLOG1";
    public const string Dlog10 = "DLOG10";

    public const string FirstValue = "FIRST_VALUE";
    public const string PgDatePart = "PGDATE_PART";

    public const string DatePart = "DATEPART";
    public const string DateTrunc = "DATE_TRUNC";
    public const string DateDiff = "DATEDIFF";
    public const string DateName = "DATENAME";
    public const string DateUnderscoreDiff = "DATE_DIFF";
    public const string DenseRank = "DENSE_RANK";
    public const string Extract = "EXTRACT";
    public const string GetDate = "GETDATE";
    public const string Greatest = "GREATEST";
    public const string JsonExtractPathText = "JSON_EXTRACT_PATH_TEXT";
    public const string JsonParse = "JSON_PARSE";
    /// <summary>
    /// LEN is a prefix of LENGTH, so only whole-name comparisons keep them apart; TEXTLEN and
    /// OCTET_LENGTH are further separate variants.
    /// </summary>
    public const string Len = "LEN";
    public const string Length = "LENGTH";
    public const string Log = "LOG";
    public const string Now = "NOW";
    public const string Object = "OBJECT";
    public const string Numeric = "NUMERIC";
    public const string PercentileCont = "PERCENTILE_CONT";
    public const string PercentRank = "PERCENT_RANK";
    public const string Rank = "RANK";
    public const string Random = "RANDOM";
    public const string RowNumber = "ROW_NUMBER";
    public const string SplitToArray = "SPLIT_TO_ARRAY";
    public const string Subarray = "SUBARRAY";
    /// <summary>
    /// SUBSTR is a prefix of SUBSTRING; likewise NVL is a prefix of NVL2, and STDDEV is a prefix of
    /// STDDEV_POP and STDDEV_SAMP.
    /// </summary>
    public const string Substr = "SUBSTR";
    public const string Substring = "SUBSTRING";
    public const string TextToNumericAlt = "TEXT_TO_NUMERIC_ALT";
    public const string Textlen = "TEXTLEN";
    public const string ToChar = "TO_CHAR";
    public const string ToDate = "TO_DATE";
    public const string ToNumber = "TO_NUMBER";
    /// <summary>
    /// TIMESTAMP is both a name here and the tail of TO_TIMESTAMP and CURRENT_TIMESTAMP, so an
    /// EndsWith or Contains test would match all three.
    /// </summary>
    public const string Timestamp = "TIMESTAMP";
    public const string ToTimestamp = "TO_TIMESTAMP";
    public const string CurrentDate = "CURRENT_DATE";
    public const string CurrentTime = "CURRENT_TIME";
    public const string Time = "TIME";
    public const string Trunc = "TRUNC";
    public const string TryConvert = "TRY_CONVERT";
    public const string QuoteIdent = "QUOTE_IDENT";
    public const string QuoteLiteral = "QUOTE_LITERAL";
    public const string Concat = "CONCAT";
    public const string RatioToReport = "RATIO_TO_REPORT";
    public const string NthValue = "NTH_VALUE";
    public const string Nvl = "NVL";
    public const string Nvl2 = "NVL2";
    public const string Replace = "REPLACE";
    public const string Replicate = "REPLICATE";
    public const string RegexpInstr = "REGEXP_INSTR";
    public const string RegexpReplace = "REGEXP_REPLACE";
    public const string RegexpSubstr = "REGEXP_SUBSTR";
    public const string Soundex = "SOUNDEX";
    public const string Strpos = "STRPOS";
    public const string Stddev = "STDDEV";
    public const string StddevPop = "STDDEV_POP";
    public const string StddevSamp = "STDDEV_SAMP";
    public const string Least = "LEAST";
    public const string Lag = "LAG";
    public const string LastDay = "LAST_DAY";
    public const string LastValue = "LAST_VALUE";
    public const string Lead = "LEAD";
    public const string Listagg = "LISTAGG";
    public const string Median = "MEDIAN";
    public const string NextDay = "NEXT_DAY";
    public const string Ntile = "NTILE";
    public const string NullIf = "NULLIF";
    public const string OctetLength = "OCTET_LENGTH";
    public const string IsArray = "IS_ARRAY";
    public const string IsBoolean = "IS_BOOLEAN";
    /// <summary>
    /// ISNULL has no underscore, unlike IS_ARRAY and IS_BOOLEAN just above.
    /// </summary>
    public const string IsNull = "ISNULL";
    /// <summary>
    /// LCASE and UCASE sit beside UPPER; this class defines no LOWER constant.
    /// </summary>
    public const string Lcase = "LCASE";
    public const string Ucase = "UCASE";
    public const string Upper = "UPPER";
    public const string Timezone = "TIMEZONE";
    public const string Variance = "VARIANCE";
    public const string VarPop = "VAR_POP";
    public const string VarSamp = "VAR_SAMP";

    public const string Min = "MIN";
    public const string Max = "MAX";
    public const string Sum = "SUM";
}

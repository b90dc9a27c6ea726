/*
 * Collects BigQuery function and keyword names as upper-case string constants, so code that
 * matches or emits them keeps each spelling in one place. Most entries are plain function names.
 * Some carry a qualifier such as SAFE., NET. or HLL_COUNT. inside the one string. The last group
 * mixes operators such as PIVOT and UNPIVOT with functions like UNNEST and RAND.
 */
namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Public names for BigQuery functions.
/// </summary>
public static class BQFunctionName
{
    /// <summary>
    /// ARRAY_LENGTH and ARRAY_CONCAT work on BigQuery ARRAY values, and ARRAY_CONCAT_AGG further
    /// down is the aggregate form of the concatenation.
    /// </summary>
    public const string ArrayLength = "ARRAY_LENGTH";
    public const string ArrayConcat = "ARRAY_CONCAT";
    public const string CountIf = "COUNTIF";
    /// <summary>
    /// The CURRENT_* functions may be written in BigQuery without parentheses, so they can appear
    /// as bare identifiers as well as calls.
    /// </summary>
    public const string Current_Date = "CURRENT_DATE";
    public const string Current_Datetime = "CURRENT_DATETIME";
    public const string Current_Time = "CURRENT_TIME";
    public const string Current_Timestamp = "CURRENT_TIMESTAMP";
    public const string DateDiff = "DATE_DIFF";
    public const string TimeDiff = "TIME_DIFF";
    public const string Datetime = "DATETIME";
    public const string DateTrunc = "DATE_TRUNC";
    public const string TimeTrunc = "TIME_TRUNC";
    public const string Div = "DIV";
    public const string Extract = "EXTRACT";
    public const string FormatDate = "FORMAT_DATE";
    public const string FormatDatetime = "FORMAT_DATETIME";
    public const string ParseTime = "PARSE_TIME";
    public const string FormatTime = "FORMAT_TIME";
    public const string FormatTimestamp = "FORMAT_TIMESTAMP";
    public const string Format = "FORMAT";
    public const string FromBase64 = "FROM_BASE64";
    public const string FromHex = "FROM_HEX";
    /// <summary>
    /// OFFSET, ORDINAL and their SAFE_ forms are BigQuery array subscripts written inside brackets,
    /// as in arr[OFFSET(0)]. OFFSET counts from zero and ORDINAL from one. The SAFE_ forms give
    /// NULL instead of an error when the index is out of range.
    /// </summary>
    public const string Offset = "OFFSET";
    public const string Normalize = "NORMALIZE";
    public const string Ordinal = "ORDINAL";
    public const string SafeOffset = "SAFE_OFFSET";
    public const string SafeOrdinal = "SAFE_ORDINAL";
    /// <summary>
    /// The ST_ names are BigQuery geography functions, covering distance, buffer, centroid, area,
    /// length, line building and conversion to and from text and GeoJSON.
    /// </summary>
    public const string St_Distance = "ST_DISTANCE";
    public const string St_Buffer = "ST_BUFFER";
    public const string St_Centroid = "ST_CENTROID";
    public const string St_AsGeoJson = "ST_ASGEOJSON";
    public const string St_GeogFromText = "ST_GEOGFROMTEXT";
    public const string St_GeogPoint = "ST_GEOGPOINT";
    public const string St_Area = "ST_AREA";
    public const string St_Length = "ST_LENGTH";
    public const string St_MakeLine = "ST_MAKELINE";
    public const string StGeogFromGeoJson = "ST_GEOGFROMGEOJSON";
    public const string Json_Extract_Scalar = "JSON_EXTRACT_SCALAR";
    public const string Json_Value = "JSON_VALUE";
    public const string If = "IF";
    public const string Any_Value = "ANY_VALUE";
    public const string Safe_Cast = "SAFE_CAST";
    public const string Starts_With = "STARTS_WITH";
    public const string Lax_bool = "LAX_BOOL";
    public const string Lax_int = "LAX_INT";
    public const string Lax_int64 = "LAX_INT64";
    public const string Logical_Or = "LOGICAL_OR";
    public const string Logical_And = "LOGICAL_AND";
    public const string Log = "LOG";
    public const string Log10 = "LOG10";
    public const string ParseDate = "PARSE_DATE";
    public const string ParseDatetime = "PARSE_DATETIME";
    /// <summary>
    /// Names with a SAFE. prefix are stored whole, so SAFE.SUBSTR and SUBSTR are separate
    /// constants. In BigQuery the prefix makes a call return NULL instead of raising an error.
    /// </summary>
    public const string SafeSubstr = "SAFE.SUBSTR";
    public const string Substr = "SUBSTR";
    public const string Substring = "SUBSTRING";
    public const string Round = "ROUND";
    public const string Character_Lenght = "CHARACTER_LENGTH";
    public const string Char_Lenght = "CHAR_LENGTH";
    /// <summary>
    /// NET. and HLL_COUNT. are BigQuery function families, and the dotted qualifier is part of each
    /// stored name rather than a separate token.
    /// </summary>
    public const string Net_Ip_From_String = "NET.IP_FROM_STRING";
    public const string Net_Safe_Ip_From_String = "NET.SAFE_IP_FROM_STRING";
    public const string To_Json_String = "TO_JSON_STRING";
    public const string Hll_Count_Merge = "HLL_COUNT.MERGE";
    public const string Net_Ip_Net_Mask = "NET.IP_NET_MASK";
    public const string Hll_Count_Init = "HLL_COUNT.INIT";
    /// <summary>
    /// TIMESTAMP_SECONDS, TIMESTAMP_MILLIS and TIMESTAMP_MICROS build a timestamp from a count
    /// since the Unix epoch.
    /// </summary>
    public const string TimestampSeconds = "TIMESTAMP_SECONDS";
    public const string SafeTimestampSeconds = "SAFE.TIMESTAMP_SECONDS";
    public const string NetIpv4ToInt64 = "NET.IPV4_TO_INT64";
    public const string ArrayToString = "ARRAY_TO_STRING";
    public const string ArrayConcatAgg = "ARRAY_CONCAT_AGG";
    public const string StringAgg = "STRING_AGG";
    public const string Upper = "UPPER";
    public const string Lower = "LOWER";
    public const string Concat = "CONCAT";
    /// <summary>
    /// UNIX_SECONDS, UNIX_MILLIS and UNIX_MICROS go the other way and turn a timestamp into such a
    /// count. UNIX_DATE gives days since the epoch for a date.
    /// </summary>
    public const string UnixSeconds = "UNIX_SECONDS";
    public const string UnixMillis = "UNIX_MILLIS";
    public const string UnixMicros = "UNIX_MICROS";
    public const string UnixDate = "UNIX_DATE";
    public const string TimestampMillis = "TIMESTAMP_MILLIS";
    public const string SafeTimestampMillis = "SAFE.TIMESTAMP_MILLIS";
    public const string TimestampMicros = "TIMESTAMP_MICROS";
    public const string ByteLength = "BYTE_LENGTH";
    public const string Sha512 = "SHA512";
    public const string TimestampTrunc = "TIMESTAMP_TRUNC";
    public const string NetIpToString = "NET.IP_TO_STRING";
    public const string SafePow = "SAFE.POW";
    public const string SafeStGeogFromGeoJson = "SAFE.ST_GEOGFROMGEOJSON";
    public const string ParseTimestamp = "PARSE_TIMESTAMP";
    public const string SafeString = "SAFE.STRING";
    public const string String = "STRING";
    public const string SafeBool = "SAFE.BOOL";
    public const string SafeInt64 = "SAFE.INT64";
    public const string SafeParseDate = "SAFE.PARSE_DATE";
    public const string SafeParseJson = "SAFE.PARSE_JSON";
    /// <summary>
    /// The _ADD and _SUB names take an INTERVAL argument with a count and a unit such as DAY or
    /// HOUR, matching the values in BQDatePart.
    /// </summary>
    public const string DateAdd = "DATE_ADD";
    public const string TimeAdd = "TIME_ADD";
    public const string DateSub = "DATE_SUB";
    public const string TimeSub = "TIME_SUB";
    public const string TimestampAdd = "TIMESTAMP_ADD";
    public const string TimestampSub = "TIMESTAMP_SUB";
    public const string DatetimeAdd = "DATETIME_ADD";
    public const string DatetimeSub = "DATETIME_SUB";

    /// <summary>
    /// The last group holds names that are not ordinary scalar calls in every case: PIVOT and
    /// UNPIVOT are FROM-clause operators, and UNNEST expands an array into rows.
    /// </summary>
    public const string Pivot = "PIVOT";
    public const string Unpivot = "UNPIVOT";
    public const string SessionUser = "SESSION_USER";
    public const string Time = "TIME";
    public const string Unnest = "UNNEST";
    public const string GenerateDateArray = "GENERATE_DATE_ARRAY";
    public const string Rand = "RAND";
    public const string Instr = "INSTR";
    public const string ToCodePoints = "TO_CODE_POINTS";
    public const string IsNan = "IS_NAN";
    public const string CodePointsToString = "CODE_POINTS_TO_STRING";
}

/*
 * Holds the spelling of Snowflake function names and a few related SQL words as string constants,
 * giving code that emits or matches these names one shared spelling for each. Every value is upper
 * case, which matters wherever a caller compares names case-sensitively. The members are const, so
 * their values are copied into each calling assembly at compile time, and changing one means
 * rebuilding every project that reads it. The entries are close to alphabetical but not strictly
 * so: ARRAY_AGG follows ASINH and SEQ4 comes before RTRIM, so search before adding a name to avoid
 * a second constant with the same value.
 */
namespace Miberia.Snow;

/// <summary>
/// All Snowflake function names.
/// </summary>
public static class SnowflakeFunctionNames
{
    public const string Abs = "ABS";
    public const string Acos = "ACOS";
    public const string Acosh = "ACOSH";
    public const string AddMonths = "ADD_MONTHS";
    public const string Any = "ANY";
    /// <summary>
    /// ANY_VALUE returns some value from the group with no defined choice, so the output can differ
    /// between runs over the same data.
    /// </summary>
    public const string AnyValue = "ANY_VALUE";
    /// <summary>
    /// APPROX_COUNT_DISTINCT and HLL name the same HyperLogLog estimate, while HLL_ESTIMATE reads a
    /// state that was accumulated earlier.
    /// </summary>
    public const string ApproxCountDistinct = "APPROX_COUNT_DISTINCT";
    public const string ApproxPercentile = "APPROX_PERCENTILE";
    public const string ArrayDistinct = "ARRAY_DISTINCT";
    public const string ArrayExcept = "ARRAY_EXCEPT";
    public const string ArrayMax = "ARRAY_MAX";
    public const string ArrayMin = "ARRAY_MIN";
    public const string ArrayRemove = "ARRAY_REMOVE";
    public const string ArrayReverse = "ARRAY_REVERSE";
    public const string ArraySort = "ARRAY_SORT";
    /// <summary>
    /// AS_ARRAY and AS_DOUBLE read a VARIANT without converting it, so a value of another type
    /// gives NULL rather than an error.
    /// </summary>
    public const string AsArray = "AS_ARRAY";
    public const string AsDouble = "AS_DOUBLE";
    public const string Ascii = "ASCII";
    public const string Asin = "ASIN";
    public const string Asinh = "ASINH";
    /// <summary>
    /// ARRAY_AGG and LISTAGG give a defined element order only with WITHIN GROUP (ORDER BY ...).
    /// </summary>
    public const string ArrayAgg = "ARRAY_AGG";
    public const string ArrayAppend = "ARRAY_APPEND";
    public const string ArrayCat = "ARRAY_CAT";
    public const string ArrayCompact = "ARRAY_COMPACT";
    public const string ArrayConstruct = "ARRAY_CONSTRUCT";
    /// <summary>
    /// ARRAY_CONSTRUCT_COMPACT skips NULL arguments, so (1, NULL, 2) gives [1, 2]; ARRAY_COMPACT
    /// removes NULL elements from an existing array.
    /// </summary>
    public const string ArrayConstructCompact = "ARRAY_CONSTRUCT_COMPACT";
    /// <summary>
    /// ARRAY_CONTAINS takes the searched value first and the array second; ARRAY_POSITION uses the
    /// same order and returns a zero-based index, or NULL when the value is absent.
    /// </summary>
    public const string ArrayContains = "ARRAY_CONTAINS";
    public const string ArrayFlatten = "ARRAY_FLATTEN";
    /// <summary>
    /// ARRAY_GENERATE_RANGE excludes its stop value: start 0 and stop 5 give [0, 1, 2, 3, 4], and
    /// an optional third argument sets the step.
    /// </summary>
    public const string ArrayGenerateRange = "ARRAY_GENERATE_RANGE";
    public const string ArrayIntersection = "ARRAY_INTERSECTION";
    public const string ArrayPosition = "ARRAY_POSITION";
    public const string ArrayPrepend = "ARRAY_PREPEND";
    public const string ArraySize = "ARRAY_SIZE";
    /// <summary>
    /// ARRAY_SLICE counts from zero and excludes the end index, so slicing [10, 20, 30] from 0 to 2
    /// gives [10, 20].
    /// </summary>
    public const string ArraySlice = "ARRAY_SLICE";
    public const string ArraysOverlap = "ARRAYS_OVERLAP";
    public const string ArraysZip = "ARRAYS_ZIP";
    public const string ArrayToString = "ARRAY_TO_STRING";
    public const string ArrayUniqueAgg = "ARRAY_UNIQUE_AGG";
    public const string Atan = "ATAN";
    /// <summary>
    /// ATAN2 takes y before x; the trigonometric names here work in radians, and DEGREES and
    /// RADIANS convert between the two units.
    /// </summary>
    public const string Atan2 = "ATAN2";
    public const string Atanh = "ATANH";
    public const string Avg = "AVG";
    public const string Base64DecodeString = "BASE64_DECODE_STRING";
    public const string Base64Encode = "BASE64_ENCODE";
    /// <summary>
    /// The names ending in _AGG are aggregate forms: BITAND combines two values within a row, while
    /// BITAND_AGG folds a whole group.
    /// </summary>
    public const string BitAnd = "BITAND";
    public const string BitAnd_Agg = "BITAND_AGG";
    public const string BitCount = "BITCOUNT";
    public const string BitLength = "BIT_LENGTH";
    public const string BitNot = "BITNOT";
    public const string BitOr = "BITOR";
    public const string BitOr_Agg = "BITOR_AGG";
    public const string BitShiftLeft = "BITSHIFTLEFT";
    public const string BitShiftRight = "BITSHIFTRIGHT";
    public const string BitXor = "BITXOR";
    public const string BitXor_Agg = "BITXOR_AGG";
    public const string BoolAnd_Agg = "BOOLAND_AGG";
    public const string BoolOr_Agg = "BOOLOR_AGG";
    /// <summary>
    /// CAST, COLLATE, CUBE, ROLLUP, EXCLUDE and TABLE are SQL syntax words rather than ordinary
    /// value-returning calls, though several of them take parenthesised arguments.
    /// </summary>
    public const string Cast = "CAST";
    public const string Cbrt = "CBRT";
    public const string Ceil = "CEIL";
    /// <summary>
    /// CHAR is another name for CHR: both turn a code point into a one-character string, the
    /// reverse of ASCII and UNICODE.
    /// </summary>
    public const string Char = "CHAR";
    /// <summary>
    /// CHARINDEX and POSITION look for their first argument inside the second and return a
    /// one-based position, or 0 when it is not found.
    /// </summary>
    public const string CharIndex = "CHARINDEX";
    /// <summary>
    /// CHECK_JSON and CHECK_XML return NULL for valid input and an error message string otherwise.
    /// </summary>
    public const string CheckJson = "CHECK_JSON";
    public const string CheckXml = "CHECK_XML";
    public const string Chr = "CHR";
    public const string Coalesce = "COALESCE";
    public const string Collate = "COLLATE";
    public const string Collation = "COLLATION";
    /// <summary>
    /// CONCAT returns NULL if any argument is NULL; CONCAT_WS takes its separator as the first
    /// argument.
    /// </summary>
    public const string Concat = "CONCAT";
    public const string ConcatWs = "CONCAT_WS";
    /// <summary>
    /// CONTAINS, STARTSWITH and ENDSWITH test case-sensitively whether the second string occurs in
    /// the first.
    /// </summary>
    public const string Contains = "CONTAINS";
    /// <summary>
    /// CONVERT_TIMEZONE takes either a target zone and a timestamp, or a source zone, a target zone
    /// and a timestamp; the argument count picks the form.
    /// </summary>
    public const string ConvertTimezone = "CONVERT_TIMEZONE";
    public const string Corr = "CORR";
    public const string Cos = "COS";
    public const string Cosh = "COSH";
    public const string Cot = "COT";
    public const string Count = "COUNT";
    public const string Count_if = "COUNT_IF";
    public const string CovarPop = "COVAR_POP";
    public const string CovarSamp = "COVAR_SAMP";
    public const string Cube = "CUBE";
    public const string CumeDist = "CUME_DIST";
    public const string CurrentAccount = "CURRENT_ACCOUNT";
    public const string CurrentAccountName = "CURRENT_ACCOUNT_NAME";
    public const string CurrentClient = "CURRENT_CLIENT";
    public const string CurrentDatabase = "CURRENT_DATABASE";
    public const string CurrentDate = "CURRENT_DATE";
    public const string CurrentIpAddress = "CURRENT_IP_ADDRESS";
    public const string CurrentRole = "CURRENT_ROLE";
    public const string CurrentSchema = "CURRENT_SCHEMA";
    public const string CurrentSchemas = "CURRENT_SCHEMAS";
    public const string CurrentSession = "CURRENT_SESSION";
    public const string CurrentTime = "CURRENT_TIME";
    public const string CurrentTimestamp = "CURRENT_TIMESTAMP";
    public const string CurrentTransaction = "CURRENT_TRANSACTION";
    public const string CurrentUser = "CURRENT_USER";
    public const string CurrentVersion = "CURRENT_VERSION";
    public const string Date = "DATE";
    /// <summary>
    /// DATEADD takes the unit first, then the amount, then the value: DATEADD(day, 3, d) gives the
    /// date three days after d. TIMESTAMPADD is another name for it.
    /// </summary>
    public const string Dateadd = "DATEADD";
    /// <summary>
    /// DATEDIFF counts unit boundaries crossed, not whole elapsed units, so two timestamps one
    /// second apart on either side of midnight give a day difference of 1. TIMESTAMPDIFF is another
    /// name for it.
    /// </summary>
    public const string DateDiff = "DATEDIFF";
    public const string DateFromParts = "DATE_FROM_PARTS";
    public const string DatePart = "DATE_PART";
    public const string DateTrunc = "DATE_TRUNC";
    /// <summary>
    /// DAY, HOUR, MINUTE, MONTH, QUARTER, SECOND, WEEK and YEAR also spell date parts, the unit
    /// argument of DATEADD, DATEDIFF, DATE_TRUNC and DATE_PART.
    /// </summary>
    public const string Day = "DAY";
    /// <summary>
    /// DAYNAME returns a three-letter English abbreviation, not the full weekday name.
    /// </summary>
    public const string Dayname = "DAYNAME";
    public const string DayOfMonth = "DAYOFMONTH";
    /// <summary>
    /// DAYOFWEEK numbering depends on the WEEK_START session setting, while DAYOFWEEKISO always
    /// runs from Monday as 1 to Sunday as 7.
    /// </summary>
    public const string DayOfWeek = "DAYOFWEEK";
    public const string DayOfWeekIso = "DAYOFWEEKISO";
    public const string DayOfYear = "DAYOFYEAR";
    public const string DatasketchesHllAccumulate = "DATASKETCHES_HLL_ACCUMULATE";
    public const string DatasketchesHllCombine = "DATASKETCHES_HLL_COMBINE";
    public const string DatasketchesHllEstimate = "DATASKETCHES_HLL_ESTIMATE";
    /// <summary>
    /// DECODE compares its first argument with each search value in turn and, unlike an equality
    /// test in CASE, treats NULL as matching NULL.
    /// </summary>
    public const string Decode = "DECODE";
    /// <summary>
    /// ENCRYPT and DECRYPT derive the key from a passphrase, while the _RAW forms take a binary key
    /// directly.
    /// </summary>
    public const string Decrypt = "DECRYPT";
    public const string DecryptRaw = "DECRYPT_RAW";
    public const string Degrees = "DEGREES";
    public const string DenseRank = "DENSE_RANK";
    /// <summary>
    /// EDITDISTANCE gives the Levenshtein distance, so from 'cat' to 'cut' it is 1.
    /// </summary>
    public const string EditDistance = "EDITDISTANCE";
    public const string Encrypt = "ENCRYPT";
    public const string EncryptRaw = "ENCRYPT_RAW";
    public const string EndsWith = "ENDSWITH";
    /// <summary>
    /// EPOCH_MILLISECOND is a date part for DATE_PART and EXTRACT rather than a callable function.
    /// </summary>
    public const string EpochMillisecond = "EPOCH_MILLISECOND";
    /// <summary>
    /// EQUAL_NULL treats two NULLs as equal, so EQUAL_NULL(NULL, NULL) is TRUE where NULL = NULL
    /// yields NULL.
    /// </summary>
    public const string EqualNull = "EQUAL_NULL";
    public const string Equals = "EQUALS";
    public const string Exclude = "EXCLUDE";
    public const string Exp = "EXP";
    public const string Extract = "EXTRACT";
    /// <summary>
    /// FILTER, REDUCE and TRANSFORM apply a lambda argument to the elements of an array.
    /// </summary>
    public const string Filter = "FILTER";
    public const string FirstValue = "FIRST_VALUE";
    /// <summary>
    /// FLATTEN is a table function, read through TABLE(FLATTEN(...)) or a LATERAL join, and it
    /// gives one row per element.
    /// </summary>
    public const string Flatten = "FLATTEN";
    public const string Floor = "FLOOR";
    public const string Friday = "FRIDAY";
    /// <summary>
    /// GENERATOR is a table function whose row count is passed as ROWCOUNT =&gt; n, the same word
    /// as the RowCount constant.
    /// </summary>
    public const string Generator = "GENERATOR";
    /// <summary>
    /// GET reads one array index or object key, GET_IGNORE_CASE matches keys without regard to
    /// case, and GET_PATH follows a dotted or bracketed path.
    /// </summary>
    public const string Get = "GET";
    public const string GetBit = "GETBIT";
    /// <summary>
    /// GETDATE returns the same value as CURRENT_TIMESTAMP, while SYSDATE returns the current time
    /// in UTC.
    /// </summary>
    public const string GetDate = "GETDATE";
    public const string GetDdl = "GET_DDL";
    public const string GetIgnoreCase = "GET_IGNORE_CASE";
    public const string GetPath = "GET_PATH";
    public const string GetVariable = "GETVARIABLE";
    /// <summary>
    /// GREATEST and LEAST return NULL if any argument is NULL; the _IGNORE_NULLS forms skip NULL
    /// arguments instead.
    /// </summary>
    public const string Greatest = "GREATEST";
    public const string GreatestIgnoreNulls = "GREATEST_IGNORE_NULLS";
    public const string Grouping = "GROUPING";
    public const string Hash = "HASH";
    public const string Haversine = "HAVERSINE";
    public const string HexDecodeString = "HEX_DECODE_STRING";
    public const string HexEncode = "HEX_ENCODE";
    public const string Hll = "HLL";
    public const string HllEstimate = "HLL_ESTIMATE";
    public const string Hour = "HOUR";
    /// <summary>
    /// IDENTIFIER turns a string or a variable into an object name inside SQL text.
    /// </summary>
    public const string Identifier = "IDENTIFIER";
    public const string Iff = "IFF";
    /// <summary>
    /// IFNULL and NVL return the second argument when the first is NULL; NVL2 returns its second
    /// argument when the first is not NULL and its third when it is.
    /// </summary>
    public const string IfNull = "IFNULL";
    public const string ImmediatelyPrecedes = "IMMEDIATELY_PRECEDES";
    public const string ImmediatelySucceeds = "IMMEDIATELY_SUCCEEDS";
    public const string InferSchema = "INFER_SCHEMA";
    public const string Initcap = "INITCAP";
    /// <summary>
    /// INSERT here is the string function that replaces a run of characters at a one-based
    /// position, not the DML statement.
    /// </summary>
    public const string Insert = "INSERT";
    /// <summary>
    /// The IS_ type tests inspect a VARIANT value; IS_NULL_VALUE is TRUE for a JSON null, which
    /// differs from a SQL NULL.
    /// </summary>
    public const string IsArray = "IS_ARRAY";
    public const string IsObject = "IS_OBJECT";
    public const string IsBoolean = "IS_BOOLEAN";
    public const string IsDecimal = "IS_DECIMAL";
    public const string IsDouble = "IS_DOUBLE";
    public const string IsNullValue = "IS_NULL_VALUE";
    public const string IsRoleInSession = "IS_ROLE_IN_SESSION";
    public const string IsVarchar = "IS_VARCHAR";
    public const string Json_Extract_Path_Text = "JSON_EXTRACT_PATH_TEXT";
    public const string Kurtosis = "KURTOSIS";
    public const string Lag = "LAG";
    public const string LastDay = "LAST_DAY";
    /// <summary>
    /// LAST_QUERY_ID with no argument gives the id of the session's most recent query, and
    /// RESULT_SCAN can read that query's result back as a table.
    /// </summary>
    public const string LastQueryId = "LAST_QUERY_ID";
    public const string LastValue = "LAST_VALUE";
    public const string Lead = "LEAD";
    public const string Least = "LEAST";
    public const string LeastIgnoreNulls = "LEAST_IGNORE_NULLS";
    public const string Left = "LEFT";
    /// <summary>
    /// LEN is another name for LENGTH, which counts characters; OCTET_LENGTH counts bytes and
    /// BIT_LENGTH counts bits.
    /// </summary>
    public const string Len = "LEN";
    public const string Length = "LENGTH";
    public const string ListAgg = "LISTAGG";
    public const string Ln = "LN";
    public const string LocalTime = "LOCALTIME";
    public const string LocalTimestamp = "LOCALTIMESTAMP";
    /// <summary>
    /// LOG takes the base first and the value second, so LOG(10, 1000) is 3; LN is the natural
    /// logarithm.
    /// </summary>
    public const string Log = "LOG";
    public const string Lower = "LOWER";
    /// <summary>
    /// LPAD and RPAD also shorten: a string longer than the target length is cut to that length.
    /// </summary>
    public const string Lpad = "LPAD";
    public const string Ltrim = "LTRIM";
    public const string Max = "MAX";
    /// <summary>
    /// MAX_BY and MIN_BY return the first argument from the row where the second argument is
    /// largest or smallest.
    /// </summary>
    public const string Max_By = "MAX_BY";
    public const string Md5 = "MD5";
    public const string Md5Binary = "MD5_BINARY";
    public const string Median = "MEDIAN";
    public const string Meets = "MEETS";
    public const string Microsecond = "MICROSECOND";
    public const string Millisecond = "MILLISECOND";
    public const string Min = "MIN";
    public const string Min_By = "MIN_BY";
    public const string Minute = "MINUTE";
    public const string Mod = "MOD";
    public const string Mode = "MODE";
    public const string Monday = "MONDAY";
    public const string Month = "MONTH";
    /// <summary>
    /// MONTHS_BETWEEN can return a fractional number of months, unlike DATEDIFF with a month unit.
    /// </summary>
    public const string MonthsBetween = "MONTHS_BETWEEN";
    public const string Nanosecond = "NANOSECOND";
    public const string NextDay = "NEXT_DAY";
    
    #region SnowflakeNotification
    /// <summary>
    /// These three names carry the SNOWFLAKE.NOTIFICATION qualifier and build the message and
    /// integration arguments of SYSTEM$SEND_SNOWFLAKE_NOTIFICATION, so a comparison against a bare
    /// function name does not match them.
    /// </summary>
    public const string NotificationEmailIntegrationConfig = "SNOWFLAKE.NOTIFICATION.EMAIL_INTEGRATION_CONFIG";
    public const string NotificationTextHtml = "SNOWFLAKE.NOTIFICATION.TEXT_HTML";
    public const string NotificationTextPlain = "SNOWFLAKE.NOTIFICATION.TEXT_PLAIN";
    #endregion
    
    public const string NthValue = "NTH_VALUE";
    public const string Ntile = "NTILE";
    public const string NullIf = "NULLIF";
    /// <summary>
    /// NULLIFZERO and ZEROIFNULL are inverses: the first turns 0 into NULL, the second turns NULL
    /// into 0.
    /// </summary>
    public const string NullIfZero = "NULLIFZERO";
    public const string Nvl = "NVL";
    public const string Nvl2 = "NVL2";
    public const string ObjectAgg = "OBJECT_AGG";
    /// <summary>
    /// OBJECT_CONSTRUCT omits pairs whose value is NULL, while OBJECT_CONSTRUCT_KEEP_NULL keeps
    /// them as JSON null.
    /// </summary>
    public const string ObjectConstruct = "OBJECT_CONSTRUCT";
    public const string ObjectConstructKeepNull = "OBJECT_CONSTRUCT_KEEP_NULL";
    /// <summary>
    /// OBJECT_INSERT fails on an existing key unless its optional update flag is TRUE.
    /// </summary>
    public const string ObjectInsert = "OBJECT_INSERT";
    public const string ObjectKeys = "OBJECT_KEYS";
    public const string OctetLength = "OCTET_LENGTH";
    public const string OreplaceUdf = "OREPLACE_UDF";
    public const string Overlaps = "OVERLAPS";
    /// <summary>
    /// PARSE_JSON raises an error on malformed input, whereas TRY_PARSE_JSON returns NULL.
    /// </summary>
    public const string ParseJson = "PARSE_JSON";
    public const string ParseXml = "PARSE_XML";
    /// <summary>
    /// PERCENTILE_CONT interpolates between rows while PERCENTILE_DISC returns an actual row value;
    /// both take their ordering through WITHIN GROUP.
    /// </summary>
    public const string PercentileCont = "PERCENTILE_CONT";
    public const string PercentileDisc = "PERCENTILE_DISC";
    public const string PercentRank = "PERCENT_RANK";
    public const string PeriodBegin = "PERIOD_BEGIN";
    public const string PeriodConstruct = "PERIOD_CONSTRUCT";
    public const string PeriodContains = "PERIOD_CONTAINS";
    public const string PeriodEnd = "PERIOD_END";
    public const string PeriodEquals = "PERIOD_EQUALS";
    public const string PeriodImmediatelyPrecedes = "PERIOD_IMMEDIATELY_PRECEDES";
    public const string PeriodImmediatelySucceeds = "PERIOD_IMMEDIATELY_SUCCEEDS";
    public const string PeriodIntersect = "PERIOD_INTERSECT";
    public const string PeriodLdiff = "PERIOD_LDIFF";
    public const string PeriodMeets = "PERIOD_MEETS";
    public const string PeriodOverlaps = "PERIOD_OVERLAPS";
    public const string PeriodPrecedes = "PERIOD_PRECEDES";
    public const string PeriodRdiff = "PERIOD_RDIFF";
    public const string PeriodSucceeds = "PERIOD_SUCCEEDS";
    public const string Pi = "PI";
    public const string Position = "POSITION";
    /// <summary>
    /// POW and POWER are two names for the same function, as are SUBSTR and SUBSTRING.
    /// </summary>
    public const string Pow = "POW";
    public const string Power = "POWER";
    public const string Precedes = "PRECEDES";
    public const string PreviousDay = "PREVIOUS_DAY";
    public const string Quarter = "QUARTER";
    /// <summary>
    /// QUERY_HISTORY carries the INFORMATION_SCHEMA qualifier and is a table function read through
    /// TABLE(...); TASK_HISTORY has no schema qualifier here.
    /// </summary>
    public const string QueryHistory = "INFORMATION_SCHEMA.QUERY_HISTORY";
    public const string Radians = "RADIANS";
    /// <summary>
    /// RANDOM returns a 64-bit integer; UNIFORM takes a minimum, a maximum and a generator such as
    /// RANDOM() and stays within that range.
    /// </summary>
    public const string Random = "RANDOM";
    public const string Rank = "RANK";
    public const string RatioToReport = "RATIO_TO_REPORT";
    public const string Reduce = "REDUCE";
    public const string RegexpCount = "REGEXP_COUNT";
    public const string RegexpInstr = "REGEXP_INSTR";
    /// <summary>
    /// REGEXP_LIKE and RLIKE must match the whole string, as if the pattern were anchored, while
    /// REGEXP_SUBSTR and REGEXP_COUNT search for matches inside it.
    /// </summary>
    public const string RegexpLike = "REGEXP_LIKE";
    public const string RegexpReplace = "REGEXP_REPLACE";
    public const string RegexpSubstr = "REGEXP_SUBSTR";
    public const string RegexpSubstrAll = "REGEXP_SUBSTR_ALL";
    public const string RegrAvgx = "REGR_AVGX";
    public const string RegrAvgy = "REGR_AVGY";
    public const string RegrCount = "REGR_COUNT";
    public const string RegrIntercept = "REGR_INTERCEPT";
    public const string RegrR2 = "REGR_R2";
    public const string RegrSlope = "REGR_SLOPE";
    public const string RegrSxx = "REGR_SXX";
    public const string RegrSxy = "REGR_SXY";
    public const string RegrSyy = "REGR_SYY";
    public const string Repeat = "REPEAT";
    /// <summary>
    /// REPLACE removes every occurrence of the search string when the replacement argument is left
    /// out.
    /// </summary>
    public const string Replace = "REPLACE";
    public const string ResultScan = "RESULT_SCAN";
    public const string Reverse = "REVERSE";
    public const string Right = "RIGHT";
    public const string Rlike = "RLIKE";
    public const string Rollup = "ROLLUP";
    public const string Round = "ROUND";
    public const string RowCount = "ROWCOUNT";
    public const string RowNumber = "ROW_NUMBER";
    public const string Rpad = "RPAD";
    /// <summary>
    /// SEQ4 and SEQ8 yield increasing 4-byte and 8-byte integers, and gaps between values are
    /// possible.
    /// </summary>
    public const string Seq4 = "SEQ4";
    public const string Seq8 = "SEQ8";
    public const string Rtrim = "RTRIM";
    public const string Second = "SECOND";
    /// <summary>
    /// The _BINARY hash forms return BINARY values while the plain forms return hexadecimal
    /// strings; SHA2 defaults to a 256-bit digest.
    /// </summary>
    public const string Sha1 = "SHA1";
    public const string Sha1Binary = "SHA1_BINARY";
    public const string Sha2 = "SHA2";
    public const string Sha2Binary = "SHA2_BINARY";
    public const string Sign = "SIGN";
    public const string Sin = "SIN";
    public const string Sinh = "SINH";
    public const string Skew = "SKEW";
    public const string Soundex = "SOUNDEX";
    public const string Soundex_P123 = "SOUNDEX_P123";
    public const string Space = "SPACE";
    /// <summary>
    /// SPLIT returns an array of parts, SPLIT_PART returns one part by one-based index, and
    /// SPLIT_TO_TABLE returns one row per part.
    /// </summary>
    public const string Split = "SPLIT";
    public const string SplitPart = "SPLIT_PART";
    public const string SplitToTable = "SPLIT_TO_TABLE";
    public const string StrtokSplitToTable = "STRTOK_SPLIT_TO_TABLE";
    public const string Sqrt = "SQRT";
    public const string Square = "SQUARE";
    public const string StAsWkt = "ST_ASWKT";
    public const string StAsGeoJson = "ST_ASGEOJSON";
    public const string StCentroid = "ST_CENTROID";
    public const string StContains = "ST_CONTAINS";
    /// <summary>
    /// STDDEV is the sample standard deviation, the same as STDDEV_SAMP; VARIANCE likewise matches
    /// VARIANCE_SAMP and VAR_SAMP.
    /// </summary>
    public const string Stddev = "STDDEV";
    public const string StddevPop = "STDDEV_POP";
    public const string StddevSamp = "STDDEV_SAMP";
    public const string StDistance = "ST_DISTANCE";
    public const string StGeographyFromWkb = "ST_GEOGRAPHYFROMWKB";
    public const string StGeometryFromWkb = "ST_GEOMETRYFROMWKB";
    public const string StGeometryFromWkt = "ST_GEOMETRYFROMWKT";
    public const string StIntersects = "ST_INTERSECTS";
    public const string StMakeGeomPoint = "ST_MAKEGEOMPOINT";
    /// <summary>
    /// ST_MAKEPOINT and ST_POINT take longitude before latitude.
    /// </summary>
    public const string StMakePoint = "ST_MAKEPOINT";
    public const string StPoint = "ST_POINT";
    public const string StSetSrid = "ST_SETSRID";
    public const string StSrid = "ST_SRID";
    public const string StUnionAgg = "ST_UNION_AGG";
    public const string StWithin = "ST_WITHIN";
    public const string StX = "ST_X";
    public const string StXMax = "ST_XMAX";
    public const string StXMin = "ST_XMIN";
    public const string StY = "ST_Y";
    public const string StYMax = "ST_YMAX";
    public const string StYMin = "ST_YMIN";
    public const string SetVariable = "SETVARIABLE";
    public const string StartsWith = "STARTSWITH";
    /// <summary>
    /// STRTOK treats each character of its delimiter argument as a separate delimiter and skips
    /// empty tokens.
    /// </summary>
    public const string Strtok = "STRTOK";
    public const string StrtokToArray = "STRTOK_TO_ARRAY";
    public const string Substr = "SUBSTR";
    public const string Substring = "SUBSTRING";
    public const string Succeeds = "SUCCEEDS";
    public const string Sum = "SUM";
    public const string Sysdate = "SYSDATE";
    public const string Systimestamp = "SYSTIMESTAMP";
    /// <summary>
    /// Names with the SYSTEM$ prefix contain a dollar sign, so matching them with a
    /// word-character-only pattern fails.
    /// </summary>
    public const string SystemGetTaskGraphConfig = "SYSTEM$GET_TASK_GRAPH_CONFIG";
    public const string SystemLog = "SYSTEM$LOG";
    public const string SystemLogInfo = "SYSTEM$LOG_INFO";
    public const string SystemPredecessorsState = "SYSTEM$PREDECESSORS_STATE";
    public const string SystemSendEmail = "SYSTEM$SEND_EMAIL";
    public const string SystemSendSnowflakeNotification = "SYSTEM$SEND_SNOWFLAKE_NOTIFICATION";
    public const string SystemTaskRuntimeInfo = "SYSTEM$TASK_RUNTIME_INFO";
    public const string SystemUserTaskCancelOngoingExecutions = "SYSTEM$USER_TASK_CANCEL_ONGOING_EXECUTIONS";
    /// <summary>
    /// SYSTEM$WAIT pauses for an amount in seconds unless a time unit is given as its second
    /// argument.
    /// </summary>
    public const string SystemWait = "SYSTEM$WAIT";
    public const string Table = "TABLE";
    public const string Tan = "TAN";
    public const string Tanh = "TANH";
    public const string TaskHistory = "TASK_HISTORY";
    public const string Thursday = "THURSDAY";
    public const string TimeFromParts = "TIME_FROM_PARTS";
    /// <summary>
    /// TIME_SLICE maps a time to the start or end of its fixed-width slice, so 10:47 in 15-minute
    /// slices starts at 10:45.
    /// </summary>
    public const string TimeSlice = "TIME_SLICE";
    public const string TimestampAdd = "TIMESTAMPADD";
    public const string TimestampDiff = "TIMESTAMPDIFF";
    public const string TimestampNtzFromParts = "TIMESTAMP_NTZ_FROM_PARTS";
    public const string TimestampTzFromParts = "TIMESTAMP_TZ_FROM_PARTS";
    public const string ToArray = "TO_ARRAY";
    public const string ToBinary = "TO_BINARY";
    public const string ToChar = "TO_CHAR";
    public const string ToDate = "TO_DATE";
    public const string ToDecfloat = "TO_DECFLOAT";
    public const string ToDecimal = "TO_DECIMAL";
    public const string ToDouble = "TO_DOUBLE";
    public const string ToGeography = "TO_GEOGRAPHY";
    public const string ToGeometry = "TO_GEOMETRY";
    public const string ToJson = "TO_JSON";
    public const string ToNumber = "TO_NUMBER";
    public const string ToNumeric = "TO_NUMERIC";
    public const string ToObject = "TO_OBJECT";
    public const string ToTime = "TO_TIME";
    /// <summary>
    /// TO_TIMESTAMP yields whichever variant the TIMESTAMP_TYPE_MAPPING setting selects; the _NTZ,
    /// _TZ and _LTZ forms fix the type explicitly.
    /// </summary>
    public const string ToTimestamp = "TO_TIMESTAMP";
    public const string ToTimestampNtz = "TO_TIMESTAMP_NTZ";
    public const string ToTimestampTz = "TO_TIMESTAMP_TZ";
    public const string ToTimestampLtz = "TO_TIMESTAMP_LTZ";
    public const string ToUuid = "TO_UUID";
    public const string ToVarchar = "TO_VARCHAR";
    public const string ToVariant = "TO_VARIANT";
    public const string Translate = "TRANSLATE";
    public const string Transform = "TRANSFORM";
    public const string Trim = "TRIM";
    /// <summary>
    /// TRUNC truncates numbers to a scale and dates to a unit; DATE_TRUNC takes the unit as its
    /// first argument.
    /// </summary>
    public const string Trunc = "TRUNC";
    /// <summary>
    /// TRY_CAST accepts only string input and returns NULL when the conversion fails, where CAST
    /// raises an error; the other TRY_ forms likewise return NULL on input they cannot convert.
    /// </summary>
    public const string Try_Cast = "TRY_CAST";
    public const string TryBase64DecodeBinary = "TRY_BASE64_DECODE_BINARY";
    public const string TryHexDecodeBinary = "TRY_HEX_DECODE_BINARY";
    public const string TryParseJson = "TRY_PARSE_JSON";
    public const string TrySum = "TRY_SUM";
    public const string TryToBinary = "TRY_TO_BINARY";
    public const string ToBoolean = "TO_BOOLEAN";
    public const string ToXml = "TO_XML";
    public const string TryToBoolean = "TRY_TO_BOOLEAN";
    public const string TryToDouble = "TRY_TO_DOUBLE";
    public const string TryToGeography = "TRY_TO_GEOGRAPHY";
    public const string TryToDate = "TRY_TO_DATE";
    public const string TryToDecimal = "TRY_TO_DECIMAL";
    public const string TryToNumber = "TRY_TO_NUMBER";
    public const string TryToNumeric = "TRY_TO_NUMERIC";
    public const string TryToTime = "TRY_TO_TIME";
    public const string TryToTimestamp = "TRY_TO_TIMESTAMP";
    public const string TryToTimestampNtz = "TRY_TO_TIMESTAMP_NTZ";
    public const string TryToTimestampTz = "TRY_TO_TIMESTAMP_TZ";
    /// <summary>
    /// SYSTEM$TYPEOF reports the SQL type of any expression, while TYPEOF reports the type stored
    /// inside a VARIANT.
    /// </summary>
    public const string SystemTypeof = "SYSTEM$TYPEOF";
    public const string Typeof = "TYPEOF";
    public const string Uniform = "UNIFORM";
    public const string Unicode = "UNICODE";
    public const string Upper = "UPPER";
    public const string UUID_STRING = "UUID_STRING";
    public const string VarPop = "VAR_POP";
    public const string VarSamp = "VAR_SAMP";
    public const string Variance = "VARIANCE";
    public const string VariancePop = "VARIANCE_POP";
    public const string VarianceSamp = "VARIANCE_SAMP";
    public const string Week = "WEEK";
    /// <summary>
    /// WEEK depends on the WEEK_OF_YEAR_POLICY and WEEK_START settings, while WEEKISO follows ISO
    /// week numbering.
    /// </summary>
    public const string WeekIso = "WEEKISO";
    /// <summary>
    /// WIDTH_BUCKET places a value into one of n equal-width buckets between a minimum and a
    /// maximum: 25 in 4 buckets over 0 to 100 lands in bucket 2.
    /// </summary>
    public const string WidthBucket = "WIDTH_BUCKET";
    /// <summary>
    /// XMLGET returns the child element with a given tag at an index that defaults to 0.
    /// </summary>
    public const string XmlGet = "XMLGET";
    public const string Year = "YEAR";
    public const string YearOfWeekIso = "YEAROFWEEKISO";
    public const string ZeroIfNull = "ZEROIFNULL";
}

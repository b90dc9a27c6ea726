/*
 * Uppercase name strings for T-SQL system functions, aggregates, type methods and two system
 * variables. It also holds the call text of two date functions and names that are not T-SQL
 * built-ins, such as TIMESTAMP_NTZ_FROM_PARTS. Every value is uppercase, even where T-SQL writes a
 * method in mixed case, so matching source text needs an uppercase or case-insensitive comparison.
 * Some member names repeat in TSqlUdfNames, where they hold different values.
 */
namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Canonical names of the system functions and methods this converter rewrites
/// or routes on.
/// </summary>
public static class TSqlFunctionNames
{
    /// <summary>
    /// BINARY_CHECKSUM and CHECKSUM sit apart from CHECKSUM_AGG, which is listed with the
    /// aggregates; TSqlChecksumArgumentKind classifies their arguments.
    /// </summary>
    public const string BinaryChecksum = "BINARY_CHECKSUM";

    public const string Checksum = "CHECKSUM";

    public const string Abs = "ABS";

    public const string AgentDatetime = "AGENT_DATETIME";

    public const string Ascii = "ASCII";

    public const string Cast = "CAST";

    public const string Ceiling = "CEILING";

    public const string Char = "CHAR";

    public const string CharIndex = "CHARINDEX";

    /// <summary>
    /// CHOOSE is the function whose CASE rewrite is planned through TSqlChooseArmFamily and
    /// TSqlChooseIndexConversion.
    /// </summary>
    public const string Choose = "CHOOSE";

    public const string Coalesce = "COALESCE";

    public const string ColName = "COL_NAME";

    public const string Concat = "CONCAT";

    public const string ConcatWs = "CONCAT_WS";

    public const string ContextInfo = "CONTEXT_INFO";

    public const string Convert = "CONVERT";

    public const string Count = "COUNT";

    public const string CountBig = "COUNT_BIG";

    public const string CursorStatus = "CURSOR_STATUS";

    /// <summary>
    /// T-SQL writes CURRENT_TIMESTAMP without parentheses, so it can appear as a bare identifier
    /// rather than as a call.
    /// </summary>
    public const string CurrentTimestamp = "CURRENT_TIMESTAMP";

    public const string CurrentUser = "CURRENT_USER";

    public const string DatabasePrincipalId = "DATABASE_PRINCIPAL_ID";

    public const string DataLength = "DATALENGTH";

    public const string DateAdd = "DATEADD";

    public const string DateDiff = "DATEDIFF";

    public const string DatePart = "DATEPART";

    public const string DecryptByKey = "DECRYPTBYKEY";

    public const string DateTimeFromParts = "DATETIMEFROMPARTS";

    /// <summary>
    /// A Snow-side function name, not a T-SQL one, placed beside DATETIMEFROMPARTS, which builds a
    /// timestamp from parts in the same way.
    /// </summary>
    public const string TimestampNtzFromParts = "TIMESTAMP_NTZ_FROM_PARTS";

    public const string DatabasePropertyEx = "DATABASEPROPERTYEX";

    /// <summary>
    /// Date parts DATENAME names by word (the "dw" abbreviation is matched by its callers).
    /// </summary>
    public const string Month = "MONTH";

    public const string Day = "DAY";

    public const string Weekday = "WEEKDAY";

    public const string DateTrunc = "DATETRUNC";

    public const string DbId = "DB_ID";

    public const string DbName = "DB_NAME";

    public const string Difference = "DIFFERENCE";

    public const string DmDbIndexOperationalStats = "DM_DB_INDEX_OPERATIONAL_STATS";

    public const string DmExecQueryPlan = "DM_EXEC_QUERY_PLAN";

    public const string DmIoVirtualFileStats = "DM_IO_VIRTUAL_FILE_STATS";

    public const string EncryptByKey = "ENCRYPTBYKEY";

    public const string ErrorLine = "ERROR_LINE";

    public const string ErrorMessage = "ERROR_MESSAGE";

    public const string ErrorNumber = "ERROR_NUMBER";

    public const string ErrorProcedure = "ERROR_PROCEDURE";

    public const string ErrorSeverity = "ERROR_SEVERITY";

    public const string ErrorState = "ERROR_STATE";

    public const string FileGroupName = "FILEGROUP_NAME";

    public const string Floor = "FLOOR";

    public const string Format = "FORMAT";

    public const string GetDate = "GETDATE";

    /// <summary>
    /// GETDATE() keeps its empty parentheses, so it never equals GetDate in a string comparison;
    /// use the constant that matches how the text was captured.
    /// </summary>
    public const string GetDateCall = "GETDATE()";

    public const string HashBytes = "HASHBYTES";

    public const string Identity = "IDENTITY";
    
    public const string Iif = "IIF";

    public const string IndexProperty = "INDEXPROPERTY";

    public const string IsNull = "ISNULL";

    public const string IsJson = "ISJSON";

    public const string IsNumeric = "ISNUMERIC";

    public const string IsSrvRoleMember = "IS_SRVROLEMEMBER";

    public const string JsonArray = "JSON_ARRAY";

    public const string JsonModify = "JSON_MODIFY";

    public const string KeyGuid = "KEY_GUID";

    /// <summary>
    /// LAT and LONG are geography properties and POINT is a geography static method, all kept under
    /// these bare names.
    /// </summary>
    public const string Lat = "LAT";

    public const string Left = "LEFT";

    public const string Len = "LEN";

    public const string Log = "LOG";

    public const string Log10 = "LOG10";

    public const string LoginProperty = "LOGINPROPERTY";

    public const string Long = "LONG";

    public const string Lower = "LOWER";

    public const string Ltrim = "LTRIM";

    public const string Max = "MAX";

    public const string ColumnProperty = "COLUMNPROPERTY";

    public const string NChar = "NCHAR";

    public const string NullIf = "NULLIF";

    public const string ObjectId = "OBJECT_ID";

    public const string ObjectName = "OBJECT_NAME";

    public const string ObjectProperty = "OBJECTPROPERTY";

    public const string ObjectSchemaName = "OBJECT_SCHEMA_NAME";

    /// <summary>
    /// Ends in _UDF like the helper names in TSqlUdfNames, though it is declared here.
    /// </summary>
    public const string ObjectSchemaNameUdf = "OBJECT_SCHEMA_NAME_UDF";

    public const string OpenQuery = "OPENQUERY";

    public const string Parse = "PARSE";

    /// <summary>
    /// TSqlUdfNames.ParseName holds PARSENAME_UDF, not this value; QuoteName is split the same way.
    /// </summary>
    public const string ParseName = "PARSENAME";

    /// <summary>
    /// Keeps the leading dollar sign of $PARTITION; TSqlPartitionNumberArgumentConversion lists the
    /// conversions its argument may receive.
    /// </summary>
    public const string Partition = "$PARTITION";

    public const string PatIndex = "PATINDEX";

    public const string Point = "POINT";

    public const string QuoteName = "QUOTENAME";

    public const string Replace = "REPLACE";

    public const string Replicate = "REPLICATE";

    public const string Reverse = "REVERSE";

    public const string Right = "RIGHT";

    /// <summary>
    /// ROUND's two-decimal form is covered by TSqlTwoDecimalRoundedValueKind, which records whether
    /// the value is proven DOUBLE or exact.
    /// </summary>
    public const string Round = "ROUND";

    public const string Rtrim = "RTRIM";

    public const string RowCountBig = "ROWCOUNT_BIG";

    public const string SchemaId = "SCHEMA_ID";

    public const string ScopeIdentity = "SCOPE_IDENTITY";

    public const string SchemaName = "SCHEMA_NAME";

    public const string Sign = "SIGN";

    /// <summary>
    /// Spatial method names lose their mixed case: STAsText is stored as STASTEXT, so an ordinal
    /// comparison with the source spelling fails.
    /// </summary>
    public const string StAsText = "STASTEXT";

    public const string StatsDate = "STATS_DATE";

    public const string StCentroid = "STCENTROID";

    public const string StContains = "STCONTAINS";

    public const string StDistance = "STDISTANCE";

    public const string StEnvelope = "STENVELOPE";

    public const string StGeomFromText = "STGEOMFROMTEXT";

    public const string StGeomFromWkb = "STGEOMFROMWKB";

    public const string StIntersects = "STINTERSECTS";

    public const string StPointN = "STPOINTN";

    public const string StPointFromText = "STPOINTFROMTEXT";

    public const string StSrid = "STSRID";

    public const string Str = "STR";

    public const string StX = "STX";

    public const string StY = "STY";

    public const string StringEscape = "STRING_ESCAPE";

    public const string StringSplit = "STRING_SPLIT";

    public const string Stuff = "STUFF";

    public const string Substring = "SUBSTRING";

    public const string SuserSid = "SUSER_SID";

    public const string SysDateTime = "SYSDATETIME";

    public const string SysDateTimeCall = "SYSDATETIME()";

    public const string Trim = "TRIM";

    public const string Translate = "TRANSLATE";

    public const string TryCast = "TRY_CAST";

    public const string TryConvert = "TRY_CONVERT";

    public const string AtIdentity = "@@IDENTITY";

    public const string AtDateFirst = "@@DATEFIRST";

    public const string ToDateTimeOffset = "TODATETIMEOFFSET";

    /// <summary>
    /// TOSTRING is a type method called on a value, not a standalone function.
    /// </summary>
    public const string ToStringMethod = "TOSTRING";

    public const string Unicode = "UNICODE";

    public const string Upper = "UPPER";

    public const string UserId = "USER_ID";

    // System math functions.
    public const string Acos = "ACOS";

    public const string Asin = "ASIN";

    public const string Atan = "ATAN";

    public const string Cos = "COS";

    public const string Degrees = "DEGREES";

    public const string Exp = "EXP";

    public const string Power = "POWER";

    public const string Radians = "RADIANS";

    public const string Sin = "SIN";

    public const string Sqrt = "SQRT";

    public const string Square = "SQUARE";

    public const string Tan = "TAN";

    // System aggregate functions.
    public const string ApproxCountDistinct = "APPROX_COUNT_DISTINCT";

    public const string Avg = "AVG";

    /// <summary>
    /// CHECKSUM_AGG arguments are planned through TSqlChecksumArgumentPlan and
    /// TSqlChecksumScalarAggregateKind.
    /// </summary>
    public const string ChecksumAgg = "CHECKSUM_AGG";

    public const string Grouping = "GROUPING";

    public const string Min = "MIN";

    public const string Stdev = "STDEV";

    public const string Stdevp = "STDEVP";

    public const string StringAgg = "STRING_AGG";

    public const string Sum = "SUM";

    public const string Var = "VAR";

    public const string Varp = "VARP";

    // Other system functions.
    public const string DateDiffBig = "DATEDIFF_BIG";

    public const string DateName = "DATENAME";

    public const string RowNumber = "ROW_NUMBER";

    /// <summary>
    /// XACT_STATE pairs with TSqlXactStateNullTestContext, which records whether the call is on the
    /// left of the null test.
    /// </summary>
    public const string XactState = "XACT_STATE";

    /// <summary>
    /// NEWID, NEWSEQUENTIALID and CRYPT_GEN_RANDOM return a new value on each call, so folding any
    /// of them to a constant would change results.
    /// </summary>
    public const string NewId = "NEWID";

    public const string NewSequentialId = "NEWSEQUENTIALID";

    public const string Rand = "RAND";

    public const string CryptGenRandom = "CRYPT_GEN_RANDOM";
}

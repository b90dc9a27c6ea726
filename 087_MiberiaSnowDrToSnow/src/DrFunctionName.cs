/*
 * Gathers upper-case function names as public string constants in one static class, giving each
 * name a single spelling that other code can refer to instead of repeating literals. There is no
 * state and no call order; the values are compile-time constants and are copied into any assembly
 * that uses them, so changing one requires rebuilding those assemblies as well.
 */
namespace Miberia.Snow.DrToSnow
{
	/// <summary>
	/// Being static, the class has no instances; each member is reached as DrFunctionName.Name, and
	/// every value in it is distinct, so no two members can be confused by value.
	/// </summary>
	public static class DrFunctionName
	{
		/// <summary>
		/// Values are all upper case with underscores; an ordinal comparison such as == or
		/// string.Equals without a culture option matches only this exact casing, so a lower-case
		/// input spelling would need normalising first.
		/// </summary>
		public const string Earliest = "EARLIEST";
		public const string Latest = "LATEST";
		public const string EarliestBy = "EARLIEST_BY";
		public const string LatestBy = "LATEST_BY";
		public const string Append = "APPEND";
		public const string StringAgg = "STRING_AGG";
		/// <summary>
		/// BIT_AND, BIT_OR and BIT_XOR are separate strings from BITWISE_AND, BITWISE_OR and
		/// BITWISE_XOR further down; using one in place of the other changes which name is matched.
		/// </summary>
		public const string BitAnd = "BIT_AND";
		public const string BitOr = "BIT_OR";
		public const string BitXor = "BIT_XOR";
		public const string ApproxCountDistinctBuiltin = "APPROX_COUNT_DISTINCT_BUILTIN";
		public const string ApproxCountDistinctDsHll = "APPROX_COUNT_DISTINCT_DS_HLL";
		public const string ApproxCountDistinctDsTheta = "APPROX_COUNT_DISTINCT_DS_THETA";
		public const string DsQuantilesSketch = "DS_QUANTILES_SKETCH";
		public const string BigSum = "BIG_SUM";
		public const string JsonValue = "JSON_VALUE";
		public const string JsonQuery = "JSON_QUERY";
		public const string JsonQueryArray = "JSON_QUERY_ARRAY";
		public const string JsonKeys = "JSON_KEYS";
		public const string JsonPaths = "JSON_PATHS";
		public const string JsonObject = "JSON_OBJECT";
		public const string ToJsonString = "TO_JSON_STRING";
		public const string ParseJson = "PARSE_JSON";
		public const string TryParseJson = "TRY_PARSE_JSON";
		/// <summary>
		/// Most ARRAY_ names here have an MV_ counterpart below (ARRAY_LENGTH and MV_LENGTH,
		/// ARRAY_SLICE and MV_SLICE, and so on); each pair is two distinct values, so a lookup on
		/// one prefix does not match the other.
		/// </summary>
		public const string ArrayLength = "ARRAY_LENGTH";
		public const string ArrayOverlap = "ARRAY_OVERLAP";
		public const string ArrayConcat = "ARRAY_CONCAT";
		public const string ArrayAppend = "ARRAY_APPEND";
		public const string ArrayToString = "ARRAY_TO_STRING";
		public const string ArrayOffset = "ARRAY_OFFSET";
		public const string ArrayOffsetOf = "ARRAY_OFFSET_OF";
		public const string ArrayOrdinal = "ARRAY_ORDINAL";
		public const string ArrayOrdinalOf = "ARRAY_ORDINAL_OF";
		public const string ArrayToMv = "ARRAY_TO_MV";
		public const string ArrayContains = "ARRAY_CONTAINS";
		public const string ArrayPrepend = "ARRAY_PREPEND";
		public const string ArraySlice = "ARRAY_SLICE";
		public const string ArrayAgg = "ARRAY_AGG";
		public const string ArrayConcatAgg = "ARRAY_CONCAT_AGG";
		/// <summary>
		/// TEXTCAT and STRLEN are single words with no underscore, unlike most values here, so code
		/// matching the literal text must use this spelling.
		/// </summary>
		public const string TextCat = "TEXTCAT";
		public const string StrLen = "STRLEN";
		public const string StringToArray = "STRING_TO_ARRAY";
		public const string Strpos = "STRPOS";
		public const string ParseLong = "PARSE_LONG";
		public const string RegexpLike = "REGEXP_LIKE";
		public const string RegexpExtract = "REGEXP_EXTRACT";
		public const string IcontainsString = "ICONTAINS_STRING";
		public const string ContainsString = "CONTAINS_STRING";
		public const string RegexpReplace = "REGEXP_REPLACE";
		public const string StringFormat = "STRING_FORMAT";
		public const string ScalarInArray = "SCALAR_IN_ARRAY";
		public const string Log10 = "LOG10";
		public const string Div = "DIV";
		public const string SafeDivide = "SAFE_DIVIDE";
		public const string Trunc = "TRUNC";
		public const string BitwiseAnd = "BITWISE_AND";
		public const string BitwiseOr = "BITWISE_OR";
		public const string BitwiseXor = "BITWISE_XOR";
		public const string BitwiseShiftRight = "BITWISE_SHIFT_RIGHT";
		public const string BitwiseShiftLeft = "BITWISE_SHIFT_LEFT";
		public const string BitwiseComplement = "BITWISE_COMPLEMENT";
		public const string BitwiseConvertDoubleToLongBits = "BITWISE_CONVERT_DOUBLE_TO_LONG_BITS";
		public const string BitwiseConvertLongBitsToDouble = "BITWISE_CONVERT_LONG_BITS_TO_DOUBLE";
		public const string TimeFloor = "TIME_FLOOR";
		public const string TimeCeil = "TIME_CEIL";
		public const string TimeShift = "TIME_SHIFT";
		public const string TimeExtract = "TIME_EXTRACT";
		public const string TimeParse = "TIME_PARSE";
		public const string TimeFormat = "TIME_FORMAT";
		public const string TimeInInterval = "TIME_IN_INTERVAL";
		public const string MillisToTimestamp = "MILLIS_TO_TIMESTAMP";
		public const string TimestampToMillis = "TIMESTAMP_TO_MILLIS";
		/// <summary>
		/// TIMESTAMPADD and TIMESTAMPDIFF have no underscore after TIMESTAMP, while
		/// TIMESTAMP_TO_MILLIS just above does; the member names in Pascal case hide this
		/// difference.
		/// </summary>
		public const string TimestampAdd = "TIMESTAMPADD";
		public const string TimestampDiff = "TIMESTAMPDIFF";
		public const string Extract = "EXTRACT";
		public const string DateTrunc = "DATE_TRUNC";
		public const string Lookup = "LOOKUP";
		public const string MvToArray = "MV_TO_ARRAY";
		public const string MvLength = "MV_LENGTH";
		public const string MvOverlap = "MV_OVERLAP";
		public const string MvToString = "MV_TO_STRING";
		public const string StringToMv = "STRING_TO_MV";
		public const string MvAppend = "MV_APPEND";
		public const string MvConcat = "MV_CONCAT";
		public const string MvOffset = "MV_OFFSET";
		public const string MvOffsetOf = "MV_OFFSET_OF";
		public const string MvContains = "MV_CONTAINS";
		public const string MvPrepend = "MV_PREPEND";
		public const string MvOrdinal = "MV_ORDINAL";
		public const string MvOrdinalOf = "MV_ORDINAL_OF";
		public const string MvSlice = "MV_SLICE";
		/// <summary>
		/// The four MV_FILTER_ values share a prefix, so a prefix test on "MV_FILTER" matches all
		/// four, and one on "MV_" matches every constant from MV_TO_ARRAY to MV_FILTER_PREFIX.
		/// </summary>
		public const string MvFilterOnly = "MV_FILTER_ONLY";
		public const string MvFilterNone = "MV_FILTER_NONE";
		public const string MvFilterRegex = "MV_FILTER_REGEX";
		public const string MvFilterPrefix = "MV_FILTER_PREFIX";
		public const string DecodeBase64Utf8 = "DECODE_BASE64_UTF8";
		public const string HumanReadableBinaryByteFormat = "HUMAN_READABLE_BINARY_BYTE_FORMAT";
		public const string HumanReadableDecimalByteFormat = "HUMAN_READABLE_DECIMAL_BYTE_FORMAT";
		public const string HumanReadableDecimalFormat = "HUMAN_READABLE_DECIMAL_FORMAT";
		public const string Ipv4Parse = "IPV4_PARSE";
		public const string Ipv4Stringify = "IPV4_STRINGIFY";
		public const string Ipv4Match = "IPV4_MATCH";
		public const string Ipv6Match = "IPV6_MATCH";
		public const string ComplexDecodeBase64 = "COMPLEX_DECODE_BASE64";
		/// <summary>
		/// A name added after this one must also be unique among the values, since a duplicate
		/// would still compile but leave two members indistinguishable by value.
		/// </summary>
		public const string Extern = "EXTERN";
	}
}

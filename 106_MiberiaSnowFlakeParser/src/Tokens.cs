/*
 * Extends the AnsiSql token kind table with Snowflake kinds held as static integers, so a token's
 * kind can be compared against named values such as _LINECOMMENTDS. Each kind is computed from the
 * one above it, starting after the base table's NEXT_TOKEN_KIND, so the values form one unbroken
 * run whose numbers depend on declaration order. Static initializers run top to bottom, which is
 * why every chained field refers only to a field declared earlier.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

namespace Miberia.SnowFlake.Parser
{
	/// <summary>
	/// NEXT_TOKEN_KIND and Extent share names with base class fields; unqualified uses inside this
	/// class read the ones declared here.
	/// </summary>
	public class Tokens : Miberia.AnsiSql.Parser.Tokens
	{
		/// <summary>
		/// Does nothing. Every kind is a static field set when the type is first initialized, and
		/// because the fields are static readonly rather than const they cannot be used as switch
		/// case labels.
		/// </summary>
		public Tokens()
		{
		}

		// Snowflake token kinds start after the AnsiSql tokens' NEXT_TOKEN_KIND
		public static readonly int NEXT_TOKEN_KIND = Miberia.AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
		
		// Snowflake-specific token kinds
		public static readonly int _ALLOCATION = NEXT_TOKEN_KIND + 1;
		/// <summary>
		/// If the base NEXT_TOKEN_KIND were 300, _ALLOCATION would be 301, _ARGS 302 and _AUTO 303.
		/// Inserting a line anywhere in this chain shifts every later kind by one.
		/// </summary>
		public static readonly int _ARGS = _ALLOCATION + 1;
		public static readonly int _AUTO = _ARGS + 1;
		public static readonly int _AUTOINCREMENT = _AUTO + 1;
		public static readonly int _APPEND_ONLY = _AUTOINCREMENT + 1;
		public static readonly int _CALLER = _APPEND_ONLY + 1;
		public static readonly int _DATA_RETENTION_TIME_IN_DAYS = _CALLER + 1;
		public static readonly int _DBT = _DATA_RETENTION_TIME_IN_DAYS + 1;
		public static readonly int _DEFAULT_DDL_COLLATION = _DBT + 1;
		public static readonly int _ERROR_LOGGING = _DEFAULT_DDL_COLLATION + 1;
		public static readonly int _ERROR_TABLE = _ERROR_LOGGING + 1;
		public static readonly int _FILE_FORMAT = _ERROR_TABLE + 1;
		public static readonly int _FORMAT_NAME = _FILE_FORMAT + 1;
		public static readonly int _GRANTS = _FORMAT_NAME + 1;
		public static readonly int _ICEBERG = _GRANTS + 1;
		public static readonly int _IDENTIFIER = _ICEBERG + 1;
		public static readonly int _INCREMENTAL = _IDENTIFIER + 1;
		public static readonly int _INSERT_ONLY = _INCREMENTAL + 1;
		public static readonly int _JAVA = _INSERT_ONLY + 1;
		public static readonly int _JAVASCRIPT = _JAVA + 1;
		public static readonly int _LET = _JAVASCRIPT + 1;
		public static readonly int _MANAGED = _LET + 1;
		public static readonly int _MAX_DATA_EXTENSION_TIME_IN_DAYS = _MANAGED + 1;
		public static readonly int _OTHER = _MAX_DATA_EXTENSION_TIME_IN_DAYS + 1;
		public static readonly int _PROJECT = _OTHER + 1;
		public static readonly int _RANDOMIZED = _PROJECT + 1;
		public static readonly int _REFRESH_MODE = _RANDOMIZED + 1;
		public static readonly int _REPLACEMENT = _REFRESH_MODE + 1;
		public static readonly int _RESULTSET = _REPLACEMENT + 1;
		public static readonly int _RETRY = _RESULTSET + 1;
		public static readonly int _ROUTINEBODY = _RETRY + 1;
		public static readonly int _SAMPLE = _ROUTINEBODY + 1;
		public static readonly int _SCHEDULE = _SAMPLE + 1;
		public static readonly int _SECURE = _SCHEDULE + 1;
		public static readonly int _SHOW_INITIAL_ROWS = _SECURE + 1;
		public static readonly int _STAGE = _SHOW_INITIAL_ROWS + 1;
		public static readonly int _STREAM = _STAGE + 1;
		public static readonly int _TAG = _STREAM + 1;
		public static readonly int _TASK = _TAG + 1;
		public static readonly int _TIMESTAMP_TZ = _TASK + 1;
		public static readonly int _TOP = _TIMESTAMP_TZ + 1;
		public static readonly int _TRANSIENT = _TOP + 1;
		public static readonly int _UNSET = _TRANSIENT + 1;
		public static readonly int _VARIANT = _UNSET + 1;
		/// <summary>
		/// Equals NEXT_TOKEN_KIND + 45. SfCommentsFilter checks each token against it to pick out
		/// line comments before the base comment handling runs.
		/// </summary>
		public static readonly int _LINECOMMENTDS = _VARIANT + 1;
		public static readonly int _TARGET_LAG = _LINECOMMENTDS + 1;
		public static readonly int _DOWNSTREAM = _TARGET_LAG + 1;
		public static readonly int _WAREHOUSE = _DOWNSTREAM + 1;
		public static readonly int _HYBRID = _WAREHOUSE + 1;
		public static readonly int _OPTIMIZATION = _HYBRID + 1;
		public static readonly int _AGGREGATION = _OPTIMIZATION + 1;
		public static readonly int _PRIVACY = _AGGREGATION + 1;
		public static readonly int _CONTACT = _PRIVACY + 1;
		public static readonly int _MASKING = _CONTACT + 1;
		public static readonly int _PROJECTION = _MASKING + 1;
		public static readonly int _TOKENIZATION = _PROJECTION + 1;
		public static readonly int _ENTITY = _TOKENIZATION + 1;
		public static readonly int _STORAGE = _ENTITY + 1;
		public static readonly int _LIFECYCLE = _STORAGE + 1;
		public static readonly int _TAGS = _LIFECYCLE + 1;
		public static readonly int _DOLLARDOLLAR = _TAGS + 1;
		public static readonly int _DOUBLEASTERISK = _DOLLARDOLLAR + 1;
		public static readonly int _AGGREGATE = _DOUBLEASTERISK + 1;
		public static readonly int _PUT = _AGGREGATE + 1;
		public static readonly int _PYTHON = _PUT + 1;
		public static readonly int _SCALA = _PYTHON + 1;
		public static readonly int _MEMOIZABLE = _SCALA + 1;
		public static readonly int _METRIC = _MEMOIZABLE + 1;
		public static readonly int _RUNTIME_VERSION = _METRIC + 1;
		public static readonly int _PACKAGES = _RUNTIME_VERSION + 1;
		public static readonly int _RESTRICTED = _PACKAGES + 1;
		/// <summary>
		/// Begins a consecutive block of seven SYSTEMDOLLAR_LOG kinds, from NEXT_TOKEN_KIND + 72 to
		/// + 78.
		/// </summary>
		public static readonly int _SYSTEMDOLLAR_LOG = _RESTRICTED + 1;
		public static readonly int _SYSTEMDOLLAR_LOG_INFO = _SYSTEMDOLLAR_LOG + 1;
		public static readonly int _SYSTEMDOLLAR_LOG_ERROR = _SYSTEMDOLLAR_LOG_INFO + 1;
		public static readonly int _SYSTEMDOLLAR_LOG_WARN = _SYSTEMDOLLAR_LOG_ERROR + 1;
		public static readonly int _SYSTEMDOLLAR_LOG_DEBUG = _SYSTEMDOLLAR_LOG_WARN + 1;
		public static readonly int _SYSTEMDOLLAR_LOG_TRACE = _SYSTEMDOLLAR_LOG_DEBUG + 1;
		public static readonly int _SYSTEMDOLLAR_LOG_FATAL = _SYSTEMDOLLAR_LOG_TRACE + 1;
		public static readonly int _TRY_CAST = _SYSTEMDOLLAR_LOG_FATAL + 1;
		public static readonly int _LTPERCENTIDENT = _TRY_CAST + 1;
		public static readonly int _INTEGRATION = _LTPERCENTIDENT + 1;
		public static readonly int _ON_ERROR = _INTEGRATION + 1;
		public static readonly int _FILEURI = _ON_ERROR + 1;
		public static readonly int _EXTERNAL_VOLUME = _FILEURI + 1;
		public static readonly int _BASE_LOCATION = _EXTERNAL_VOLUME + 1;
		public static readonly int _CATALOG_SYNC = _BASE_LOCATION + 1;
		public static readonly int _STORAGE_SERIALIZATION_POLICY = _CATALOG_SYNC + 1;
		public static readonly int _DEFINE = _STORAGE_SERIALIZATION_POLICY + 1;
		public static readonly int _ALERT = _DEFINE + 1;
		public static readonly int _AUTHENTICATION = _ALERT + 1;
		public static readonly int _BUNDLE = _AUTHENTICATION + 1;
		public static readonly int _CODE = _BUNDLE + 1;
		public static readonly int _DCM = _CODE + 1;
		public static readonly int _GRAPH = _DCM + 1;
		public static readonly int _NETWORK = _GRAPH + 1;
		public static readonly int _OWNERSHIP = _NETWORK + 1;
		public static readonly int _PIPE = _OWNERSHIP + 1;
		public static readonly int _RULE = _PIPE + 1;
		public static readonly int _SECRET = _RULE + 1;
		public static readonly int _SEMANTIC = _SECRET + 1;
		public static readonly int _SHARE = _SEMANTIC + 1;
		public static readonly int _STARTED = _SHARE + 1;
		public static readonly int _STREAMLIT = _STARTED + 1;
		public static readonly int _SUSPENDED = _STREAMLIT + 1;
		public static readonly int _ALLOWED_VALUES = _SUSPENDED + 1;
		public static readonly int _TASK_DEFAULTS = _ALLOWED_VALUES + 1;
		/// <summary>
		/// A new chained kind goes after the current last chained field, here _JINJARAWBODY, with
		/// an initializer pointing at that field.
		/// </summary>
		public static readonly int _JINJATAG = _TASK_DEFAULTS + 1;
		/// <summary>
		/// Ends the chained run at NEXT_TOKEN_KIND + 108, so 108 Snowflake kinds follow the base
		/// table's NEXT_TOKEN_KIND directly.
		/// </summary>
		public static readonly int _JINJARAWBODY = _JINJATAG + 1;
		/// <summary>
		/// Not part of the chain: it is derived from the base Extent, so its number does not move
		/// when kinds above are added or removed. With a base Extent of 500 it would be 501.
		/// </summary>
		public static readonly int _ATIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 1;
		/// <summary>
		/// Holds base Extent + 1, the same value as _ATIDENT, and hides the base field of that
		/// name, so reading Extent through this class gives the larger number.
		/// </summary>
		public static readonly int Extent = Miberia.AnsiSql.Parser.Tokens.Extent + 1;
	}
}

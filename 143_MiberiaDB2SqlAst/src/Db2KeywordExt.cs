/*
 * Builds the table that maps each Keyword number to its text, and exposes the lookup as the ToText
 * extension. The static constructor joins EnumValues.keywordValues with the DB2 words listed here
 * into Values. ToText indexes that array with the numeric keyword value, so array positions and
 * keyword numbers must stay aligned.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Miberia.AnsiSql.AST;

	public static class Db2KeywordExt
	{
		/// <summary>
		/// Position i holds the text of keyword number i; the entries of EnumValues.keywordValues
		/// come first and the DB2 words follow them in the order written.
		/// </summary>
		public static readonly String[] Values;

		static Db2KeywordExt()
		{
			
			// If EnumValues.keywordValues has n entries, "ACCORDING" lands at index n and each
			// later word one place further. Inserting or removing a word anywhere shifts every
			// word after it, so the Keyword numbers for those words must shift the same way. The
			// words are grouped by first letter, and "LAST" is appended at the very end.
			Values = new List<string>()
			
				.Concat( EnumValues.keywordValues )		
				
				.Concat( new String[]
				{	
				"ACCORDING", "ACCTNG", "ACTIVATE", "ADAPTIVE", "AGE", "ALLOW", 
				"ALTERAND", "ANALYZE_TABLE", "ANCHOR", "APPEND", "APPLNAME", 
				"ARRAY_EXISTS", "ASSOCIATE", "ASUTIME", "ASYNCHRONY", "AUDIT", 
				"AUTOMATIC", "AUTONOMUS", "AUTORESIZE", "AUX", "AUXILIARY", 
				
				"BLANK", "BLOCKINSERT", "BOOLEAN_STYLE", "BOOLSTYLE", "BSON", "BUFFERPOOL",
				"BUSINESS_TIME",
				
				"CACHING", "CALLER", "CAPTURE", "CARDINALITY", 
				"CCSID", "CHANGE", "CHANGED", 
				"CHANGES", "CLIENT_ACCTNG", "CLIENT_APPLNAME", "CLIENT_USERID", 
				"CLIENT_WRKSTNNAME", "CLIENT", "CODEUNITS16", "CODEUNITS32", 
				"COLLECTION", "COLLID", "COMPARISONS", 
				"COLUMN_DELIMITER", "COLUMN_NAMES", "COMPACT", "COMPRESS", "CONCAT", 
				"CONSTANT",  "CONTROL", "CRINSTRING", 
				"CS", "CTRLCHARS", "CURRENT_LC_CTYPE", "CURRENT_SERVER", 
				"CURRENT_TIMEZONE", "CURRVAL", 

				"DATAOBJECT", "DATE_FORMAT", "DATEDELIM", "DATESTYLE", "DATETIMEDELIM", 
				"DB2_RETURN_STATUS", "DB2_SQL_NESTING_LEVEL", 
				"DB2_TOKEN_STRING", "DB2SECURITYLABEL", "DB2SQL", "DBCLOB", "DBCS_GRAPHIC", "DBINFO", 
				"DBPARTITIONNUM", "DBPARTITIONNUMS","DEACTIVATE", 
				"DECIMAL_CHARACTER", "DECIMALDELIM", "DECPLUSBLANK", "DEFER", "DEFINE", "DEGREE", "DELIMITER", 
				"DETAILED", "DETERMINED", 
				"DEVICE", "DIMENSIONS",
				"DISALLOW", "DISTRIBUTION", "DISTRIBUTE", "DOCUMENT", "DROPPED", "DSSIZE",
 
				"EBCDIC", "EDITPROC", "ENCODING", "ENCRYPTION", "ENDING", "ERASE", "EXACT", 
				"EXCLUSIVE", "EXPLAIN", "EXTEND", "EXTENSION", "EXTENTSIZE",
				
				"FEDERATED_TOOL", "FEDERATED", "FENCED", "FIELDPROC", "FILE_FORMAT", "FILENAME", "FILLRECORD", 
				"FIXED", "FREE", "FREEPAGE",
				
				"G", "GBPCACHE", "GO", "GRAPHIC", "GZIP",
				
				"HASHING", "HIDDEN", "HIGH", "HISTORY",

				"ID", "IGNOREZERO", "IMPLEMENTATION", "IMPLICIT", "IMPLICITLY","INCLUDEHEADER",
				"INCLUDEHIDDEN", "INCLUSIVE", "INCREASESIZE", "INDEXES", "INHERIT",  
				"INITIALSIZE", "INTERNAL", "ISOBID", "ITERATE", 
				
				"JAR", "JSON_EXISTS",
				
				"K",
				
				"LABEL", "LATIN9", "LC_CTYPE", "LC_MESSAGES", "LC_TIME", "LEAVE", 
				"LEVELTWO", "LFINSTRING", "LOCALE", "LOCATORS", 
				"LOCK", "LOCKED", "LOCKMAX", "LOCKS", "LOCKSIZE", "LOGGED", 
				"LONGVAR", "LOW", "LZ4",  
				
				"MAINTAINED", "MANAGED", "MATCHING",
				"MAX_ERRORS", "MAX_ROWS", "MAXERRORS", "MAXROWS", "MAXSIZE",
				"MDC", "MERIDIANDELIM", "MINPCTUSED", "MINUTEMINUTES",
				"MISSING", "MIXED", "MODE", "MOVEMENT", "MULTIPLIER",
				
				"NAMESPACE", "NEXTVAL", "NICKNAME", "NOLOG", 
				"NOWAIT", "NULL_VALUE", "NULLVALUE", "NUM", "NUMPARTS",
				
				"OBID", "OCTETS", "OPTIMIZATION", "OPTIMIZE", "OPTIONS", "ORGANIZATION",
				"ORGANIZE", "OUTCOME",  "OVERHEAD",
				
				"PACKAGE", "PADDED", "PAGE", "PAGESIZE", "PART", "PARTITIONED", "PARTITIONING", "PCTFREE", 
				"PIECESIZE", "PLAN", "PLUS", "PORTION", "PREDICATES", "PREFETCHSIZE", "PREVIOUS", "PREVVAL",
				"PRIQTY", "PROGRAM", "PROPAGATE", "PSID",

				"QUERYNO", "QUOTEDNULL", "QUOTEDVALUE",
				
				"RANDOM", "RECORD_DELIMITER", "RECORDDELIM", 
				"RECOVERY", "REGISTERS", "REGULAR", "RELEASE", "REMOTESOURCE", "REPLICATED",
				"REPLICATION", "REQUEST", "REQUIRE", "REQUIREQUOTES", "RESULT_SET_LOCATOR", 
				"ROLLOUT",
				"ROUND_CEILING", "ROUND_DOWN","ROUND_FLOOR", "ROUND_HALF_DOWN", 
				"ROUND_HALF_EVEN", "ROUND_HALF_UP", "ROUND_UP", "ROUNDING",
				"ROWSET", "RR", "RS", "RULES", "RUN", 
				
				"SAMPLED", "SBCS", "SCANS", "SCRATCHPAD", "SECQTY", "SECURED", "SELECTIVITY",
				"SHARE", "SINGLE", "SKIP_ROWS", "SKIPROWS", "SNAPSHOT", "SOCKETBUFSIZE", 
				 "SPECIAL", "SPECIFICATION", "SPLIT", "SQL_CCFLAGS", "STANDARD",
				"STARTING", "STAY", "STOGROUP", "STORAGE", "STORES",
				"STRICTNUMERIC", "STRING_DELIMITER", "SUMMARY", "SYSDATE", "SYSPROC", "SYSTIMESTAMP",				

				"TAG", "TEMPORAL", "TIME_FORMAT", "TIMEDELIM", "TIMEEXTRAZEROS", "TIMEOUT", "TIMEROUNDNANOS", 
				"TIMESTAMPFORMAT", "TIMEZONE", 
				"TOKEN", "TRANSFERRATE",
				"TRIM_NULLS", "TRIMBLANKS", "TRUNCATE_STRING", "TRUNCSTRING", "TYPES",
				
				"UNCHECKED", "UNICODE", "UNSAMPLED", "UR", "URI", "USERID", "UTF8",
				
				"VALIDATED", "VALIDPROC", "VARGRAPHIC", "VARIABLE", "VCAT", "VOLUMES",
				
				"WAIT", "WEAK", "WHENEVER", "WLM", "WRKSTNNAME", 
				
				"XMLCAST", "XMLEXISTS", "XMLPARSE", "XMLSCHEMA",
				
				"YES",

				"LAST" 
				} )
				
				.ToArray();

			// The total must be exactly 965, which puts "LAST" at index 964. The exception is
			// thrown inside the static constructor, so the runtime reports it as a
			// TypeInitializationException, and every later use of Db2KeywordExt fails the same
			// way.
			if ( Values.Length != 965 )
				throw new InvalidOperationException( "Keyword enumeration is out of sync." );
		}
		
		/// <summary>
		/// Indexes Values directly with no range check, so a negative number or one of 965 or more
		/// throws IndexOutOfRangeException; for example, (Keyword)964 gives "LAST".
		/// </summary>
		public static String ToText( this Keyword keyword )
		{
			return Values[(int)keyword];
		}
	}
}

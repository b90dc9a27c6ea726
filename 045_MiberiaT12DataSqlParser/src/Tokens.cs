/*
 * Assigns an integer kind to each terminal symbol that the extended SQL dialect adds to the ANSI
 * SQL parser's tokens, by deriving from the base Tokens class and continuing its numbering. Two
 * separate runs are kept: most kinds chain one after another from the base class's
 * NEXT_TOKEN_KIND, and five more are counted upward from the base class's Extent. Each run ends by
 * hiding the matching base member with a new one, so a further derived token set can start where
 * this one stops. Every value is a static readonly field set during type initialization in
 * declaration order, so most fields depend on the field written just above them.
 */
using Miberia.AnsiSql.Parser;

namespace Miberia.T12Data.Sql.Parser
{
	/// <summary>
	/// Defines public access to unique integer values for each recognized terminal symbol,
	/// extending the token kinds of the ANSI SQL parser.
	/// </summary>
	public class Tokens : Miberia.AnsiSql.Parser.Tokens
	{
		#region Public static fields
		
		/// <summary>
		/// Starts the chain at the base class's NEXT_TOKEN_KIND itself, not one past it, because
		/// that base value is already the first kind the base leaves unused. Reading the base field
		/// here runs the base type's static initialization first, so its value is settled before
		/// this chain builds on it. If the base value were N, this field is N, _ABORTSESSION is N+1
		/// and _ACCOUNT is N+2.
		/// </summary>
		public static readonly int _ABORT = AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
		/// <summary>
		/// Every field in this chain is the field above plus one, so the kinds stay unique and
		/// without gaps only while each line refers to its immediate predecessor. Static field
		/// initializers run in textual order. A field that referred to one declared further down
		/// would read 0 at that moment and take a kind that collides with a low base value.
		/// </summary>
		public static readonly int _ABORTSESSION = _ABORT + 1;
		/// <summary>
		/// These kinds are static readonly rather than const, so they are computed at run time.
		/// They cannot serve as case labels in a switch statement, and a token's kind has to be
		/// compared against them with if tests or similar checks.
		/// </summary>
		public static readonly int _ACCOUNT = _ABORTSESSION + 1;
		public static readonly int _ACCORDING = _ACCOUNT + 1;
		public static readonly int _ALLDBQL = _ACCORDING + 1;
		public static readonly int _ALLOCATION = _ALLDBQL + 1;
		public static readonly int _ALLTDWM = _ALLOCATION + 1;
		public static readonly int _AMP = _ALLTDWM + 1;
		public static readonly int _AMPCOUNT = _AMP + 1;
		public static readonly int _ANCHOR = _AMPCOUNT + 1;
		public static readonly int _ANSIDATE = _ANCHOR + 1;
		public static readonly int _APPLNAME = _ANSIDATE + 1;
		public static readonly int _ASSIGNMENT = _APPLNAME + 1;
		public static readonly int _AUTO = _ASSIGNMENT + 1;
		public static readonly int _AUTOTEMP = _AUTO + 1;
		public static readonly int _AVE = _AUTOTEMP + 1;
		public static readonly int _AVERAGE = _AVE + 1;
		/// <summary>
		/// Kinds follow declaration order, not alphabetical order. _BOM sits after _AVERAGE and
		/// gets the next number, so a name's position in this list, not its spelling, fixes its
		/// value.
		/// </summary>
		public static readonly int _BOM = _AVERAGE + 1;
		public static readonly int _BLOCKCOMPRESSION = _BOM + 1;
		public static readonly int _BLOCKCOMPRESSIONALGORITHM = _BLOCKCOMPRESSION + 1;
		public static readonly int _BLOCKCOMPRESSIONLEVEL = _BLOCKCOMPRESSIONALGORITHM + 1;
		public static readonly int _BSON = _BLOCKCOMPRESSIONLEVEL + 1;
		public static readonly int _BT = _BSON + 1;
		public static readonly int _BUT = _BT + 1;
		public static readonly int _BYTE = _BUT + 1;
		public static readonly int _BYTES = _BYTE + 1;
		public static readonly int _CALENDAR = _BYTES + 1;
		public static readonly int _CALCMATRIX = _CALENDAR + 1;
		public static readonly int _CALCTYPE = _CALCMATRIX + 1;
		public static readonly int _CALLER = _CALCTYPE + 1;
		public static readonly int _CAPTURE = _CALLER + 1;
		public static readonly int _CASESPECIFIC = _CAPTURE + 1;
		public static readonly int _CD = _CASESPECIFIC + 1;
		public static readonly int _CHARSET_COLL = _CD + 1;
		public static readonly int _CASE_N = _CHARSET_COLL + 1;
		public static readonly int _CHECKPOINT = _CASE_N + 1;
		public static readonly int _CHECKSUM = _CHECKPOINT + 1;
		public static readonly int _CLIENT = _CHECKSUM + 1;
		public static readonly int _CM = _CLIENT + 1;
		public static readonly int _CNEExt = _CM + 1;
		public static readonly int _COLOCATE = _CNEExt + 1;
		public static readonly int _COMPRESS = _COLOCATE + 1;
		public static readonly int _CONDITION_IDENTIFIER = _COMPRESS + 1;
		public static readonly int _CONSUME = _CONDITION_IDENTIFIER + 1;
		public static readonly int _CONCURRENT = _CONSUME + 1;
		public static readonly int _CPP = _CONCURRENT + 1;
		public static readonly int _CPUTIME = _CPP + 1;
		public static readonly int _CPUTIMENORM = _CPUTIME + 1;
		public static readonly int _CREATOR = _CPUTIMENORM + 1;
		public static readonly int _CS = _CREATOR + 1;
		public static readonly int _CSUM = _CS + 1;
		public static readonly int _CT = _CSUM + 1;
		public static readonly int _CTCONTROL = _CT + 1;
		public static readonly int _CV = _CTCONTROL + 1;
		public static readonly int _D = _CV + 1;
		public static readonly int _DATABLOCKSIZE = _D + 1;
		public static readonly int _DATASET = _DATABLOCKSIZE + 1;
		public static readonly int _DATEFORM = _DATASET + 1;
		public static readonly int _DBA = _DATEFORM + 1;
		public static readonly int _DECOMPRESS = _DBA + 1;
		public static readonly int _DEL = _DECOMPRESS + 1;
		public static readonly int _DELETED = _DEL + 1;
		public static readonly int _DENIALS = _DELETED + 1;
		public static readonly int _DETAILED = _DENIALS + 1;
		public static readonly int _DIMENSION = _DETAILED + 1;
		public static readonly int _DOCUMENT = _DIMENSION + 1;
		public static readonly int _DOTKEYWORD = _DOCUMENT + 1;
		public static readonly int _DOWN = _DOTKEYWORD + 1;
		public static readonly int _DUAL = _DOWN + 1;
		public static readonly int _DUMP = _DUAL + 1;
		public static readonly int _E = _DUMP + 1;
		public static readonly int _EBCDIC = _E + 1;
		public static readonly int _ECHO = _EBCDIC + 1;
		public static readonly int _ELAPSEDSEC = _ECHO + 1;
		public static readonly int _ELAPSEDTIME = _ELAPSEDSEC + 1;
		public static readonly int _ENCODING = _ELAPSEDTIME + 1;
		public static readonly int _EQExt = _ENCODING + 1;
		public static readonly int _ERRORS = _EQExt + 1;
		public static readonly int _ET = _ERRORS + 1;
		public static readonly int _EXCL = _ET + 1;
		public static readonly int _EXCLUSIVE = _EXCL + 1;
		public static readonly int _EXPAND = _EXCLUSIVE + 1;
		public static readonly int _EXPLAIN = _EXPAND + 1;
		public static readonly int _EXPORTWIDTH = _EXPLAIN + 1;
		public static readonly int _EXPONENTIATE = _EXPORTWIDTH + 1;
		public static readonly int _FALLBACK = _EXPONENTIATE + 1;
		public static readonly int _FEATUREINFO = _FALLBACK + 1;
		public static readonly int _FLUSH = _FEATUREINFO + 1;
		public static readonly int _FORMATIN = _FLUSH + 1;
		public static readonly int _FORMATOUT = _FORMATIN + 1;
		public static readonly int _FREESPACE = _FORMATOUT + 1;
		public static readonly int _GEExt = _FREESPACE + 1;
		public static readonly int _GEOMETRYTOROWS = _GEExt + 1;
		public static readonly int _GLOP = _GEOMETRYTOROWS + 1;
		public static readonly int _GRAPHIC = _GLOP + 1;
		public static readonly int _GTExt = _GRAPHIC + 1;
		public static readonly int _HASHAMP = _GTExt + 1;
		public static readonly int _HASHBAKAMP = _HASHAMP + 1;
		public static readonly int _HEADER = _HASHBAKAMP + 1;
		public static readonly int _HELP = _HEADER + 1;
		public static readonly int _HOST = _HELP + 1;
		/// <summary>
		/// Inserting a new field anywhere in the chain shifts every later kind up by one. Any token
		/// number stored or written literally outside this class would then match a different
		/// symbol, so new kinds are least disruptive when added at the end, just before
		/// NEXT_TOKEN_KIND is computed.
		/// </summary>
		public static readonly int _INS = _HOST + 1;
		public static readonly int _INCONSISTENT = _INS + 1;
		public static readonly int _INDENT = _INCONSISTENT + 1;
		public static readonly int _INDEX_ANALYSIS = _INDENT + 1;
		public static readonly int _INTEGERDATE = _INDEX_ANALYSIS + 1;
		public static readonly int _IOCOUNT = _INTEGERDATE + 1;
		public static readonly int _ISO = _IOCOUNT + 1;
		public static readonly int _ISOLATED = _ISO + 1;
		public static readonly int _JAVA = _ISOLATED + 1;
		public static readonly int _JIS_COLL = _JAVA + 1;
		public static readonly int _JOURNAL = _JIS_COLL + 1;
		public static readonly int _JSON_AGG = _JOURNAL + 1;
		public static readonly int _JSON_COMPOSE = _JSON_AGG + 1;
		public static readonly int _JSON_KEYS = _JSON_COMPOSE + 1;
		public static readonly int _JSON_PUBLISH = _JSON_KEYS + 1;
		public static readonly int _JSON_SHRED_BATCH = _JSON_PUBLISH + 1;
		public static readonly int _JSON_SHRED_BATCH_U = _JSON_SHRED_BATCH + 1;
		public static readonly int _JSONGETVALUE = _JSON_SHRED_BATCH_U + 1;
		public static readonly int _KANJI1 = _JSONGETVALUE + 1;
		public static readonly int _KANJISJIS = _KANJI1 + 1;
		public static readonly int _KBYTES = _KANJISJIS + 1;
		public static readonly int _KILOBYTES = _KBYTES + 1;
		public static readonly int _KURTOSIS = _KILOBYTES + 1;
		public static readonly int _LATIN = _KURTOSIS + 1;
		public static readonly int _LEExt = _LATIN + 1;
		public static readonly int _LDIFF = _LEExt + 1;
		public static readonly int _LIST = _LDIFF + 1;
		public static readonly int _LOAD = _LIST + 1;
		public static readonly int _LOADING = _LOAD + 1;
		public static readonly int _LOCK = _LOADING + 1;
		public static readonly int _LOCKING = _LOCK + 1;
		public static readonly int _LOGGING = _LOCKING + 1;
		public static readonly int _LTExt = _LOGGING + 1;
		public static readonly int _MACRO = _LTExt + 1;
		public static readonly int _MANUAL = _MACRO + 1;
		public static readonly int _MAPPING = _MANUAL + 1;
		public static readonly int _MAVG = _MAPPING + 1;
		public static readonly int _MAXIMUM = _MAVG + 1;
		public static readonly int _MAXINTERVALS = _MAXIMUM + 1;
		public static readonly int _MAXVALUELENGTH = _MAXINTERVALS + 1;
		public static readonly int _MDIFF = _MAXVALUELENGTH + 1;
		public static readonly int _MEETS = _MDIFF + 1;
		public static readonly int _MERGEBLOCKRATIO = _MEETS + 1;
		public static readonly int _MINIMUM = _MERGEBLOCKRATIO + 1;
		public static readonly int _MLINREG = _MINIMUM + 1;
		public static readonly int _MODE = _MLINREG + 1;
		public static readonly int _MODIFIED = _MODE + 1;
		public static readonly int _MONITOR = _MODIFIED + 1;
		public static readonly int _MONRESOURCE = _MONITOR + 1;
		public static readonly int _MONSESSION = _MONRESOURCE + 1;
		public static readonly int _MSUM = _MONSESSION + 1;
		public static readonly int _MULTINATIONAL = _MSUM + 1;
		public static readonly int _MULTIPLE = _MULTINATIONAL + 1;
		public static readonly int _NAMED = _MULTIPLE + 1;
		public static readonly int _NAMESPACE = _NAMED + 1;
		public static readonly int _NEExt = _NAMESPACE + 1;
		public static readonly int _NEW_TABLE = _NEExt + 1;
		public static readonly int _NIL = _NEW_TABLE + 1;
		public static readonly int _NONSEQUENCED = _NIL + 1;
		public static readonly int _NONTEMPORAL = _NONSEQUENCED + 1;
		public static readonly int _NOTATION = _NONTEMPORAL + 1;
		public static readonly int _NOTEQExt = _NOTATION + 1;
		public static readonly int _NOWAIT = _NOTEQExt + 1;
		public static readonly int _NULL_HANDLING = _NOWAIT + 1;
		public static readonly int _OBJECTS = _NULL_HANDLING + 1;
		public static readonly int _OLD_NEW_TABLE = _OBJECTS + 1;
		public static readonly int _OLD_TABLE = _OLD_NEW_TABLE + 1;
		public static readonly int _OVERRIDE = _OLD_TABLE + 1;
		public static readonly int _P_INTERSECT = _OVERRIDE + 1;
		public static readonly int _PATHPATTERN = _P_INTERSECT + 1;
		public static readonly int _PARAMINFO = _PATHPATTERN + 1;
		public static readonly int _PARTITIONED = _PARAMINFO + 1;
		public static readonly int _PASSWORD = _PARTITIONED + 1;
		public static readonly int _PHASE = _PASSWORD + 1;
		public static readonly int _PERMANENT = _PHASE + 1;
		/// <summary>
		/// _PERM follows _PERMANENT, so its kind is _PERMANENT + 1. The two are distinct kinds, and
		/// nothing in this class makes either one an alias of the other.
		/// </summary>
		public static readonly int _PERM = _PERMANENT + 1;
		public static readonly int _PRINT = _PERM + 1;
		public static readonly int _PROTECTION = _PRINT + 1;
		public static readonly int _QUANTILE = _PROTECTION + 1;
		public static readonly int _QUERY_BAND = _QUANTILE + 1;
		public static readonly int _RANDOMIZED = _QUERY_BAND + 1;
		public static readonly int _RANGE_N = _RANDOMIZED + 1;
		public static readonly int _RATE = _RANGE_N + 1;
		public static readonly int _RDIFF = _RATE + 1;
		public static readonly int _RELEASE = _RDIFF + 1;
		public static readonly int _REPLACEMENT = _RELEASE + 1;
		public static readonly int _REQUEST = _REPLACEMENT + 1;
		public static readonly int _RESET = _REQUEST + 1;
		public static readonly int _RESIGNAL = _RESET + 1;
		public static readonly int _RESTORE = _RESIGNAL + 1;
		public static readonly int _RLS = _RESTORE + 1;
		public static readonly int _ROLLFORWARD = _RLS + 1;
		public static readonly int _ROOT = _ROLLFORWARD + 1;
		public static readonly int _ROWFORMAT = _ROOT + 1;
		public static readonly int _RU = _ROWFORMAT + 1;
		public static readonly int _SCANPCT = _RU + 1;
		public static readonly int _SAMPLE = _SCANPCT + 1;
		public static readonly int _SAMPLEID = _SAMPLE + 1;
		public static readonly int _SEL = _SAMPLEID + 1;
		public static readonly int _SEQUENCED = _SEL + 1;
		public static readonly int _SETRESRATE = _SEQUENCED + 1;
		public static readonly int _SETSESSRATE = _SETRESRATE + 1;
		public static readonly int _SINGLE = _SETSESSRATE + 1;
		public static readonly int _SHARE = _SINGLE + 1;
		public static readonly int _SKEW = _SHARE + 1;
		public static readonly int _SPARSE = _SKEW + 1;
		public static readonly int _SPOOL = _SPARSE + 1;
		public static readonly int _SQLEXCEPTION = _SPOOL + 1;
		public static readonly int _SQLTABLE = _SQLEXCEPTION + 1;
		public static readonly int _SQLTEXT = _SQLTABLE + 1;
		public static readonly int _SQLWARNING = _SQLTEXT + 1;
		public static readonly int _SS = _SQLWARNING + 1;
		public static readonly int _SR = _SS + 1;
		public static readonly int _STARTUP = _SR + 1;
		public static readonly int _STAT = _STARTUP + 1;
		public static readonly int _STATS = _STAT + 1;
		public static readonly int _STATSUSAGE = _STATS + 1;
		public static readonly int _STATUSAGE = _STATSUSAGE + 1;
		public static readonly int _STEPINFO = _STATUSAGE + 1;
		public static readonly int _STRIP = _STEPINFO + 1;
		public static readonly int _STRIP_ENCLOSING_CHAR = _STRIP + 1;
		public static readonly int _STRIP_EXTERIOR_SPACES = _STRIP_ENCLOSING_CHAR + 1;
		public static readonly int _STRTOK_SPLIT_TO_TABLE = _STRIP_EXTERIOR_SPACES + 1;
		public static readonly int _STORAGE = _STRTOK_SPLIT_TO_TABLE + 1;
		public static readonly int _STOREDAS = _STORAGE + 1;
		public static readonly int _ST_GEOMETRY = _STOREDAS + 1;
		public static readonly int _SUBSTR = _ST_GEOMETRY + 1;
		public static readonly int _SUMMARY = _SUBSTR + 1;
		public static readonly int _SYSTEM_DEFINED = _SUMMARY + 1;
		public static readonly int _SYSTEMTIME = _SYSTEM_DEFINED + 1;
		public static readonly int _SYSUDTLIB = _SYSTEMTIME + 1;
		public static readonly int _T12CONCAT = _SYSUDTLIB + 1;
		public static readonly int _TABLE_FORMAT = _T12CONCAT + 1;
		public static readonly int _TERADATA = _TABLE_FORMAT + 1;
		public static readonly int _TD_GENERAL = _TERADATA + 1;
		/// <summary>
		/// Static fields declared on the base Tokens class are also reachable through this class
		/// name. Code that names this Tokens class can reach both the ANSI kinds and these
		/// additions from one place, as long as the names do not clash with the two hidden members
		/// below.
		/// </summary>
		public static readonly int _TD_SYSFNLIB = _TD_GENERAL + 1;
		public static readonly int _TD_SYSLIB = _TD_SYSFNLIB + 1;
		public static readonly int _THRESHOLD = _TD_SYSLIB + 1;
		public static readonly int _THROUGH = _THRESHOLD + 1;
		public static readonly int _TIMECOLUMN = _THROUGH + 1;
		public static readonly int _TIMEDATEWZCONTROL = _TIMECOLUMN + 1;
		public static readonly int _TITLE = _TIMEDATEWZCONTROL + 1;
		public static readonly int _TOP = _TITLE + 1;
		public static readonly int _TRACE = _TOP + 1;
		public static readonly int _TRANSLATE_CHK = _TRACE + 1;
		public static readonly int _TRANSACTIONTIME = _TRANSLATE_CHK + 1;
		public static readonly int _TRYCAST = _TRANSACTIONTIME + 1;
		public static readonly int _TDWMEVENT = _TRYCAST + 1;
		public static readonly int _TDWMEXCEPTION = _TDWMEVENT + 1;
		public static readonly int _TDWMHISTORY = _TDWMEXCEPTION + 1;
		public static readonly int _UBJSON = _TDWMHISTORY + 1;
		public static readonly int _UC = _UBJSON + 1;
		public static readonly int _UDT = _UC + 1;
		public static readonly int _UDTMETHOD = _UDT + 1;
		public static readonly int _UDTTYPE = _UDTMETHOD + 1;
		public static readonly int _UDTUSAGE = _UDTTYPE + 1;
		public static readonly int _UNICODE = _UDTUSAGE + 1;
		public static readonly int _UNTIL_CHANGED = _UNICODE + 1;
		public static readonly int _UNTIL_CLOSED = _UNTIL_CHANGED + 1;
		public static readonly int _UPD = _UNTIL_CLOSED + 1;
		public static readonly int _UPPERCASE = _UPD + 1;
		public static readonly int _USECOUNT = _UPPERCASE + 1;
		public static readonly int _UTILITYINFO = _USECOUNT + 1;
		public static readonly int _U_LATIN = _UTILITYINFO + 1;
		public static readonly int _U_UNICODE = _U_LATIN + 1;
		public static readonly int _U_KANJISJIS = _U_UNICODE + 1;
		public static readonly int _U_GRAPHIC = _U_KANJISJIS + 1;
		public static readonly int _VALIDTIME = _U_GRAPHIC + 1;
		public static readonly int _VARDATE = _VALIDTIME + 1;
		public static readonly int _VARGRAPHIC = _VARDATE + 1;
		public static readonly int _VERBOSE = _VARGRAPHIC + 1;
		public static readonly int _WHITESPACE = _VERBOSE + 1;
		public static readonly int _WORKLOAD = _WHITESPACE + 1;
		public static readonly int _X = _WORKLOAD + 1;
		public static readonly int _XB = _X + 1;
		public static readonly int _XBF = _XB + 1;
		public static readonly int _XBV = _XBF + 1;
		public static readonly int _XC = _XBV + 1;
		public static readonly int _XCF = _XC + 1;
		public static readonly int _XCV = _XCF + 1;
		public static readonly int _XI = _XCV + 1;
		public static readonly int _XI1 = _XI + 1;
		public static readonly int _XI2 = _XI1 + 1;
		public static readonly int _XI4 = _XI2 + 1;
		public static readonly int _XI8 = _XI4 + 1;
		public static readonly int _XMLAGG = _XI8 + 1;
		public static readonly int _XMLATTRIBUTES = _XMLAGG + 1;
		public static readonly int _XMLCOMMENT = _XMLATTRIBUTES + 1;
		public static readonly int _XMLCONCAT = _XMLCOMMENT + 1;
		public static readonly int _XMLDECLARATION = _XMLCONCAT + 1;
		public static readonly int _XMLDOCUMENT = _XMLDECLARATION + 1;
		public static readonly int _XMLELEMENT = _XMLDOCUMENT + 1;
		public static readonly int _XMLFOREST = _XMLELEMENT + 1;
		public static readonly int _XMLPARSE = _XMLFOREST + 1;
		public static readonly int _XMLPI = _XMLPARSE + 1;
		public static readonly int _XMLPLAN = _XMLPI + 1;
		public static readonly int _XMLSCHEMA = _XMLPLAN + 1;
		public static readonly int _XMLSERIALIZE = _XMLSCHEMA + 1;
		public static readonly int _XMLTEXT = _XMLSERIALIZE + 1;
		public static readonly int _XMLTYPE = _XMLTEXT + 1;
		public static readonly int _XMLVALIDATE = _XMLTYPE + 1;
		/// <summary>
		/// Last kind of the main chain. The chain from _ABORT through here holds 303 fields, so
		/// with a base NEXT_TOKEN_KIND of N this field lands at N+302.
		/// </summary>
		public static readonly int _CHARSETSUFFIXEDSTRING = _XMLVALIDATE + 1;
		/// <summary>
		/// Hides the base NEXT_TOKEN_KIND with the first value this chain leaves unused, N+303 for
		/// a base value of N. A class built on this one can then start its own chain here, the way
		/// this chain started from the base. Static fields cannot be overridden, so code that reads
		/// NEXT_TOKEN_KIND through the base class name still gets N. Which value a caller sees
		/// depends only on the class name it writes.
		/// </summary>
		public new static readonly int NEXT_TOKEN_KIND = _CHARSETSUFFIXEDSTRING + 1;
		/// <summary>
		/// Begins a second run counted from the base class's Extent rather than from
		/// NEXT_TOKEN_KIND, starting one above it. With a base Extent of E this kind is E+1. Each
		/// kind in this run is a fixed offset from the base Extent, so reordering these lines does
		/// not change their values, but editing an offset does.
		/// </summary>
		public static readonly int _TRIPLEQUOTEDIDENTIFIER = AnsiSql.Parser.Tokens.Extent + 1;
		/// <summary>
		/// With a base Extent of E this kind is E+2. Two fields in this run given the same offset
		/// would share a kind and become indistinguishable to any comparison against them.
		/// </summary>
		public static readonly int _HEXADECIMALIDENTIFIER = AnsiSql.Parser.Tokens.Extent + 2;
		public static readonly int _DOLLARBRACEIDENTIFIER = AnsiSql.Parser.Tokens.Extent + 3;
		/// <summary>
		/// _STRINGN is E+4 and _ATIDENT on the next line is E+5, the largest offset in this run.
		/// The hidden Extent below repeats that largest offset.
		/// </summary>
		public static readonly int _STRINGN = AnsiSql.Parser.Tokens.Extent + 4;
		public static readonly int _ATIDENT = AnsiSql.Parser.Tokens.Extent + 5;
		/// <summary>
		/// Hides the base Extent with E+5, the same number as _ATIDENT. Here Extent marks the
		/// highest kind used in this run, not the next free one as NEXT_TOKEN_KIND does. That
		/// matches how this run itself began at the base Extent plus one, so a class deriving from
		/// this one would continue at this Extent plus one. Adding another kind to the run means
		/// giving it offset 6 and raising this value to the base Extent plus 6 as well. Otherwise
		/// the new kind would fall above Extent, where a further derived class could reuse it.
		/// </summary>
		public new static readonly int Extent = AnsiSql.Parser.Tokens.Extent + 5;
		#endregion
	}
}

#pragma warning disable 109, 114, 219, 429, 168, 162

namespace Miberia.DB2.Sql.Parser {
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;


/// <summary>
/// The extra kinds NextTokenImpl returns are numbered upward from
/// Miberia.AnsiSql.Parser.Tokens.Extent, as Extent+1 through Extent+7, so a change in the base
/// class's Extent shifts every one of them.
/// </summary>
public class Scanner : Miberia.AnsiSql.Parser.Scanner {
	private const char EOL = '\n';
	/// <summary>
	/// Kind reported for end of input in case -1 of NextTokenImpl.
	/// </summary>
	private const int eofSym = 0; /* pdt */
	/// <summary>
	/// One past the highest kind this scanner emits, which is Extent+7; noSym has the same value.
	/// </summary>
	private static readonly int maxT = Miberia.AnsiSql.Parser.Tokens.Extent + 8;
	private static readonly int noSym = Miberia.AnsiSql.Parser.Tokens.Extent + 8;


    /// <summary>
    /// Merged keyword table, built once by InitLiterals and then assigned by reference to each
    /// instance's literalKinds. It is separate from the base class's static field of the same name,
    /// which InitLiterals reads as its starting point.
    /// </summary>
    protected static ImmutableDictionary<string, int> literalKinds0;


    /// <summary>
    /// Fills the builder that InitLiterals passes in, which starts as a copy of the base class's
    /// static table. The base override runs first, then each DB2 keyword is added with its kind.
    /// </summary>
    protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds) {
        // Builder.Add throws ArgumentException for a key already present, so each key below must
        // be absent from the builder after this call. A keyword cannot be remapped by adding it a
        // second time here.
        base.SetupLiterals(literalKinds);
        // Keys are stored exactly as written, in uppercase. Values come from the unqualified
        // Tokens class, except for the few lines below that name the ANSI SQL Tokens class
        // explicitly.
        literalKinds.Add("ACCORDING", Tokens._ACCORDING);
        literalKinds.Add("ACCTNG", Tokens._ACCTNG);
        literalKinds.Add("ACTIVATE", Tokens._ACTIVATE);
        literalKinds.Add("ADAPTIVE", Tokens._ADAPTIVE);
        literalKinds.Add("AGE", Tokens._AGE);
        literalKinds.Add("ALLOW", Tokens._ALLOW);
        literalKinds.Add("ALTERAND", Tokens._ALTERAND);
        literalKinds.Add("ANALYZE_TABLE", Tokens._ANALYZE_TABLE);
        literalKinds.Add("ANCHOR", Tokens._ANCHOR);
        literalKinds.Add("APPEND", Tokens._APPEND);
        literalKinds.Add("APPLNAME", Tokens._APPLNAME);
        literalKinds.Add("ARRAY_EXISTS", Tokens._ARRAY_EXISTS);
        literalKinds.Add("ASSOCIATE", Tokens._ASSOCIATE);
        literalKinds.Add("ASUTIME", Tokens._ASUTIME);
        literalKinds.Add("ASYNCHRONY", Tokens._ASYNCHRONY);
        literalKinds.Add("AUDIT", Tokens._AUDIT);
        literalKinds.Add("AUTOMATIC", Tokens._AUTOMATIC);
        literalKinds.Add("AUTONOMUS", Tokens._AUTONOMUS);
        literalKinds.Add("AUTORESIZE", Tokens._AUTORESIZE);
        literalKinds.Add("AUX", Tokens._AUX);
        literalKinds.Add("AUXILIARY", Tokens._AUXILIARY);
        literalKinds.Add("BLANK", Tokens._BLANK);
        literalKinds.Add("BLOCKINSERT", Tokens._BLOCKINSERT);
        literalKinds.Add("BOOLEAN_STYLE", Tokens._BOOLEAN_STYLE);
        literalKinds.Add("BOOLSTYLE", Tokens._BOOLSTYLE);
        literalKinds.Add("BSON", Tokens._BSON);
        literalKinds.Add("BUFFERPOOL", Tokens._BUFFERPOOL);
        literalKinds.Add("CACHING", Tokens._CACHING);
        literalKinds.Add("CALLER", Tokens._CALLER);
        literalKinds.Add("CAPTURE", Tokens._CAPTURE);
        literalKinds.Add("CARDINALITY", Tokens._CARDINALITY);
        literalKinds.Add("CCSID", Tokens._CCSID);
        literalKinds.Add("CHANGE", Tokens._CHANGE);
        literalKinds.Add("CHANGED", Tokens._CHANGED);
        literalKinds.Add("CHANGES", Tokens._CHANGES);
        literalKinds.Add("CLIENT_ACCTNG", Tokens._CLIENT_ACCTNG);
        literalKinds.Add("CLIENT_APPLNAME", Tokens._CLIENT_APPLNAME);
        literalKinds.Add("CLIENT_USERID", Tokens._CLIENT_USERID);
        literalKinds.Add("CLIENT_WRKSTNNAME", Tokens._CLIENT_WRKSTNNAME);
        literalKinds.Add("CLIENT", Tokens._CLIENT);
        literalKinds.Add("CODEUNITS16", Tokens._CODEUNITS16);
        literalKinds.Add("CODEUNITS32", Tokens._CODEUNITS32);
        literalKinds.Add("COLLECTION", Tokens._COLLECTION);
        literalKinds.Add("COLLID", Tokens._COLLID);
        literalKinds.Add("COLUMN_DELIMITER", Tokens._COLUMN_DELIMITER);
        literalKinds.Add("COLUMN_NAMES", Tokens._COLUMN_NAMES);
        literalKinds.Add("COMPACT", Tokens._COMPACT);
        literalKinds.Add("COMPARISONS", Tokens._COMPARISONS);
        literalKinds.Add("COMPRESS", Tokens._COMPRESS);
        // The key and the constant name differ here, CONCAT to _CONCAT_KEYWORD, as they do for
        // LEVEL2 to _LEVELTWO and PLUS to _PLUS_. The key string is what the table is looked up
        // by, so renaming the constant does not change the keyword.
        literalKinds.Add("CONCAT", Tokens._CONCAT_KEYWORD);
        literalKinds.Add("CONSTANT", Tokens._CONSTANT);
        literalKinds.Add("CONTROL", Tokens._CONTROL);
        literalKinds.Add("CRINSTRING", Tokens._CRINSTRING);
        literalKinds.Add("CS", Tokens._CS);
        literalKinds.Add("CTRLCHARS", Tokens._CTRLCHARS);
        literalKinds.Add("CURRENT_LC_CTYPE", Tokens._CURRENT_LC_CTYPE);
        literalKinds.Add("CURRENT_SERVER", Tokens._CURRENT_SERVER);
        literalKinds.Add("CURRENT_TIMEZONE", Tokens._CURRENT_TIMEZONE);
        literalKinds.Add("CURRVAL", Tokens._CURRVAL);
        literalKinds.Add("DATAOBJECT", Tokens._DATAOBJECT);
        literalKinds.Add("DATE_FORMAT", Tokens._DATE_FORMAT);
        literalKinds.Add("DATEDELIM", Tokens._DATEDELIM);
        literalKinds.Add("DATESTYLE", Tokens._DATESTYLE);
        literalKinds.Add("DATETIMEDELIM", Tokens._DATETIMEDELIM);
        literalKinds.Add("DB2_RETURN_STATUS", Tokens._DB2_RETURN_STATUS);
        literalKinds.Add("DB2_SQL_NESTING_LEVEL", Tokens._DB2_SQL_NESTING_LEVEL);
        literalKinds.Add("DB2_TOKEN_STRING", Tokens._DB2_TOKEN_STRING);
        literalKinds.Add("DB2SECURITYLABEL", Tokens._DB2SECURITYLABEL);
        literalKinds.Add("DB2SQL", Tokens._DB2SQL);
        literalKinds.Add("DBCLOB", Tokens._DBCLOB);
        literalKinds.Add("DBCS_GRAPHIC", Tokens._DBCS_GRAPHIC);
        literalKinds.Add("DBINFO", Tokens._DBINFO);
        literalKinds.Add("DBPARTITIONNUM", Tokens._DBPARTITIONNUM);
        literalKinds.Add("DBPARTITIONNUMS", Tokens._DBPARTITIONNUMS);
        literalKinds.Add("DEACTIVATE", Tokens._DEACTIVATE);
        literalKinds.Add("DECIMAL_CHARACTER", Tokens._DECIMAL_CHARACTER);
        literalKinds.Add("DECIMALDELIM", Tokens._DECIMALDELIM);
        literalKinds.Add("DECPLUSBLANK", Tokens._DECPLUSBLANK);
        literalKinds.Add("DEFER", Tokens._DEFER);
        literalKinds.Add("DEFINE", Tokens._DEFINE);
        literalKinds.Add("DEGREE", Tokens._DEGREE);
        literalKinds.Add("DELIMITER", Tokens._DELIMITER);
        literalKinds.Add("DETAILED", Tokens._DETAILED);
        literalKinds.Add("DETERMINED", Tokens._DETERMINED);
        literalKinds.Add("DEVICE", Tokens._DEVICE);
        literalKinds.Add("DIMENSIONS", Tokens._DIMENSIONS);
        // DISABLE takes its kind from the ANSI SQL Tokens class explicitly. So do ENABLE, HOURS,
        // ITERATE, LEAVE, MINUTES, MONTHS, SECONDS and YEARS, so these keywords carry the base
        // dialect's kind values rather than values from the unqualified Tokens.
        literalKinds.Add("DISABLE", Miberia.AnsiSql.Parser.Tokens._DISABLE);
        literalKinds.Add("DISALLOW", Tokens._DISALLOW);
        literalKinds.Add("DISTRIBUTION", Tokens._DISTRIBUTION);
        literalKinds.Add("DISTRIBUTE", Tokens._DISTRIBUTE);
        literalKinds.Add("DOCUMENT", Tokens._DOCUMENT);
        literalKinds.Add("DROPPED", Tokens._DROPPED);
        literalKinds.Add("DSSIZE", Tokens._DSSIZE);
        literalKinds.Add("EBCDIC", Tokens._EBCDIC);
        literalKinds.Add("EDITPROC", Tokens._EDITPROC);
        literalKinds.Add("ENABLE", Miberia.AnsiSql.Parser.Tokens._ENABLE);
        literalKinds.Add("ENCODING", Tokens._ENCODING);
        literalKinds.Add("ENCRYPTION", Tokens._ENCRYPTION);
        literalKinds.Add("ENDING", Tokens._ENDING);
        literalKinds.Add("ERASE", Tokens._ERASE);
        literalKinds.Add("EXACT", Tokens._EXACT);
        literalKinds.Add("EXCLUSIVE", Tokens._EXCLUSIVE);
        literalKinds.Add("EXPLAIN", Tokens._EXPLAIN);
        literalKinds.Add("EXTEND", Tokens._EXTEND);
        literalKinds.Add("EXTENSION", Tokens._EXTENSION);
        literalKinds.Add("EXTENTSIZE", Tokens._EXTENTSIZE);
        literalKinds.Add("FEDERATED_TOOL", Tokens._FEDERATED_TOOL);
        literalKinds.Add("FEDERATED", Tokens._FEDERATED);
        literalKinds.Add("FENCED", Tokens._FENCED);
        literalKinds.Add("FIELDPROC", Tokens._FIELDPROC);
        literalKinds.Add("FILE_FORMAT", Tokens._FILE_FORMAT);
        literalKinds.Add("FILENAME", Tokens._FILENAME);
        literalKinds.Add("FILLRECORD", Tokens._FILLRECORD);
        literalKinds.Add("FIXED", Tokens._FIXED);
        literalKinds.Add("FREE", Tokens._FREE);
        literalKinds.Add("FREEPAGE", Tokens._FREEPAGE);
        // Single-letter keys such as G and K are in the table too, so a lone G or K gets a keyword
        // kind wherever this table is consulted.
        literalKinds.Add("G", Tokens._G);
        literalKinds.Add("GBPCACHE", Tokens._GBPCACHE);
        literalKinds.Add("GO", Tokens._GO);
        literalKinds.Add("GRAPHIC", Tokens._GRAPHIC);
        literalKinds.Add("GZIP", Tokens._GZIP);
        literalKinds.Add("HASHING", Tokens._HASHING);
        literalKinds.Add("HIDDEN", Tokens._HIDDEN);
        literalKinds.Add("HIGH", Tokens._HIGH);
        literalKinds.Add("HISTORY", Tokens._HISTORY);
        literalKinds.Add("HOURS", Miberia.AnsiSql.Parser.Tokens._HOURS);
        literalKinds.Add("ID", Tokens._ID);
        literalKinds.Add("IGNOREZERO", Tokens._IGNOREZERO);
        literalKinds.Add("IMPLEMENTATION", Tokens._IMPLEMENTATION);
        literalKinds.Add("IMPLICIT", Tokens._IMPLICIT);
        literalKinds.Add("IMPLICITLY", Tokens._IMPLICITLY);
        literalKinds.Add("INCLUDEHEADER", Tokens._INCLUDEHEADER);
        literalKinds.Add("INCLUDEHIDDEN", Tokens._INCLUDEHIDDEN);
        literalKinds.Add("INCLUSIVE", Tokens._INCLUSIVE);
        literalKinds.Add("INCREASESIZE", Tokens._INCREASESIZE);
        literalKinds.Add("INDEXES", Tokens._INDEXES);
        literalKinds.Add("INHERIT", Tokens._INHERIT);
        literalKinds.Add("INITIALSIZE", Tokens._INITIALSIZE);
        literalKinds.Add("INTERNAL", Tokens._INTERNAL);
        literalKinds.Add("ISOBID", Tokens._ISOBID);
        literalKinds.Add("ITERATE", Miberia.AnsiSql.Parser.Tokens._ITERATE);
        literalKinds.Add("JAR", Tokens._JAR);
        literalKinds.Add("JSON_EXISTS", Tokens._JSON_EXISTS);
        literalKinds.Add("K", Tokens._K);
        literalKinds.Add("LABEL", Tokens._LABEL);
        literalKinds.Add("LATIN9", Tokens._LATIN9);
        literalKinds.Add("LC_CTYPE", Tokens._LC_CTYPE);
        literalKinds.Add("LC_MESSAGES", Tokens._LC_MESSAGES);
        literalKinds.Add("LC_TIME", Tokens._LC_TIME);
        literalKinds.Add("LEAVE", Miberia.AnsiSql.Parser.Tokens._LEAVE);
        literalKinds.Add("LEVEL2", Tokens._LEVELTWO);
        literalKinds.Add("LFINSTRING", Tokens._LFINSTRING);
        literalKinds.Add("LOCALE", Tokens._LOCALE);
        literalKinds.Add("LOCATORS", Tokens._LOCATORS);
        literalKinds.Add("LOCK", Tokens._LOCK);
        literalKinds.Add("LOCKED", Tokens._LOCKED);
        literalKinds.Add("LOCKMAX", Tokens._LOCKMAX);
        literalKinds.Add("LOCKS", Tokens._LOCKS);
        literalKinds.Add("LOCKSIZE", Tokens._LOCKSIZE);
        literalKinds.Add("LOGGED", Tokens._LOGGED);
        literalKinds.Add("LONGVAR", Tokens._LONGVAR);
        literalKinds.Add("LOW", Tokens._LOW);
        literalKinds.Add("LZ4", Tokens._LZ4);
        literalKinds.Add("MAINTAINED", Tokens._MAINTAINED);
        literalKinds.Add("MANAGED", Tokens._MANAGED);
        literalKinds.Add("MATCHING", Tokens._MATCHING);
        literalKinds.Add("MAX_ERRORS", Tokens._MAX_ERRORS);
        literalKinds.Add("MAX_ROWS", Tokens._MAX_ROWS);
        literalKinds.Add("MAXERRORS", Tokens._MAXERRORS);
        literalKinds.Add("MAXROWS", Tokens._MAXROWS);
        literalKinds.Add("MAXSIZE", Tokens._MAXSIZE);
        literalKinds.Add("MDC", Tokens._MDC);
        literalKinds.Add("MERIDIANDELIM", Tokens._MERIDIANDELIM);
        literalKinds.Add("MINPCTUSED", Tokens._MINPCTUSED);
        literalKinds.Add("MINUTEMINUTES", Tokens._MINUTEMINUTES);
        literalKinds.Add("MINUTES", Miberia.AnsiSql.Parser.Tokens._MINUTES);
        literalKinds.Add("MISSING", Tokens._MISSING);
        literalKinds.Add("MIXED", Tokens._MIXED);
        literalKinds.Add("MODE", Tokens._MODE);
        literalKinds.Add("MONTHS", Miberia.AnsiSql.Parser.Tokens._MONTHS);
        literalKinds.Add("MOVEMENT", Tokens._MOVEMENT);
        literalKinds.Add("MULTIPLIER", Tokens._MULTIPLIER);
        literalKinds.Add("NAMESPACE", Tokens._NAMESPACE);
        literalKinds.Add("NEXTVAL", Tokens._NEXTVAL);
        literalKinds.Add("NICKNAME", Tokens._NICKNAME);
        literalKinds.Add("NOLOG", Tokens._NOLOG);
        literalKinds.Add("NOWAIT", Tokens._NOWAIT);
        literalKinds.Add("NULL_VALUE", Tokens._NULL_VALUE);
        literalKinds.Add("NULLVALUE", Tokens._NULLVALUE);
        literalKinds.Add("NUM", Tokens._NUM);
        literalKinds.Add("NUMPARTS", Tokens._NUMPARTS);
        literalKinds.Add("OBID", Tokens._OBID);
        literalKinds.Add("OPTIMIZATION", Tokens._OPTIMIZATION);
        literalKinds.Add("OPTIMIZE", Tokens._OPTIMIZE);
        literalKinds.Add("OPTIONS", Tokens._OPTIONS);
        literalKinds.Add("ORGANIZATION", Tokens._ORGANIZATION);
        literalKinds.Add("ORGANIZE", Tokens._ORGANIZE);
        literalKinds.Add("OUTCOME", Tokens._OUTCOME);
        literalKinds.Add("OVERHEAD", Tokens._OVERHEAD);
        literalKinds.Add("PACKAGE", Tokens._PACKAGE);
        literalKinds.Add("PADDED", Tokens._PADDED);
        literalKinds.Add("PAGE", Tokens._PAGE);
        literalKinds.Add("PAGESIZE", Tokens._PAGESIZE);
        literalKinds.Add("PART", Tokens._PART);
        literalKinds.Add("PARTITIONED", Tokens._PARTITIONED);
        literalKinds.Add("PARTITIONING", Tokens._PARTITIONING);
        literalKinds.Add("PCTFREE", Tokens._PCTFREE);
        literalKinds.Add("PIECESIZE", Tokens._PIECESIZE);
        literalKinds.Add("PLAN", Tokens._PLAN);
        literalKinds.Add("PLUS", Tokens._PLUS_);
        literalKinds.Add("PORTION", Tokens._PORTION);
        literalKinds.Add("PREDICATES", Tokens._PREDICATES);
        literalKinds.Add("PREFETCHSIZE", Tokens._PREFETCHSIZE);
        literalKinds.Add("PREVIOUS", Tokens._PREVIOUS);
        literalKinds.Add("PREVVAL", Tokens._PREVVAL);
        literalKinds.Add("PRIQTY", Tokens._PRIQTY);
        literalKinds.Add("PROGRAM", Tokens._PROGRAM);
        literalKinds.Add("PROPAGATE", Tokens._PROPAGATE);
        literalKinds.Add("PSID", Tokens._PSID);
        literalKinds.Add("QUERYNO", Tokens._QUERYNO);
        literalKinds.Add("QUOTEDNULL", Tokens._QUOTEDNULL);
        literalKinds.Add("QUOTEDVALUE", Tokens._QUOTEDVALUE);
        literalKinds.Add("RANDOM", Tokens._RANDOM);
        literalKinds.Add("RECORD_DELIMITER", Tokens._RECORD_DELIMITER);
        literalKinds.Add("RECORDDELIM", Tokens._RECORDDELIM);
        literalKinds.Add("RECOVERY", Tokens._RECOVERY);
        literalKinds.Add("REGISTERS", Tokens._REGISTERS);
        literalKinds.Add("REGULAR", Tokens._REGULAR);
        literalKinds.Add("RELEASE", Tokens._RELEASE);
        literalKinds.Add("REMOTESOURCE", Tokens._REMOTESOURCE);
        literalKinds.Add("REPLICATED", Tokens._REPLICATED);
        literalKinds.Add("REQUIRE", Tokens._REQUIRE);
        literalKinds.Add("REPLICATION", Tokens._REPLICATION);
        literalKinds.Add("REQUEST", Tokens._REQUEST);
        literalKinds.Add("REQUIREQUOTES", Tokens._REQUIREQUOTES);
        literalKinds.Add("RESULT_SET_LOCATOR", Tokens._RESULT_SET_LOCATOR);
        literalKinds.Add("ROLLOUT", Tokens._ROLLOUT);
        literalKinds.Add("ROUND_CEILING", Tokens._ROUND_CEILING);
        literalKinds.Add("ROUND_DOWN", Tokens._ROUND_DOWN);
        literalKinds.Add("ROUND_FLOOR", Tokens._ROUND_FLOOR);
        literalKinds.Add("ROUND_HALF_DOWN", Tokens._ROUND_HALF_DOWN);
        literalKinds.Add("ROUND_HALF_EVEN", Tokens._ROUND_HALF_EVEN);
        literalKinds.Add("ROUND_HALF_UP", Tokens._ROUND_HALF_UP);
        literalKinds.Add("ROUND_UP", Tokens._ROUND_UP);
        literalKinds.Add("ROUNDING", Tokens._ROUNDING);
        literalKinds.Add("ROWSET", Tokens._ROWSET);
        literalKinds.Add("RR", Tokens._RR);
        literalKinds.Add("RS", Tokens._RS);
        literalKinds.Add("RULES", Tokens._RULES);
        literalKinds.Add("RUN", Tokens._RUN);
        literalKinds.Add("SAMPLED", Tokens._SAMPLED);
        literalKinds.Add("SBCS", Tokens._SBCS);
        literalKinds.Add("SCANS", Tokens._SCANS);
        literalKinds.Add("SCRATCHPAD", Tokens._SCRATCHPAD);
        literalKinds.Add("SECONDS", Miberia.AnsiSql.Parser.Tokens._SECONDS);
        literalKinds.Add("SECQTY", Tokens._SECQTY);
        literalKinds.Add("SECURED", Tokens._SECURED);
        literalKinds.Add("SELECTIVITY", Tokens._SELECTIVITY);
        literalKinds.Add("SHARE", Tokens._SHARE);
        literalKinds.Add("SINGLE", Tokens._SINGLE);
        literalKinds.Add("SKIP_ROWS", Tokens._SKIP_ROWS);
        literalKinds.Add("SKIPROWS", Tokens._SKIPROWS);
        literalKinds.Add("SNAPSHOT", Tokens._SNAPSHOT);
        literalKinds.Add("SOCKETBUFSIZE", Tokens._SOCKETBUFSIZE);
        literalKinds.Add("SPECIAL", Tokens._SPECIAL);
        literalKinds.Add("SPLIT", Tokens._SPLIT);
        literalKinds.Add("SQL_CCFLAGS", Tokens._SQL_CCFLAGS);
        literalKinds.Add("STANDARD", Tokens._STANDARD);
        literalKinds.Add("STARTING", Tokens._STARTING);
        literalKinds.Add("STAY", Tokens._STAY);
        literalKinds.Add("STOGROUP", Tokens._STOGROUP);
        literalKinds.Add("STORAGE", Tokens._STORAGE);
        literalKinds.Add("STORES", Tokens._STORES);
        literalKinds.Add("STRICTNUMERIC", Tokens._STRICTNUMERIC);
        literalKinds.Add("STRING_DELIMITER", Tokens._STRING_DELIMITER);
        literalKinds.Add("SUMMARY", Tokens._SUMMARY);
        literalKinds.Add("SYSDATE", Tokens._SYSDATE);
        literalKinds.Add("SYSPROC", Tokens._SYSPROC);
        literalKinds.Add("SYSTIMESTAMP", Tokens._SYSTIMESTAMP);
        literalKinds.Add("TAG", Tokens._TAG);
        literalKinds.Add("TEMPORAL", Tokens._TEMPORAL);
        literalKinds.Add("TIME_FORMAT", Tokens._TIME_FORMAT);
        literalKinds.Add("TIMEDELIM", Tokens._TIMEDELIM);
        literalKinds.Add("TIMEEXTRAZEROS", Tokens._TIMEEXTRAZEROS);
        literalKinds.Add("TIMEOUT", Tokens._TIMEOUT);
        literalKinds.Add("TIMEROUNDNANOS", Tokens._TIMEROUNDNANOS);
        literalKinds.Add("TIMESTAMPFORMAT", Tokens._TIMESTAMPFORMAT);
        literalKinds.Add("TIMEZONE", Tokens._TIMEZONE);
        literalKinds.Add("TOKEN", Tokens._TOKEN);
        literalKinds.Add("TRANSFERRATE", Tokens._TRANSFERRATE);
        literalKinds.Add("TRIM_NULLS", Tokens._TRIM_NULLS);
        literalKinds.Add("TRIMBLANKS", Tokens._TRIMBLANKS);
        literalKinds.Add("TRUNCATE_STRING", Tokens._TRUNCATE_STRING);
        literalKinds.Add("TRUNCSTRING", Tokens._TRUNCSTRING);
        literalKinds.Add("TYPES", Tokens._TYPES);
        literalKinds.Add("UNCHECKED", Tokens._UNCHECKED);
        literalKinds.Add("UNICODE", Tokens._UNICODE);
        literalKinds.Add("UNSAMPLED", Tokens._UNSAMPLED);
        literalKinds.Add("UR", Tokens._UR);
        literalKinds.Add("URI", Tokens._URI);
        literalKinds.Add("USERID", Tokens._USERID);
        literalKinds.Add("UTF8", Tokens._UTF8);
        literalKinds.Add("VALIDATED", Tokens._VALIDATED);
        literalKinds.Add("VALIDPROC", Tokens._VALIDPROC);
        literalKinds.Add("VARGRAPHIC", Tokens._VARGRAPHIC);
        literalKinds.Add("VARIABLE", Tokens._VARIABLE);
        literalKinds.Add("VCAT", Tokens._VCAT);
        literalKinds.Add("VOLUMES", Tokens._VOLUMES);
        literalKinds.Add("WAIT", Tokens._WAIT);
        literalKinds.Add("WEAK", Tokens._WEAK);
        literalKinds.Add("WHENEVER", Tokens._WHENEVER);
        literalKinds.Add("WLM", Tokens._WLM);
        literalKinds.Add("WRKSTNNAME", Tokens._WRKSTNNAME);
        literalKinds.Add("XMLCAST", Tokens._XMLCAST);
        literalKinds.Add("XMLEXISTS", Tokens._XMLEXISTS);
        literalKinds.Add("XMLPARSE", Tokens._XMLPARSE);
        literalKinds.Add("XMLSCHEMA", Tokens._XMLSCHEMA);
        literalKinds.Add("YEARS", Miberia.AnsiSql.Parser.Tokens._YEARS);
        literalKinds.Add("YES", Tokens._YES);
    }


    static readonly Dictionary<int, int> start;
    /// <summary>
    /// The static constructor runs once before the type is first used, so the start map is complete
    /// before any NextTokenImpl call reads it.
    /// </summary>
    static Scanner() {
        start = new Dictionary<int, int>(128);
        int i;
        // Each loop covers exactly one code: 64 '@' to 1, 92 '\\' to 3, 98 'b' to 5, 117 'u' to 7,
        // 103 'g' to 16, 110 'n' to 9, 94 '^' to 17 and 33 '!' to 18. Only lowercase b, u, g and n
        // are keys, so their uppercase forms are not routed into the state machine.
        for (i = 64; i <= 64; ++i) start[i] = 1;
        for (i = 92; i <= 92; ++i) start[i] = 3;
        for (i = 98; i <= 98; ++i) start[i] = 5;
        for (i = 117; i <= 117; ++i) start[i] = 7;
        for (i = 103; i <= 103; ++i) start[i] = 16;
        for (i = 110; i <= 110; ++i) start[i] = 9;
        for (i = 94; i <= 94; ++i) start[i] = 17;
        for (i = 33; i <= 33; ++i) start[i] = 18;
        start[65536] = -1;
    }

  /// <summary>
  /// Adds no state of its own; the keyword table and the start map are static and shared by all
  /// instances.
  /// </summary>
  public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer) {
  }

  /// <summary>
  /// Lazily installs the merged keyword table in the instance field literalKinds. Once that field
  /// is set, later calls do nothing.
  /// </summary>
  protected override void InitLiterals() {
    if (literalKinds == null) {
      // Only a caller that finds the static table null builds it. Several first callers running at
      // once may each build a copy, but only one copy is kept.
      if (literalKinds0 == null) {
        // This call must run first, because the next line copies the base class's static
        // literalKinds0, which has to be filled by then.
        base.InitLiterals();
        // Copying into a builder leaves the base table unchanged, so plain ANSI scanners keep
        // their own keyword set.
        ImmutableDictionary<string, int>.Builder tmp = Miberia.AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
        SetupLiterals(tmp);
        // CompareExchange stores the new table only if the field is still null. If two threads
        // race, the first store wins, the other thread's table is dropped, and both then read the
        // winner on the next line.
        Interlocked.CompareExchange(ref literalKinds0, tmp.ToImmutable(), null);
      }
      // Reads the static field after the exchange, so this instance gets whichever table was
      // published. It also replaces any table the base call above may have put in literalKinds.
      literalKinds = literalKinds0;
    }
  }


  /// <summary>
  /// Scans one token. When the current character has a start state, characters pass through the
  /// state machine. The token either ends at done with a DB2 kind or falls into case 0 and is
  /// handed to the base scanner. Accepting states overwrite recEnd with pos, the position just past
  /// the last accepted character, and case 0 cuts the token back to that point.
  /// </summary>
  protected override Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd) {
        int noSym = Scanner.noSym;
        // A missing key leaves state at its default of 0. That has the same meaning as case 0 but
        // is taken before any character is consumed.
        start.TryGetValue(ch, out int state);
        // Characters without a start state go to the base scanner untouched, with nothing yet
        // added to the token text.
        if (state == default(int)) return base.NextTokenImpl(recEnd);

        // The first character is appended to the token text before the switch, so each case
        // examines the character that follows it.
        AddCh();
        switch (state)
        {
            // Start state for the 65536 key: it reports eofSym and leaves through done.
            case -1:
                {
                    t.kind = eofSym;
                    break;
                } // NextCh already done
            // Dead end: the characters read so far do not form a complete DB2 token. tlen is cut
            // to the span from t.pos to recEnd, SetScannerBehindT is called, and the base scanner
            // continues with the same recEnd. For example, "bar" enters case 5 on 'b'; 'a' is not
            // 'x', so control lands here and the base scanner takes over.
            case 0:
                { tlen = recEnd - t.pos; SetScannerBehindT(); return base.NextTokenImpl(recEnd); }
            case 1:
                // The bitmap word is (ch - 176) >> 4 and the bit is ch & 15, which equals (ch -
                // 176) & 15 because 176 is a multiple of 16. For example, 'µ' is 181, giving word
                // 0, bit 5. A '\\' starts an escape in case 2; any other character ends the token
                // as Extent+1.
                recEnd = pos; if (ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 'ª' || ch >= 'µ' && ch <= '\uffff' && (Bits.anonym1[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            // Inside an identifier, a backslash must be followed by 'u'. Otherwise case 0 cuts the
            // token back to the position recorded just before the backslash.
            case 2:
                if (ch == 'u') { AddCh(); goto case 19; }
                else { goto case 0; }
            case 3:
                if (ch == 'u') { AddCh(); goto case 20; }
                else { goto case 0; }
            case 4:
                if (ch <= '&' || ch >= '(' && ch <= '\uffff') { AddCh(); goto case 4; }
                else if (ch == '\'') { AddCh(); goto case 21; }
                else { goto case 0; }
            // 'b', then 'x', then a quote opens a string. The same body state 4 is also reached by
            // 'u' x quote through 7 and 8, 'n' quote through 9, and 'g' quote or 'g' x quote
            // through 16 and 10. All five prefixes therefore give kind Extent+2, and the body is
            // not checked for hex digits.
            case 5:
                if (ch == 'x') { AddCh(); goto case 6; }
                else { goto case 0; }
            case 6:
                if (ch == '\'') { AddCh(); goto case 4; }
                else { goto case 0; }
            case 7:
                if (ch == 'x') { AddCh(); goto case 8; }
                else { goto case 0; }
            case 8:
                if (ch == '\'') { AddCh(); goto case 4; }
                else { goto case 0; }
            case 9:
                if (ch == '\'') { AddCh(); goto case 4; }
                else { goto case 0; }
            case 10:
                if (ch == '\'') { AddCh(); goto case 4; }
                else { goto case 0; }
            // Cases 11 to 15 are reached only after a complete two-character operator and accept
            // at once without reading further: ^= is Extent+3, !> is Extent+4, ^> is Extent+5, !<
            // is Extent+6 and ^< is Extent+7.
            case 11:
                t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 3; goto done;
            case 12:
                t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 4; goto done;
            case 13:
                t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 5; goto done;
            case 14:
                t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 6; goto done;
            case 15:
                t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 7; goto done;
            // 'g' may be followed directly by a quote, or by 'x' and then a quote in case 10.
            case 16:
                if (ch == '\'') { AddCh(); goto case 4; }
                else if (ch == 'x') { AddCh(); goto case 10; }
                else { goto case 0; }
            // After '^', only '=', '>' or '<' complete an operator here; a lone '^' goes to the
            // base scanner through case 0.
            case 17:
                if (ch == '=') { AddCh(); goto case 11; }
                else if (ch == '>') { AddCh(); goto case 13; }
                else if (ch == '<') { AddCh(); goto case 15; }
                else { goto case 0; }
            // After '!', only '>' and '<' are handled here; any other next character, '='
            // included, leaves the token to the base scanner.
            case 18:
                if (ch == '>') { AddCh(); goto case 12; }
                else if (ch == '<') { AddCh(); goto case 14; }
                else { goto case 0; }
            // Cases 19, 22, 24 and 26 each take one lowercase hex digit of an escape inside an
            // identifier; the fourth digit reaches accepting case 28.
            case 19:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 22; }
                else { goto case 0; }
            case 20:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 23; }
                else { goto case 0; }
            // Reached after a closing quote, and accepting there. A second quote right after it is
            // an escaped quote inside the string, so control returns to the body. For example,
            // n'it''s' passes 9, 4, 21, 4 and 21, and ends as Extent+2 with all eight characters.
            // If input ends after a doubled quote, case 0 cuts back to the recEnd set here.
            case 21:
                recEnd = pos; if (ch == '\'') { AddCh(); goto case 4; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 2; goto done; }
            case 22:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 24; }
                else { goto case 0; }
            case 23:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 25; }
                else { goto case 0; }
            case 24:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 26; }
                else { goto case 0; }
            case 25:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 27; }
                else { goto case 0; }
            case 26:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 28; }
                else { goto case 0; }
            case 27:
                if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 29; }
                else { goto case 0; }
            // Cases 28 to 33 accept after four or more escape hex digits. A non-hex identifier
            // character moves to case 1, while a hex digit steps along the chain: 28, 30, 32, 34
            // inside an identifier, or 29, 31, 33, 35 after a leading backslash. The Bits.anonym2
            // test starts at 'À', which is 192 and also a multiple of 16, so 'À' is word 0, bit 0.
            case 28:
                recEnd = pos; if (ch == '@' || ch == '_' || (ch >= 'g' && ch <= 'z') || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= '\uffff' && (Bits.anonym2[(ch - 192) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 30; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            case 29:
                recEnd = pos; if (ch == '@' || ch == '_' || (ch >= 'g' && ch <= 'z') || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= '\uffff' && (Bits.anonym2[(ch - 192) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 31; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            case 30:
                recEnd = pos; if (ch == '@' || ch == '_' || (ch >= 'g' && ch <= 'z') || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= '\uffff' && (Bits.anonym2[(ch - 192) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 32; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            case 31:
                recEnd = pos; if (ch == '@' || ch == '_' || (ch >= 'g' && ch <= 'z') || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= '\uffff' && (Bits.anonym2[(ch - 192) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 33; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            case 32:
                recEnd = pos; if (ch == '@' || ch == '_' || (ch >= 'g' && ch <= 'z') || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= '\uffff' && (Bits.anonym2[(ch - 192) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 34; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            case 33:
                recEnd = pos; if (ch == '@' || ch == '_' || (ch >= 'g' && ch <= 'z') || ch == 'ª' || ch == 'µ' || ch == 'º' || ch >= 'À' && ch <= '\uffff' && (Bits.anonym2[(ch - 192) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') { AddCh(); goto case 35; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            // Cases 34 and 35 end the hex chain. From here every identifier character, hex or not,
            // goes to case 1, so any further digits after the escape stay in the identifier.
            case 34:
                recEnd = pos; if (ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 'ª' || ch >= 'µ' && ch <= '\uffff' && (Bits.anonym1[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
            case 35:
                recEnd = pos; if (ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 'z' || ch == 'ª' || ch >= 'µ' && ch <= '\uffff' && (Bits.anonym1[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) { AddCh(); goto case 1; }
                else if (ch == '\\') { AddCh(); goto case 2; }
                else { t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; goto done; }
        }
      // Builds the token text from the first tlen chars of tval; an empty token gets "" without
      // allocating a new string.
      done:
        t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
        // Runs after t.val is set, so it sees the finished token. The case 0 path returns from
        // base.NextTokenImpl instead and never reaches this line.
        OnNextTokenCore();
        return t;
    }
    } // end Scanner
}

#pragma warning disable 1591, 0162, 1998

using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using A = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using P = Miberia.Pg.Sql.Ast;
namespace Miberia.Pg.Sql.Parser
{
public partial class PgParser : SqlParser
{
	/// <summary>
	/// Static field initializers run before this body, so the recovery and follow sets declared
	/// below are already built by the time these lists are filled.
	/// </summary>
	static PgParser() {
		// Uses case-insensitive ordinal comparison, so "analyze", "Analyze" and "ANALYZE" all
		// match. Entries are spellings, not token ids, which is how the punctuation "(" can sit
		// beside the keywords.
		SqlDataStartTokens = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
		{
			"ANALYSE",
			"ANALYZE",
			"COMMENT",
			"COPY",
			"DO",
			"GET",
			"GRANT",
			"HOLD",
			"INCLUDE",
			"LOCK",
			"REFRESH",
			"RESET",
			"RETURN",
			"SAVEPOINT",
			"SET",
			"WHENEVER",
			"("
		};
		// These keywords are still accepted where an identifier is expected. Membership is by
		// integer token id, so adding a keyword here lets it name a column, table or variable. A
		// repeated entry in the initializer would not throw, because HashSet.Add just returns
		// false.
		Idents = new HashSet<int>
		{
			Tokens._ABSENT,
			Tokens._ADMIN,
			Tokens._AGGREGATE,
			Tokens._ALIAS,
			Tokens._ALLOCATE,
			Tokens._ALTER,
			Tokens._ANALYSE,
			Tokens._ANALYZE,
			Tokens._AND,
			Tokens._ANYARRAY,
			Tokens._ANYCOMPATIBLE,
			Tokens._ANYCOMPATIBLEARRAY,
			Tokens._ANYCOMPATIBLEMULTIRANGE,
			Tokens._ANYCOMPATIBLENONARRAY,
			Tokens._ANYCOMPATIBLERANGE,
			Tokens._ANYELEMENT,
			Tokens._ANYENUM,
			Tokens._ANYMULTIRANGE,
			Tokens._ANYNONARRAY,
			Tokens._ANYRANGE,
			Tokens._ANY_,
			Tokens._APPLY,
			Tokens._ARE,
			Tokens._ARRAY,
			Tokens._ASC,
			Tokens._ASYMMETRIC,
			Tokens._AT,
			Tokens._ATOMIC,
			Tokens._ATTACH,
			Tokens._ATTRIBUTE,
			Tokens._AUTHORIZATION,
			Tokens._BACKWARD,
			Tokens._BASETYPE,
			Tokens._BEGIN,
			Tokens._BETWEEN,
			Tokens._BIGINT,
			Tokens._BIGSERIAL,
			Tokens._BINARY,
			Tokens._BLOB,
			Tokens._BOOL,
			Tokens._BOOLEAN,
			Tokens._BOTH,
			Tokens._BOX,
			Tokens._BPCHAR,
			Tokens._BREAK,
			Tokens._BY,
			Tokens._BYPASSRLS,
			Tokens._BYTEA,
			Tokens._CALL,
			Tokens._CALLED,
			Tokens._CASCADED,
			Tokens._CASE,
			Tokens._CAST,
			Tokens._CHAR,
			Tokens._CHARACTER,
			Tokens._CHECK,
			Tokens._CIDR,
			Tokens._CIRCLE,
			Tokens._CLASS,
			Tokens._CLOB,
			Tokens._CLONE,
			Tokens._CLOSE,
			Tokens._CLUSTER,
			Tokens._COLLATE,
			Tokens._COLUMN,
			Tokens._COMBINEFUNC,
			Tokens._COMMENTS,
			Tokens._COMMIT,
			Tokens._COMPRESSION,
			Tokens._COMPUTE,
			Tokens._CONCURRENTLY,
			Tokens._CONDITION,
			Tokens._CONFIGURATION,
			Tokens._CONFLICT,
			Tokens._CONNECT,
			Tokens._CONSTANT,
			Tokens._CONSTRAINT,
			Tokens._CONTAINS,
			Tokens._CONVERSION,
			Tokens._CONVERT,
			Tokens._COPY_,
			Tokens._CORRESPONDING,
			Tokens._COST,
			Tokens._CREATEDB,
			Tokens._CREATEROLE,
			Tokens._CREATEUSER,
			Tokens._CROSS,
			Tokens._CSTRING,
			Tokens._CSV,
			Tokens._CUBE,
			Tokens._CURRENT,
			Tokens._CURRENT_TIME,
			Tokens._DATERANGE,
			Tokens._DEALLOCATE,
			Tokens._DEBUG,
			Tokens._DEC,
			Tokens._DECFLOAT,
			Tokens._DECIMAL,
			Tokens._DECLARE,
			Tokens._DEFAULT,
			Tokens._DEFERRABLE,
			Tokens._DELETE,
			Tokens._DELIMITER,
			Tokens._DELIMITERS,
			Tokens._DEPENDS,
			Tokens._DESC,
			Tokens._DESCRIBE,
			Tokens._DESERIALFUNC,
			Tokens._DETACH,
			Tokens._DETERMINISTIC,
			Tokens._DICTIONARY,
			Tokens._DISABLE,
			Tokens._DISCONNECT,
			Tokens._DISTINCT,
			Tokens._DO,
			Tokens._DOUBLE,
			Tokens._DROP,
			Tokens._DUPLICATES,
			Tokens._EACH,
			Tokens._ELSE,
			Tokens._ELSEIF,
			Tokens._EMPTY,
			Tokens._ENABLE,
			Tokens._ENCODING,
			Tokens._ENCRYPTED,
			Tokens._END_,
			Tokens._EQUALS,
			Tokens._ESCAPE,
			Tokens._EVENT,
			Tokens._EVENT_TRIGGER,
			Tokens._EVERY,
			Tokens._EXCEPT,
			Tokens._EXCHANGE,
			Tokens._EXCLUSIVE,
			Tokens._EXEC,
			Tokens._EXECUTE,
			Tokens._EXISTS,
			Tokens._EXIT,
			Tokens._EXTENDED,
			Tokens._EXTENSION,
			Tokens._EXTERNAL,
			Tokens._FALSE,
			Tokens._FAMILY,
			Tokens._FDW_HANDLER,
			Tokens._FETCH,
			Tokens._FIELDS,
			Tokens._FILE,
			Tokens._FILTER,
			Tokens._FINALFUNC,
			Tokens._FINALFUNC_EXTRA,
			Tokens._FINALFUNC_MODIFY,
			Tokens._FINALIZE,
			Tokens._FIRST_VALUE,
			Tokens._FLOAT,
			Tokens._FOR,
			Tokens._FORCE,
			Tokens._FORCE_NOT_NULL,
			Tokens._FORCE_NULL,
			Tokens._FORCE_QUOTE,
			Tokens._FOREACH,
			Tokens._FOREIGN,
			Tokens._FORWARD,
			Tokens._FREEZE,
			Tokens._FULL,
			Tokens._FUNCTION,
			Tokens._FUNCTIONS,
			Tokens._GET,
			Tokens._GLOBAL,
			Tokens._GOTO,
			Tokens._GRANT,
			Tokens._GROUP,
			Tokens._GROUPING,
			Tokens._GROUPS,
			Tokens._GZIP,
			Tokens._HAVING,
			Tokens._HEADER,
			Tokens._HYPOTHETICAL,
			Tokens._IF_,
			Tokens._ILIKE,
			Tokens._IN,
			Tokens._INCLUDE,
			Tokens._INDEXES,
			Tokens._INDEX_AM_HANDLER,
			Tokens._INDICATOR,
			Tokens._INET,
			Tokens._INFO,
			Tokens._INHERIT,
			Tokens._INHERITS,
			Tokens._INITCOND,
			Tokens._INITIALLY,
			Tokens._INLINE,
			Tokens._INNER,
			Tokens._INSERT,
			Tokens._INT,
			Tokens._INT2,
			Tokens._INT4,
			Tokens._INT4RANGE,
			Tokens._INT8RANGE,
			Tokens._INTEGER,
			Tokens._INTERNAL,
			Tokens._INTERSECT,
			Tokens._INTERVAL,
			Tokens._IS,
			Tokens._ISNULL,
			Tokens._ITERATE,
			Tokens._JOIN,
			Tokens._JSON,
			Tokens._JSONB,
			Tokens._JSON_TABLE,
			Tokens._LAG,
			Tokens._LANGUAGE,
			Tokens._LANGUAGE_HANDLER,
			Tokens._LARGE,
			Tokens._LAST_VALUE,
			Tokens._LATERAL,
			Tokens._LATEST,
			Tokens._LEAD,
			Tokens._LEADING,
			Tokens._LEAKPROOF,
			Tokens._LEAVE,
			Tokens._LEFT,
			Tokens._LIBRARY,
			Tokens._LIKE_REGEX,
			Tokens._LIMIT,
			Tokens._LINE,
			Tokens._LIST,
			Tokens._LISTAGG,
			Tokens._LOCAL,
			Tokens._LOCALTIME,
			Tokens._LOCALTIMESTAMP,
			Tokens._LOCK,
			Tokens._LOCKED,
			Tokens._LOGGED,
			Tokens._LOGIN,
			Tokens._LONG,
			Tokens._LOWER,
			Tokens._LSEG,
			Tokens._MACADDR,
			Tokens._MACADDR8,
			Tokens._MAIN,
			Tokens._MATCH,
			Tokens._MERGE,
			Tokens._METHOD,
			Tokens._MFINALFUNC,
			Tokens._MFINALFUNC_EXTRA,
			Tokens._MFINALFUNC_MODIFY,
			Tokens._MINITCOND,
			Tokens._MINVFUNC,
			Tokens._MODE,
			Tokens._MODIFIES,
			Tokens._MODIFY,
			Tokens._MODULE,
			Tokens._MODULUS,
			Tokens._MONEY,
			Tokens._MOVE,
			Tokens._MSFUNC,
			Tokens._MSSPACE,
			Tokens._MSTYPE,
			Tokens._MULTISET,
			Tokens._NATIONAL,
			Tokens._NATURAL,
			Tokens._NCHAR,
			Tokens._NCLOB,
			Tokens._NEW,
			Tokens._NO,
			Tokens._NOBYPASSRLS,
			Tokens._NOCREATEDB,
			Tokens._NOCREATEROLE,
			Tokens._NOCREATEUSER,
			Tokens._NOINHERIT,
			Tokens._NOLOGIN,
			Tokens._NONE,
			Tokens._NORELY,
			Tokens._NOREPLICATION,
			Tokens._NORMALIZE,
			Tokens._NOSUPERUSER,
			Tokens._NOT,
			Tokens._NOTHING,
			Tokens._NOTICE,
			Tokens._NOTNULL,
			Tokens._NOWAIT,
			Tokens._NULL,
			Tokens._NUMERIC,
			Tokens._NUMRANGE,
			Tokens._OCTETS,
			Tokens._OCTET_LENGTH,
			Tokens._OF,
			Tokens._OFF,
			Tokens._OFFSET,
			Tokens._OID,
			Tokens._OIDS,
			Tokens._OLD,
			Tokens._OMIT,
			Tokens._ONLY,
			Tokens._OPEN,
			Tokens._OPERATOR,
			Tokens._OPTIONS,
			Tokens._OR,
			Tokens._ORDER,
			Tokens._OUTER,
			Tokens._OVER,
			Tokens._OVERLAPS,
			Tokens._OVERLAY,
			Tokens._OVERWRITE,
			Tokens._OWNED,
			Tokens._OWNER,
			Tokens._PARAMETER,
			Tokens._PARAMETERS,
			Tokens._PARSER,
			Tokens._PARTITIONS,
			Tokens._PASSWORD,
			Tokens._PATH,
			Tokens._PERCENT,
			Tokens._PERCENTILE_CONT,
			Tokens._PERCENTILE_DISC,
			Tokens._PERCENT_RANK,
			Tokens._PERFORM,
			Tokens._PG_DDL_COMMAND,
			Tokens._PG_LSN,
			Tokens._PG_SNAPSHOT,
			Tokens._PIVOT,
			Tokens._PLACING,
			Tokens._PLAIN,
			Tokens._PLPGSQL,
			Tokens._PLPYTHONU,
			Tokens._PLPYTHON3U,
			Tokens._POINT,
			Tokens._POLYGON,
			Tokens._PRECEDES,
			Tokens._PRECISION,
			Tokens._PREPARE,
			Tokens._PRIMARY,
			Tokens._PROCEDURAL,
			Tokens._PROCEDURE,
			Tokens._PROCEDURES,
			Tokens._PROGRAM,
			Tokens._PUBLICATION,
			Tokens._PURGE,
			Tokens._QUALIFY,
			Tokens._QUERY,
			Tokens._QUOTE,
			Tokens._RAISE,
			Tokens._RANGE,
			Tokens._READS,
			Tokens._READ_ONLY,
			Tokens._READ_WRITE,
			Tokens._REAL,
			Tokens._RECORD,
			Tokens._REF,
			Tokens._REFCURSOR,
			Tokens._REFERENCE,
			Tokens._REFERENCES,
			Tokens._REFERENCING,
			Tokens._REGCLASS,
			Tokens._REGCOLLATION,
			Tokens._REGCONFIG,
			Tokens._REGDICTIONARY,
			Tokens._REGNAMESPACE,
			Tokens._REGOPER,
			Tokens._REGOPERATOR,
			Tokens._REGPROC,
			Tokens._REGPROCEDURE,
			Tokens._REGROLE,
			Tokens._REGTYPE,
			Tokens._RELY,
			Tokens._REMAINDER,
			Tokens._REMOVE,
			Tokens._RENAME,
			Tokens._REPEAT,
			Tokens._REPLACE,
			Tokens._REPLICA,
			Tokens._REPLICATION,
			Tokens._REPSAFE,
			Tokens._RESET,
			Tokens._RESTRICTED,
			Tokens._RETURNING,
			Tokens._RETURNS,
			Tokens._REVERSE,
			Tokens._REVOKE,
			Tokens._RIGHT,
			Tokens._ROLLBACK,
			Tokens._ROLLUP,
			Tokens._ROUTINES,
			Tokens._ROW,
			Tokens._ROWS,
			Tokens._ROWTYPE,
			Tokens._RULE,
			Tokens._SAFE,
			Tokens._SAVEPOINT,
			Tokens._SCOPE,
			Tokens._SCROLL,
			Tokens._SEQUENCES,
			Tokens._SERIAL,
			Tokens._SERIAL2,
			Tokens._SERIAL4,
			Tokens._SERIAL8,
			Tokens._SERIALFUNC,
			Tokens._SERVER,
			Tokens._SESSION_USER,
			Tokens._SET,
			Tokens._SETOF,
			Tokens._SFUNC,
			Tokens._SHARE,
			Tokens._SHAREABLE,
			Tokens._SIMILAR,
			Tokens._SKIP,
			Tokens._SKIP_LOCKED,
			Tokens._SLICE,
			Tokens._SMALLINT,
			Tokens._SMALLSERIAL,
			Tokens._SOME,
			Tokens._SORTOP,
			Tokens._SPECIFIC,
			Tokens._SPECIFICATION,
			Tokens._SQL,
			Tokens._SSPACE,
			Tokens._STABLE,
			Tokens._START,
			Tokens._STATIC,
			Tokens._STATISTICS,
			Tokens._STDDEV_POP,
			Tokens._STDDEV_SAMP,
			Tokens._STDIN,
			Tokens._STDOUT,
			Tokens._STORAGE,
			Tokens._STORED,
			Tokens._STYPE,
			Tokens._SUBMULTISET,
			Tokens._SUBSCRIPTION,
			Tokens._SUBSTRING,
			Tokens._SUCCEEDS,
			Tokens._SUPERUSER,
			Tokens._SUPPORT,
			Tokens._SYMMETRIC,
			Tokens._SYNONYM,
			Tokens._SYSID,
			Tokens._SYSTEM,
			Tokens._SYSTEM_TIME,
			Tokens._TABLE,
			Tokens._TABLESAMPLE,
			Tokens._TABLESPACE,
			Tokens._TABLE_AM_HANDLER,
			Tokens._TEMPLATE,
			Tokens._TEXT,
			Tokens._THEN,
			Tokens._TIMESTAMP,
			Tokens._TIMEZONE_HOUR,
			Tokens._TIMEZONE_MINUTE,
			Tokens._TINYINT,
			Tokens._TO_,
			Tokens._TRAILING,
			Tokens._TRANSLATE,
			Tokens._TRANSLATION,
			Tokens._TREAT,
			Tokens._TRUE,
			Tokens._TRUNCATE,
			Tokens._TSM_HANDLER,
			Tokens._TSQUERY,
			Tokens._TSRANGE,
			Tokens._TSTZRANGE,
			Tokens._TSVECTOR,
			Tokens._TXID_SNAPSHOT,
			Tokens._UESCAPE,
			Tokens._UNION,
			Tokens._UNKNOWN,
			Tokens._UNLIMITED,
			Tokens._UNLOGGED,
			Tokens._UNNEST,
			Tokens._UNSAFE,
			Tokens._UNTIL,
			Tokens._UPDATE,
			Tokens._USER,
			Tokens._USING,
			Tokens._UUID,
			Tokens._VACUUM,
			Tokens._VALID,
			Tokens._VALIDATE,
			Tokens._VALUES,
			Tokens._VARBINARY,
			Tokens._VARBIT,
			Tokens._VARBYTE,
			Tokens._VARCHAR,
			Tokens._VARIADIC,
			Tokens._VARYING,
			Tokens._VAR_POP,
			Tokens._VAR_SAMP,
			Tokens._VERBOSE,
			Tokens._VERSIONING,
			Tokens._VOID,
			Tokens._WARNING,
			Tokens._WHEN,
			Tokens._WHERE,
			Tokens._WINDOW,
			Tokens._WITH,
			Tokens._WITHIN,
			Tokens._WITHOUT,
			Tokens._XML,
			Tokens._XMLNAMESPACES,
			Tokens._XMLQUERY,
			Tokens._XMLTABLE,
		};
		// These keywords are where a name ends. Example: in FROM t WHERE x, WHERE comes after t
		// and is not taken as its alias.
		NamesValidationList = new HashSet<int>
		{
				Tokens._CONNECT,
				Tokens._CONSTANT,
				Tokens._CROSS,
				Tokens._DROP,
				Tokens._EXCEPT,
				Tokens._FETCH,
				Tokens._FOR,
				Tokens._FULL,
				Tokens._GROUP,
				Tokens._HAVING,
				Tokens._INNER,
				Tokens._INTERSECT,
				Tokens._JOIN,
				Tokens._LIMIT,
				Tokens._NATURAL,
				Tokens._OFFSET,
				Tokens._ORDER,
				Tokens._QUALIFY,
				Tokens._RETURNING,
				Tokens._UNION,
				Tokens._UNPIVOT,
				Tokens._USING,
				Tokens._WHERE,
				Tokens._WITH,
		};
		// _END_ is also in Idents, so a lookup that consults both sets sees it in each.
		NotIdents = new HashSet<int>
		{
				Tokens._END_,
				Tokens._MINUSSET,
		};
		// A qualified name must not begin with any of these. INTO, ALL and DISTINCT come right
		// after SELECT or INSERT, where a name could otherwise be read.
		InvalidQualifiedNameAtStart = new HashSet<int>
		{
				Tokens._INTO,
				Tokens._ALL,
				Tokens._DISTINCT,
		};
	}

	/// <summary>
	/// A single shared instance of the keyword mapper.
	/// </summary>
	protected static readonly KeywordMapping.PgKeywordMapper mapper = AnsiSql.Parser.KeywordMapping.SqlKeywordMapperBase<KeywordMapping.PgKeywordMapper>.Instance;
	/// <summary>
	/// OWNED is merged into the base sequence follow set. Every option recovery below uses the
	/// result, so a bad option resynchronizes at the next OWNED BY clause as well as at the base
	/// stopping points. The cast turns the combined builder result into a FollowSet.
	/// </summary>
	public static readonly FollowSet PgCreateSequenceFollowSets = (FollowSet)new FollowSet.Builder()
	.Add(Tokens._OWNED)
	+ AnsiSql.Parser.SqlParser.CreateSequenceFollowSets;

	/// <summary>
	/// OWNED starts the OWNED BY clause of CREATE SEQUENCE.
	/// </summary>
	public static readonly StartSet CreateSequenceOwnedStart = new StartSet.Builder()
	.Add(Tokens._OWNED);

	/// <summary>
	/// The sequence option recoveries take ids 87 through 94. Each one starts at its own option
	/// keyword and all of them share PgCreateSequenceFollowSets.
	/// </summary>
	static readonly RecoverySetup PgCreateSequenceAsRecovery = new RecoverySetup(
		code: 87,
		exprKind: "AS",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceAsStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	static readonly RecoverySetup PgCreateSequenceCacheRecovery = new RecoverySetup(
		code: 88,
		exprKind: "CACHE",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceCacheStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	static readonly RecoverySetup PgCreateSequenceIncrementRecovery = new RecoverySetup(
		code: 89,
		exprKind: "INCREMENT",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceIncrementStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	static readonly RecoverySetup PgCreateSequenceMinValueRecovery = new RecoverySetup(
		code: 90,
		exprKind: "MINVALUE",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceMinValueStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	static readonly RecoverySetup PgCreateSequenceMaxValueRecovery = new RecoverySetup(
		code: 91,
		exprKind: "MAXVALUE",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceMaxValueStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	static readonly RecoverySetup PgCreateSequenceStartRecovery = new RecoverySetup(
		code: 92,
		exprKind: "START",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceStartStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	/// <summary>
	/// This is the only sequence option whose start set is defined in this class.
	/// </summary>
	static readonly RecoverySetup PgCreateSequenceOwnedByRecovery = new RecoverySetup(
		code: 93,
		exprKind: "OWNED BY",
		startSet: CreateSequenceOwnedStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	static readonly RecoverySetup PgCreateSequenceNoRecovery = new RecoverySetup(
		code: 94,
		exprKind: "NO",
		startSet: AnsiSql.Parser.SqlParser.CreateSequenceNoStart,
		followSet: PgCreateSequenceFollowSets,
		nestingPairs: AnsiSql.Parser.SqlParser.StandardNesting);

	/// <summary>
	/// These are the points where routine and database statements resume after an error: the next
	/// CREATE, DROP, TRUNCATE or ALTER.
	/// </summary>
	public static readonly FollowSet DDLFollows = new FollowSet.Builder()
		.Add(AnsiSql.Parser.Tokens._CREATE)
		.Add(AnsiSql.Parser.Tokens._DROP)
		.Add(AnsiSql.Parser.Tokens._TRUNCATE)
		.Add(AnsiSql.Parser.Tokens._ALTER);

	/// <summary>
	/// The closing delimiter is the same token as the opening one, so start and follow sets hold
	/// the same two tokens.
	/// </summary>
	public static readonly FollowSet RoutineBodyFollows = new FollowSet.Builder()
		.Add(AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN)
		.Add(Tokens._DOLLARTAG);


	public static readonly StartSet RoutineBodyStart = new StartSet.Builder()
		.Add(AnsiSql.Parser.Tokens._DOUBLEDOLLARSIGN)
		.Add(Tokens._DOLLARTAG);

	public static readonly FollowSet RoutineFollow = new FollowSet.Builder()
		.Add(AnsiSql.Parser.Tokens._SCOLON)
		.Add(Tokens._DOLLARTAG); // Dollar quote delimiter  


	/// <summary>
	/// A single-token set, reused by the statement recoveries and merged into
	/// AggregateOptionFollow.
	/// </summary>
	public static readonly FollowSet SemicolonSet = new FollowSet.Builder()
		.Add(AnsiSql.Parser.Tokens._SCOLON);

	/// <summary>
	/// An aggregate option ends at the comma before the next option, at the closing parenthesis of
	/// the list, or at the statement end. Example: in (SFUNC = bad!, STYPE = int), recovery skips
	/// to the comma and then parses STYPE normally.
	/// </summary>
	public static readonly FollowSet AggregateOptionFollow = new FollowSet.Builder()
		.Add(AnsiSql.Parser.Tokens._COMMA)
		.Add(AnsiSql.Parser.Tokens._RPAR)
		+ SemicolonSet;

	/// <summary>
	/// _IDENT is here so that a statement beginning with a plain name, such as an assignment,
	/// counts as a statement start. _COMMA is included as well.
	/// </summary>
	public static readonly StartSet StatementStart = new StartSet.Builder()
		.Add(AnsiSql.Parser.Tokens._ALLOCATE)
		.Add(AnsiSql.Parser.Tokens._ALTER)
		.Add(AnsiSql.Parser.Tokens._BEGIN)
		.Add(AnsiSql.Parser.Tokens._CALL)
		.Add(AnsiSql.Parser.Tokens._CASE)
		.Add(AnsiSql.Parser.Tokens._CLOSE)
		.Add(AnsiSql.Parser.Tokens._COLLECT)
		.Add(AnsiSql.Parser.Tokens._COMMA)
		.Add(AnsiSql.Parser.Tokens._CREATE)
		.Add(AnsiSql.Parser.Tokens._DEALLOCATE)
		.Add(AnsiSql.Parser.Tokens._DECLARE)
		.Add(AnsiSql.Parser.Tokens._DELETE)
		.Add(AnsiSql.Parser.Tokens._DROP)
		.Add(AnsiSql.Parser.Tokens._EXEC)
		.Add(AnsiSql.Parser.Tokens._EXECUTE)
		.Add(AnsiSql.Parser.Tokens._FETCH)
		.Add(AnsiSql.Parser.Tokens._FOR)
		.Add(AnsiSql.Parser.Tokens._FROM_)
		.Add(AnsiSql.Parser.Tokens._IDENT)
		.Add(AnsiSql.Parser.Tokens._IF_)
		.Add(AnsiSql.Parser.Tokens._INSERT)
		.Add(AnsiSql.Parser.Tokens._LOOP)
		.Add(AnsiSql.Parser.Tokens._MERGE)
		.Add(AnsiSql.Parser.Tokens._OPEN)
		.Add(Tokens._PERFORM)
		.Add(AnsiSql.Parser.Tokens._POSITION)
		.Add(AnsiSql.Parser.Tokens._PREPARE)
		.Add(AnsiSql.Parser.Tokens._RAISE)
		.Add(Tokens._RESET)
		.Add(AnsiSql.Parser.Tokens._ROLLBACK)
		.Add(AnsiSql.Parser.Tokens._SELECT)
		.Add(AnsiSql.Parser.Tokens._SET)
		.Add(AnsiSql.Parser.Tokens._UPDATE)
		.Add(AnsiSql.Parser.Tokens._VALUES)
		.Add(AnsiSql.Parser.Tokens._WHILE);

	/// <summary>
	/// These options take a type name.
	/// </summary>
	public static readonly StartSet AggregateTypeKeywordsStart = new StartSet.Builder()
		.Add(Tokens._BASETYPE)
		.Add(Tokens._MSTYPE)
		.Add(Tokens._STYPE);

	/// <summary>
	/// These options take a function name.
	/// </summary>
	public static readonly StartSet AggregateNamesKeywordsStart = new StartSet.Builder()
		.Add(Tokens._SFUNC)
		.Add(Tokens._FINALFUNC)
		.Add(Tokens._COMBINEFUNC)
		.Add(Tokens._SERIALFUNC)
		.Add(Tokens._DESERIALFUNC)
		.Add(Tokens._MSFUNC)
		.Add(Tokens._MINVFUNC)
		.Add(Tokens._MFINALFUNC);

	/// <summary>
	/// These options take an operator or a literal value rather than a type or function name.
	/// </summary>
	public static readonly StartSet AggregateOperatorOrNumbersKeywordsStart = new StartSet.Builder()
		.Add(Tokens._SSPACE)
		.Add(Tokens._INITCOND)
		.Add(Tokens._MSSPACE)
		.Add(Tokens._MINITCOND)
		.Add(Tokens._SORTOP)
		.Add(Tokens._REPSAFE);

	public static readonly StartSet AggregateParallelKeywordStart = new StartSet.Builder()
		.Add(AnsiSql.Parser.Tokens._PARALLEL);

	/// <summary>
	/// These options take a modify mode rather than a name.
	/// </summary>
	public static readonly StartSet AggregateFinalFuncModifyKeywordsStart = new StartSet.Builder()
		.Add(Tokens._FINALFUNC_MODIFY)
		.Add(Tokens._MFINALFUNC_MODIFY);

	/// <summary>
	/// The follow set is empty, so a missing END adds no extra stopping tokens.
	/// </summary>
	public static readonly ExpectedTokenSetup EndExpect = new ExpectedTokenSetup(
		code: 97,
		exprKind: "End",
		token: AnsiSql.Parser.Tokens._END_,
		tokenText: "END",
		resume: ImmutableHashSet<int>.Empty);

	/// <summary>
	/// The follow set is empty, so a missing semicolon adds no extra stopping tokens.
	/// </summary>
	public static readonly ExpectedTokenSetup SemicolonExpect = new ExpectedTokenSetup(
		code: 98,
		exprKind: "Semicolon",
		token: AnsiSql.Parser.Tokens._SCOLON,
		tokenText: ";",
		resume: ImmutableHashSet<int>.Empty);

	/// <summary>
	/// With an empty start set, a token cannot trigger this recovery. It only governs where parsing
	/// resumes after an error. It follows DDL keywords rather than a semicolon because a
	/// dollar-quoted body can contain semicolons of its own.
	/// </summary>
	protected static readonly RecoverySetup CreateFunctionRecovery = new RecoverySetup(
		code: 65,
		exprKind: "Create Function Statement",
		startSet: new StartSet(),
		followSet: DDLFollows,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup CreateDatabaseRecovery = new RecoverySetup(
		code: 66,
		exprKind: "Create Database Statement",
		startSet: new StartSet(),
		followSet: DDLFollows,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup CreateProcedureRecovery = new RecoverySetup(
		code: 67,
		exprKind: "Create Procedure Statement",
		startSet: new StartSet(),
		followSet: DDLFollows,
		nestingPairs: StandardNesting);

	/// <summary>
	/// A table's contents that fail to parse, up to the statement's end or the next DDL keyword, become an
	/// error node inside the named table, so the table keeps its unit (PostgreSQL's own parser; the dialects
	/// built on it still fail the whole statement).
	/// </summary>
	static readonly RecoverySetup TableContentsRecovery = new RecoverySetup(
		code: 2,
		exprKind: "Create Table Statement",
		startSet: new StartSet(),
		followSet: new FollowSet(AnsiSql.Parser.Tokens._SCOLON) + DDLFollows,
		nestingPairs: StandardNesting);

	protected override A.ISqlTableContentsSource RecoverTableContents(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		=> GetType() == typeof(PgParser) ? TryRecover<A.SqlTableElementList>(in s, TableContentsRecovery, A.SqlTableElementList.Factory) : null;
	/// <summary>
	/// A body error is contained between its opening and closing dollar-quote delimiters. Parsing
	/// then resumes after the body instead of skipping to the next statement.
	/// </summary>
	static readonly RecoverySetup RoutineBodyRecovery = new RecoverySetup(
		code: 96,
		exprKind: "Routine Body",
		startSet: RoutineBodyStart,
		followSet: RoutineBodyFollows,
		nestingPairs: StandardNesting);

	/// <summary>
	/// This statement and the next three resume only at a semicolon.
	/// </summary>
	static readonly RecoverySetup CreateMaterializedViewRecovery = new RecoverySetup(
		code: 68,
		exprKind: "Create Materialized View Statement",
		startSet: new StartSet(),
		followSet: SemicolonSet,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup AssignStatementRecovery = new RecoverySetup(
		code: 69,
		exprKind: "Assign Statement",
		startSet: new StartSet(),
		followSet: SemicolonSet,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup CreateIndexRecovery = new RecoverySetup(
		code: 70,
		exprKind: "Create Index Statement",
		startSet: new StartSet(),
		followSet: SemicolonSet,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup CreateAggregateRecovery = new RecoverySetup(
		code: 71,
		exprKind: "Create Aggregate Statement",
		startSet: new StartSet(),
		followSet: SemicolonSet,
		nestingPairs: StandardNesting);

	/// <summary>
	/// The five aggregate option recoveries below share one follow set and differ only in the
	/// keywords that start them. Each keyword belongs to exactly one start set.
	/// </summary>
	static readonly RecoverySetup AggregateKeywordTypeRecovery = new RecoverySetup(
		code: 79,
		exprKind: "Aggregate option",
		startSet: AggregateTypeKeywordsStart,
		followSet: AggregateOptionFollow,
		nestingPairs: StandardNesting
	);

	static readonly RecoverySetup AggregateKeywordNamesRecovery = new RecoverySetup(
		code: 80,
		exprKind: "Aggregate option",
		startSet: AggregateNamesKeywordsStart,
		followSet: AggregateOptionFollow,
		nestingPairs: StandardNesting
	);

	static readonly RecoverySetup AggregateKeywordParallelRecovery = new RecoverySetup(
		code: 81,
		exprKind: "Aggregate option",
		startSet: AggregateParallelKeywordStart,
		followSet: AggregateOptionFollow,
		nestingPairs: StandardNesting
	);

	static readonly RecoverySetup AggregateKeywordFinalFunRecovery = new RecoverySetup(
		code: 82,
		exprKind: "Aggregate option",
		startSet: AggregateFinalFuncModifyKeywordsStart,
		followSet: AggregateOptionFollow,
		nestingPairs: StandardNesting
	);

	static readonly RecoverySetup AggregateKeywordOperatorsAndNumbersRecovery = new RecoverySetup(
		code: 83,
		exprKind: "Aggregate option",
		startSet: AggregateOperatorOrNumbersKeywordsStart,
		followSet: AggregateOptionFollow,
		nestingPairs: StandardNesting
	);

	/// <summary>
	/// Dropping resumes at a semicolon or at an initializer token, as given by
	/// SemicolonAndInitializer.
	/// </summary>
	static readonly RecoverySetup DropFunctionRecovery = new RecoverySetup(
		code: 72,
		exprKind: "Drop Function Statement",
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup DropProcedureRecovery = new RecoverySetup(
		code: 73,
		exprKind: "Drop Procedure Statement",
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup UpdateStatementRecovery = new RecoverySetup(
		code: 74,
		exprKind: "Update Statement",
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup InsertIntoRecovery = new RecoverySetup(
		code: 75,
		exprKind: "Insert Into Statement",
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup RefreshMaterializedViewRecovery = new RecoverySetup(
		code: 95,
		exprKind: "Refresh Materialized View Statement", 
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	protected static readonly RecoverySetup AnalyzeStatementRecovery = new RecoverySetup(
		code: 96,
		exprKind: "Analyze Statement", 
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	static readonly RecoverySetup AlterTableRecovery = new RecoverySetup(
		code: 78,
		exprKind: "Alter Table Statement",
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);

	/// <summary>
	/// Unlike the aggregate options, this option recovery has no start tokens and resumes only at
	/// the shared semicolon-and-initializer set.
	/// </summary>
	static readonly RecoverySetup UpdateOptionRecovery = new RecoverySetup(
		code: 84,
		exprKind: "Update Option",
		startSet: new StartSet(),
		followSet: SemicolonAndInitializer,
		nestingPairs: StandardNesting);
}
}

#pragma warning restore 1591, 0162, 1998

/*
 * Holds the upper-case text of SQL keywords, punctuators, operators and set operators as string
 * tables, plus a hash set of the keywords for membership tests. Static field initializers run in
 * textual order, so keywordSet is built from keywordValues before the static constructor checks
 * the sizes of the punctuator, operator and set-operator tables. A wrong size makes that
 * constructor throw, which surfaces as a TypeInitializationException on the class's first use and
 * leaves every member unusable afterwards. IsKeyword queries the set, while the ToText extensions
 * turn Operator, Keyword and Punctuator values into text through the shared EnumValuesUtils
 * instance.
 */
using Miberia.AnsiSql.AST.Enums;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{

	/// <summary>
	/// The enumValues field below is public and writable, and the ToText methods read it on each
	/// call, so replacing it changes what every ToText returns from then on.
	/// </summary>
	public static class EnumValues
	{	public static EnumValuesUtils enumValues = EnumValuesUtils.Instance;
		/// <summary>
		/// Spellings are upper-case, and keywordSet uses the default case-sensitive string
		/// comparer, so IsKeyword("select") is false while IsKeyword("SELECT") is true. "LAST"
		/// appears twice here, and the set keeps it once. Unlike the other three tables, this one
		/// has no length check in the static constructor, so adding or removing an entry is not
		/// caught there.
		/// </summary>
		public static readonly string[] keywordValues = {
			"A",
			"ABSENT",
			"ABSOLUTE",
			"ACCESS",
			"ACTION",
			"ADA",
			"ADD",
			"ADMIN",
			"AFTER",
			"ALL",
			"ALLOCATE",
			"ALTER",
			"ALWAYS",
			"ANALYZE",
			"AND",
			"ANY",
			"APPLY",
			"APROXNUMERIC",
			"ARE",
			"ARRAY_AGG",
			"ARRAY",
			"AS",
			"ASC",
			"ASCII",
			"ASENSITIVE",
			"ASSERTION",
			"ASYMMETRIC",
			"AT",
			"ATOMIC",
			"ATTACH",
			"ATTRIBUTE",
			"ATTRIBUTES",
			"AUTHORIZATION",
			"AVG",
			"AVRO",
			"BACKUP",
			"BEFORE",
			"BEGIN",
			"BERNOULLI",
			"BETWEEN",
			"BIGINT",
			"BINARY",
			"BINARYLARGEOBJECT",
			"BINARYVARYING",
			"BIT",
			"BLOB",
			"BOOL",
			"BOOLEAN",
			"BOTH",
			"BREADTH",
			"BREAK",
			"BUILD",
			"BUSINESS_TIME",
			"BY",
			"BYTEINT",
			"C",
			"CACHE",
			"CALL",
			"CALLED",
			"CASCADE",
			"CASCADED",
			"CASE",
			"CAST",
			"CATALOG_NAME",
			"CATALOG",
			"CHAIN",
			"CHANGE_TRACKING",
			"CHAR",
			"CHAR_LENGTH",
			"CHARACTER_LENGTH",
			"CHARACTER",
			"CHARACTERS",
			"CHARACTERISTICS",
			"CHARACTERVARYING",
			"CHARVARYING",
			"CHECK",
			"CLASS_ORIGIN",
			"CLOB",
			"CLONE",
			"CLOSE",
			"CLUSTER",
			"COALESCE",
			"COBOL",
			"CONDITION_IDENTIFIER",
			"COLLATE",
			"COLLATION",
			"COLLECT",
			"COLUMN_NAME",
			"COLUMN",
			"COLUMNS",
			"COMMAND_FUNCTION_CODE",
			"COMMAND_FUNCTION",
			"COMMENT",
			"COMMIT",
			"COMMITTED",
			"COMPATIBLE",
			"COMPRESSION",
			"COMPUTE",
			"CONDITIONAL",
			"CONDITION_NUMBER",
			"CONDITION",
			"CONNECT",
			"CONNECTION_NAME",
			"CONNECTION",
			"CONSTANT",
			"CONSTRAINT_CATALOG",
			"CONSTRAINT_NAME",
			"CONSTRAINT_SCHEMA",
			"CONSTRAINT",
			"CONSTRAINTS",
			"CONSTRUCTOR",
			"CONTAINS",
			"CONTENT",
			"CONTINUE",
			"CONVERT",
			"CORRESPONDING",
			"COST",
			"COPY",
			"COUNT",
			"CREATE",
			"CROSS",
			"CSV",
			"CUBE",
			"CURRENT_CATALOG",
			"CURRENT_DATE",
			"CURRENT_MEMBER",
			"CURRENT_PATH",
			"CURRENT_ROLE",
			"CURRENT_SCHEMA",
			"CURRENT_TIME",
			"CURRENT_TIMESTAMP",
			"CURRENT_USER",
			"CURRENT",
			"CURSOR_NAME",
			"CURSOR",
			"CYCLE",
			"DATA",
			"DATABASE",
			"DATE",
			"DATETIME",
			"DAY",
			"DAYS",
			"DEALLOCATE",
			"DEC",
			"DECFLOAT",
			"DECIMAL",
			"DECLARE",
			"DEFAULT",
			"DEFAULTS",
			"DEFAULTTYPE",
			"DEFERRABLE",
			"DEFERRED",
			"DEFINER",
			"DEBUG",
			"DEFINITION",
			"DELETE",
			"DELTA",
			"DENSE_RANK",
			"DEPTH",
			"DESC",
			"DESCRIBE",
			"DESCRIPTOR",
			"DETACH",
			"DETERMINISTIC",
			"DIAGNOSTICS",
			"DISABLE",
			"DISABLED",
			"DISCONNECT",
			"DISPATCH",
			"DISTINCT",
			"DO",
			"DOMAIN",
			"DOUBLE",
			"DOUBLEPRECISION",
			"DROP",
			"DYNAMIC_FUNCTION_CODE",
			"DYNAMIC_FUNCTION",
			"DYNAMIC",
			"EACH",
			"ELEMENT",
			"ELSE",
			"ELSEIF",
			"ELSIF",
			"EMPTY",
			"ENABLE",
			"ENABLED",
			"END_EXEC",
			"END",
			"ENFORCED",
			"ERROR",
			"ESCAPE",
			"EVERY",
			"EXACTNUMERIC",
			"EXCEPT",
			"EXCEPTION",
			"EXCLUDE",
			"EXCLUDING",
			"EXEC",
			"EXECUTE",
			"EXPLAIN",
			"EXISTS",
			"EXIT",
			"EXPRESSION",
			"EXTERNAL",
			"EXTRACT",
			"FALSE",
			"FETCH",
			"FILE",
			"FILTER",
			"FINAL",
			"FIRST_VALUE",
			"FIRST",
			"FLAG",
			"FLOAT",
			"FLOAT4",
			"FLOAT8",
			"FOLLOWING",
			"FOR",
			"FORCE",
			"FOREIGN",
			"FORMAT",
			"FORTRAN",
			"FOUND",
			"FROM",
			"FULL",
			"FUNCTION",
			"FUSION",
			"GENERAL",
			"GENERATED",
			"GEOGRAPHY",
			"GEOMETRY",
			"GET",
			"GLOBAL",
			"GO",
			"GOTO",
			"GRANT",
			"GRANTED",
			"GROUP",
			"GROUPING",
			"GROUPS",
			"HANDLER",
			"HASH",
			"HAVING",
			"HIERARCHY",
			"HOLD",
			"HOUR",
			"HOURS",
			"IDENTITY",
			"IF",
			"IGNORE",
			"IMMEDIATE",
			"IMMEDIATELY",
			"IMMUTABLE",
			"IN",
			"INCLUDE",
			"INCLUDING",
			"INCREMENT",
			"INDEX",
			"INDICATOR",
			"INITIALLY",
			"INLINE",
			"INNER",
			"INOUT",
			"INPUT",
			"INSENSITIVE",
			"INSERT",
			"INSTANCE",
			"INSTANTIABLE",
			"INSTEAD",
			"INT",
			"INTEGER",
			"INTERSECT",
			"INTERSECTION",
			"INTERVAL",
			"INTO",
			"INT8",
			"INVOKER",
			"IS",
			"ISOLATION",
			"ITERATE",
			"JOIN",
			"JSON",
			"JSON_TABLE",
			"KEEP",
			"KEY",
			"KEYS",
			"LAG",
			"LANGUAGE",
			"LAST_VALUE",
			"LAST",
			"LATERAL",
			"LATEST",
			"LARGE",
			"LEAD",
			"LEADING",
			"LEAVE",
			"LEFT",
			"LENGTH",
			"LEVEL",
			"LIKE",
			"LIMIT",
			"LISTAGG",
			"LOCAL",
			"LOCALTIME",
			"LOCALTIMESTAMP",
			"LOCATION",
			"LOCATOR",
			"LOG",
			"LOGON",
			"LONG",
			"LOOP",
			"LOWER",
			"M",
			"MANIFEST",
			"MAP",
			"MASTER",
			"MATCH",
			"MATCHED",
			"MATERIALIZED",
			"MAX",
			"MAXVALUE",
			"MEMBER",
			"MERGE",
			"MESSAGE_LENGTH",
			"MESSAGE_OCTET_LENGTH",
			"MESSAGE_TEXT",
			"METHOD",
			"MICROSECOND",
			"MICROSECONDS",
			"MILLISECOND",
			"MILLISECONDS",
			"MIN",
			"MINUS",
			"MINUTE",
			"MINUTES",
			"MINVALUE",
			"MOD",
			"MODIFIES",
			"MODIFY",
			"MODULE",
			"MONTH",
			"MONTHS",
			"MORE",
			"MOVE",
			"MULTISET",
			"MUMPS",
			"NAME",
			"NAMES",
			"NATIONAL",
			"NATIONALCHARACTER",
			"NATIONALCHARACTERLARGEOBJECT",
			"NATIONALCHARACTERVARYING",
			"NATURAL",
			"NCHAR",
			"NCHARLARGEOBJECT",
			"NCHARVARYING",
			"NCLOB",
			"NESTED",
			"NEVER",
			"NEW",
			"NEXT",
			"NFC",
			"NFD",
			"NFKC",
			"NFKD",
			"NO",
			"NOCACHE",
			"NOCYCLE",
			"NOMAXVALUE",
			"NOMINVALUE",
			"NONE",
			"NOORDER",
			"NORELY",
			"NORMALIZE",
			"NORMALIZED",
			"NOT",
			"NULL",
			"NULLIF",
			"NULLS",
			"NUMBER",
			"NUMERIC",
			"NVARCHAR",
			"OBJECT",
			"OCTETS",
			"OCTET_LENGTH",
			"OF",
			"OFF",
			"OFFSET",
			"OLD",
			"OMIT",
			"ON",
			"ONLY",
			"OPEN",
			"OPTION",
			"OR",
			"ORC",
			"ORDER",
			"ORDINALITY",
			"OTHERS",
			"OUT",
			"OUTER",
			"OUTPUT",
			"OVER",
			"OVERFLOW",
			"OVERLAPS",
			"OVERLAY",
			"OVERRIDING",
			"OWNER",
			"OVERWRITE",
			"PAD",
			"PARALLEL",
			"PARAMETER",
			"PARAMETERS",
			"PARAMETER_MODE",
			"PARAMETER_NAME",
			"PARAMETER_ORDINAL_POSITION",
			"PARQUET",
			"PARTIAL",
			"PARTITION",
			"PARTITIONS",
			"PASCAL",
			"PASSING",
			"PATH",
			"PERCENT",
			"PERIOD",
			"PIVOT",
			"PLACING",
			"PLI",
			"POLICY",
			"POSITION",
			"PRECEDING",
			"PRECISION",
			"PREPARE",
			"PRESERVE",
			"PRIMARY",
			"PRIOR",
			"PRIVILEGES",
			"PROCEDURE",
			"PROFILE",
			"PUBLIC",
			"PURGE",
			"QUALIFY",
			"QUARTER",
			"QUERY",
			"QUEUE",
			"QUOTES",
			"RAISE",
			"RANGE",
			"RANK",
			"READ",
			"READS",
			"REAL",
			"RECURSIVE",
			"REF",
			"REFERENCE",
			"REFERENCES",
			"REFERENCING",
			"REFRESH",
			"RELATIVE",
			"RELY",
			"RENAME",
			"REPEAT",
			"REPEATABLE",
			"REPLACE",
			"RESIGNAL",
			"RESOURCE",
			"RESPECT",
			"RESTART",
			"RESTRICT",
			"RESULT",
			"RETRIEVE",
			"RETURN",
			"RETURNED_SQLSTATE",
			"RETURNING",
			"RETURNS",
			"REVERSE",
			"REVOKE",
			"RIGHT",
			"ROLE",
			"ROLLBACK",
			"ROLLUP",
			"ROUTINE",
			"ROUTINE_CATALOG",
			"ROUTINE_NAME",
			"ROUTINE_SCHEMA",
			"ROW",
			"ROW_COUNT",
			"ROWS",
			"SAVEPOINT",
			"SCALAR",
			"SCALE",
			"SCHEMA_NAME",
			"SCHEMA",
			"SCOPE",
			"SCROLL",
			"SEARCH",
			"SECOND",
			"SECONDS",
			"SECTION",
			"SECURITY",
			"SELECT",
			"SELECTBLOB",
			"SENSITIVE",
			"SEQUENCE",
			"SERIALIZABLE",
			"SERVER",
			"SERVER_NAME",
			"SESSION_USER",
			"SESSION",
			"SET",
			"SETS",
			"SHOW",
			"SIGNAL",
			"SIMPLE",
			"SIZE",
			"SKIP",
			"SMALLINT",
			"SOME",
			"SOURCE",
			"SPACE",
			"SPECIFIC",
			"SPECIFICATION_NAME",
			"SPECIFIC_NAME",
			"SQL",
			"SQLCODE",
			"SQLERROR",
			"SQLEXCEPTION",
			"SQLSTATE",
			"SQLWARNING",
			"START",
			"STATEMENT",
			"STATIC",
			"STATISTICS",
			"STDDEV_POP",
			"STDDEV_SAMP",
			"STRICT",
			"STRING",
			"STRUCT",
			"STYLE",
			"SUBCLASS_ORIGIN",
			"SUBSTRING",
			"SUM",
			"SYMMETRIC",
			"SYNONYM",
			"SYSTEM_TIME",
			"SYSTEM_USER",
			"SYSTEM",
			"TABLE_NAME",
			"TABLE",
			"TABLES",
			"TABLESAMPLE",
			"TABLESPACE",
			"TARGET",
			"TEMP",
			"TEMPLATE",
			"TEMPORARY",
			"TEXT",
			"THEN",
			"TIES",
			"TIME",
			"TIMESTAMP",
			"TIMESTAMPNTZ",
			"TIMESTAMPTZ",
			"TIMESTAMP_LTZ",
			"TIMESTAMP_NTZ",
			"TIMETZ",
			"TIMEZONE_HOUR",
			"TIMEZONE_MINUTE",
			"TINYINT",
			"TO",
			"TOP",
			"TRAILING",
			"TRANSACTION_ACTIVE",
			"TRAN",
			"TRANSACTION",
			"TRANSACTIONS_COMMITTED",
			"TRANSACTIONS_ROLLED_BACK",
			"TRANSFORM",
			"TRANSLATE",
			"TRANSLATION",
			"TREAT",
			"TRIGGER_CATALOG",
			"TRIGGER_NAME",
			"TRIGGER_SCHEMA",
			"TRIGGER",
			"TRIM",
			"TRUE",
			"TRUNCATE",
			"TRUSTED",
			"TYPE",
			"UESCAPE",
			"UNBOUNDED",
			"UNCONDITIONAL",
			"UNCOMMITTED",
			"UNDER",
			"UNDO",
			"UNION",
			"UNIQUE",
			"UNKNOWN",
			"UNNEST",
			"UNPIVOT",
			"UNSIGNED",
			"UNTIL",
			"UPDATE",
			"UPDATEBLOB",
			"UPPER",
			"USAGE",
			"USE",
			"USER",
			"USERDEFINED",
			"USING",
			"VALUE",
			"VALUES",
			"VAR_POP",
			"VAR_SAMP",
			"VARBINARY",
			"VARBYTE",
			"VARCHAR",
			"VARIANT",
			"VARYING",
			"VERSION",
			"VERSIONING",
			"VIEW",
			"VOLATILE",
			"WEEK",
			"WEEKS",
			"WHEN",
			"WHENEVER",
			"WHERE",
			"WHILE",
			"WINDOW",
			"WITH",
			"WITHIN",
			"WITHOUT",
			"WORK",
			"WRAPPER",
			"WRITE",
			"XML",
			"XMLNAMESPACES",
			"XMLQUERY",
			"XMLTABLE",
			"YEAR",
			"YEARS",
			"ZONE",
			"FILES",
			"REMOVE",
			"OTHER",
			"PYTHON",
			"LAST",
		};
		/// <summary>
		/// Each trailing comment names the member an entry spells. Spellings are not unique: "?" is
		/// listed for both QuestionMark and Question, so text cannot be mapped back to a single
		/// member through this table alone. Entries may hold several characters, such as "??(" or
		/// "$$". The static constructor requires exactly 28 entries, so adding a member here means
		/// raising that count too.
		/// </summary>
		public static readonly string[] punctuatorValues = {
			"{", // LeftBrace
			"}", // RightBrace
			"[", // LeftBracket
			"??(", // LeftBracket_ALT
			"]", // RightBracket
			"??)", // RightBracket_ALT
			"(", // LeftParen
			")", // RightParen
			",", // Comma
			":", // Colon
			";", // SemiColon
			"<", // Less
			">", // Greater
			"~", // Tilde
			"?", // QuestionMark
			"*", // Asterisk
			"'", // Apostrophe
			"\"", // Quote
			"@", // Arroba
			"?", // Question
			"%", // Percent
			"!", // Exclamation
			"$$", // DollarDollar
			"<<", // LessLess
			">>", // GreaterGreater
			"..", // Ellipsis
			"$", // Dollar
			"OR", // DoublePipe
		};
		/// <summary>
		/// Same entry-plus-member-comment layout, with many repeated spellings: "NOT" alone is
		/// listed for NOT, NOT_RLIKE, NOT_, NOT_1, NOT_2 and NOT_3, and "=" for both Equal and
		/// EqualEqual. Suffixed members such as NOT_1 and BETWEEN_ sit next to each other and each
		/// hold one word; "INNER JOIN" is the only entry containing a space. The static constructor
		/// requires exactly 77 entries.
		/// </summary>
		public static readonly string[] operatorValues = {
			"->", // MinusGreater
			"AWAIT", // Await
			"=>", // EqualGreater
			".", // Dot
			"::", // ColonColon
			"..", // DotDot
			"+", // Plus
			"-", // Minus
			"*", // Star
			"/", // Slash
			"=", // Equal
			"=", // EqualEqual
			":", // Colon
			"<", // Less
			">", // Greater
			"AND", // AND
			"||", // DoublePipe
			"<=", // LessEqual
			">=", // GreaterEqual
			"OR", // OR
			"<>", // NotEqual
			"NOT", // NOT
			"LIKE", // LIKE
			"NOT", // NOT_RLIKE
			"LIKE", // LIKE_
			"IS", // IS
			"NOT", // NOT_
			"IS", // IS_
			"BETWEEN", // BETWEEN
			"NOT", // NOT_1
			"BETWEEN", // BETWEEN_
			"EXISTS", // EXISTS
			"!=", // NotEqual_ALT
			"NOT", // NOT_2
			"EXISTS", // EXISTS_
			"IN", // IN
			"NOT", // NOT_3
			"IN", // IN_
			"INNER JOIN", // InnerJoin
			"+=", // PlusEqual
			"=+", // EqualPlus
			"+=+", // InsertConcatenation
			"+<=", // PlusLessEqual
			"+=", // PlusEqual_
			"-=", // MinusEqual
			"=+", // EqualPlus_
			"=-", // EqualMinus
			"*=", // StarEqual
			"=*", // EqualStar
			"(", // LeftParen
			")", // RightParen
			"+", // Plus_
			"-", // Minus_
			"AND", // AND_
			"PRIOR", // PRIOR
			"OVERLAPS", // OVERLAPS
			"CONTAINS", // CONTAINS
			"EQUALS", // EQUALS
			"PRECEDES", // PRECEDES
			"SUCCEEDS", // SUCCEEDS
			"SIMILAR", // SIMILAR_TO
			"LIKE_REGEX", // LIKE_REGEX
			"RLIKE", // RLIKE
			"MATCH", // MATCH
			"DISTINCT", // DISTINCT
			"MULTISET", // MULTISET
			"MEMBER", // MEMBER
			"SUBMULTISET", // SUBMULTISET
			"!", // Exclamation
			"~", // Tilde
			"<<", // LessLess
			">>", // GreaterGreater
			"|", // Pipe
			"&", // Ampersand
			":=", // ColonEqual
			"ILIKE", // ILIKE
			"%", // Percent
		};
		/// <summary>
		/// One keyword per member: combined members keep only their leading word, so union_all and
		/// union both read "UNION", except_all and except both read "EXCEPT", and union_intersect
		/// and intersect_union both read "INTERSECT". Seven entries are required by the static
		/// constructor.
		/// </summary>
		public static readonly string[] setoperatorValues = {
			"INTERSECT", // union_intersect
			"INTERSECT", // intersect_union
			"UNION", // union_all
			"UNION", // union
			"ALL", // all
			"EXCEPT", // except_all
			"EXCEPT", // except
		};
		/// <summary>
		/// Must stay below keywordValues: static initializers run top to bottom, so moving this
		/// line above the array would pass null to the HashSet constructor and throw
		/// ArgumentNullException during type initialization. Repeated entries collapse, so the set
		/// can hold fewer items than the array.
		/// </summary>
		public static readonly HashSet<string> keywordSet = new HashSet<string>(keywordValues);
		/// <summary>
		/// Runs after every static field initializer. The three counts below are fixed numbers,
		/// e.g. adding a 29th punctuator string without changing 28 makes the first use of
		/// EnumValues fail.
		/// </summary>
		static EnumValues()
		{
			if (punctuatorValues.Length != 28) throw new InvalidOperationException("Inconsistent Punctuator");
			if (operatorValues.Length != 77) throw new InvalidOperationException("Inconsistent Operator");
			if (setoperatorValues.Length != 7) throw new InvalidOperationException("Inconsistent SetOperator");
 		}
		/// <summary>
		/// Exact, case-sensitive lookup with constant average cost; a null text returns false
		/// instead of throwing, since HashSet&lt;string&gt; accepts null queries. Surrounding
		/// spaces are not trimmed, so " AS" is not a keyword.
		/// </summary>
		public static bool IsKeyword(string text) { return keywordSet.Contains(text); }
		/// <summary>
		/// The three ToText overloads only forward to enumValues.GetText, so the conversion itself,
		/// including any handling of a value outside its enum, is decided there.
		/// </summary>
		public static string ToText(this Operator op) { return enumValues.GetText(op); }
		public static string ToText(this Keyword kw) { return enumValues.GetText(kw); }
		public static string ToText(this Punctuator pt) { return enumValues.GetText(pt); }
	}
}

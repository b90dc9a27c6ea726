using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Keyword = Miberia.Transact.Sql.Ast.Keyword;
using Operand = Miberia.AnsiSql.AST.Operand;
using Token = Zenletia.Parsers.Coco.Token;
using TokenKind = Zenletia.Parsers.Coco.Buffer.TokenKind;
using TokenVal = Zenletia.Parsers.Coco.Buffer.TokenVal;
using ValueType = Miberia.AnsiSql.AST.ValueType;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser
		: Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Keyword token kinds that IsIdent accepts as plain identifiers on top of what the base
		/// parser allows.
		/// </summary>
		private static HashSet<int> idents = new HashSet<int> {
			Tokens._ADA,
			Tokens._C,
			Tokens._CATALOG_NAME,
			Tokens._CHARACTERISTICS,
			Tokens._CHARACTER_SET_CATALOG,
			Tokens._CHARACTER_SET_NAME,
			Tokens._CHARACTER_SET_SCHEMA,
			Tokens._CLASS_ORIGIN,
			Tokens._COBOL,
			Tokens._COLLATION_CATALOG,
			Tokens._COLLATION_NAME,
			Tokens._COLLATION_SCHEMA,
			Tokens._COLUMN_NAME,
			Tokens._COMMAND_FUNCTION,
			Tokens._COMMAND_FUNCTION_CODE,
			Tokens._COMMITTED,
			Tokens._CONDITION_NUMBER,
			Tokens._CONNECTION_NAME,
			Tokens._CONSTRAINT_CATALOG,
			Tokens._CONSTRAINT_NAME,
			Tokens._CONSTRAINT_SCHEMA,
			Tokens._CONSTRAINTS,
			Tokens._CONSTRUCTORS,
			Tokens._CONTAINS,
			Tokens._CONTINUE,
			Tokens._CONVERT,
			Tokens._COUNT,
			Tokens._CURRENT_COLLATION,
			Tokens._VALUE,
			Tokens._PATH
		};

		/// <summary>
		/// Takes precedence over idents and the base rules in IsIdent, so USE and VALUE are never
		/// treated as identifiers.
		/// </summary>
		private static HashSet<int> notIdents = new HashSet<int> {
			Tokens._USE,
			Tokens._VALUE
		};

		/// <summary>
		/// Tokens that mark period or retention syntax for system-versioned tables.
		/// </summary>
		private static HashSet<int> PeriodValidation = new HashSet<int> {
			Tokens._DURATION,
			Tokens._FOR,
			Tokens._HISTORY_RETENTION_PERIOD
		};

		/// <summary>
		/// Set of column options, needed to identify if some of this are present
		/// without having to keep checking the type of each token
		/// </summary>
		public static HashSet<int> ColumnOptions = new HashSet<int> {
			Tokens._FORMAT,
			Tokens._XMLNAMESPACES
		};

		/// <summary>
		/// Set with all the types of data that we can use in a TSQL Language
		/// </summary>
		public static HashSet<int> DataTypes = new HashSet<int>
		{
			Tokens._CHAR,
			Tokens._BINARY,
			Tokens._VARBINARY,
			Tokens._VARCHAR,
			Tokens._TEXT,
			Tokens._NCHAR,
			Tokens._NCHARVAR,
			Tokens._NTEXT,
			Tokens._IMAGE,
			Tokens._TIMESTAMP,
			Tokens._MONEY,
			Tokens._SMALLMONEY,
			Tokens._SYSNAME,
			// Priority Types
			Tokens._GEOGRAPHY,
			Tokens._GEOMETRY,
			Tokens._SQL_VARIANT,
			Tokens._XML,
			Tokens._JSON,
			Tokens._UNIQUEIDENTIFIER,
			Tokens._HIERARCHYID,
			//Additional Types
			Tokens._BIGINT,
			Tokens._BIT,
			Tokens._DATETIME2,
			Tokens._DATETIME,
			Tokens._DATETIMEOFFSET,
			Tokens._DATE,
			Tokens._DEC,
			Tokens._DECIMAL,
			Tokens._FLOAT,
			Tokens._INT,
			Tokens._MONEY,
			Tokens._NUMERIC,
			Tokens._REAL,
			Tokens._SMALLDATETIME,
			Tokens._NUMERIC,
			Tokens._SMALLINT,
			Tokens._TIME,
			Tokens._TINYINT
		};

		/// <summary>
		/// When set, CreateScanner adds the scanner flag that drops close markers of nested
		/// comments.
		/// </summary>
		public bool DropNestedCommentCloses { get; init; }

		/// <summary>
		/// Extended with the T-SQL reserved function tokens when the parser is constructed.
		/// </summary>
		protected HashSet<int> NamesValidation = new HashSet<int>
		{
			Tokens._OPTION,
			Tokens._SET,
			Tokens._GROUP,
			Tokens._HASH,
			Tokens._LOOP
		};

		/// <summary>
		/// Set of Functions available in a TSQL Language
		/// </summary>
		protected virtual HashSet<int> TSqlReservedFunctionNames { get; set; } =
		[
			Tokens._INSERT,
			Tokens._LEFT,
			Tokens._RIGHT,
			Tokens._TRUNCATE,
			Tokens._TRY_CONVERT,
			Tokens._UPDATE
		];

		/// <summary>
		/// Must list the same names as TSqlReservedFunctionNames; both sets are merged into the
		/// base reserved-name sets together, so an override that changes one should change the
		/// other too.
		/// </summary>
		protected virtual HashSet<string> TSqlReservedFunctionNamesValues { get; set; } =
		[
			"INSERT",
			"LEFT",
			"RIGHT",
			"TRUNCATE",
			"TRY_CONVERT",
			"UPDATE"
		];

		private HashSet<string> ListKeywordOnOff = new HashSet<string>
		{
			"ALLOW_SNAPSHOT_ISOLATION",
			"ANSI_NULLS",
			"ANSI_NULL_DEFAULT",
			"ANSI_PADDING",
			"ANSI_WARNINGS",
			"ARITHABORT",
			"AUTO_CLOSE",
			"AUTO_SHRINK",
			"AUTO_UPDATE_STATISTICS",
			"AUTO_UPDATE_STATISTICS_ASYNC",
			"CONCAT_NULL_YIELDS_NULL",
			"CURSOR_CLOSE_ON_COMMIT",
			"DATA_RETENTION",
			"DATE_CORRELATION_OPTIMIZATION",
			"DB_CHAINING",
			"HONOR_BROKER_PRIORITY",
			"MEMORY_OPTIMIZED_ELEVATE_TO_SNAPSHOT",
			"MIXED_PAGE_ALLOCATION",
			"NESTED_TRIGGERS",
			"NUMERIC_ROUNDABORT",
			"QUOTED_IDENTIFIER",
			"READ_COMMITTED_SNAPSHOT",
			"RECURSIVE_TRIGGERS",
			"TEMPORAL_HISTORY_RETENTION",
			"TORN_PAGE_DETECTION",
			"TRANSFORM_NOISE_WORDS",
			"TRUSTWORTHY"
		};

		private HashSet<string> ListKeywordOption = new HashSet<string>
		{
			"ONLINE",
			"OFFLINE",
			"EMERGENCY",
			"ENABLE_BROKER",
			"DISABLE_BROKER",
			"NEW_BROKER",
			"ERROR_BROKER_CONVERSATIONS",
			"READ_ONLY",
			"READ_WRITE"
		};

		private HashSet<string> ListKeywordQueryCapturePolicyOption = new HashSet<string>
		{
			"STALE_CAPTURE_POLICY_THRESHOLD",
			"EXECUTION_COUNT",
			"TOTAL_COMPILE_CPU_TIME_MS",
			"TOTAL_EXECUTION_CPU_TIME_MS"
		};

		private HashSet<string> QueryOptionKeywordNumber = new HashSet<string>
		{
			"DATA_FLUSH_INTERVAL_SECONDS",
			"MAX_STORAGE_SIZE_MB",
			"INTERVAL_LENGTH_MINUTES",
			"MAX_PLANS_PER_QUERY"
		};

		private HashSet<string> ListQueryStoreKeyword = new HashSet<string>
		{
			"OPERATION_MODE",
			"SIZE_BASED_CLEANUP_MODE",
			"QUERY_CAPTURE_MODE",
			"WAIT_STATS_CAPTURE_MODE"
		};

		private HashSet<string> ListRecoveryOption = new HashSet<string>
		{
			"RECOVERY",
			"PAGE_VERIFY"
		};

		private HashSet<string> ListSetOptionKeywordExpr = new HashSet<string>
		{
			"MAXDOP",
			"LEDGER_DIGEST_STORAGE_ENDPOINT",
			"PAUSED_RESUMABLE_INDEX_ABORT_DURATION_MINUTES"
		};

		private HashSet<string> ListAlterScopedSetValue = new HashSet<string>
		{
			"LEGACY_CARDINALITY_ESTIMATION",
			"PARAMETER_SNIFFING",
			"QUERY_OPTIMIZER_HOTFIXES",
			"IDENTITY_CACHE",
			"INTERLEAVED_EXECUTION_TVF",
			"BATCH_MODE_MEMORY_GRANT_FEEDBACK",
			"BATCH_MODE_ADAPTIVE_JOINS",
			"TSQL_SCALAR_UDF_INLINING",
			"ELEVATE_ONLINE",
			"ELEVATE_RESUMABLE",
			"OPTIMIZE_FOR_AD_HOC_WORKLOADS",
			"XTP_PROCEDURE_EXECUTION_STATISTICS",
			"XTP_QUERY_EXECUTION_STATISTICS",
			"ROW_MODE_MEMORY_GRANT_FEEDBACK",
			"MEMORY_GRANT_FEEDBACK_PERCENTILE_GRANT",
			"MEMORY_GRANT_FEEDBACK_PERSISTENCE",
			"BATCH_MODE_ON_ROWSTORE",
			"DEFERRED_COMPILATION_TV",
			"ACCELERATED_PLAN_FORCING",
			"LIGHTWEIGHT_QUERY_PROFILING",
			"VERBOSE_TRUNCATION_WARNINGS",
			"LAST_QUERY_PLAN_STATS",
			"ISOLATE_SECURITY_POLICY_CARDINALITY",
			"EXEC_QUERY_STATS_FOR_SCALAR_FUNCTIONS",
			"ASYNC_STATS_UPDATE_WAIT_AT_LOW_PRIORITY",
			"OPTIMIZED_PLAN_FORCING",
			"DOP_FEEDBACK",
			"CE_FEEDBACK",
			"PARAMETER_SENSITIVE_PLAN_OPTIMIZATION",
			"GLOBAL_TEMPORARY_TABLE_AUTO_DROP"
		};

		/// <summary>
		/// Never assigned here, so it keeps the default value of 0 unless code elsewhere in the
		/// class sets it.
		/// </summary>
		private static readonly int MaxRecursionDepth;
		private static TSqlKeywordMapper mapper = new TSqlKeywordMapper();
		private int recursionDepth = 0;
		private int selectRecursionDepth = 0;
		private bool isProcedureReturn = false;
		private bool isSquaredAlias = false;

		/// <summary>
		/// Maps the ForOptions tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlForOptionsModes> forOptionModeMap = new Dictionary<int, TSqlForOptionsModes>
			{
				{ Tokens._AUTO, TSqlForOptionsModes.Auto },
				{ Tokens._XMLDATA, TSqlForOptionsModes.XmlData },
				{ Tokens._XMLSCHEMA, TSqlForOptionsModes.XmlSchema },
				{ Tokens._ELEMENTS, TSqlForOptionsModes.Elements },
				{ Tokens._BINARYBASE64, TSqlForOptionsModes.BinaryBase64 },
				{ Tokens._ROOT, TSqlForOptionsModes.Root },
				{ Tokens._XMLROOT, TSqlForOptionsModes.XmlRoot },
				{ Tokens._TYPE, TSqlForOptionsModes.Type },
			};

		/// <summary>
		/// Maps the Hint tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlQueryHintOptions> hintMap = new Dictionary<int, TSqlQueryHintOptions>(){
				{ Tokens._HASH, TSqlQueryHintOptions.HASH },
				{ Tokens._ORDER, TSqlQueryHintOptions.ORDER }
			};

		/// <summary>
		/// Maps the DataType tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlOtherDataType> otherDataTypeMap = new Dictionary<int, TSqlOtherDataType>
			{
				{ Tokens._XML, TSqlOtherDataType.XML },
				{ Tokens._SQL_VARIANT, TSqlOtherDataType.SQL_VARIANT },
				{ Tokens._UNIQUEIDENTIFIER, TSqlOtherDataType.UNIQUEIDENTIFIER }
			};

		/// <summary>
		/// Maps the DateTime tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlDateTime> datTimeMap = new Dictionary<int, TSqlDateTime>
			{
				{ Tokens._TIME, TSqlDateTime.TIME },
				{ Tokens._DATE, TSqlDateTime.DATE },
				{ Tokens._DATETIMEOFFSET, TSqlDateTime.DATETIMEOFFSET },
				{ Tokens._DATETIME2, TSqlDateTime.DATETIME2 },
				{ Tokens._DATETIME, TSqlDateTime.DATETIME },
				{ Tokens._SMALLDATETIME, TSqlDateTime.SMALLDATETIME }
			};

		/// <summary>
		/// Maps the DataCompress tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlDataCompress> dataCompressionMap = new Dictionary<int, TSqlDataCompress>
			{
				{ Tokens._NONE, TSqlDataCompress.NONE },
				{ Tokens._ROW, TSqlDataCompress.ROW },
				{ Tokens._PAGE, TSqlDataCompress.PAGE },
				{ Tokens._COLUMNSTORE, TSqlDataCompress.COLUMNSTORE },
				{ Tokens._COLUMNSTORE_ARCHIVE, TSqlDataCompress.COLUMNSTORE_ARCHIVE }
			};

		/// <summary>
		/// Maps the DayWeekMonthYear tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlDayWeekMonthYear> dayWeekMonthYearMap = new Dictionary<int, TSqlDayWeekMonthYear>
			{
				{ Tokens._DAY, TSqlDayWeekMonthYear.DAY },
				{ Tokens._DAYOFYEAR, TSqlDayWeekMonthYear.DAYOFYEAR },
				{ Tokens._MONTH, TSqlDayWeekMonthYear.MONTH },
				{ Tokens._YEAR, TSqlDayWeekMonthYear.YEAR },
				{ Tokens._WEEK, TSqlDayWeekMonthYear.WEEK }
			};

		/// <summary>
		/// Maps the Compound Assignment Ops enum values
		/// </summary>
        private static Dictionary<int, CompoundAssignmentOperator> compoundAssignOperatorMap = new Dictionary<int, CompoundAssignmentOperator>
            {
                { Tokens._ADD_ASSIGN, CompoundAssignmentOperator.Plus },
                { Tokens._SUB_ASSIGN, CompoundAssignmentOperator.Minus },
                { Tokens._MUL_ASSIGN, CompoundAssignmentOperator.Multiply },
                { Tokens._DIV_ASSIGN, CompoundAssignmentOperator.Divide },
                { Tokens._MOD_ASSIGN, CompoundAssignmentOperator.Modulo },
                { Tokens._AND_ASSIGN, CompoundAssignmentOperator.BitwiseAnd },
                { Tokens._SET_ASSIGN, CompoundAssignmentOperator.BitwiseOr },
                { Tokens._XOR_ASSIGN, CompoundAssignmentOperator.Exclusive },
            };

		/// <summary>
		/// Maps the ConcatLoopHashMerhRemote enum values
		/// </summary>
		private static Dictionary<int, TSqlConcatLoopHashMergeRemote> ConcatLoopMergeHashMap = new Dictionary<int, TSqlConcatLoopHashMergeRemote>
			{
				{ Tokens._CONCAT, TSqlConcatLoopHashMergeRemote.CONCAT },
				{ Tokens._LOOP, TSqlConcatLoopHashMergeRemote.LOOP },
				{ Tokens._HASH, TSqlConcatLoopHashMergeRemote.HASH },
				{ Tokens._MERGE, TSqlConcatLoopHashMergeRemote.MERGE },
				{ Tokens._REMOTE, TSqlConcatLoopHashMergeRemote.REMOTE }
			};

		/// <summary>
		/// Maps the Restore Database Options to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlRestoreDatabaseOption> restoreDatabaseOptionMap = new Dictionary<int, TSqlRestoreDatabaseOption>
			{
				{ Tokens._RECOVERY, TSqlRestoreDatabaseOption.RECOVERY },
				{ Tokens._NORECOVERY, TSqlRestoreDatabaseOption.NORECOVERY },
				{ Tokens._STANDBY, TSqlRestoreDatabaseOption.STANDBY }
			};

		/// <summary>
		/// Maps the Securable Class tokens to Constant Types
		/// </summary>
		private static Dictionary<int, TSqlSecurableClass> securableClassMap = new Dictionary<int, TSqlSecurableClass>
			{
				{ Tokens._OBJECT, TSqlSecurableClass.OBJECT },
				{ Tokens._SERVER, TSqlSecurableClass.SERVER },
				{ Tokens._SCHEMA, TSqlSecurableClass.SCHEMA },
				{ Tokens._DATABASE, TSqlSecurableClass.DATABASE }
			};

		/// <summary>
		/// Maps the GeneratedAlwaysKind token to a TSqlGeneratedAlwaysKindEnum based on the EnumsValues
		/// </summary>
		private static Dictionary<int, TSqlGeneratedAlwaysKindEnum> generatedAlwaysKindMap = new Dictionary<int, TSqlGeneratedAlwaysKindEnum>
			{
				{ Tokens._ROW, TSqlGeneratedAlwaysKindEnum.ROW },
				{ Tokens._TRANSACTION_ID, TSqlGeneratedAlwaysKindEnum.TRANSACTION_ID },
				{ Tokens._SEQUENCE_NUMBER, TSqlGeneratedAlwaysKindEnum.SEQUENCE_NUMBER }
			};


		private static StartSet AlterStart = new StartSet(
			Tokens._AGGREGATE,
			Tokens._APPLICATION,
			Tokens._ASSEMBLY,
			Tokens._ASYMMETRIC,
			Tokens._AUTHORIZATION,
			Tokens._AVAILABILITY,
			Tokens._BROKER,
			Tokens._CERTIFICATE,
			Tokens._COLUMN,
			Tokens._CREDENTIAL,
			Tokens._CRYPTOGRAPHIC,
			Tokens._DATABASE,
			Tokens._ENDPOINT,
			Tokens._EXTERNAL,
			Tokens._FULLTEXT,
			Tokens._FUNCTION,
			Tokens._IDENT,
			Tokens._INDEX,
			Tokens._LOGIN,
			Tokens._LIBRARY,
			Tokens._MASTER,
			Tokens._MASK,
			Tokens._MESSAGE,
			Tokens._NULL_,
			Tokens._PROCEDURE,
			Tokens._QUEUE,
			Tokens._RESOURCE,
			Tokens._ROLE,
			Tokens._ROUTE,
			Tokens._RULE,
			Tokens._SCHEMA,
			Tokens._SEARCH,
			Tokens._EVENT,
			Tokens._SECURITY,
			Tokens._PARTITION,
			Tokens._SELECTIVE,
			Tokens._SEQUENCE,
			Tokens._SERVER,
			Tokens._SERVICE,
			Tokens._SYMMETRIC,
			Tokens._TABLE,
			Tokens._TRIGGER,
			Tokens._TYPE,
			Tokens._USER,
			Tokens._VIEW,
			Tokens._WORKLOAD,
			Tokens._XML
		);

		private static StartSet DeclareStart = new StartSet(Tokens._DECLARE);

		private static StartSet FileStreamStart = new StartSet(Tokens._FILESTREAM);

		private static StartSet IfStartSet = new StartSet(
			Tokens._IF
		);

		private static StartSet InsertStart = new StartSet(Tokens._INSERT);

		private static StartSet OnStart = new StartSet(Tokens._ON);

		private static StartSet OrAlterStart = new StartSet(Tokens._OR);

		private static StartSet ProcedureBodyStart = new StartSet(
			Tokens._DECLARE,

			//+===+===+ DROP Statements +===+===+
			Tokens._DROP,
			//+===+===+ SET Statements +===+===+
			Tokens._IMPLICIT_TRANSACTIONS,
			Tokens._TEXTSIZE,
			Tokens._QUOTED_IDENTIFIER,
			Tokens._NUMERIC_ROUNDABORT,
			Tokens._ARITHABORT,
			Tokens._CONTEXT_INFO,
			Tokens._ANSI_DEFAULTS,
			Tokens._FMTONLY,
			Tokens._NOEXEC,
			Tokens._LOCK_TIMEOUT,
			//+===+===+ DBCC Statements +===+===+
			Tokens._DBCC,
			//+===+===+ Backup Statements +===+===+
			Tokens._BACKUP,
			//+===+===+ Restore Statements +===+===+
			Tokens._RESTORE,
			//+===+===+ DELETE Statements +===+===+
			Tokens._DELETE,
			Tokens._IF,
			//+===+===+ KILL Statements +===+===+
			Tokens._KILL,
			//+===+===+ TSQL Statements START +===+===+
			Tokens._ALTER,
			Tokens._CASE,
			Tokens._CONDITIONAL,
			Tokens._CREATE,
			Tokens._CURSOR,
			Tokens._FETCH,
			Tokens._OPEN,
			Tokens._CLOSE,
			Tokens._DEALLOCATE,
			Tokens._DENY,
			Tokens._RENAME,
			Tokens._BULK,
			Tokens._END_CONVERSATION,
			Tokens._GET,
			Tokens._RECEIVE,
			Tokens._SEND,
			Tokens._ANSI_NULLS,
			Tokens._DISABLE,
			Tokens._ENABLE,
			Tokens._EXECUTE,
			Tokens._EXEC,
			Tokens._GO,
			Tokens._GOTO,
			Tokens._GRANT,
			Tokens._MOVE,
			Tokens._TSQL_IDENT,
			Tokens._INSERT,
			Tokens._MERGE,
			Tokens._NOCOUNT,
			Tokens._OFFSETS,
			Tokens._OR,
			Tokens._PRINT,
			Tokens._RAISERROR,
			Tokens._RECONFIGURE,
			Tokens._REVERT,
			Tokens._REVOKE,
			Tokens._ROWCOUNT,
			Tokens._SELECT,
			Tokens._SET,
			Tokens._SHUTDOWN,
			Tokens._TRAN,
			Tokens._WHERE,
			Tokens._BREAK,
			Tokens._CONTINUE,
			Tokens._RETURN,
			Tokens._SCHEMABINDING,
			Tokens._SAVE,
			Tokens._BEGIN,
			Tokens._THROW,
			Tokens._BEGIN_DIALOG,
			Tokens._TRUNCATE,
			Tokens._TRY,
			Tokens._UPDATE,
			Tokens._USE,
			Tokens._WAITFOR,
			Tokens._WHILE,
			Tokens._WITH
			//+===+===+ TSQL Statements END +===+===+
		);

		private static StartSet SetStart = new StartSet(Tokens._SET);

		private static StartSet SelectStart = new StartSet(Tokens._SELECT);

		private static StartSet StatementStart = new StartSet(
			//+===+===+ DROP Statements +===+===+
			Tokens._DROP,
			//+===+===+ SET Statements +===+===+
			Tokens._IMPLICIT_TRANSACTIONS,
			Tokens._TEXTSIZE,
			Tokens._QUOTED_IDENTIFIER,
			Tokens._NUMERIC_ROUNDABORT,
			Tokens._ARITHABORT,
			Tokens._CONTEXT_INFO,
			Tokens._ANSI_DEFAULTS,
			Tokens._FMTONLY,
			Tokens._NOEXEC,
			Tokens._LOCK_TIMEOUT,
			//+===+===+ DBCC Statements +===+===+
			Tokens._DBCC,
			//+===+===+ Backup Statements +===+===+
			Tokens._BACKUP,
			//+===+===+ Restore Statements +===+===+
			Tokens._RESTORE,
			//+===+===+ DELETE Statements +===+===+
			Tokens._DELETE,
			Tokens._IF,
			//+===+===+ KILL Statements +===+===+
			Tokens._KILL,
			//+===+===+ TSQL Statements START +===+===+
			Tokens._ALTER,
			Tokens._CASE,
			Tokens._CONDITIONAL,
			Tokens._CREATE,
			Tokens._CURSOR,
			Tokens._DECLARE,
			Tokens._FETCH,
			Tokens._OPEN,
			Tokens._CLOSE,
			Tokens._DEALLOCATE,
			Tokens._DENY,
			Tokens._RENAME,
			Tokens._BULK,
			Tokens._END_CONVERSATION,
			Tokens._GET,
			Tokens._RECEIVE,
			Tokens._SEND,
			Tokens._ANSI_NULLS,
			Tokens._DISABLE,
			Tokens._ENABLE,
			Tokens._EXECUTE,
			Tokens._EXEC,
			Tokens._GO,
			Tokens._GOTO,
			Tokens._GRANT,
			Tokens._MOVE,
			Tokens._TSQL_IDENT,
			Tokens._INSERT,
			Tokens._MERGE,
			Tokens._NOCOUNT,
			Tokens._OFFSETS,
			Tokens._OR,
			Tokens._PRINT,
			Tokens._RAISERROR,
			Tokens._RECONFIGURE,
			Tokens._REVERT,
			Tokens._REVOKE,
			Tokens._ROWCOUNT,
			Tokens._SELECT,
			Tokens._SET,
			Tokens._SHUTDOWN,
			Tokens._TRAN,
			Tokens._WHERE,
			Tokens._BREAK,
			Tokens._CONTINUE,
			Tokens._RETURN,
			Tokens._SCHEMABINDING,
			Tokens._SAVE,
			Tokens._BEGIN,
			Tokens._THROW,
			Tokens._BEGIN_DIALOG,
			Tokens._TRUNCATE,
			Tokens._TRY,
			Tokens._UPDATE,
			Tokens._USE,
			Tokens._WAITFOR,
			Tokens._WHILE,
			Tokens._WITH
			//+===+===+ TSQL Statements END +===+===+
		);

		private static StartSet TextImageOnStart = new StartSet(Tokens._TEXTIMAGE_ON);

		private static StartSet WithStart = new StartSet(Tokens._WITH);

		/// <summary>
		/// Combines the DDL statement follow tokens with the clauses that can come after a
		/// FILESTREAM option, so error recovery stops at the next table clause or statement end.
		/// </summary>
		private static FollowSet FileStreamFollow = DDLStmtFollow | new FollowSet(
			Tokens._EOF,
			Tokens._GO,
			Tokens._FILESTREAM,
			Tokens._TEXTIMAGE_ON,
			Tokens._ON,
			Tokens._WITH,
			Tokens._HYPHEN,
			Tokens._SCOL
		);

		private static FollowSet GoFollow = DDLStmtFollow;

		private static FollowSet OnFollow = new FollowSet(
			Tokens._FILESTREAM,
			Tokens._EOF,
			Tokens._GO,
			Tokens._TEXTIMAGE_ON,
			Tokens._ON,
			Tokens._WITH,
			Tokens._HYPHEN,
			Tokens._SCOL
		);

		private static FollowSet SColonFollow = DDLStmtFollow;

		private static FollowSet TextImageOnFollow = new FollowSet(
			Tokens._EOF,
			Tokens._GO,
			Tokens._WITH,
			Tokens._HYPHEN,
			Tokens._SCOL
		);

		private static FollowSet ViewFollow = StatementFollow;

		private static FollowSet WithFollow = SelectStat;

		/// <summary>
		/// FOR and OPTION are included so that error recovery inside a select stops before the
		/// trailing FOR or OPTION clause and can parse it.
		/// </summary>
		private static FollowSet SelectFollow = new FollowSet(Tokens._EOF, Tokens._SCOL) { Tokens._FOR, Tokens._OPTION };

		private static FollowSet StatementFollow = new FollowSet(
			Tokens._EOF,
			Tokens._SCOL
		);

		private static FollowSet AlterFollow = new FollowSet(
			Tokens._EOF,
			Tokens._SCOL,
			Tokens._DATABASE,
			Tokens._INDEX,
			Tokens._FUNCTION,
			Tokens._TABLE,
			Tokens._SEQUENCE,
			Tokens._WITH,
			Tokens._VIEW
		)
		{
			StatList
		};

		private static FollowSet DDLFollows = new FollowSet(
			Tokens._EOF,
			Tokens._SCOL,
			Tokens._FILESTREAM,
			Tokens._WITH,
			Tokens._ON,
			Tokens._HYPHEN
		)
		{
			TriggerStat
		};

		private static FollowSet CreateTableFollow = DDLFollows | StatementFollow | SelectFollow;

		private static FollowSet BodyStatementFollow = new FollowSet(
			Tokens._BEGIN,
			Tokens._TRY,
			Tokens._RPAREN)
		{
			Tokens._END_TRY,
			Tokens._END_CATCH,
			Tokens._VERSIONING,
			Tokens._SYSTEM_TIME
		};

		private static NestingPairs BodyStatementNesting = new NestingPairs() { {
			Tokens._LPAREN,
			Tokens._RPAREN
		} };

		private static StartSet IndexStart = new StartSet(
			Tokens._HYPHEN,
			Tokens._CLUSTERED,
			Tokens._COLUMNSTORE,
			Tokens._INDEX,
			Tokens._NONCLUSTERED,
			Tokens._SPATIAL,
			Tokens._UNIQUE,
			Tokens._XML
		);

		private static RecoverySetup AlterRecovery = new RecoverySetup(AlterFollow);

		private static RecoverySetup CreateIndexRecovery = new RecoverySetup(
			StatementFollow |
			ValueExpFOLLOW |
			DDLFollows |
			CreateIndexStat.NestingPairs
		);

		private static RecoverySetup CreateProcedureRecovery = new RecoverySetup(
			StatementFollow
			| TerminalExprFollow
			| ParameterList.NestingPairs
		);

		private static RecoverySetup CreateFunctionRecovery = new RecoverySetup(
			StatementFollow
			| ParameterList.NestingPairs
		);

		private static RecoverySetup DeclareRecovery = new RecoverySetup(
			StatementFollow |
			new FollowSet(Tokens._COMMA)
		);

		private static RecoverySetup ExecuteAsBodyRecovery = new RecoverySetup(
			new FollowSet(Tokens._RPAREN, Tokens._GO) | ProcedureBodyStat.StartSet,
			new NestingPairs() { { Tokens._LPAREN, Tokens._RPAREN } }
		);

		private static RecoverySetup FileStreamOnRecovery = new RecoverySetup(
			new FollowSet(
				Tokens._EOF,
				Tokens._GO,
				Tokens._TEXTIMAGE_ON,
				Tokens._ON,
				Tokens._WITH,
				Tokens._HYPHEN,
				Tokens._SCOL
			)
		);

		/// <summary>
		/// ELSE is included so that recovery inside the IF branch stops before the ELSE branch.
		/// </summary>
		private static readonly FollowSet IfStatFollow = StatementFollow | TokenSet.Value(Tokens._ELSE);

		private static readonly NestingPairs IfStatRecoveryNesting = DerivedTableLPAREN | TokenSet.Value(Tokens._CASE);

		private static RecoverySetup IfRecovery = new RecoverySetup(IfStatFollow, IfStatRecoveryNesting);

		/// <summary>
		/// Recovery in a TRY or CATCH body stops at END TRY, END CATCH, statement ends or body
		/// boundaries.
		/// </summary>
		private static readonly FollowSet TryCatchBodyStatementFollow = new FollowSet
		{
			Tokens._EOF,
			Tokens._END_CATCH,
			Tokens._END_TRY
		}
			.Join(StatementFollow)
			.Join(BodyStatementFollow);

		/// <summary>
		/// BEGIN...END and parentheses are nested, so an END inside a nested block does not stop
		/// recovery early.
		/// </summary>
		private static RecoverySetup TryCatchBodyStatementRecovery = new RecoverySetup(
			TryCatchBodyStatementFollow,
			new NestingPairs
			{
				{ Tokens._LPAREN, Tokens._RPAREN },
				{ Tokens._BEGIN, Tokens._END }
			}
		);

		private static RecoverySetup TryCatchBodyBlockRecovery = new RecoverySetup(
			new FollowSet(Tokens._END_CATCH, Tokens._END_TRY),
			new NestingPairs
			{
				{ Tokens._LPAREN, Tokens._RPAREN },
				{ Tokens._BEGIN, Tokens._END }
			}
		);

		private static StartSet TryStart = new StartSet(Tokens._BEGIN);

		private static readonly FollowSet EndTryOrCatchUnNestedFollow = new FollowSet(Tokens._END_TRY, Tokens._END_CATCH);

		/// <summary>
		/// Resynchronizes on the token that starts a try/catch body block and stops on END TRY or
		/// END CATCH that are not nested.
		/// </summary>
		private static RecoverySetup TryCatchStatRecovery = new RecoverySetup(
			TryCatchBodyBlockRecovery.First,
			EndTryOrCatchUnNestedFollow
		);

		private static RecoverySetup InsertRecovery = new RecoverySetup(Set1, Stat2);

		private static RecoverySetup OnRecovery = new RecoverySetup(OnFollow);

		private static RecoverySetup OrAlterRecovery = new RecoverySetup(AlterStart, AlterFollow);

		private static RecoverySetup SetRecovery = new RecoverySetup(SetExpr, ExecStat);

		/// <summary>
		/// Another SELECT is treated as a sync point. Parentheses and parenthesized selects are
		/// skipped as nested units during recovery.
		/// </summary>
		private static RecoverySetup SelectRecovery = new RecoverySetup(
			(SelectFollow | Tokens._SELECT),
			StatementFollow,
			(BodyStatementNesting | ParenthesizedSelect)
		);

		/// <summary>
		/// Brackets are nested as well as parentheses, so a closing token inside a bracketed name
		/// does not end recovery.
		/// </summary>
		private static RecoverySetup BodyStatementRecovery = new RecoverySetup(
			BodyStatementFollow,
			new NestingPairs
			{ {
				Tokens._LPAREN,
				Tokens._RPAREN
			}, {
				Tokens._LBRACKET,
				Tokens._RBRACKET
			} }
		);

		private static RecoverySetup StatementRecovery = new RecoverySetup(StatementFollow, BodyStatementNesting);

		private static RecoverySetup TextImageOnRecovery = new RecoverySetup(TextImageOnFollow);

		private static RecoverySetup WithRecovery = new RecoverySetup(WithFollow);

		private static readonly ExpectedTokenSetup EndExpect = new ExpectedTokenSetup
		{
			{
				Tokens._END_TRY,
				Tokens._END_CATCH
			}
		};

		#region Utilities
		/// <summary>
		/// Compares the token text with the keyword text, ignoring case, so the keyword is
		/// recognized even when it was scanned as a plain identifier.
		/// </summary>
		protected static bool IsIdentWord(Token token, Keyword keyword)
		{
			return String.Equals(token.val, keyword.ToText(), StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		/// <summary>
		/// LINENO is added as a statement start token on top of the base set. The reserved-name
		/// sets are adjusted once for each instance.
		/// </summary>
		public TSqlParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false) :
			base(parsingErrorCustomizer, TSqlEnumValuesUtils.Instance, isDynamicSqlContext)
		{
			SqlStartTokens.Add("LINENO");
			SetReservedFunctionNames();
		}


		/// <summary>
		/// Order matters: the T-SQL names are merged in before the ANSI-only names are removed, and
		/// NamesValidation is extended last, so it gets the T-SQL function tokens but is not
		/// affected by the removals.
		/// </summary>
		private void SetReservedFunctionNames()
		{
			ReservedFunctionNames.UnionWith(TSqlReservedFunctionNames);
			ReservedFunctionNamesValues.UnionWith(TSqlReservedFunctionNamesValues);

			RemoveValuesFromAnsiReservedFunctions();

			NamesValidation.UnionWith(TSqlReservedFunctionNames);
		}

		/// <summary>
		/// Each token kind and its text are removed as a pair, so ReservedFunctionNames and
		/// ReservedFunctionNamesValues stay in step. After this, names such as TRIM or LAG are no
		/// longer handled as reserved ANSI function names.
		/// </summary>
		private void RemoveValuesFromAnsiReservedFunctions()
		{
			ReservedFunctionNames.Remove(Tokens._FIRST_VALUE);
			ReservedFunctionNamesValues.Remove("FIRST_VALUE");

			ReservedFunctionNames.Remove(Tokens._LAST_VALUE);
			ReservedFunctionNamesValues.Remove("LAST_VALUE");

			ReservedFunctionNames.Remove(Tokens._PERIOD);
			ReservedFunctionNamesValues.Remove("PERIOD");

			ReservedFunctionNames.Remove(Tokens._POSITION);
			ReservedFunctionNamesValues.Remove("POSITION");

			ReservedFunctionNames.Remove(Tokens._SYSTEM_TIME);
			ReservedFunctionNamesValues.Remove("SYSTEM_TIME");

			ReservedFunctionNames.Remove(Tokens._CUBE);
			ReservedFunctionNamesValues.Remove("CUBE");

			ReservedFunctionNames.Remove(Tokens._LAG);
			ReservedFunctionNamesValues.Remove("LAG");

			ReservedFunctionNames.Remove(Tokens._LEAD);
			ReservedFunctionNamesValues.Remove("LEAD");

			ReservedFunctionNames.Remove(Tokens._LOWER);
			ReservedFunctionNamesValues.Remove("LOWER");

			ReservedFunctionNames.Remove(Tokens._OCTET_LENGTH);
			ReservedFunctionNamesValues.Remove("OCTET_LENGTH");

			ReservedFunctionNames.Remove(Tokens._ROLLUP);
			ReservedFunctionNamesValues.Remove("ROLLUP");

			ReservedFunctionNames.Remove(Tokens._STDDEV_POP);
			ReservedFunctionNamesValues.Remove("STDDEV_POP");

			ReservedFunctionNames.Remove(Tokens._STDDEV_SAMP);
			ReservedFunctionNamesValues.Remove("STDDEV_SAMP");

			ReservedFunctionNames.Remove(Tokens._VAR_POP);
			ReservedFunctionNamesValues.Remove("VAR_POP");

			ReservedFunctionNames.Remove(Tokens._VAR_SAMP);
			ReservedFunctionNamesValues.Remove("VAR_SAMP");

			ReservedFunctionNames.Remove(Tokens._TRANSLATE);
			ReservedFunctionNamesValues.Remove("TRANSLATE");

			ReservedFunctionNames.Remove(Tokens._TRIM);
			ReservedFunctionNamesValues.Remove("TRIM");
		}

		/// <summary>
		/// Adds a rule to the base check: the callee must be a name that is not an @-name, or an
		/// argument that wraps a name, so variables are never treated as function calls.
		/// </summary>
		protected override bool IsInvocableCallee(SqlExpr callee) =>
			base.IsInvocableCallee(callee)
			&& callee is (SqlExprName and not TSqlAtNameExpr) or SqlArgument { Expr: SqlExprName };

		/// <summary>
		/// A parenthesized select counts as transparent only when its inner select has no ORDER BY,
		/// FOR or OPTION clause. Even then, an ORDER BY on the parentheses together with a TOP in
		/// the inner select makes it not transparent, because the ordering then matters for which
		/// rows TOP keeps.
		/// </summary>
		protected virtual bool IsTransparentParenthesizedSelect(ISqlSetQuery query)
		{
			if (!TryGetParenthesizedSelect(query, out var select, out var parenthesizedOrderBy)
				|| select.SelectBody.SelectBodyClauses.Any(clause => clause is SqlOrderBy or TSqlForClause or TSqlOptionClause))
			{
				return false;
			}

			if (parenthesizedOrderBy is not null
				&& select.SelectBody.StartOptions.Any(option => option is TSqlTopClause))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Succeeds only when no offset, fetch or inner ORDER BY is found at any level and the
		/// inner query is a SqlSelect with a TSqlSelectBody. An ORDER BY is reported through
		/// orderBy only for TSqlParenthesizedSelect; a SqlNestedQuery that has one is rejected. On
		/// failure both out values are null.
		/// </summary>
		protected static bool TryGetParenthesizedSelect(ISqlSetQuery query, out SqlSelect select, out SqlOrderBy orderBy)
		{
			ISqlQuery underlyingQuery = null;
			orderBy = null;

			if (query is TSqlParenthesizedSelect parenthesizedSelect)
			{
				if (parenthesizedSelect.ResultOffset.IsNone
					&& parenthesizedSelect.FetchFirstClause.IsNone)
				{
					underlyingQuery = parenthesizedSelect.SetQuery;

					// May be null when the parentheses carry no ORDER BY; callers check this
					// before use.
					orderBy = parenthesizedSelect.OrderBy.Value;
				}
			}
			else if (query is SqlNestedQuery nestedQuery
				&& nestedQuery.OrderBy.IsNone
				&& nestedQuery.ResultOffset.IsNone
				&& nestedQuery.FetchFirstClause.IsNone)
			{
				underlyingQuery = nestedQuery.Select;
			}

			if (underlyingQuery is SqlSelect { SelectBody: TSqlSelectBody } innerSelect
				&& innerSelect.OrderBy.IsNone
				&& innerSelect.ResultOffset.IsNone
				&& innerSelect.FetchFirstClause.IsNone)
			{
				select = innerSelect;
				return true;
			}

			// The orderBy set earlier is cleared again here, so a failed match never leaks a
			// partial result.
			select = null;
			orderBy = null;
			return false;
		}

		/// <summary>
		/// Any exception thrown while parsing is swallowed and turned into a null result, so
		/// callers must treat null as a failed parse, not as an empty script.
		/// </summary>
		public override Compound Parse(in Fragment<Token> tokens, CancellationToken cancellationToken)
		{
			try
			{
				return (Compound)Statement(tokens);
			}
			catch (Exception)
			{
				return null;
			}

		}

		/// <summary>
		/// code must not be null, because its Length is read to size the buffer.
		/// </summary>
		public SqlDataType ParseDataType(string code, CancellationToken cancellationToken = default) =>
			ParseDataType(new StringBuffer(code, 0, code.Length), cancellationToken);

		/// <summary>
		/// A token counts as an identifier only if it is not in notIdents; notIdents wins over
		/// idents, so VALUE, listed in both, is never an identifier here. Kinds in idents are
		/// accepted even when the base parser would reject them.
		/// </summary>
		protected override bool IsIdent(Token token) =>
			!notIdents.Contains(token.kind)
			&& (idents.Contains(token.kind) || base.IsIdent(token));

		/// <summary>
		/// Scans the whole buffer with comments filtered out and parses one type from the start;
		/// tokens left after the type are not checked here.
		/// </summary>
		private SqlDataType ParseDataType(Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			var tokens = CommentsFilter.ScanAll().ToFragment();
			return Type(ref tokens);
		}

		protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer) => new Scanner(buffer);

		/// <summary>
		/// Comments are always kept. DropNestedCommentCloses only adds a flag on top of that and
		/// never replaces the default.
		/// </summary>
		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
		{
			var flags = Scanner.Flag.KeepComments;
			if (DropNestedCommentCloses)
			{
				flags |= Scanner.Flag.DropNestedCommentCloses;
			}
			return new Scanner(buffer) { Flags = flags };
		}

		/// <summary>
		/// Only casts and function calls are accepted; every other expression kind is rejected.
		/// </summary>
		protected virtual bool IsValidExprToContain(SqlExpr expr)
		{
			if (expr is SqlCast || expr is SqlFunctionExpr)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Every dotted part must be non-empty and contain no line end. String constants and quoted
		/// multiline identifiers may span lines. A bracketed identifier is accepted even when it
		/// fails those checks. An empty list passes, because All returns true when there is nothing
		/// to test.
		/// </summary>
		protected override bool AreValidNames(IList<Token> names)
		{
			// Here goes all dots for a given identifier
			return names.All(nameToken =>
				{
					var isIdent = !string.IsNullOrEmpty(nameToken.val)
						&& (SqlLanguageServices.Instance.EolFinder.Search(nameToken.val, out _) < 0
						|| nameToken.kind is Miberia.AnsiSql.Parser.Tokens._STRINGCON or Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER);

					return isIdent || nameToken.kind == Tokens._BRACKETEDIDENT;
				});
		}

		/// <summary>
		/// The statement's semicolon is optional; when it is null the statement keeps a null
		/// punctuator.
		/// </summary>
		private TSqlStat CreateLanguageStatement(ISqlStatement query, Token semicolon) =>
			new TSqlStat(query, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));

		/// <summary>
		/// A null token gives a null atom, so optional keywords that are not present stay null in
		/// the tree.
		/// </summary>
		protected TSqlKeyword ToAtom(Token alias, Keyword kind) =>
			alias == null ? null : new TSqlKeyword(alias.val, kind, CreateAtomMetadata(alias));

		protected virtual TSqlSetUserStatement CreateSetUserStatement(Token tk, SqlExpr username, Token with, Token noreset) =>
			new TSqlSetUserStatement(ToAtom(tk, Keyword.USER), username, ToAtom(with, Miberia.AnsiSql.AST.Keyword.WITH), ToAtom(noreset, Keyword.NORESET));

		protected SqlSelectBody CreateSelectBody(
			IList<ISqlSelectBodyStartOption> selectBodyStart,
			IList<SqlExpr> expr0,
			IList<Token> commas0,
			IList<SqlSelectBodyClause> selectBodyClauses) =>
			new TSqlSelectBody(
				selectBodyStart.ToSeq(),
				this.ToCommaSeq(expr0, commas0),
				selectBodyClauses.ToSeq());

		protected TSqlOrderBy CreateOrderBy(Token tko, Token tkb, IList<SqlOrderByValue> expr, IList<Token> commas,
			SqlResultOffsetClause rs, SqlFetchFirstClause ft) =>
			new TSqlOrderBy(ToAtom(tko, Miberia.AnsiSql.AST.Keyword.ORDER), ToAtom(tkb, Miberia.AnsiSql.AST.Keyword.BY), ToCommaSeq(expr, commas), rs, ft);

		/// <summary>
		/// Unlike ToAtom, alias must not be null here, because alias.val is read directly.
		/// </summary>
		protected TSqlForClause CreateForClause(Token alias, TSqlForArguments args) => new TSqlForClause(
				new TSqlForClauseKeyword(alias.val, Keyword.FOR, CreateAtomMetadata(alias)),
				args);
	}
}

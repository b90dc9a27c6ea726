/*
 * Builds, once per type, the static tables and error-recovery settings that all TSqlParser
 * instances share. These are sets of token codes, dictionaries from token codes to AST enum
 * values, and the start sets, follow sets and nesting pairs that each RecoverySetup combines.
 * Small single-token sets are built first and then joined with the + operator into larger follow
 * sets, so the order of the assignments in the static constructor matters. Each RecoverySetup
 * takes an int cast from the Recovery enum declared at the end, a display name, a start set, a
 * follow set, nesting pairs and a boolean flag.
 */
#line 1 "TSqlParser.cs"

#pragma warning disable 162
#pragma warning disable 219

#line 2 "TSqlParser.cs"

namespace Miberia.Transact.Parser
{
#line default
#line hidden

    #region Using Directives

    using System;
    using System.Collections.Immutable;
    using System.Collections.Generic;
    using System.Linq;
    using SCI = Zenletia.Common.Tools.Parser;
    using Ast = Miberia.AnsiSql.AST;
    using Sytr = Miberia.AnsiSql.Parser.SqlParser;
    using Miberia.Transact.Sql.Ast;

#line 2 "TSqlParser.cs"

    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Common.Tools.Parser;
    using Miberia.Transact.Sql.Ast;
    using Array = System.Array;

    using Zenletia.Matchine.Runtime;

    #endregion

#pragma warning disable 1591,0162,0219

    #region ProcessBlocks
#line 2 "TSqlParser.cs"
    using System.Diagnostics.CodeAnalysis;
    public partial class TSqlParser : Sytr 
    {
        /// <summary>
        /// Runs once, before the first use of TSqlParser, and assigns every static readonly field
        /// declared below. If any step throws, for example a Dictionary initializer meeting a
        /// repeated key or the configuration read failing, the runtime raises a
        /// TypeInitializationException and the type stays unusable afterwards. Later follow sets
        /// and recovery setups read fields assigned earlier in this constructor. A static field
        /// read before its assignment here is still null, so statements cannot be reordered freely.
        /// </summary>
        static TSqlParser()
{
// The collection initializer calls HashSet.Add for each listed token code, so later checks against
// idents are plain Contains tests on an int. Nothing in this constructor compares idents with
// notIdents, so callers test the two sets independently.
idents = new System.Collections.Generic.HashSet<int>(){Tokens._ABORT, Tokens._ABSENT, Tokens._ACCELERATED_DATABASE_RECOVERY, Tokens._ACCENT_SENSITIVITY, Tokens._ALLOWED, Tokens._ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, Tokens._ANALYZE, Tokens._APPEND, Tokens._APPLY, Tokens._ALLOCATE, Tokens._ARE, Tokens._ARRAY, Tokens._ASSEMBLY, Tokens._ASYMMETRIC, Tokens._AT, Tokens._ATTACH, Tokens._ATTRIBUTE, Tokens._ATOMIC, Tokens._AUTO, Tokens._AUTOMATIC_TUNING, Tokens._AUTO_CLEANUP, Tokens._AUTO_CREATE_STATISTICS, Tokens._BIGINT, Tokens._BINARY, Tokens._BIT_LENGTH, Tokens._BLOB, Tokens._BLOCKSIZE, Tokens._BOOLEAN, Tokens._BOTH, Tokens._BOTH, Tokens._BUCKET_COUNT, Tokens._BUFFERCOUNT, Tokens._BULK_LOGGED, Tokens._CALL, Tokens._CALLED, Tokens._CASCADED, Tokens._CAST, Tokens._CERTIFICATE, Tokens._CHANGE, Tokens._CHANGE_RETENTION, Tokens._CHAR, Tokens._CHAR, Tokens._CHAR_LARGE_OBJECT, Tokens._CHAR_VARYING, Tokens._CHARACTER, Tokens._CHECKSUM, Tokens._CHECK_EXPIRATION, Tokens._CHECK_POLICY, Tokens._CLEAR, Tokens._CLEANUP_POLICY, Tokens._CLUSTER, Tokens._CLOB, Tokens._CLONE, Tokens._COLLECTION, Tokens._COLUMN_SET, Tokens._COLUMNSTORE, Tokens._COLUMNSTORE_ARCHIVE, Tokens._COMPATIBILITY_LEVEL, Tokens._COMPRESSION_DELAY, Tokens._CONCAT, Tokens._CONFIGURATION, Tokens._CONDITION, Tokens._CONNECT, Tokens._CONTAINED, Tokens._CONTAINMENT, Tokens._CONTAINSTABLE, Tokens._CONTENT, Tokens._CONTRACT, Tokens._CONTROL, Tokens._COOKIE, Tokens._COPY_, Tokens._CREDENTIAL, Tokens._CORRESPONDING, Tokens._CUBE, Tokens._CURSOR_DEFAULT, Tokens._CUSTOM, Tokens._CYCLE, Tokens._DATA_COMPRESSION, Tokens._DATA_CONSISTENCY_CHECK, Tokens._DATA_DELETION, Tokens._DATABASE, Tokens._DATABASE_SNAPSHOT, Tokens._DATEFORMAT, Tokens._DAYS, Tokens._DEADLOCK_PRIORITY, Tokens._DATA_SOURCE, Tokens._DEBUG, Tokens._DEFAULT, Tokens._DEFAULT_DATABASE, Tokens._DEFAULT_FULLTEXT_LANGUAGE, Tokens._DEFAULT_LANGUAGE, Tokens._DEFAULT_SCHEMA, Tokens._DEFINITION, Tokens._DEC, Tokens._DECFLOAT, Tokens._DECIMAL, Tokens._DELAY, Tokens._DEPENDENTS, Tokens._DESCRIBE, Tokens._DESCRIPTION, Tokens._DETACH, Tokens._DETERMINISTIC, Tokens._DIALOG, Tokens._DIFFERENTIAL, Tokens._DIRECTORY_NAME, Tokens._DISCONNECT, Tokens._DISK, Tokens._DISTRIBUTION, Tokens._DO, Tokens._DOCUMENT, Tokens._DUMP, Tokens._E, Tokens._EACH, Tokens._ELEMENTS, Tokens._EMPTY, Tokens._ENABLE, Tokens._ENCRYPTED, Tokens._ENCRYPTION, Tokens._ENCRYPTION_TYPE, Tokens._EVERY, Tokens._EXPIREDATE, Tokens._FAIL_UNSUPPORTED, Tokens._FALSE, Tokens._FAST_FORWARD, Tokens._FEDERATED_SERVICE_ACCOUNT, Tokens._FILEGROUP, Tokens._FILESTREAM, Tokens._FILESTREAM_ON, Tokens._FILETABLE, Tokens._FILETABLE_NAMESPACE, Tokens._FILE_SNAPSHOT, Tokens._FILTER, Tokens._FILTER_COLUMN, Tokens._FIRST_VALUE, Tokens._FLOAT, Tokens._FORCESCAN, Tokens._FORCESEEK, Tokens._FORCE_LAST_GOOD_PLAN, Tokens._FORMAT_TYPE, Tokens._FORWARD_ONLY, Tokens._FULLSCAN, Tokens._FULLTEXT, Tokens._HASHED, Tokens._GET, Tokens._GLOBAL, Tokens._GLOBAL, Tokens._GROUPS, Tokens._HEAP, Tokens._HIDDEN, Tokens._HIERARCHYID, Tokens._HIGH, Tokens._HINT, Tokens._HISTORY_TABLE, Tokens._HISTORY_RETENTION_PERIOD, Tokens._HOLDLOCK, Tokens._HOURS, Tokens._IDENTITYCOL, Tokens._IMAGE, Tokens._INCLUDE, Tokens._INCREMENTAL, Tokens._INDICATOR, Tokens._INDICATOR, Tokens._IGNORE_CONSTRAINTS, Tokens._IGNORE_TRIGGERS, Tokens._INFINITE, Tokens._INIT, Tokens._INLINE, Tokens._KEEPIDENTITY, Tokens._KEEPDEFAULTS, Tokens._INT, Tokens._INTEGER, Tokens._INTERVAL, Tokens._JSON_TABLE, Tokens._JSON_TABLE, Tokens._KEYSET, Tokens._LABEL, Tokens._LIFETIME, Tokens._LAG, Tokens._LANGUAGE, Tokens._LARGE, Tokens._LAST_VALUE, Tokens._LATERAL, Tokens._LATEST, Tokens._LEAD, Tokens._LEADING, Tokens._LEAVE, Tokens._LOAD, Tokens._LOADHISTORY, Tokens._LOCAL, Tokens._LOG, Tokens._LOGIN, Tokens._LONG, Tokens._LOW, Tokens._LOWER, Tokens._MANIFEST, Tokens._MASKED, Tokens._MATCH, Tokens._MATCHED, Tokens._MARK, Tokens._MAX_DURATION, Tokens._MAXDOP, Tokens._MAXTRANSFERSIZE, Tokens._MEDIADESCRIPTION, Tokens._MEDIANAME, Tokens._MEDIAPASSWORD, Tokens._MEMORY_OPTIMIZED, Tokens._MESSAGE, Tokens._METHOD, Tokens._MINUTES, Tokens._MIRROR, Tokens._MODE, Tokens._MODIFIES, Tokens._MODIFY, Tokens._MODULE, Tokens._MONEY, Tokens._MONTHS, Tokens._MOVE, Tokens._MULTI_USER, Tokens._MUST_CHANGE, Tokens._MULTISET, Tokens._NATIVE_COMPILATION, Tokens._NATURAL, Tokens._NCHAR, Tokens._NCLOB, Tokens._NEW, Tokens._NO, Tokens._NOEXPAND, Tokens._NOFORMAT, Tokens._NOINIT, Tokens._NOLOCK, Tokens._NONE, Tokens._NON_TRANSACTED_ACCESS, Tokens._NORECOMPUTE, Tokens._NORELY, Tokens._NORMAL, Tokens._NORMALIZE, Tokens._NOSKIP, Tokens._NOWAIT, Tokens._NO_COMPRESSION, Tokens._NO_LOG, Tokens._NO_TRUNCATE, Tokens._NO_WAIT, Tokens._OLD_PASSWORD, Tokens._NUMERIC, Tokens._OCTET_LENGTH, Tokens._OFFSET, Tokens._OFFSET, Tokens._OLD, Tokens._OMIT, Tokens._ONLINE, Tokens._ONLY, Tokens._OPENQUERY, Tokens._OPENROWSET, Tokens._OPENXML, Tokens._OPTIMISTIC, Tokens._OPTIMIZE, Tokens._OVERLAPS, Tokens._OVERLAY, Tokens._OVERRIDE, Tokens._OVERWRITE, Tokens._OWNER, Tokens._OWNERSHIP, Tokens._PAGE, Tokens._PAGLOCK, Tokens._PARAMETER, Tokens._PARAMETERS, Tokens._PARAMETERIZATION, Tokens._PARTITIONS, Tokens._PASSWORD, Tokens._PAUSE, Tokens._PERIOD, Tokens._PERSISTENT_VERSION_STORE_FILEGROUP, Tokens._PERSIST_SAMPLE_PERCENT, Tokens._PERMISSION_SET, Tokens._PERSISTED, Tokens._POSITION, Tokens._PRECISION, Tokens._PREPARE, Tokens._QUERY, Tokens._PROCEDURE_CACHE, Tokens._PROPERTY, Tokens._PROVIDER, Tokens._PURGE, Tokens._QUALIFY, Tokens._QUERY_CAPTURE_POLICY, Tokens._QUERY_STORE, Tokens._RAISE, Tokens._RANDOMIZED, Tokens._RANGE, Tokens._RAW, Tokens._READ_ONLY, Tokens._READ_WRITE, Tokens._READCOMMITTED, Tokens._READCOMMITTEDLOCK, Tokens._READONLY, Tokens._READPAST, Tokens._READS, Tokens._READUNCOMMITTED, Tokens._READ_WRITE, Tokens._REAL, Tokens._REBUILD, Tokens._RECEIVE, Tokens._RECOVERY, Tokens._REF, Tokens._REFERENCE, Tokens._REFERENCING, Tokens._REJECT_TYPE, Tokens._RELY, Tokens._REMOTE, Tokens._REMOTE_DATA_ARCHIVE, Tokens._REORGANIZE, Tokens._REPEAT, Tokens._REPEATABLEREAD, Tokens._REPLACE, Tokens._RESAMPLE, Tokens._RESUME, Tokens._RETAINDAYS, Tokens._RETENTION_PERIOD, Tokens._RETURNS, Tokens._REVERSE, Tokens._ROLLUP, Tokens._ROOT, Tokens._ROW, Tokens._ROWCOUNT, Tokens._ROWLOCK, Tokens._ROWGUIDCOL, Tokens._ROWS, Tokens._ROWVERSION, Tokens._SAMPLE, Tokens._SAVEPOINT, Tokens._SCHEMABINDING, Tokens._SCHEME, Tokens._SCOPED, Tokens._SCOPE, Tokens._SCROLL, Tokens._SCROLL_LOCKS, Tokens._SECONDARY, Tokens._SECONDS, Tokens._SECURITYAUDIT, Tokens._SEND, Tokens._SEQUENCE_NUMBER, Tokens._SERVICE, Tokens._SERIALIZABLE, Tokens._SEXTSIZE, Tokens._SINGLE_USER, Tokens._SKIP, Tokens._SMALLINT, Tokens._SNAPSHOT, Tokens._SPARSE, Tokens._SPATIAL, Tokens._SPLIT, Tokens._SPECIFIC, Tokens._SPECIFICATION, Tokens._SQL, Tokens._SQL_VARIANT, Tokens._SQLCA, Tokens._SQLERROR, Tokens._STALE_QUERY_THRESHOLD_DAYS, Tokens._START, Tokens._STATIC, Tokens._STATS, Tokens._STDDEV_POP, Tokens._STDDEV_SAMP, Tokens._STOPAT, Tokens._STOPATMARK, Tokens._STOPBEFOREMARK, Tokens._SUSPEND_FOR_SNAPSHOT_BACKUP, Tokens._SWITCH, Tokens._SYMMETRIC, Tokens._SYNONYM, Tokens._SYSTEM, Tokens._SYSTEM_TIME, Tokens._SYSTEM_VERSIONING, Tokens._TABLOCK, Tokens._TABLOCKX, Tokens._TAKE, Tokens._TAPE, Tokens._TARGET, Tokens._TARGET_RECOVERY_TIME, Tokens._TEXT, Tokens._TEXTIMAGE_ON, Tokens._TIMEOUT, Tokens._TIMESTAMP, Tokens._TIMEZONE_HOUR, Tokens._TIMEZONE_MINUTE, Tokens._TORN_PAGE_DETECTION, Tokens._TRACKING, Tokens._TRAILING, Tokens._TRANSACTION_ID, Tokens._TRANSFER, Tokens._TRANSLATE, Tokens._TRANSLATION, Tokens._TRUE, Tokens._TRUNCATE_ONLY, Tokens._TWO_DIGIT_YEAR_CUTOFF, Tokens._TYPE_WARNING, Tokens._UESCAPE, Tokens._UNCHECKED, Tokens._UNIQUEIDENTIFIER, Tokens._UNLOCK, Tokens._UNKNOWN, Tokens._UNTIL, Tokens._UPDLOCK, Tokens._URL, Tokens._USER, Tokens._USING, Tokens._USED, Tokens._VAR_POP, Tokens._VAR_SAMP, Tokens._VARBINARY, Tokens._VARCHAR, Tokens._VERIFYONLY, Tokens._VERSIONING, Tokens._VIEW_METADATA, Tokens._VISIBILITY, Tokens._WAIT_AT_LOW_PRIORITY, Tokens._WEEK, Tokens._WEEKS, Tokens._WHEN_SUPPORTED, Tokens._WINDOW, Tokens._WITHIN, Tokens._WITHOUT, Tokens._XLOCK, Tokens._XML, Tokens._XMLNAMESPACES, Tokens._XMLQUERY, Tokens._YEARS};
// notIdents holds eight keywords: BEGIN, COLUMN, END_, RETURN, WHILE, OPTION, GRANT and REVOKE.
notIdents = new System.Collections.Generic.HashSet<int>(){Tokens._BEGIN, Tokens._COLUMN, Tokens._END_, Tokens._RETURN, Tokens._WHILE, Tokens._OPTION, Tokens._GRANT, Tokens._REVOKE};
// PeriodValidation and ColumnOptions each hold a single token, PERIOD and SPARSE respectively.
// They are still kept as HashSet<int>, so callers use the same Contains test as for the larger
// sets.
PeriodValidation = new System.Collections.Generic.HashSet<int>(){Tokens._PERIOD};
ColumnOptions = new System.Collections.Generic.HashSet<int>(){Tokens._SPARSE};
// DataTypes lists eleven type keywords. Four of them, SQL_VARIANT, HIERARCHYID, ROWVERSION and
// XML, are also keys of otherDataTypeMap, while TABLE is only in that map. Membership in one
// collection therefore does not imply membership in the other.
DataTypes = new System.Collections.Generic.HashSet<int>(){Tokens._MONEY, Tokens._SMALLMONEY, Tokens._SQL_VARIANT, Tokens._HIERARCHYID, Tokens._ROWVERSION, Tokens._XML, Tokens._NTEXT, Tokens._TEXT, Tokens._IMAGE, Tokens._CURSOR, Tokens._BIT};
// Read once through Zenletia.Common.Config.GetValue, keyed by the TSqlParser type and the name
// MaxRecursionDepth, with 70 passed as the second argument. The field is static readonly, so a
// setting changed after the type has initialized is not seen here.
MaxRecursionDepth = Zenletia.Common.Config.GetValue<global::Miberia.Transact.Parser.TSqlParser>("MaxRecursionDepth", 70);
// Keeps TSqlKeywordMapper.Instance in a static field, so every parser refers to the same mapper
// object through it.
mapper = TSqlKeywordMapper.Instance;
// Each map from here on turns a token code into the matching AST enum value; for example,
// forOptionModeMap[Tokens._RAW] yields TSqlForOptionsModes.Raw. The Dictionary indexer throws
// KeyNotFoundException for a code that is not a key, so probing an arbitrary token needs
// TryGetValue or ContainsKey. These initializers call Add, so a repeated key would throw during
// static construction.
forOptionModeMap = new System.Collections.Generic.Dictionary<int, TSqlForOptionsModes>(){{ Tokens._AUTO, TSqlForOptionsModes.Auto }, { Tokens._BINARY, TSqlForOptionsModes.Binary }, { Tokens._RAW, TSqlForOptionsModes.Raw }, { Tokens._ROOT, TSqlForOptionsModes.Root }, { Tokens._EXPLICIT, TSqlForOptionsModes.Explicit }, { Tokens._PATH, TSqlForOptionsModes.Path }, { Tokens._TYPE, TSqlForOptionsModes.Type }, { Tokens._XMLSCHEMA, TSqlForOptionsModes.Xmlschema }, { Tokens._ELEMENTS, TSqlForOptionsModes.Elements }};
// LOOP, HASH and MERGE are keys both here and in ConcatLoopMergeHashMap. The same token gives
// TSqlQueryHintOptions.Loop from this map and TSqlConcatLoopHashMergeRemote.Loop from the other,
// so the map a caller chooses decides the result.
hintMap = new System.Collections.Generic.Dictionary<int, TSqlQueryHintOptions>(){{ Tokens._HASH, TSqlQueryHintOptions.Hash }, { Tokens._EXTERNALPUSHDOWN, TSqlQueryHintOptions.Externalpushdown }, { Tokens._JOIN, TSqlQueryHintOptions.Join }, { Tokens._LOOP, TSqlQueryHintOptions.Loop }, { Tokens._DISABLE, TSqlQueryHintOptions.Disable }, { Tokens._ORDER, TSqlQueryHintOptions.Order }, { Tokens._MERGE, TSqlQueryHintOptions.Merge }, { Tokens._FORCE, TSqlQueryHintOptions.Force }};
otherDataTypeMap = new System.Collections.Generic.Dictionary<int, TSqlOtherDataType>(){{ Tokens._SQL_VARIANT, TSqlOtherDataType.Sql_variant }, { Tokens._HIERARCHYID, TSqlOtherDataType.Hierarchyid }, { Tokens._ROWVERSION, TSqlOtherDataType.Rowversion }, { Tokens._XML, TSqlOtherDataType.Xml }, { Tokens._TABLE, TSqlOtherDataType.Table }};
// Six date and time tokens, each with its own TSqlDateTime value. DATETIME, DATETIME2 and
// DATETIMEOFFSET are three separate keys, not one entry.
datTimeMap = new System.Collections.Generic.Dictionary<int, TSqlDateTime>(){{ Tokens._DATETIME, TSqlDateTime.Datetime }, { Tokens._DATE, TSqlDateTime.Date }, { Tokens._DATETIME2, TSqlDateTime.Datetime2 }, { Tokens._DATETIMEOFFSET, TSqlDateTime.Datetimeoffset }, { Tokens._SMALLDATETIME, TSqlDateTime.Smalldatetime }, { Tokens._TIME, TSqlDateTime.Time }};
// ROW is a key here (TSqlDataCompress.Row) and also in generatedAlwaysKindMap
// (TSqlGeneratedAlwaysKindEnum.Row). NONE is a real entry mapping to TSqlDataCompress.None, so a
// missing key and NONE are different outcomes.
dataCompressionMap = new System.Collections.Generic.Dictionary<int, TSqlDataCompress>(){{ Tokens._COLUMNSTORE, TSqlDataCompress.Columnstore }, { Tokens._COLUMNSTORE_ARCHIVE, TSqlDataCompress.Columnstore_Archive }, { Tokens._NONE, TSqlDataCompress.None }, { Tokens._PAGE, TSqlDataCompress.Page }, { Tokens._ROW, TSqlDataCompress.Row }};
// Singular and plural spellings are separate keys with separate values: DAY gives Day and DAYS
// gives Days. Code that treats them alike must compare both enum values.
dayWeekMonthYearMap = new System.Collections.Generic.Dictionary<int, TSqlDayWeekMonthYear>(){{ Tokens._DAY, TSqlDayWeekMonthYear.Day }, { Tokens._DAYS, TSqlDayWeekMonthYear.Days }, { Tokens._WEEK, TSqlDayWeekMonthYear.Week }, { Tokens._WEEKS, TSqlDayWeekMonthYear.Weeks }, { Tokens._MONTH, TSqlDayWeekMonthYear.Month }, { Tokens._MONTHS, TSqlDayWeekMonthYear.Months }, { Tokens._YEAR, TSqlDayWeekMonthYear.Year }, { Tokens._YEARS, TSqlDayWeekMonthYear.Years }};
// Nine entries, including the plain EQ token mapped to CompoundAssignmentOperator.Assignment, so
// one lookup covers simple assignment as well as the compound forms; for example, ADDASSGN gives
// AddAssignment.
compoundAssignOperatorMap = new System.Collections.Generic.Dictionary<int, CompoundAssignmentOperator>(){{ Tokens._ADDASSGN, CompoundAssignmentOperator.AddAssignment }, { Tokens._EQ, CompoundAssignmentOperator.Assignment }, { Tokens._BITWISEANDASSGN, CompoundAssignmentOperator.BitwiseAndAssignment }, { Tokens._BITWISEEXCLUSIVEORASSGN, CompoundAssignmentOperator.BitwiseExclusiveOrAssignment }, { Tokens._BITWISEORASSGN, CompoundAssignmentOperator.BitwiseOrAssignment }, { Tokens._DIVIDEASSGN, CompoundAssignmentOperator.DivideAssignment }, { Tokens._MODULUSASSGN, CompoundAssignmentOperator.ModulusAssignment }, { Tokens._MULTIPLYASSGN, CompoundAssignmentOperator.MultiplyAssignment }, { Tokens._SUBTRACTASSGN, CompoundAssignmentOperator.SubtractAssignment }};
ConcatLoopMergeHashMap = new System.Collections.Generic.Dictionary<int, TSqlConcatLoopHashMergeRemote>(){{ Tokens._LOOP, TSqlConcatLoopHashMergeRemote.Loop }, { Tokens._CONCAT, TSqlConcatLoopHashMergeRemote.Concat }, { Tokens._HASH, TSqlConcatLoopHashMergeRemote.Hash }, { Tokens._MERGE, TSqlConcatLoopHashMergeRemote.Merge }, { Tokens._REMOTE, TSqlConcatLoopHashMergeRemote.Remote }};
// 32 option keywords, each mapped to its own TSqlRestoreDatabaseOption value. Positive and
// negative forms are distinct keys, e.g. CHECKSUM gives Checksum and NO_CHECKSUM gives
// No_checksum, so the negation is carried by the value itself rather than by a separate flag.
restoreDatabaseOptionMap = new System.Collections.Generic.Dictionary<int, TSqlRestoreDatabaseOption>(){{ Tokens._CHECKSUM, TSqlRestoreDatabaseOption.Checksum }, { Tokens._COMPRESSION, TSqlRestoreDatabaseOption.Compression }, { Tokens._CONTINUE_AFTER_ERROR, TSqlRestoreDatabaseOption.Continue_after_error }, { Tokens._COPY_ONLY, TSqlRestoreDatabaseOption.Copy_only }, { Tokens._CREDENTIAL, TSqlRestoreDatabaseOption.Credential }, { Tokens._ENCRYPTION, TSqlRestoreDatabaseOption.Encryption }, { Tokens._FILE_SNAPSHOT, TSqlRestoreDatabaseOption.File_snapshot }, { Tokens._FORMAT, TSqlRestoreDatabaseOption.Format }, { Tokens._INIT, TSqlRestoreDatabaseOption.Init }, { Tokens._KEEP_CDC, TSqlRestoreDatabaseOption.Keep_cdc }, { Tokens._KEEP_REPLICATION, TSqlRestoreDatabaseOption.Keep_replication }, { Tokens._NOFORMAT, TSqlRestoreDatabaseOption.Noformat }, { Tokens._NOINIT, TSqlRestoreDatabaseOption.Noinit }, { Tokens._NORECOVERY, TSqlRestoreDatabaseOption.Norecovery }, { Tokens._NOREWIND, TSqlRestoreDatabaseOption.Norewind }, { Tokens._NOSKIP, TSqlRestoreDatabaseOption.Noskip }, { Tokens._NOUNLOAD, TSqlRestoreDatabaseOption.Nounload }, { Tokens._NO_CHECKSUM, TSqlRestoreDatabaseOption.No_checksum }, { Tokens._NO_COMPRESSION, TSqlRestoreDatabaseOption.No_compression }, { Tokens._NO_LOG, TSqlRestoreDatabaseOption.No_log }, { Tokens._NO_TRUNCATE, TSqlRestoreDatabaseOption.No_truncate }, { Tokens._READ_WRITE_FILEGROUPS, TSqlRestoreDatabaseOption.Read_Write_Filegroups }, { Tokens._REPLACE, TSqlRestoreDatabaseOption.Replace }, { Tokens._RESTART, TSqlRestoreDatabaseOption.Restart }, { Tokens._RESTRICTED_USER, TSqlRestoreDatabaseOption.Restricted_user }, { Tokens._REWIND, TSqlRestoreDatabaseOption.Rewind }, { Tokens._SKIP, TSqlRestoreDatabaseOption.Skip }, { Tokens._STATS, TSqlRestoreDatabaseOption.Stats }, { Tokens._STOP_ON_ERROR, TSqlRestoreDatabaseOption.Stop_on_error }, { Tokens._TRUNCATE_ONLY, TSqlRestoreDatabaseOption.Truncate_only }, { Tokens._UNLOAD, TSqlRestoreDatabaseOption.Unload }, { Tokens._LOADHISTORY, TSqlRestoreDatabaseOption.Loadhistory }};
// Six securable class keywords: LOGIN, SCHEMA, DATABASE, OBJECT, ROLE and USER.
securableClassMap = new System.Collections.Generic.Dictionary<int, TSqlSecurableClass>(){{ Tokens._LOGIN, TSqlSecurableClass.Login }, { Tokens._SCHEMA, TSqlSecurableClass.Schema }, { Tokens._DATABASE, TSqlSecurableClass.Database }, { Tokens._OBJECT, TSqlSecurableClass.Object }, { Tokens._ROLE, TSqlSecurableClass.Role }, { Tokens._USER, TSqlSecurableClass.User }};
// Three keys: ROW, TRANSACTION_ID and SEQUENCE_NUMBER. ROW shares its token code with a key in
// dataCompressionMap.
generatedAlwaysKindMap = new System.Collections.Generic.Dictionary<int, TSqlGeneratedAlwaysKindEnum>(){{ Tokens._ROW, TSqlGeneratedAlwaysKindEnum.Row }, { Tokens._TRANSACTION_ID, TSqlGeneratedAlwaysKindEnum.Transaction_Id }, { Tokens._SEQUENCE_NUMBER, TSqlGeneratedAlwaysKindEnum.Sequence_Number }};
// Each start set gets a fresh builder: c is reassigned to a new StartSet.Builder before every
// group of Add calls. This way, tokens meant for one set are never added to the builder already
// assigned to the previous field.
var c = new SCI.StartSet.Builder();
c.Add(Tokens._ALTER);
AlterStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._DECLARE);
DeclareStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._FILESTREAM_ON);
FileStreamStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._IF_);
IfStartSet = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._INSERT);
InsertStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._ON);
OnStart = c;
// OrAlterStart receives OR and ALTER through two separate Add calls. IndexStart further down uses
// AddSequence instead, to record whole multi-token sequences.
c = new SCI.StartSet.Builder();
c.Add(Tokens._OR);
c.Add(Tokens._ALTER);
OrAlterStart = c;
// ProcedureBodyStart holds only AS. ExecuteAsBodyRecovery pairs it with StatementFollow.
c = new SCI.StartSet.Builder();
c.Add(Tokens._AS);
ProcedureBodyStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._SET);
SetStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._SELECT);
SelectStart = c;
// StatementStart is the start set of StatementRecovery. It holds seventeen distinct statement
// keywords, from ALTER through WHILE.
c = new SCI.StartSet.Builder();
c.Add(Tokens._ALTER);
c.Add(Tokens._CREATE);
c.Add(Tokens._DECLARE);
c.Add(Tokens._DELETE);
c.Add(Tokens._DROP);
c.Add(Tokens._EXEC);
c.Add(Tokens._IF_);
c.Add(Tokens._INSERT);
c.Add(Tokens._MERGE);
c.Add(Tokens._PRINT);
c.Add(Tokens._RENAME);
c.Add(Tokens._SELECT);
c.Add(Tokens._SET);
c.Add(Tokens._THROW);
c.Add(Tokens._UPDATE);
c.Add(Tokens._USE);
c.Add(Tokens._WHILE);
c.Add(Tokens._WHILE);
StatementStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._TEXTIMAGE_ON);
TextImageOnStart = c;
c = new SCI.StartSet.Builder();
c.Add(Tokens._WITH);
WithStart = c;
// Follow sets follow the same pattern, with e reassigned to a fresh FollowSet.Builder each time.
// The single-token sets come first because SelectFollow, CreateTableFollow and the later sets are
// composed from them.
var e = new SCI.FollowSet.Builder();
e.Add(Tokens._FILESTREAM_ON);
FileStreamFollow = e;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._GO);
GoFollow = e;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._ON);
OnFollow = e;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._SCOLON);
SColonFollow = e;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._TEXTIMAGE_ON);
TextImageOnFollow = e;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._VIEW);
ViewFollow = e;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._WITH);
WithFollow = e;
// SelectFollow joins these nine keywords with SColonFollow and the base parser's EndFollow through
// the FollowSet + operator. SColonFollow is assigned above; if this line ran before that
// assignment, it would read null.
e = new SCI.FollowSet.Builder();
e.Add(Tokens._SELECT);
e.Add(Tokens._INSERT);
e.Add(Tokens._DELETE);
e.Add(Tokens._UPDATE);
e.Add(Tokens._MERGE);
e.Add(Tokens._BEGIN);
e.Add(Tokens._IF_);
e.Add(Tokens._WHILE);
e.Add(Tokens._TRY);
SelectFollow = e + SColonFollow + global::Miberia.AnsiSql.Parser.SqlParser.EndFollow;
// StatementFollow holds 22 tokens. Among them are BEGIN, DENY, GO, GRANT, REVOKE and SCOLON, which
// StatementStart does not contain. It is the follow set of DeclareRecovery, ExecuteAsBodyRecovery,
// InsertRecovery, SetRecovery and StatementRecovery, and the base of BodyStatementFollow and
// IfStatFollow.
e = new SCI.FollowSet.Builder();
e.Add(Tokens._ALTER);
e.Add(Tokens._BEGIN);
e.Add(Tokens._CREATE);
e.Add(Tokens._DECLARE);
e.Add(Tokens._DELETE);
e.Add(Tokens._DENY);
e.Add(Tokens._DROP);
e.Add(Tokens._EXEC);
e.Add(Tokens._GO);
e.Add(Tokens._GRANT);
e.Add(Tokens._IF_);
e.Add(Tokens._INSERT);
e.Add(Tokens._MERGE);
e.Add(Tokens._PRINT);
e.Add(Tokens._RENAME);
e.Add(Tokens._REVOKE);
e.Add(Tokens._SCOLON);
e.Add(Tokens._SET);
e.Add(Tokens._THROW);
e.Add(Tokens._UPDATE);
e.Add(Tokens._USE);
e.Add(Tokens._WHILE);
StatementFollow = e;
// AlterFollow adds END_ as an ordinary entry, without the FollowKind.UnNested argument used for
// END_ in the body and if follow sets.
e = new SCI.FollowSet.Builder();
e.Add(Tokens._CREATE);
e.Add(Tokens._END_);
e.Add(Tokens._WHILE);
e.Add(Tokens._SCOLON);
e.Add(Tokens._UPDATE);
e.Add(Tokens._GO);
AlterFollow = e;
// DDLFollows is the follow set of both CreateProcedureRecovery and CreateFunctionRecovery.
e = new SCI.FollowSet.Builder();
e.Add(Tokens._CREATE);
e.Add(Tokens._DROP);
e.Add(Tokens._TRUNCATE);
e.Add(Tokens._ALTER);
e.Add(Tokens._GO);
DDLFollows = e;
// The union of six single-token sets: ON, TEXTIMAGE_ON, FILESTREAM_ON, WITH, SCOLON and GO. It is
// shared by FileStreamOnRecovery, OnRecovery and TextImageOnRecovery, so all six parts must be
// assigned before this line.
CreateTableFollow = OnFollow + TextImageOnFollow + FileStreamFollow + WithFollow + SColonFollow + GoFollow;
// co is only a local alias for StatementFollow. BodyStatementFollow becomes StatementFollow plus
// END_ marked FollowKind.UnNested.
var co = StatementFollow;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._END_, FollowKind.UnNested);
BodyStatementFollow = co + e;
// The value comes from CreateBodyStatementNesting. Within this constructor, only
// BodyStatementRecovery uses it.
BodyStatementNesting = CreateBodyStatementNesting();
// IndexStart records nine full token sequences, each beginning with CREATE and ending with INDEX;
// for example, CREATE UNIQUE CLUSTERED INDEX. It is used only by CreateIndexRecovery.
c = new SCI.StartSet.Builder();
c.AddSequence(Tokens._CREATE, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._UNIQUE, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._UNIQUE, Tokens._CLUSTERED, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._UNIQUE, Tokens._NONCLUSTERED, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._CLUSTERED, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._NONCLUSTERED, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._XML, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._PRIMARY, Tokens._XML, Tokens._INDEX);
c.AddSequence(Tokens._CREATE, Tokens._SPATIAL, Tokens._INDEX);
IndexStart = c;
// Most setups pass the base parser's StandardNesting and false as the final argument. Only the
// start set, follow set, id and name vary between them.
AlterRecovery = new RecoverySetup((int)Recovery.Alter,"Alter",AlterStart,AlterFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
CreateIndexRecovery = new RecoverySetup((int)Recovery.CreateIndex,"Create Index Statement",IndexStart,SColonFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// CreateProcedureRecovery and CreateFunctionRecovery both pass a new empty StartSet and
// DDLFollows. They differ only in their Recovery id and display name.
CreateProcedureRecovery = new RecoverySetup((int)Recovery.CreateProcedure,"Create Procedure Statement",new StartSet(),DDLFollows,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
CreateFunctionRecovery = new RecoverySetup((int)Recovery.CreateFunction,"Create Function Statement",new StartSet(),DDLFollows,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
DeclareRecovery = new RecoverySetup((int)Recovery.Declare,"Declare",DeclareStart,StatementFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
ExecuteAsBodyRecovery = new RecoverySetup((int)Recovery.ExecuteAsBody,"Exec",ProcedureBodyStart,StatementFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
FileStreamOnRecovery = new RecoverySetup((int)Recovery.FileStreamOn,"FileStreamOn",FileStreamStart,CreateTableFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// IfStatFollow repeats the construction of BodyStatementFollow, StatementFollow plus an UnNested
// END_, but with its own builder. The two fields are therefore built independently.
var dt = StatementFollow;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._END_, FollowKind.UnNested);
IfStatFollow = dt + e;
// Pairs parentheses, braces, brackets, and CASE with END_. IfRecovery and both try/catch body
// setups use these pairs, so they must be built after this line.
var n = new SCI.NestingPairs.Builder();
n.Add(Tokens._LPAR, Tokens._RPAR);
n.Add(Tokens._LBRACE, Tokens._RBRACE);
n.Add(Tokens._LBRACK, Tokens._RBRACK);
n.Add(Tokens._CASE, Tokens._END_);
IfStatRecoveryNesting = n;
IfRecovery = new RecoverySetup((int)Recovery.IfStatement,"If Statement",IfStartSet,IfStatFollow,IfStatRecoveryNesting, false);
// ec aliases IfStatFollow. TryCatchBodyStatementFollow extends it with RAISERROR, RETURN, WAITFOR,
// BREAK and CONTINUE, each added as UnNested.
var ec = IfStatFollow;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._RAISERROR, FollowKind.UnNested);
e.Add(Tokens._RETURN, FollowKind.UnNested);
e.Add(Tokens._WAITFOR, FollowKind.UnNested);
e.Add(Tokens._BREAK, FollowKind.UnNested);
e.Add(Tokens._CONTINUE, FollowKind.UnNested);
TryCatchBodyStatementFollow = ec + e;
// TryCatchBodyStatementRecovery uses an empty start set and reuses the Statement id and name.
TryCatchBodyStatementRecovery = new RecoverySetup((int)Recovery.Statement,"Statement",new StartSet(),TryCatchBodyStatementFollow,IfStatRecoveryNesting, false);
// et and ex hold the Statement id and name for TryCatchBodyBlockRecovery. That setup starts on
// BEGIN and follows on an UnNested END_. It is one of only two setups passing true as the last
// argument; the other is TryCatchStatRecovery.
int et = (int)Recovery.Statement;
var ex = "Statement";
c = new SCI.StartSet.Builder();
c.Add(Tokens._BEGIN);
var fc = c;
e = new SCI.FollowSet.Builder();
e.Add(Tokens._END_, FollowKind.UnNested);
TryCatchBodyBlockRecovery = new RecoverySetup(et, ex, fc, e, IfStatRecoveryNesting, true);
// TryStart is the two-token sequence BEGIN TRY, so a lone BEGIN does not match it.
c = new SCI.StartSet.Builder();
c.AddSequence(Tokens._BEGIN, Tokens._TRY);
TryStart = c;
// The builder is seeded with COMMA through its constructor. END_ is then added twice as UnNested,
// once with an array holding TRY and once with an array holding CATCH. Because << binds tighter
// than |, the second array element is Tokens._SCOLON | (1 << 30), i.e. the SCOLON code with bit 30
// set.
e = new SCI.FollowSet.Builder(Tokens._COMMA);
e.Add(Tokens._END_, FollowKind.UnNested, new int[] {Tokens._TRY, Tokens._SCOLON | 1 << 30});
e.Add(Tokens._END_, FollowKind.UnNested, new int[] {Tokens._CATCH, Tokens._SCOLON | 1 << 30});
EndTryOrCatchUnNestedFollow = e;
TryCatchStatRecovery = new RecoverySetup((int)Recovery.TryCatchStatement,"TRY/CATCH Statement",TryStart,EndTryOrCatchUnNestedFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, true);
InsertRecovery = new RecoverySetup((int)Recovery.Insert,"Insert",InsertStart,StatementFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
OnRecovery = new RecoverySetup((int)Recovery.On,"On",OnStart,CreateTableFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// OrAlterRecovery is the only setup that uses ViewFollow.
OrAlterRecovery = new RecoverySetup((int)Recovery.OrAlter,"OrAlter",OrAlterStart,ViewFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
SetRecovery = new RecoverySetup((int)Recovery.Set,"Set",SetStart,StatementFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// SelectRecovery pairs SELECT with SelectFollow, which already includes SColonFollow and the base
// EndFollow.
SelectRecovery = new RecoverySetup((int)Recovery.Select,"Select",SelectStart,SelectFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// BodyStatementRecovery shares the Statement id with StatementRecovery. It differs by having an
// empty start set, the END_-extended BodyStatementFollow, and BodyStatementNesting instead of
// StandardNesting.
BodyStatementRecovery = new RecoverySetup((int)Recovery.Statement,"Statement",new StartSet(),BodyStatementFollow,BodyStatementNesting, false);
StatementRecovery = new RecoverySetup((int)Recovery.Statement,"Statement",StatementStart,StatementFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
TextImageOnRecovery = new RecoverySetup((int)Recovery.TextImageOn,"TextImageOn",TextImageOnStart,CreateTableFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// WithRecovery uses SColonFollow as its follow set, the same as CreateIndexRecovery.
WithRecovery = new RecoverySetup((int)Recovery.With,"With",WithStart,SColonFollow,global::Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false);
// Unlike the RecoverySetup fields, EndExpect is an ExpectedTokenSetup. It names the single token
// END_ with the text END, uses the Recovery.End id, and passes an empty ImmutableHashSet<int>.
EndExpect = new ExpectedTokenSetup((int)Recovery.End,"End",Tokens._END_,"END",ImmutableHashSet<int>.Empty);
}

/// <summary>
/// Token sets and lookup maps filled by the static constructor and shared by every TSqlParser and
/// subclass. readonly fixes only the reference; the HashSet and Dictionary objects themselves
/// remain mutable.
/// </summary>
protected static readonly System.Collections.Generic.HashSet<int> idents;
protected static readonly System.Collections.Generic.HashSet<int> notIdents;
protected static readonly System.Collections.Generic.HashSet<int> PeriodValidation;
protected static readonly System.Collections.Generic.HashSet<int> ColumnOptions;
protected static readonly System.Collections.Generic.HashSet<int> DataTypes;
protected static readonly int MaxRecursionDepth;
protected static readonly TSqlKeywordMapper mapper;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlForOptionsModes> forOptionModeMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlQueryHintOptions> hintMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlOtherDataType> otherDataTypeMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlDateTime> datTimeMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlDataCompress> dataCompressionMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlDayWeekMonthYear> dayWeekMonthYearMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.CompoundAssignmentOperator> compoundAssignOperatorMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlConcatLoopHashMergeRemote> ConcatLoopMergeHashMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlRestoreDatabaseOption> restoreDatabaseOptionMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlSecurableClass> securableClassMap;
protected static readonly System.Collections.Generic.Dictionary<int, Miberia.Transact.Sql.Ast.TSqlGeneratedAlwaysKindEnum> generatedAlwaysKindMap;
/// <summary>
/// Start sets, each assigned from a StartSet.Builder in the static constructor.
/// </summary>
protected static readonly Zenletia.Common.Tools.Parser.StartSet AlterStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet DeclareStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet FileStreamStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet IfStartSet;
protected static readonly Zenletia.Common.Tools.Parser.StartSet InsertStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet OnStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet OrAlterStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet ProcedureBodyStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet SetStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet SelectStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet StatementStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet TextImageOnStart;
protected static readonly Zenletia.Common.Tools.Parser.StartSet WithStart;
/// <summary>
/// Follow sets; the composed ones are built from the single-token sets listed before them.
/// </summary>
protected static readonly Zenletia.Common.Tools.Parser.FollowSet FileStreamFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet GoFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet OnFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet SColonFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet TextImageOnFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet ViewFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet WithFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet SelectFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet StatementFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet AlterFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet DDLFollows;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet CreateTableFollow;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet BodyStatementFollow;
protected static readonly Zenletia.Common.Tools.Parser.NestingPairs BodyStatementNesting;
protected static readonly Zenletia.Common.Tools.Parser.StartSet IndexStart;
/// <summary>
/// Recovery setups, each combining one start set, one follow set and one set of nesting pairs with
/// an id from Recovery.
/// </summary>
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup AlterRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup CreateIndexRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup CreateProcedureRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup CreateFunctionRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup DeclareRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup ExecuteAsBodyRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup FileStreamOnRecovery;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet IfStatFollow;
protected static readonly Zenletia.Common.Tools.Parser.NestingPairs IfStatRecoveryNesting;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup IfRecovery;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet TryCatchBodyStatementFollow;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup TryCatchBodyStatementRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup TryCatchBodyBlockRecovery;
protected static readonly Zenletia.Common.Tools.Parser.StartSet TryStart;
protected static readonly Zenletia.Common.Tools.Parser.FollowSet EndTryOrCatchUnNestedFollow;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup TryCatchStatRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup InsertRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup OnRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup OrAlterRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup SetRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup SelectRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup BodyStatementRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup StatementRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup TextImageOnRecovery;
protected static readonly Zenletia.Common.Tools.Parser.RecoverySetup WithRecovery;
protected static readonly Zenletia.Common.Tools.Parser.ExpectedTokenSetup EndExpect;
    }
#line default
#line hidden

#region Enum Recovery
#line 185 "TSqlParser.cs"
/// <summary>
/// Recovery supplies the int ids passed to each RecoverySetup and to EndExpect. Every value is
/// explicit, so the declaration order has no effect: Statement is 64 even though it is listed
/// fifth. The eighteen members cover 64 through 81 with no gaps. With no access modifier at
/// namespace level, the enum is internal.
/// </summary>
enum Recovery
{
    Alter = 65,
    CreateIndex = 66,
    CreateProcedure = 67,
    CreateFunction = 68,
    /// <summary>
    /// Four setups share this id: TryCatchBodyStatementRecovery, TryCatchBodyBlockRecovery,
    /// BodyStatementRecovery and StatementRecovery. The id alone therefore does not tell them
    /// apart.
    /// </summary>
    Statement = 64,
    Declare = 69,
    ExecuteAsBody = 72,
    FileStreamOn = 70,
    IfStatement = 73,
    TryCatchStatement = 74,
    Insert = 75,
    On = 76,
    OrAlter = 77,
    Set = 71,
    Select = 78,
    TextImageOn = 79,
    With = 80,
    /// <summary>
    /// End is the only member not passed to a RecoverySetup; only EndExpect uses it.
    /// </summary>
    End = 81
}
#line default
#line hidden
#endregion Enum Recovery

#endregion ProcessBlocks
}

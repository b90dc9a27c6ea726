/*
 * Assigns integer token-kind numbers for a dialect parser on top of the kinds already defined by
 * the AnsiSql parser's Tokens class. Two numbering runs are built. A long chain of keyword-style
 * kinds starts at the base class's NEXT_TOKEN_KIND and steps up by one per field. A short run of
 * operator and identifier kinds sits at fixed offsets above the base class's Extent. Each run ends
 * with a field that re-declares a base marker (NEXT_TOKEN_KIND, Extent), so a further subclass can
 * continue numbering from here in the same way; all values are computed at type initialization,
 * top to bottom.
 */
namespace Miberia.Transact.Parser
{
	/// <summary>
	/// Deriving from the base Tokens class keeps every base kind reachable through this type's
	/// name. The NEXT_TOKEN_KIND and Extent declared below hide the base fields of the same names
	/// for any lookup made through this class.
	/// </summary>
	public class Tokens : Miberia.AnsiSql.Parser.Tokens
	{
		/// <summary>
		/// The chain starts at the base class's NEXT_TOKEN_KIND itself, not one past it, so the
		/// first new kind takes exactly the value the base class left as its next free kind. The
		/// base class name must be written in full here: inside this class the bare name
		/// NEXT_TOKEN_KIND binds to the field declared at the end of this chain, which is not yet
		/// initialized at this point and would read as 0.
		/// </summary>
		public static readonly int _ALL_SPARSE_COLUMNS = Miberia.AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
		/// <summary>
		/// Each field in the chain is its predecessor plus one, so with a base NEXT_TOKEN_KIND of N
		/// this field is N + 1, the next N + 2, and so on. Static initializers run in textual
		/// order, so every initializer must name a field declared above it; naming one declared
		/// below would read that field as 0 and yield 1.
		/// </summary>
		public static readonly int _ABORT = _ALL_SPARSE_COLUMNS + 1;
		public static readonly int _ACCELERATED_DATABASE_RECOVERY = _ABORT + 1;
		public static readonly int _ALLOWED = _ACCELERATED_DATABASE_RECOVERY + 1;
		public static readonly int _ALLOW_ENCRYPTED_VALUE_MODIFICATIONS = _ALLOWED + 1;
		public static readonly int _APPEND = _ALLOW_ENCRYPTED_VALUE_MODIFICATIONS + 1;
		public static readonly int _ASSEMBLY = _APPEND + 1;
		public static readonly int _AUTO = _ASSEMBLY + 1;
		public static readonly int _AUTOMATIC_TUNING = _AUTO + 1;
		public static readonly int _AUTO_CLEANUP = _AUTOMATIC_TUNING + 1;
		public static readonly int _AUTO_CREATE_STATISTICS = _AUTO_CLEANUP + 1;
		public static readonly int _BIT_LENGTH = _AUTO_CREATE_STATISTICS + 1;
		public static readonly int _BLOCKSIZE = _BIT_LENGTH + 1;
		/// <summary>
		/// This field is chained like its neighbours, so its value is N + 13 and moves whenever a
		/// field above it is added or removed.
		/// </summary>
		public static readonly int _BRACKETEDIDENT = _BLOCKSIZE + 1;
		public static readonly int _BROWSE = _BRACKETEDIDENT + 1;
		public static readonly int _BUCKET_COUNT = _BROWSE + 1;
		public static readonly int _BUFFERCOUNT = _BUCKET_COUNT + 1;
		public static readonly int _BULK = _BUFFERCOUNT + 1;
		public static readonly int _BULK_LOGGED = _BULK + 1;
		/// <summary>
		/// Worked position: _CATCH is the twentieth field of the chain, so it holds N + 19; for
		/// example, a base NEXT_TOKEN_KIND of 300 would give 319.
		/// </summary>
		public static readonly int _CATCH = _BULK_LOGGED + 1;
		public static readonly int _CERTIFICATE = _CATCH + 1;
		public static readonly int _CHANGE = _CERTIFICATE + 1;
		public static readonly int _CHANGE_RETENTION = _CHANGE + 1;
		public static readonly int _CHECKPOINT = _CHANGE_RETENTION + 1;
		public static readonly int _CHECKSUM = _CHECKPOINT + 1;
		public static readonly int _CHECK_EXPIRATION = _CHECKSUM + 1;
		public static readonly int _CHECK_POLICY = _CHECK_EXPIRATION + 1;
		public static readonly int _CLEAR = _CHECK_POLICY + 1;
		/// <summary>
		/// The list is mostly but not strictly alphabetical (_CLEAR comes before _CLEANUP_POLICY).
		/// To splice in a new kind, find its predecessor by reading the initializer chain, not by
		/// sorting names.
		/// </summary>
		public static readonly int _CLEANUP_POLICY = _CLEAR + 1;
		public static readonly int _CLUSTERED = _CLEANUP_POLICY + 1;
		public static readonly int _COLUMN_SET = _CLUSTERED + 1;
		public static readonly int _COLUMNSTORE = _COLUMN_SET + 1;
		public static readonly int _COLUMNSTORE_ARCHIVE = _COLUMNSTORE + 1;
		public static readonly int _COMPATIBILITY_LEVEL = _COLUMNSTORE_ARCHIVE + 1;
		public static readonly int _COMPRESSION_DELAY = _COMPATIBILITY_LEVEL + 1;
		public static readonly int _CCONCAT = _COMPRESSION_DELAY + 1;
		public static readonly int _CONFIGURATION = _CCONCAT + 1;
		public static readonly int _CONTAINED = _CONFIGURATION + 1;
		public static readonly int _CONTAINMENT = _CONTAINED + 1;
		public static readonly int _CONTAINSTABLE = _CONTAINMENT + 1;
		public static readonly int _CONTINUE_AFTER_ERROR = _CONTAINSTABLE + 1;
		public static readonly int _CONTRACT = _CONTINUE_AFTER_ERROR + 1;
		public static readonly int _CONTROL = _CONTRACT + 1;
		public static readonly int _CONVERSATION = _CONTROL + 1;
		public static readonly int _COOKIE = _CONVERSATION + 1;
		public static readonly int _COPY_ONLY = _COOKIE + 1;
		public static readonly int _CREDENTIAL = _COPY_ONLY + 1;
		public static readonly int _CURSOR_DEFAULT = _CREDENTIAL + 1;
		public static readonly int _CUSTOM = _CURSOR_DEFAULT + 1;
		public static readonly int _DATABASE_SNAPSHOT = _CUSTOM + 1;
		public static readonly int _DATEFORMAT = _DATABASE_SNAPSHOT + 1;
		public static readonly int _DATA_COMPRESSION = _DATEFORMAT + 1;
		public static readonly int _DATA_CONSISTENCY_CHECK = _DATA_COMPRESSION + 1;
		public static readonly int _DATA_DELETION = _DATA_CONSISTENCY_CHECK + 1;
		public static readonly int _DATETIME2 = _DATA_DELETION + 1;
		public static readonly int _DATETIMEOFFSET = _DATETIME2 + 1;
		public static readonly int _DBCC = _DATETIMEOFFSET + 1;
		public static readonly int _DEADLOCK_PRIORITY = _DBCC + 1;
		public static readonly int _DECRYPTION = _DEADLOCK_PRIORITY + 1;
		public static readonly int _DEFAULT_DATABASE = _DECRYPTION + 1;
		public static readonly int _DEFAULT_FULLTEXT_LANGUAGE = _DEFAULT_DATABASE + 1;
		public static readonly int _DEFAULT_LANGUAGE = _DEFAULT_FULLTEXT_LANGUAGE + 1;
		public static readonly int _DEFAULT_SCHEMA = _DEFAULT_LANGUAGE + 1;
		public static readonly int _DELAY = _DEFAULT_SCHEMA + 1;
		public static readonly int _DELAYED_DURABILITY = _DELAY + 1;
		public static readonly int _DENY = _DELAYED_DURABILITY + 1;
		public static readonly int _DEPENDENTS = _DENY + 1;
		public static readonly int _DESCRIPTION = _DEPENDENTS + 1;
		public static readonly int _DIALOG = _DESCRIPTION + 1;
		public static readonly int _DIFFERENTIAL = _DIALOG + 1;
		public static readonly int _DIRECTORY_NAME = _DIFFERENTIAL + 1;
		public static readonly int _DISK = _DIRECTORY_NAME + 1;
		public static readonly int _DISTRIBUTED = _DISK + 1;
		public static readonly int _DISTRIBUTION = _DISTRIBUTED + 1;
		public static readonly int _DOCUMENT = _DISTRIBUTION + 1;
		public static readonly int _DUMP = _DOCUMENT + 1;
		public static readonly int _E = _DUMP + 1;
		public static readonly int _ELEMENTS = _E + 1;
		public static readonly int _ENABLE_BROKER = _ELEMENTS + 1;
		public static readonly int _ENCRYPTED = _ENABLE_BROKER + 1;
		public static readonly int _ENCRYPTION = _ENCRYPTED + 1;
		public static readonly int _ENCRYPTION_TYPE = _ENCRYPTION + 1;
		public static readonly int _ERRLVL = _ENCRYPTION_TYPE + 1;
		public static readonly int _ERROR_BROKER_CONVERSATIONS = _ERRLVL + 1;
		public static readonly int _EXPIREDATE = _ERROR_BROKER_CONVERSATIONS + 1;
		public static readonly int _EXPLICIT = _EXPIREDATE + 1;
		public static readonly int _EXTERNALPUSHDOWN = _EXPLICIT + 1;
		public static readonly int _FAIL_UNSUPPORTED = _EXTERNALPUSHDOWN + 1;
		public static readonly int _FAST_FORWARD = _FAIL_UNSUPPORTED + 1;
		public static readonly int _FEDERATED_SERVICE_ACCOUNT = _FAST_FORWARD + 1;
		public static readonly int _FILEGROUP = _FEDERATED_SERVICE_ACCOUNT + 1;
		public static readonly int _FILESTREAM = _FILEGROUP + 1;
		public static readonly int _FILESTREAM_ON = _FILESTREAM + 1;
		public static readonly int _FILETABLE = _FILESTREAM_ON + 1;
		public static readonly int _FILETABLE_NAMESPACE = _FILETABLE + 1;
		public static readonly int _FILE_SNAPSHOT = _FILETABLE_NAMESPACE + 1;
		public static readonly int _FILLFACTOR = _FILE_SNAPSHOT + 1;
		public static readonly int _FILTER_COLUMN = _FILLFACTOR + 1;
		public static readonly int _FORCED = _FILTER_COLUMN + 1;
		public static readonly int _FORCE_LAST_GOOD_PLAN = _FORCED + 1;
		public static readonly int _FORCESCAN = _FORCE_LAST_GOOD_PLAN + 1;
		public static readonly int _FORCESEEK = _FORCESCAN + 1;
		public static readonly int _FORWARD_ONLY = _FORCESEEK + 1;
		public static readonly int _FREETEXT = _FORWARD_ONLY + 1;
		public static readonly int _FULLSCAN = _FREETEXT + 1;
		/// <summary>
		/// _GO is N + 105. Adding a field anywhere above it means pointing the new field at its
		/// predecessor and repointing the following field at the new one; _GO then becomes N + 106,
		/// and every later kind, NEXT_TOKEN_KIND included, shifts up by one as well.
		/// </summary>
		public static readonly int _GO = _FULLSCAN + 1;
		public static readonly int _HASHED = _GO + 1;
		public static readonly int _HEAP = _HASHED + 1;
		public static readonly int _HIDDEN = _HEAP + 1;
		public static readonly int _HIERARCHYID = _HIDDEN + 1;
		public static readonly int _HIGH = _HIERARCHYID + 1;
		public static readonly int _HINT = _HIGH + 1;
		public static readonly int _HISTORY_RETENTION_PERIOD = _HINT + 1;
		public static readonly int _HISTORY_TABLE = _HISTORY_RETENTION_PERIOD + 1;
		public static readonly int _HOLDLOCK = _HISTORY_TABLE + 1;
		public static readonly int _IDENTITY_INSERT = _HOLDLOCK + 1;
		public static readonly int _IDENTITYCOL = _IDENTITY_INSERT + 1;
		public static readonly int _IGNORE_CONSTRAINTS = _IDENTITYCOL + 1;
		public static readonly int _IGNORE_TRIGGERS = _IGNORE_CONSTRAINTS + 1;
		public static readonly int _IMAGE = _IGNORE_TRIGGERS + 1;
		public static readonly int _INCREMENTAL = _IMAGE + 1;
		public static readonly int _INFINITE = _INCREMENTAL + 1;
		public static readonly int _INIT = _INFINITE + 1;
		public static readonly int _KEEPIDENTITY = _INIT + 1;
		public static readonly int _KEEPDEFAULTS = _KEEPIDENTITY + 1;
		public static readonly int _KEEP_CDC = _KEEPDEFAULTS + 1;
		public static readonly int _KEEP_REPLICATION = _KEEP_CDC + 1;
		public static readonly int _KEYSET = _KEEP_REPLICATION + 1;
		public static readonly int _KILL = _KEYSET + 1;
		public static readonly int _LABEL = _KILL + 1;
		public static readonly int _LIFETIME = _LABEL + 1;
		public static readonly int _LINENO = _LIFETIME + 1;
		public static readonly int _LOAD = _LINENO + 1;
		public static readonly int _LOADHISTORY = _LOAD + 1;
		public static readonly int _LOCK_ESCALATION = _LOADHISTORY + 1;
		public static readonly int _LOGIN = _LOCK_ESCALATION + 1;
		public static readonly int _LOW = _LOGIN + 1;
		public static readonly int _MARK = _LOW + 1;
		public static readonly int _MASKED = _MARK + 1;
		public static readonly int _MAXDOP = _MASKED + 1;
		public static readonly int _MAXTRANSFERSIZE = _MAXDOP + 1;
		public static readonly int _MAX_DURATION = _MAXTRANSFERSIZE + 1;
		public static readonly int _MEDIADESCRIPTION = _MAX_DURATION + 1;
		public static readonly int _MEDIANAME = _MEDIADESCRIPTION + 1;
		/// <summary>
		/// These are static readonly rather than const, so their values are fixed only when the
		/// type is initialized. As a result they cannot appear as case labels in a C# switch
		/// statement.
		/// </summary>
		public static readonly int _MEDIAPASSWORD = _MEDIANAME + 1;
		public static readonly int _MEMORY_OPTIMIZED = _MEDIAPASSWORD + 1;
		public static readonly int _MESSAGE = _MEMORY_OPTIMIZED + 1;
		public static readonly int _MIRROR = _MESSAGE + 1;
		public static readonly int _MODE = _MIRROR + 1;
		public static readonly int _MONEY = _MODE + 1;
		public static readonly int _MULTI_USER = _MONEY + 1;
		public static readonly int _MUST_CHANGE = _MULTI_USER + 1;
		public static readonly int _NATIVE_COMPILATION = _MUST_CHANGE + 1;
		public static readonly int _NEW_BROKER = _NATIVE_COMPILATION + 1;
		public static readonly int _NOCHECK = _NEW_BROKER + 1;
		public static readonly int _NOEXPAND = _NOCHECK + 1;
		public static readonly int _NOFORMAT = _NOEXPAND + 1;
		public static readonly int _NOINIT = _NOFORMAT + 1;
		public static readonly int _NOLOCK = _NOINIT + 1;
		public static readonly int _NONCLUSTERED = _NOLOCK + 1;
		public static readonly int _NON_TRANSACTED_ACCESS = _NONCLUSTERED + 1;
		public static readonly int _NORECOMPUTE = _NON_TRANSACTED_ACCESS + 1;
		public static readonly int _NORECOVERY = _NORECOMPUTE + 1;
		public static readonly int _NORESET = _NORECOVERY + 1;
		public static readonly int _NOREWIND = _NORESET + 1;
		public static readonly int _NORMAL = _NOREWIND + 1;
		public static readonly int _NOSKIP = _NORMAL + 1;
		public static readonly int _NOUNLOAD = _NOSKIP + 1;
		public static readonly int _NOWAIT = _NOUNLOAD + 1;
		public static readonly int _NO_CHECKSUM = _NOWAIT + 1;
		public static readonly int _NO_COMPRESSION = _NO_CHECKSUM + 1;
		public static readonly int _NO_LOG = _NO_COMPRESSION + 1;
		public static readonly int _NO_TRUNCATE = _NO_LOG + 1;
		public static readonly int _NO_WAIT = _NO_TRUNCATE + 1;
		public static readonly int _NTEXT = _NO_WAIT + 1;
		public static readonly int _OFFSETS = _NTEXT + 1;
		public static readonly int _OFF_WITHOUT_DATA_RECOVERY = _OFFSETS + 1;
		public static readonly int _OLD_PASSWORD = _OFF_WITHOUT_DATA_RECOVERY + 1;
		public static readonly int _ONLINE = _OLD_PASSWORD + 1;
		public static readonly int _OPENDATASOURCE = _ONLINE + 1;
		public static readonly int _OPENQUERY = _OPENDATASOURCE + 1;
		public static readonly int _OPENROWSET = _OPENQUERY + 1;
		public static readonly int _OPENXML = _OPENROWSET + 1;
		public static readonly int _OPTIMISTIC = _OPENXML + 1;
		public static readonly int _OPTIMIZE = _OPTIMISTIC + 1;
		public static readonly int _OVERRIDE = _OPTIMIZE + 1;
		public static readonly int _OWNERSHIP = _OVERRIDE + 1;
		public static readonly int _PAGE = _OWNERSHIP + 1;
		public static readonly int _PAGLOCK = _PAGE + 1;
		public static readonly int _PASSWORD = _PAGLOCK + 1;
		public static readonly int _PAUSE = _PASSWORD + 1;
		public static readonly int _PARAMETERIZATION = _PAUSE + 1;
		public static readonly int _PERSISTED = _PARAMETERIZATION + 1;
		public static readonly int _PERSISTENT_VERSION_STORE_FILEGROUP = _PERSISTED + 1;
		public static readonly int _PERSIST_SAMPLE_PERCENT = _PERSISTENT_VERSION_STORE_FILEGROUP + 1;
		public static readonly int _PLAN = _PERSIST_SAMPLE_PERCENT + 1;
		public static readonly int _PRINT = _PLAN + 1;
		public static readonly int _PROC = _PRINT + 1;
		public static readonly int _PROCEDURE_CACHE = _PROC + 1;
		public static readonly int _QUERY_CAPTURE_POLICY = _PROCEDURE_CACHE + 1;
		public static readonly int _QUERY_STORE = _QUERY_CAPTURE_POLICY + 1;
		public static readonly int _RAISERROR = _QUERY_STORE + 1;
		public static readonly int _RANDOMIZED = _RAISERROR + 1;
		public static readonly int _RAW = _RANDOMIZED + 1;
		public static readonly int _READ_ONLY = _RAW + 1;
		public static readonly int _READCOMMITTED = _READ_ONLY + 1;
		public static readonly int _READCOMMITTEDLOCK = _READCOMMITTED + 1;
		/// <summary>
		/// _READ_ONLY and _READONLY are separate kinds with different values (N + 204 and N + 207),
		/// so the two spellings stay distinguishable to anything that compares kinds.
		/// </summary>
		public static readonly int _READONLY = _READCOMMITTEDLOCK + 1;
		public static readonly int _READPAST = _READONLY + 1;
		public static readonly int _READTEXT = _READPAST + 1;
		public static readonly int _READUNCOMMITTED = _READTEXT + 1;
		public static readonly int _READ_WRITE = _READUNCOMMITTED + 1;
		public static readonly int _READ_WRITE_FILEGROUPS = _READ_WRITE + 1;
		public static readonly int _REBUILD = _READ_WRITE_FILEGROUPS + 1;
		public static readonly int _RECEIVE = _REBUILD + 1;
		public static readonly int _RECOMPILE = _RECEIVE + 1;
		public static readonly int _RECONFIGURE = _RECOMPILE + 1;
		public static readonly int _RECOVERY = _RECONFIGURE + 1;
		public static readonly int _REMOTE = _RECOVERY + 1;
		public static readonly int _REMOTE_DATA_ARCHIVE = _REMOTE + 1;
		public static readonly int _RELATED_CONVERSATION = _REMOTE_DATA_ARCHIVE + 1;
		public static readonly int _RELATED_CONVERSATION_GROUP = _RELATED_CONVERSATION + 1;
		public static readonly int _REORGANIZE = _RELATED_CONVERSATION_GROUP + 1;
		public static readonly int _REPEATABLEREAD = _REORGANIZE + 1;
		public static readonly int _REPLICATION = _REPEATABLEREAD + 1;
		public static readonly int _RESAMPLE = _REPLICATION + 1;
		public static readonly int _RESTORE = _RESAMPLE + 1;
		public static readonly int _RESTRICTED_USER = _RESTORE + 1;
		public static readonly int _RESUME = _RESTRICTED_USER + 1;
		public static readonly int _RETAINDAYS = _RESUME + 1;
		public static readonly int _RETENTION_PERIOD = _RETAINDAYS + 1;
		public static readonly int _REVERT = _RETENTION_PERIOD + 1;
		public static readonly int _REWIND = _REVERT + 1;
		public static readonly int _ROOT = _REWIND + 1;
		public static readonly int _ROWCOUNT = _ROOT + 1;
		public static readonly int _ROWGUIDCOL = _ROWCOUNT + 1;
		public static readonly int _ROWLOCK = _ROWGUIDCOL + 1;
		public static readonly int _ROWVERSION = _ROWLOCK + 1;
		public static readonly int _RULE = _ROWVERSION + 1;
		/// <summary>
		/// _SAMPLE is N + 239. Counting a field's position from the top of the chain and
		/// subtracting one gives its offset from N, because every field here is exactly its
		/// predecessor plus one.
		/// </summary>
		public static readonly int _SAMPLE = _RULE + 1;
		public static readonly int _SAVE = _SAMPLE + 1;
		public static readonly int _SCHEMABINDING = _SAVE + 1;
		public static readonly int _SCHEME = _SCHEMABINDING + 1;
		public static readonly int _SCOPED = _SCHEME + 1;
		public static readonly int _SCROLL_LOCKS = _SCOPED + 1;
		public static readonly int _SECONDARY = _SCROLL_LOCKS + 1;
		public static readonly int _SECURITYAUDIT = _SECONDARY + 1;
		public static readonly int _SEMANTICKEYPHRASETABLE = _SECURITYAUDIT + 1;
		public static readonly int _SEMANTICSIMILARITYDETAILSTABLE = _SEMANTICKEYPHRASETABLE + 1;
		public static readonly int _SEMANTICSIMILARITYTABLE = _SEMANTICSIMILARITYDETAILSTABLE + 1;
		public static readonly int _SEND = _SEMANTICSIMILARITYTABLE + 1;
		public static readonly int _SERVICE = _SEND + 1;
		public static readonly int _SEQUENCE_NUMBER = _SERVICE + 1;
		public static readonly int _SETERROR = _SEQUENCE_NUMBER + 1;
		public static readonly int _SETUSER = _SETERROR + 1;
		public static readonly int _SEXTSIZE = _SETUSER + 1;
		public static readonly int _SHUTDOWN = _SEXTSIZE + 1;
		public static readonly int _SINGLE_USER = _SHUTDOWN + 1;
		public static readonly int _SMALLDATETIME = _SINGLE_USER + 1;
		public static readonly int _SMALLMONEY = _SMALLDATETIME + 1;
		public static readonly int _SNAPSHOT = _SMALLMONEY + 1;
		public static readonly int _SPARSE = _SNAPSHOT + 1;
		public static readonly int _SPLIT = _SPARSE + 1;
		public static readonly int _SQL_VARIANT = _SPLIT + 1;
		public static readonly int _SQLCA = _SQL_VARIANT + 1;
		public static readonly int _SQLERROR = _SQLCA + 1;
		public static readonly int _STANDBY = _SQLERROR + 1;
		public static readonly int _STALE_QUERY_THRESHOLD_DAYS = _STANDBY + 1;
		public static readonly int _STATS = _STALE_QUERY_THRESHOLD_DAYS + 1;
		public static readonly int _STOPAT = _STATS + 1;
		public static readonly int _STOPATMARK = _STOPAT + 1;
		public static readonly int _STOPBEFOREMARK = _STOPATMARK + 1;
		public static readonly int _STOP_ON_ERROR = _STOPBEFOREMARK + 1;
		public static readonly int _SUSPEND = _STOP_ON_ERROR + 1;
		public static readonly int _SUSPEND_FOR_SNAPSHOT_BACKUP = _SUSPEND + 1;
		public static readonly int _SWITCH = _SUSPEND_FOR_SNAPSHOT_BACKUP + 1;
		public static readonly int _SYSTEM_VERSIONING = _SWITCH + 1;
		public static readonly int _TABLOCK = _SYSTEM_VERSIONING + 1;
		public static readonly int _TABLOCKX = _TABLOCK + 1;
		public static readonly int _TAKE = _TABLOCKX + 1;
		public static readonly int _TAPE = _TAKE + 1;
		public static readonly int _TARGET_RECOVERY_TIME = _TAPE + 1;
		public static readonly int _TEXTIMAGE_ON = _TARGET_RECOVERY_TIME + 1;
		public static readonly int _TIMEOUT = _TEXTIMAGE_ON + 1;
		public static readonly int _THROW = _TIMEOUT + 1;
		public static readonly int _TOP = _THROW + 1;
		public static readonly int _TORN_PAGE_DETECTION = _TOP + 1;
		public static readonly int _TRACK_COLUMNS_UPDATED = _TORN_PAGE_DETECTION + 1;
		public static readonly int _TRACKING = _TRACK_COLUMNS_UPDATED + 1;
		public static readonly int _TRANSACTION_ID = _TRACKING + 1;
		public static readonly int _TRUNCATE_ONLY = _TRANSACTION_ID + 1;
		public static readonly int _TRY = _TRUNCATE_ONLY + 1;
		public static readonly int _TRY_CONVERT = _TRY + 1;
		public static readonly int _TSEQUAL = _TRY_CONVERT + 1;
		public static readonly int _TWO_DIGIT_YEAR_CUTOFF = _TSEQUAL + 1;
		public static readonly int _TYPE_WARNING = _TWO_DIGIT_YEAR_CUTOFF + 1;
		public static readonly int _UNDEFINED = _TYPE_WARNING + 1;
		public static readonly int _UNIQUEIDENTIFIER = _UNDEFINED + 1;
		public static readonly int _UNLOAD = _UNIQUEIDENTIFIER + 1;
		public static readonly int _UNLOCK = _UNLOAD + 1;
		public static readonly int _UPDATETEXT = _UNLOCK + 1;
		public static readonly int _UPDLOCK = _UPDATETEXT + 1;
		public static readonly int _URL = _UPDLOCK + 1;
		public static readonly int _USED = _URL + 1;
		public static readonly int _VERIFYONLY = _USED + 1;
		public static readonly int _VIEW_METADATA = _VERIFYONLY + 1;
		public static readonly int _WAIT_AT_LOW_PRIORITY = _VIEW_METADATA + 1;
		public static readonly int _WAITFOR = _WAIT_AT_LOW_PRIORITY + 1;
		public static readonly int _WHEN_SUPPORTED = _WAITFOR + 1;
		public static readonly int _WRITETEXT = _WHEN_SUPPORTED + 1;
		public static readonly int _XLOCK = _WRITETEXT + 1;
		public static readonly int _XML_COMPRESSION = _XLOCK + 1;
		public static readonly int _XMLSCHEMA = _XML_COMPRESSION + 1;
		/// <summary>
		/// From _PROVIDER on, the names no longer continue the alphabetical run. They are still
		/// chained one by one from _XMLSCHEMA, so _PROVIDER is N + 313.
		/// </summary>
		public static readonly int _PROVIDER = _XMLSCHEMA + 1;
		public static readonly int _PUSHDOWN = _PROVIDER + 1;
		public static readonly int _FORMAT_TYPE = _PUSHDOWN + 1;
		public static readonly int _FORMAT_OPTIONS = _FORMAT_TYPE + 1;
		public static readonly int _SERDE_METHOD = _FORMAT_OPTIONS + 1;
		public static readonly int _DATA_SOURCE = _SERDE_METHOD + 1;
		public static readonly int _FILE_FORMAT = _DATA_SOURCE + 1;
		public static readonly int _REJECT_TYPE = _FILE_FORMAT + 1;
		public static readonly int _REJECT_VALUE = _REJECT_TYPE + 1;
		public static readonly int _COLLECTION = _REJECT_VALUE + 1;
		public static readonly int _PERMISSION_SET = _COLLECTION + 1;
		public static readonly int _PROPERTY = _PERMISSION_SET + 1;
		public static readonly int _SPATIAL = _PROPERTY + 1;
		public static readonly int _TRANSFER = _SPATIAL + 1;
		public static readonly int _FULLTEXT = _TRANSFER + 1;
		public static readonly int _ACCENT_SENSITIVITY = _FULLTEXT + 1;
		public static readonly int _UNCHECKED = _ACCENT_SENSITIVITY + 1;
		public static readonly int _VISIBILITY = _UNCHECKED + 1;
		/// <summary>
		/// _SQUOTE (N + 331) and _DQUOTE (N + 332) close the chain. A kind appended after _DQUOTE
		/// must also become the field that NEXT_TOKEN_KIND adds one to; otherwise the new kind and
		/// NEXT_TOKEN_KIND would share a value.
		/// </summary>
		public static readonly int _SQUOTE = _VISIBILITY + 1;
		public static readonly int _DQUOTE = _SQUOTE + 1;
		/// <summary>
		/// One past the last kind of the chain, N + 333, since the chain holds 333 fields from
		/// _ALL_SPARSE_COLUMNS to _DQUOTE. It hides the base field of the same name, so
		/// Tokens.NEXT_TOKEN_KIND read through this class yields the first free number after the
		/// dialect keywords. A class derived from this one can start its own chain there, as this
		/// one starts from the base.
		/// </summary>
		public static readonly int NEXT_TOKEN_KIND = _DQUOTE + 1;
		/// <summary>
		/// The second run is not part of the keyword chain: it is numbered from the base class's
		/// Extent, and each field is written as a fixed offset rather than chained. With a base
		/// Extent of E, _ATIDENT is E + 1. The base name is written in full because the bare name
		/// Extent would bind to this class's own Extent, declared last and still 0 at this point.
		/// </summary>
		public static readonly int _ATIDENT = Miberia.AnsiSql.Parser.Tokens.Extent + 1;
		/// <summary>
		/// Offsets in this run must stay distinct and consecutive. Inserting a kind means
		/// renumbering every later offset by hand, since no field here is derived from another.
		/// </summary>
		public static readonly int _ADDASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 2;
		public static readonly int _BITWISEANDASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 3;
		public static readonly int _BITWISEEXCLUSIVEORASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 4;
		public static readonly int _BITWISEORASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 5;
		public static readonly int _DIVIDEASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 6;
		public static readonly int _MODULUSASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 7;
		public static readonly int _MULTIPLYASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 8;
		/// <summary>
		/// _NOTGREATERTHAN and _NOTLESSTHAN take E + 9 and E + 10. Whether this run stays clear of
		/// the keyword chain depends on where the base class places Extent relative to
		/// NEXT_TOKEN_KIND; nothing in this class checks it.
		/// </summary>
		public static readonly int _NOTGREATERTHAN = Miberia.AnsiSql.Parser.Tokens.Extent + 9;
		public static readonly int _NOTLESSTHAN = Miberia.AnsiSql.Parser.Tokens.Extent + 10;
		public static readonly int _SUBTRACTASSGN = Miberia.AnsiSql.Parser.Tokens.Extent + 11;
		/// <summary>
		/// _ESCAPEDRBRACKET, at E + 12, is the highest kind in this run.
		/// </summary>
		public static readonly int _ESCAPEDRBRACKET = Miberia.AnsiSql.Parser.Tokens.Extent + 12;
		/// <summary>
		/// Holds E + 12, the same value as _ESCAPEDRBRACKET, so it marks the highest kind used in
		/// this run rather than the first free one. A derived class that follows the pattern above,
		/// taking base Extent + 1 for its first kind, lands on E + 13, the next unused number. It
		/// hides the base Extent for lookups through this class, and adding a kind to this run
		/// means raising both the new field's offset and this one.
		/// </summary>
		public static readonly int Extent = Miberia.AnsiSql.Parser.Tokens.Extent + 12;
	} // end class
} // end namespace

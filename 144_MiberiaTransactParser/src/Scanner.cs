// ReSharper disable All
using System;
using System.Collections.Generic;

namespace Miberia.Transact.Parser {
	public partial class Scanner : AnsiSql.Parser.Scanner {
		/// <summary>
		/// Extends the ANSI SQL scanner with Transact-SQL lexing: extra keyword spellings, a
		/// generated state machine for names and two-character operators, and hand-written rules
		/// for money signs, binary and suffixed numbers, triple-quoted identifiers and bracket
		/// identifiers. NextTokenImpl looks up the current character in the start table, and
		/// characters absent from it go to the base scanner. The ExtendedScan and
		/// ExtendedOnNextToken overrides work under two modes. While ScanState has the 0x20000000
		/// bit, they apply the Transact-SQL rules and enter the InBracketIdent mode after a `[`
		/// token; that mode ends at `]`, a new line or end of input. InitLiterals builds the
		/// keyword map once, from the base map plus SetupLiterals, and shares it among all
		/// instances.
		/// </summary>
		protected const int NextFlag = 0x4000000;
		const int BracketIdentFlag = 0x8000000;
		/// <summary>
		/// Bracket mode value: the 0x40000000 bit plus BracketIdentFlag, without the 0x20000000
		/// bit. While it is the state, ExtendedScan skips the Transact-SQL branch and takes the
		/// bracket branch instead.
		/// </summary>
		const int InBracketIdent = (0x40000000 | BracketIdentFlag);
		/// <summary>
		/// First lookahead window, in characters, for the TryGet helpers. Each helper doubles it
		/// (32, 64, 128, ...) until it can decide, or until the buffer returns fewer characters
		/// than asked, which means input ends.
		/// </summary>
		const int InitialDigitRunPeekLength = 32;
		/// <summary>
		/// Code points that IsSpecialWhitespaceInBracketIdent accepts inside a bracket identifier;
		/// the First/Last pair bounds an inclusive range of 11 code points.
		/// </summary>
		const int VerticalTab = 0x000B;
		const int FormFeed = 0x000C;
		const int NoBreakSpace = 0x00A0;
		const int OghamSpaceMark = 0x1680;
		const int FirstGeneralPunctuationSpace = 0x2000;
		const int LastGeneralPunctuationSpace = 0x200A;
		const int NarrowNoBreakSpace = 0x202F;
		const int MediumMathematicalSpace = 0x205F;
		const int IdeographicSpace = 0x3000;
		const int ZeroWidthNoBreakSpace = 0xFEFF;
		/// <summary>
		/// Line on which the `[` that started bracket mode was seen. Both hooks compare the current
		/// line with it, so bracket handling stops once scanning reaches another line.
		/// </summary>
		int bracketIdentifierLine;
		private const char EOL = '\n';
		/// <summary>
		/// Token kind given to end of input, set by the -1 state of NextTokenImpl.
		/// </summary>
		private const int eofSym = 0; /* pdt */
		/// <summary>
		/// maxT and noSym are both one past the highest kind NextTokenImpl produces, which is
		/// Extent + 12 for `]]`.
		/// </summary>
		static readonly int maxT = Miberia.AnsiSql.Parser.Tokens.Extent + 13;
		static readonly int noSym = Miberia.AnsiSql.Parser.Tokens.Extent + 13;
			/// <summary>
			/// Keyword map shared by every instance and built once by InitLiterals; it is null
			/// until the first scanner initialises its literals.
			/// </summary>
			protected static System.Collections.Immutable.ImmutableDictionary<string,int> literalKinds0;
			/// <summary>
			/// Maps a first character code to a state of NextTokenImpl. Codes not present yield 0
			/// from TryGetValue, which sends scanning to the base scanner.
			/// </summary>
			static readonly Dictionary<int,int> start;
			/// <summary>
			/// Adds this dialect's keyword spellings to the builder after the base spellings. Some
			/// map to base token kinds (AnsiSql.Parser.Tokens), so the parser sees the same kind as
			/// in the base dialect. Builder.Add throws when a spelling is already present with a
			/// different token; re-adding an identical pair is accepted.
			/// </summary>
			protected override void SetupLiterals(System.Collections.Immutable.ImmutableDictionary<string,int>.Builder literalKinds) {
				base.SetupLiterals(literalKinds);
				literalKinds.Add("All_Sparse_Columns", Tokens._ALL_SPARSE_COLUMNS);	// pdt
				literalKinds.Add("Abort", Tokens._ABORT);	// pdt
				literalKinds.Add("Accelerated_Database_Recovery", Tokens._ACCELERATED_DATABASE_RECOVERY);	// pdt
				literalKinds.Add("Accent_Sensitivity", Tokens._ACCENT_SENSITIVITY);	// pdt
				literalKinds.Add("Allowed", Tokens._ALLOWED);	// pdt
				literalKinds.Add("Allow_Encrypted_Value_Modifications", Tokens._ALLOW_ENCRYPTED_VALUE_MODIFICATIONS);	// pdt
				literalKinds.Add("Append", Tokens._APPEND);	// pdt
				literalKinds.Add("Assembly", Tokens._ASSEMBLY);	// pdt
				literalKinds.Add("Auto", Tokens._AUTO);	// pdt
				literalKinds.Add("Automatic_Tuning", Tokens._AUTOMATIC_TUNING);	// pdt
				literalKinds.Add("Auto_Cleanup", Tokens._AUTO_CLEANUP);	// pdt
				literalKinds.Add("Auto_Create_Statistics", Tokens._AUTO_CREATE_STATISTICS);	// pdt
				literalKinds.Add("Bit_length", Tokens._BIT_LENGTH);	// pdt
				literalKinds.Add("Blocksize", Tokens._BLOCKSIZE);	// pdt
				literalKinds.Add("Browse", Tokens._BROWSE);	// pdt
				literalKinds.Add("Bucket_Count", Tokens._BUCKET_COUNT);	// pdt
				literalKinds.Add("Buffercount", Tokens._BUFFERCOUNT);	// pdt
				literalKinds.Add("Bulk", Tokens._BULK);	// pdt
				literalKinds.Add("Bulk_Logged", Tokens._BULK_LOGGED);	// pdt
				literalKinds.Add("Catch", Tokens._CATCH);	// pdt
				literalKinds.Add("Certificate", Tokens._CERTIFICATE);	// pdt
				literalKinds.Add("Change", Tokens._CHANGE);	// pdt
				literalKinds.Add("Change_Retention", Tokens._CHANGE_RETENTION);	// pdt
				literalKinds.Add("Checkpoint", Tokens._CHECKPOINT);	// pdt
				literalKinds.Add("Checksum", Tokens._CHECKSUM);	// pdt
				literalKinds.Add("Check_expiration", Tokens._CHECK_EXPIRATION);	// pdt
				literalKinds.Add("Check_policy", Tokens._CHECK_POLICY);	// pdt
				literalKinds.Add("Clear", Tokens._CLEAR);	// pdt
				literalKinds.Add("Cleanup_Policy", Tokens._CLEANUP_POLICY);	// pdt
				literalKinds.Add("Clustered", Tokens._CLUSTERED);	// pdt
				literalKinds.Add("Column_Set", Tokens._COLUMN_SET);	// pdt
				literalKinds.Add("Collection", Tokens._COLLECTION);	// pdt
				literalKinds.Add("Columnstore", Tokens._COLUMNSTORE);	// pdt
				literalKinds.Add("Columnstore_Archive", Tokens._COLUMNSTORE_ARCHIVE);	// pdt
				literalKinds.Add("Compatibility_Level", Tokens._COMPATIBILITY_LEVEL);	// pdt
				literalKinds.Add("Compression_Delay", Tokens._COMPRESSION_DELAY);	// pdt
				literalKinds.Add("Concat", AnsiSql.Parser.Tokens._CONCAT);	// pdt
				literalKinds.Add("Configuration", Tokens._CONFIGURATION);	// pdt
				literalKinds.Add("Contained", Tokens._CONTAINED);	// pdt
				literalKinds.Add("Containment", Tokens._CONTAINMENT);	// pdt
				literalKinds.Add("Containstable", Tokens._CONTAINSTABLE);	// pdt
				literalKinds.Add("Content", AnsiSql.Parser.Tokens._CONTENT);	// pdt
				literalKinds.Add("Continue_after_error", Tokens._CONTINUE_AFTER_ERROR);	// pdt
				literalKinds.Add("Contract", Tokens._CONTRACT);	// pdt
				literalKinds.Add("Control", Tokens._CONTROL);	// pdt
				literalKinds.Add("Conversation", Tokens._CONVERSATION);	// pdt
				literalKinds.Add("Cookie", Tokens._COOKIE);	// pdt
				literalKinds.Add("Copy_only", Tokens._COPY_ONLY);	// pdt
				literalKinds.Add("Credential", Tokens._CREDENTIAL);	// pdt
				literalKinds.Add("Cursor_Default", Tokens._CURSOR_DEFAULT);	// pdt
				literalKinds.Add("Custom", Tokens._CUSTOM);	// pdt
				literalKinds.Add("Data_Compression", Tokens._DATA_COMPRESSION);	// pdt
				literalKinds.Add("Data_Consistency_Check", Tokens._DATA_CONSISTENCY_CHECK);	// pdt
				literalKinds.Add("Data_Deletion", Tokens._DATA_DELETION);	// pdt
				literalKinds.Add("Database_snapshot", Tokens._DATABASE_SNAPSHOT);	// pdt
				literalKinds.Add("Dateformat", Tokens._DATEFORMAT);	// pdt
				literalKinds.Add("Datetime2", Tokens._DATETIME2);	// pdt
				literalKinds.Add("Datetimeoffset", Tokens._DATETIMEOFFSET);	// pdt
				literalKinds.Add("Dbcc", Tokens._DBCC);	// pdt
				literalKinds.Add("Deadlock_priority", Tokens._DEADLOCK_PRIORITY);	// pdt
				literalKinds.Add("Decryption", Tokens._DECRYPTION);	// pdt
				literalKinds.Add("Default_database", Tokens._DEFAULT_DATABASE);	// pdt
				literalKinds.Add("Default_FullText_Language", Tokens._DEFAULT_FULLTEXT_LANGUAGE);	// pdt
				literalKinds.Add("Default_Language", Tokens._DEFAULT_LANGUAGE);	// pdt
				literalKinds.Add("Default_Schema", Tokens._DEFAULT_SCHEMA);	// pdt
				literalKinds.Add("Delay", Tokens._DELAY);	// pdt
				literalKinds.Add("Delayed_Durability", Tokens._DELAYED_DURABILITY);	// pdt
				literalKinds.Add("Deny", Tokens._DENY);	// pdt
				literalKinds.Add("Dependents", Tokens._DEPENDENTS);	// pdt
				literalKinds.Add("Dialog", Tokens._DIALOG);	// pdt
				literalKinds.Add("Differential", Tokens._DIFFERENTIAL);	// pdt
				literalKinds.Add("Directory_Name", Tokens._DIRECTORY_NAME);	// pdt
				literalKinds.Add("Disable", AnsiSql.Parser.Tokens._DISABLE);	// pdt
				literalKinds.Add("Disk", Tokens._DISK);	// pdt
				literalKinds.Add("Distributed", Tokens._DISTRIBUTED);	// pdt
				literalKinds.Add("Distribution", Tokens._DISTRIBUTION);	// pdt
				literalKinds.Add("Document", Tokens._DOCUMENT);	// pdt
				literalKinds.Add("Dump", Tokens._DUMP);	// pdt
				literalKinds.Add("E", Tokens._E);	// pdt
				literalKinds.Add("Elements", Tokens._ELEMENTS);	// pdt
				literalKinds.Add("Encrypted", Tokens._ENCRYPTED);	// pdt
				literalKinds.Add("Encryption", Tokens._ENCRYPTION);	// pdt
				literalKinds.Add("Encryption_Type", Tokens._ENCRYPTION_TYPE);	// pdt
				literalKinds.Add("Errlvl", Tokens._ERRLVL);	// pdt
				literalKinds.Add("Expiredate", Tokens._EXPIREDATE);	// pdt
				literalKinds.Add("Explicit", Tokens._EXPLICIT);	// pdt
				literalKinds.Add("Externalpushdown", Tokens._EXTERNALPUSHDOWN);	// pdt
				literalKinds.Add("Fail_Unsupported", Tokens._FAIL_UNSUPPORTED);	// pdt
				literalKinds.Add("Fast_Forward", Tokens._FAST_FORWARD);	// pdt
				literalKinds.Add("Federated_Service_Account", Tokens._FEDERATED_SERVICE_ACCOUNT);	// pdt
				literalKinds.Add("Filegroup", Tokens._FILEGROUP);	// pdt
				literalKinds.Add("Filestream", Tokens._FILESTREAM);	// pdt
				literalKinds.Add("Filestream_on", Tokens._FILESTREAM_ON);	// pdt
				literalKinds.Add("Filetable", Tokens._FILETABLE);	// pdt
				literalKinds.Add("Filetable_Namespace", Tokens._FILETABLE_NAMESPACE);	// pdt
				literalKinds.Add("File_snapshot", Tokens._FILE_SNAPSHOT);	// pdt
				literalKinds.Add("Fillfactor", Tokens._FILLFACTOR);	// pdt
				literalKinds.Add("Fillactor", Tokens._FILLFACTOR);	// pdt
				literalKinds.Add("Filter_Column", Tokens._FILTER_COLUMN);	// pdt
				literalKinds.Add("Forced", Tokens._FORCED);	// pdt
				literalKinds.Add("Force_Last_Good_Plan", Tokens._FORCE_LAST_GOOD_PLAN);	// pdt
				literalKinds.Add("Forcescan", Tokens._FORCESCAN);	// pdt
				literalKinds.Add("Forceseek", Tokens._FORCESEEK);	// pdt
				literalKinds.Add("Forward_Only", Tokens._FORWARD_ONLY);	// pdt
				literalKinds.Add("Freetext", Tokens._FREETEXT);	// pdt
				literalKinds.Add("Fullscan", Tokens._FULLSCAN);	// pdt
				literalKinds.Add("Fulltext", Tokens._FULLTEXT);	// pdt
				literalKinds.Add("Go", Tokens._GO);	// pdt
				literalKinds.Add("Hashed", Tokens._HASHED);	// pdt
				literalKinds.Add("Heap", Tokens._HEAP);	// pdt
				literalKinds.Add("Hidden", Tokens._HIDDEN);	// pdt
				literalKinds.Add("Hierarchyid", Tokens._HIERARCHYID);	// pdt
				literalKinds.Add("High", Tokens._HIGH);	// pdt
				literalKinds.Add("Hint", Tokens._HINT);	// pdt
				literalKinds.Add("History_Retention_Period", Tokens._HISTORY_RETENTION_PERIOD);	// pdt
				literalKinds.Add("History_Table", Tokens._HISTORY_TABLE);	// pdt
				literalKinds.Add("Holdlock", Tokens._HOLDLOCK);	// pdt
				literalKinds.Add("Hours", AnsiSql.Parser.Tokens._HOURS);	// pdt
				literalKinds.Add("Identity_Insert", Tokens._IDENTITY_INSERT);	// pdt
				literalKinds.Add("Identitycol", Tokens._IDENTITYCOL);	// pdt
				literalKinds.Add("Ignore_Constraints", Tokens._IGNORE_CONSTRAINTS);	// pdt
				literalKinds.Add("Ignore_Triggers", Tokens._IGNORE_TRIGGERS);	// pdt
				literalKinds.Add("Image", Tokens._IMAGE);	// pdt
				literalKinds.Add("Incremental", Tokens._INCREMENTAL);	// pdt
				literalKinds.Add("Infinite", Tokens._INFINITE);	// pdt
				literalKinds.Add("Init", Tokens._INIT);	// pdt
				literalKinds.Add("Keepidentity", Tokens._KEEPIDENTITY);	// pdt
				literalKinds.Add("Keepdefaults", Tokens._KEEPDEFAULTS);	// pdt
				literalKinds.Add("Keep_cdc", Tokens._KEEP_CDC);	// pdt
				literalKinds.Add("Keep_replication", Tokens._KEEP_REPLICATION);	// pdt
				literalKinds.Add("Keyset", Tokens._KEYSET);	// pdt
				literalKinds.Add("Kill", Tokens._KILL);	// pdt
				literalKinds.Add("Label", Tokens._LABEL);	// pdt
				literalKinds.Add("Lifetime", Tokens._LIFETIME);	// pdt
				literalKinds.Add("Lineno", Tokens._LINENO);	// pdt
				literalKinds.Add("Load", Tokens._LOAD);	// pdt
				literalKinds.Add("Loadhistory", Tokens._LOADHISTORY);	// pdt
				literalKinds.Add("Lock_Escalation", Tokens._LOCK_ESCALATION);	// pdt
				literalKinds.Add("Login", Tokens._LOGIN);	// pdt
				literalKinds.Add("Low", Tokens._LOW);	// pdt
				literalKinds.Add("Mark", Tokens._MARK);	// pdt
				literalKinds.Add("Masked", Tokens._MASKED);	// pdt
				literalKinds.Add("Maxdop", Tokens._MAXDOP);	// pdt
				literalKinds.Add("Maxtransfersize", Tokens._MAXTRANSFERSIZE);	// pdt
				literalKinds.Add("Max_Duration", Tokens._MAX_DURATION);	// pdt
				literalKinds.Add("Mediadescription", Tokens._MEDIADESCRIPTION);	// pdt
				literalKinds.Add("Medianame", Tokens._MEDIANAME);	// pdt
				literalKinds.Add("Mediapassword", Tokens._MEDIAPASSWORD);	// pdt
				literalKinds.Add("Memory_Optimized", Tokens._MEMORY_OPTIMIZED);	// pdt
				literalKinds.Add("Message", Tokens._MESSAGE);	// pdt
				literalKinds.Add("Minutes", AnsiSql.Parser.Tokens._MINUTES);	// pdt
				literalKinds.Add("Mirror", Tokens._MIRROR);	// pdt
				literalKinds.Add("Mode", Tokens._MODE);	// pdt
				literalKinds.Add("Money", Tokens._MONEY);	// pdt
				literalKinds.Add("Months", AnsiSql.Parser.Tokens._MONTHS);	// pdt
				literalKinds.Add("Multi_User", Tokens._MULTI_USER);	// pdt
				literalKinds.Add("Must_change", Tokens._MUST_CHANGE);	// pdt
				literalKinds.Add("Native_Compilation", Tokens._NATIVE_COMPILATION);	// pdt
				literalKinds.Add("Nocheck", Tokens._NOCHECK);	// pdt
				literalKinds.Add("Noexpand", Tokens._NOEXPAND);	// pdt
				literalKinds.Add("Noformat", Tokens._NOFORMAT);	// pdt
				literalKinds.Add("Noinit", Tokens._NOINIT);	// pdt
				literalKinds.Add("Nolock", Tokens._NOLOCK);	// pdt
				literalKinds.Add("Nonclustered", Tokens._NONCLUSTERED);	// pdt
				literalKinds.Add("Non_Transacted_Access", Tokens._NON_TRANSACTED_ACCESS);	// pdt
				literalKinds.Add("Norecompute", Tokens._NORECOMPUTE);	// pdt
				literalKinds.Add("Norecovery", Tokens._NORECOVERY);	// pdt
				literalKinds.Add("NORESET", Tokens._NORESET);	// pdt
				literalKinds.Add("Norewind", Tokens._NOREWIND);	// pdt
				literalKinds.Add("Normal", Tokens._NORMAL);	// pdt
				literalKinds.Add("Noskip", Tokens._NOSKIP);	// pdt
				literalKinds.Add("Nounload", Tokens._NOUNLOAD);	// pdt
				literalKinds.Add("Nowait", Tokens._NOWAIT);	// pdt
				literalKinds.Add("No_Checksum", Tokens._NO_CHECKSUM);	// pdt
				literalKinds.Add("No_Compression", Tokens._NO_COMPRESSION);	// pdt
				literalKinds.Add("No_Log", Tokens._NO_LOG);	// pdt
				literalKinds.Add("No_Truncate", Tokens._NO_TRUNCATE);	// pdt
				literalKinds.Add("No_Wait", Tokens._NO_WAIT);	// pdt
				literalKinds.Add("Ntext", Tokens._NTEXT);	// pdt
				literalKinds.Add("Offsets", Tokens._OFFSETS);	// pdt
				literalKinds.Add("Off_Without_Data_Recovery", Tokens._OFF_WITHOUT_DATA_RECOVERY);	// pdt
				literalKinds.Add("Old_password", Tokens._OLD_PASSWORD);	// pdt
				literalKinds.Add("Online", Tokens._ONLINE);	// pdt
				literalKinds.Add("Opendatasource", Tokens._OPENDATASOURCE);	// pdt
				literalKinds.Add("Openquery", Tokens._OPENQUERY);	// pdt
				literalKinds.Add("Openrowset", Tokens._OPENROWSET);	// pdt
				literalKinds.Add("Openxml", Tokens._OPENXML);	// pdt
				literalKinds.Add("Optimize", Tokens._OPTIMIZE);	// pdt
				literalKinds.Add("Optimistic", Tokens._OPTIMISTIC);	// pdt
				literalKinds.Add("Override", Tokens._OVERRIDE);	// pdt
				literalKinds.Add("Ownership", Tokens._OWNERSHIP);	// pdt
				literalKinds.Add("Page", Tokens._PAGE);	// pdt
				literalKinds.Add("Paglock", Tokens._PAGLOCK);	// pdt
				literalKinds.Add("Password", Tokens._PASSWORD);	// pdt
				literalKinds.Add("Pause", Tokens._PAUSE);	// pdt
				literalKinds.Add("Parameterization", Tokens._PARAMETERIZATION);	// pdt
				literalKinds.Add("Permission_Set", Tokens._PERMISSION_SET);	// pdt
				literalKinds.Add("Persisted", Tokens._PERSISTED);	// pdt
				literalKinds.Add("Persistent_Version_Store_Filegroup", Tokens._PERSISTENT_VERSION_STORE_FILEGROUP);	// pdt
				literalKinds.Add("Persist_sample_percent", Tokens._PERSIST_SAMPLE_PERCENT);	// pdt
				literalKinds.Add("Plan", Tokens._PLAN);	// pdt
				literalKinds.Add("Print", Tokens._PRINT);	// pdt
				literalKinds.Add("Privileges", AnsiSql.Parser.Tokens._PRIVILEGES);	// pdt
				literalKinds.Add("Proc", Tokens._PROC);	// pdt
				literalKinds.Add("Procedure_Cache", Tokens._PROCEDURE_CACHE);	// pdt
				literalKinds.Add("Property", Tokens._PROPERTY);	// pdt
				literalKinds.Add("Provider", Tokens._PROVIDER);	// pdt
				literalKinds.Add("Query_Capture_Policy", Tokens._QUERY_CAPTURE_POLICY);	// pdt
				literalKinds.Add("Query_Store", Tokens._QUERY_STORE);	// pdt
				literalKinds.Add("Raiserror", Tokens._RAISERROR);	// pdt
				literalKinds.Add("Randomized", Tokens._RANDOMIZED);	// pdt
				literalKinds.Add("Raw", Tokens._RAW);	// pdt
				literalKinds.Add("Read_Only", Tokens._READ_ONLY);	// pdt
				literalKinds.Add("Readcommitted", Tokens._READCOMMITTED);	// pdt
				literalKinds.Add("Readcommittedlock", Tokens._READCOMMITTEDLOCK);	// pdt
				literalKinds.Add("Readonly", Tokens._READONLY);	// pdt
				literalKinds.Add("Readpast", Tokens._READPAST);	// pdt
				literalKinds.Add("Readtext", Tokens._READTEXT);	// pdt
				literalKinds.Add("Readuncommitted", Tokens._READUNCOMMITTED);	// pdt
				literalKinds.Add("Read_Write", Tokens._READ_WRITE);	// pdt
				literalKinds.Add("Read_Write_Filegroups", Tokens._READ_WRITE_FILEGROUPS);	// pdt
				literalKinds.Add("Rebuild", Tokens._REBUILD);	// pdt
				literalKinds.Add("Receive", Tokens._RECEIVE);	// pdt
				literalKinds.Add("Recompile", Tokens._RECOMPILE);	// pdt
				literalKinds.Add("Reconfigure", Tokens._RECONFIGURE);	// pdt
				literalKinds.Add("Recovery", Tokens._RECOVERY);	// pdt
				literalKinds.Add("Remote", Tokens._REMOTE);	// pdt
				literalKinds.Add("Remote_Data_Archive", Tokens._REMOTE_DATA_ARCHIVE);	// pdt
				literalKinds.Add("Related_Conversation", Tokens._RELATED_CONVERSATION);	// pdt
				literalKinds.Add("Related_Conversation_Group", Tokens._RELATED_CONVERSATION_GROUP);	// pdt
				literalKinds.Add("Reorganize", Tokens._REORGANIZE);	// pdt
				literalKinds.Add("Repeatableread", Tokens._REPEATABLEREAD);	// pdt
				literalKinds.Add("Replication", Tokens._REPLICATION);	// pdt
				literalKinds.Add("Resample", Tokens._RESAMPLE);	// pdt
				literalKinds.Add("Restart", AnsiSql.Parser.Tokens._RESTART);	// pdt
				literalKinds.Add("Restore", Tokens._RESTORE);	// pdt
				literalKinds.Add("Restricted_User", Tokens._RESTRICTED_USER);	// pdt
				literalKinds.Add("Resume", Tokens._RESUME);	// pdt
				literalKinds.Add("Retaindays", Tokens._RETAINDAYS);	// pdt
				literalKinds.Add("Retention_Period", Tokens._RETENTION_PERIOD);	// pdt
				literalKinds.Add("Revert", Tokens._REVERT);	// pdt
				literalKinds.Add("Rewind", Tokens._REWIND);	// pdt
				literalKinds.Add("Root", Tokens._ROOT);	// pdt
				literalKinds.Add("Rowcount", Tokens._ROWCOUNT);	// pdt
				literalKinds.Add("Rowguidcol", Tokens._ROWGUIDCOL);	// pdt
				literalKinds.Add("Rowlock", Tokens._ROWLOCK);	// pdt
				literalKinds.Add("Rowversion", Tokens._ROWVERSION);	// pdt
				literalKinds.Add("Rule", Tokens._RULE);	// pdt
				literalKinds.Add("SAMPLE", Tokens._SAMPLE);	// pdt
				literalKinds.Add("Save", Tokens._SAVE);	// pdt
				literalKinds.Add("Schemabinding", Tokens._SCHEMABINDING);	// pdt
				literalKinds.Add("Scheme", Tokens._SCHEME);	// pdt
				literalKinds.Add("Scoped", Tokens._SCOPED);	// pdt
				literalKinds.Add("Scroll_Locks", Tokens._SCROLL_LOCKS);	// pdt
				literalKinds.Add("Secondary", Tokens._SECONDARY);	// pdt
				literalKinds.Add("Seconds", AnsiSql.Parser.Tokens._SECONDS);	// pdt
				literalKinds.Add("Securityaudit", Tokens._SECURITYAUDIT);	// pdt
				literalKinds.Add("Semantickeyphrasetable", Tokens._SEMANTICKEYPHRASETABLE);	// pdt
				literalKinds.Add("Semanticsimilaritydetailstable", Tokens._SEMANTICSIMILARITYDETAILSTABLE);	// pdt
				literalKinds.Add("Semanticsimilaritytable", Tokens._SEMANTICSIMILARITYTABLE);	// pdt
				literalKinds.Add("Send", Tokens._SEND);	// pdt
				literalKinds.Add("Service", Tokens._SERVICE);	// pdt
				literalKinds.Add("Sequence_Number", Tokens._SEQUENCE_NUMBER);	// pdt
				literalKinds.Add("Seterror", Tokens._SETERROR);	// pdt
				literalKinds.Add("Setuser", Tokens._SETUSER);	// pdt
				literalKinds.Add("Sextsize", Tokens._SEXTSIZE);	// pdt
				literalKinds.Add("Shutdown", Tokens._SHUTDOWN);	// pdt
				literalKinds.Add("Single_User", Tokens._SINGLE_USER);	// pdt
				literalKinds.Add("Smalldatetime", Tokens._SMALLDATETIME);	// pdt
				literalKinds.Add("Smallmoney", Tokens._SMALLMONEY);	// pdt
				literalKinds.Add("Snapshot", Tokens._SNAPSHOT);	// pdt
				literalKinds.Add("Sparse", Tokens._SPARSE);	// pdt
				literalKinds.Add("Spatial", Tokens._SPATIAL);	// pdt
				literalKinds.Add("Split", Tokens._SPLIT);	// pdt
				literalKinds.Add("Sql_variant", Tokens._SQL_VARIANT);	// pdt
				literalKinds.Add("Sqlca", Tokens._SQLCA);	// pdt
				literalKinds.Add("Sqlerror", Tokens._SQLERROR);	// pdt
				literalKinds.Add("Standby", Tokens._STANDBY);	// pdt
				literalKinds.Add("Stale_Query_Threshold_Days", Tokens._STALE_QUERY_THRESHOLD_DAYS);	// pdt
				literalKinds.Add("Stats", Tokens._STATS);	// pdt
				literalKinds.Add("Stop_on_error", Tokens._STOP_ON_ERROR);	// pdt
				literalKinds.Add("Suspend", Tokens._SUSPEND);	// pdt
				literalKinds.Add("Suspend_For_Snapshot_Backup", Tokens._SUSPEND_FOR_SNAPSHOT_BACKUP);	// pdt
				literalKinds.Add("Switch", Tokens._SWITCH);	// pdt
				literalKinds.Add("SYSTEM_VERSIONING", Tokens._SYSTEM_VERSIONING);	// pdt
				literalKinds.Add("Tablock", Tokens._TABLOCK);	// pdt
				literalKinds.Add("Tablockx", Tokens._TABLOCKX);	// pdt
				literalKinds.Add("Take", Tokens._TAKE);	// pdt
				literalKinds.Add("Tape", Tokens._TAPE);	// pdt
				literalKinds.Add("Target_Recovery_Time", Tokens._TARGET_RECOVERY_TIME);	// pdt
				literalKinds.Add("Textimage_On", Tokens._TEXTIMAGE_ON);	// pdt
				literalKinds.Add("Timeout", Tokens._TIMEOUT);	// pdt
				// Order within this method does not matter for the map; the helper adds one more
				// spelling.
				AddSnowflakeTimestampTzSpelling(literalKinds);
				literalKinds.Add("Throw", Tokens._THROW);	// pdt
				literalKinds.Add("Top", Tokens._TOP);	// pdt
				literalKinds.Add("Torn_Page_Detection", Tokens._TORN_PAGE_DETECTION);	// pdt
				literalKinds.Add("Track_Columns_Updated", Tokens._TRACK_COLUMNS_UPDATED);	// pdt
				literalKinds.Add("Tracking", Tokens._TRACKING);	// pdt
				literalKinds.Add("Tran", AnsiSql.Parser.Tokens._TRAN);	// pdt
				literalKinds.Add("Transaction_Id", Tokens._TRANSACTION_ID);	// pdt
				literalKinds.Add("Transfer", Tokens._TRANSFER);	// pdt
				literalKinds.Add("Truncate_Only", Tokens._TRUNCATE_ONLY);	// pdt
				literalKinds.Add("Try", Tokens._TRY);	// pdt
				literalKinds.Add("Try_convert", Tokens._TRY_CONVERT);	// pdt
				literalKinds.Add("Tsequal", Tokens._TSEQUAL);	// pdt
				literalKinds.Add("Two_Digit_Year_Cutoff", Tokens._TWO_DIGIT_YEAR_CUTOFF);	// pdt
				literalKinds.Add("Type_Warning", Tokens._TYPE_WARNING);	// pdt
				literalKinds.Add("Unchecked", Tokens._UNCHECKED);	// pdt
				literalKinds.Add("Undefined", Tokens._UNDEFINED);	// pdt
				literalKinds.Add("Uniqueidentifier", Tokens._UNIQUEIDENTIFIER);	// pdt
				literalKinds.Add("Unload", Tokens._UNLOAD);	// pdt
				literalKinds.Add("Unlock", Tokens._UNLOCK);	// pdt
				literalKinds.Add("Updatetext", Tokens._UPDATETEXT);	// pdt
				literalKinds.Add("Updlock", Tokens._UPDLOCK);	// pdt
				literalKinds.Add("Url", Tokens._URL);	// pdt
				literalKinds.Add("Used", Tokens._USED);	// pdt
				literalKinds.Add("Verifyonly", Tokens._VERIFYONLY);	// pdt
				literalKinds.Add("View_Metadata", Tokens._VIEW_METADATA);	// pdt
				literalKinds.Add("Visibility", Tokens._VISIBILITY);	// pdt
				literalKinds.Add("Wait_At_Low_Priority", Tokens._WAIT_AT_LOW_PRIORITY);	// pdt
				literalKinds.Add("Waitfor", Tokens._WAITFOR);	// pdt
				literalKinds.Add("Week", AnsiSql.Parser.Tokens._WEEK);	// pdt
				literalKinds.Add("Weeks", AnsiSql.Parser.Tokens._WEEKS);	// pdt
				literalKinds.Add("When_Supported", Tokens._WHEN_SUPPORTED);	// pdt
				literalKinds.Add("Writetext", Tokens._WRITETEXT);	// pdt
				literalKinds.Add("Xlock", Tokens._XLOCK);	// pdt
				literalKinds.Add("Xml_Compression", Tokens._XML_COMPRESSION);	// pdt
				literalKinds.Add("Pushdown", Tokens._PUSHDOWN);	// pdt
				literalKinds.Add("Format_Type", Tokens._FORMAT_TYPE);	// pdt
				literalKinds.Add("Format_Options", Tokens._FORMAT_OPTIONS);	// pdt
				literalKinds.Add("Serde_Method", Tokens._SERDE_METHOD);	// pdt
				literalKinds.Add("Data_Source", Tokens._DATA_SOURCE);	// pdt
				literalKinds.Add("File_Format", Tokens._FILE_FORMAT);	// pdt
				literalKinds.Add("Reject_Type", Tokens._REJECT_TYPE);	// pdt
				literalKinds.Add("Reject_Value", Tokens._REJECT_VALUE);	// pdt

				// Maps the plural spelling to the base token kind, as Months and Weeks do above.
				literalKinds.Add("Years", AnsiSql.Parser.Tokens._YEARS);

			}
		/// <summary>
		/// Adds the Timestamp_tz spelling mapped to the base TIMESTAMPTZ kind; it is static and
		/// touches only the builder it is given.
		/// </summary>
		static void AddSnowflakeTimestampTzSpelling(System.Collections.Immutable.ImmutableDictionary<string,int>.Builder literalKinds)
		{
			literalKinds.Add("Timestamp_tz", AnsiSql.Parser.Tokens._TIMESTAMPTZ);
		}
		/// <summary>
		/// Runs after each token to switch modes. With the 0x20000000 bit set, a `[` token enters
		/// bracket mode and records its line. Inside bracket mode, a `]`, the end of input, or a
		/// token found on another line than the `[` leaves it. Every other case is passed to the
		/// base hook.
		/// </summary>
		protected override void ExtendedOnNextToken()
		{
			if ((ScanState & 0x20000000) != 0)
			{
				if (t.kind == AnsiSql.Parser.Tokens._LBRACK)
				{
					PushState(InBracketIdent);
					// The line check below and the bracket branch of ExtendedScan both compare
					// against this value.
					bracketIdentifierLine = line;
				}
				else
				{
					base.ExtendedOnNextToken();
				}
			}
			else if (ScanState == InBracketIdent)
			{
				// Example: `[My Table]` on one line pops at `]`. With `[abc` and a line break
				// before `]`, it pops at the first token on the next line, and that token skips
				// the base hook.
				if (t.kind == AnsiSql.Parser.Tokens._RBRACK || line != bracketIdentifierLine || t.kind == AnsiSql.Parser.Tokens._EOF)
				{
					PopState();
				}
				else
				{
					base.ExtendedOnNextToken();
				}
			}
			else
			{
				base.ExtendedOnNextToken();
			}
		}
		/// <summary>
		/// Scans Transact-SQL forms the base scanner lacks. In the 0x20000000 mode it tries each
		/// rule in turn and falls back to the base. In bracket mode, on the bracket's line, it
		/// reads quotes, string prefixes and special whitespace as parts of the identifier. Each
		/// rule consumes its characters through AddCh and sets t.kind. Order matters: compound
		/// operators are tested before the single `&amp;` and `|` rules, and the digit-run rule
		/// before the real-literal rule.
		/// </summary>
		protected override void ExtendedScan(ref int tstart)
		{
			// The mode is read once here; the bracket branch tests this copy.
			int previousScanState = ScanState;

			if ((ScanState & 0x20000000) != 0)
			{
				// Example: `*=` gives MULTIPLYASSGN with both characters consumed; `*` followed by
				// anything else goes on to the later rules.
				if (CompoundOperatorStartChar.Contains((char)ch) && buffer.Peek() == '=')
				{
					ScanCompoundAssignmentOperator(ref tstart, (char)ch);
				}
				// `$` directly followed by a digit is emitted as its own DOLLARSIGN token.
				else if (ch == '$' && buffer.Peek() >= '0' && buffer.Peek() <= '9')
				{
					// Only the `$` is consumed; the digits are read as the next token.
					AddCh();
					t.kind = AnsiSql.Parser.Tokens._DOLLARSIGN;
				}
				// `$` followed by blanks and a sign: the blanks are kept within the DOLLARSIGN token.
				// Ref: https://learn.microsoft.com/en-us/sql/t-sql/data-types/money-and-smallmoney-transact-sql
				else if (ch == '$' && TryGetSpacesBeforeMoneySign(out int spaceCount))
				{
					// Example: `$  -5` gives spaceCount 2, so three characters (`$` and both
					// blanks) form the DOLLARSIGN token and `-` starts the next one.
					AddChNTimes(spaceCount + 1);
					t.kind = AnsiSql.Parser.Tokens._DOLLARSIGN;
				}
				else if (ch == '&' && buffer.Peek() != '=')
				{
					AddCh();
					t.kind = AnsiSql.Parser.Tokens._LOGICALAND;
				}
				// A single '|' is T-SQL's bitwise OR, as '&' above ("||" stays the base scanner's concatenation).
				else if (ch == '|' && buffer.Peek() != '=' && buffer.Peek() != '|')
				{
					AddCh();
					t.kind = AnsiSql.Parser.Tokens._LOGICALOR;
				}
				// Check for outer double quoting
				else if (IsTripleDoubleQuoted())
				{
					// The whole run from the opening `"""` to the closing `"""`, quotes included,
					// becomes one IDENT token.
					ScanTripleDoubleQuote(AnsiSql.Parser.Tokens._IDENT);
				}

				// A binary constant: 0x and the hexadecimal digits after it (none for an empty one) are one
				// token, a number the parser reads as a Blob literal.
				// Ref: https://learn.microsoft.com/en-us/sql/t-sql/data-types/constants-transact-sql
				else if (ch == '0' && (buffer.Peek() == 'x' || buffer.Peek() == 'X'))
				{
					// Consumes `0` and `x`, then every following hex digit: `0x1F,` yields `0x1F`,
					// and `0x` alone yields `0x`. At end of input ch is char.MaxValue + 1, which
					// casts to '\0' and stops the loop.
					AddChNTimes(2);
					while (char.IsAsciiHexDigit((char)ch))
					{
						AddCh();
					}
					t.kind = AnsiSql.Parser.Tokens._INTCON;
				}

				else if (TryGetDigitRunFollowedBySuffixLetter(out int digitLength))
				{
					// Example: `12M` gives digitLength 2, so INTCON `12` is emitted and `M` is
					// left for the next token.
					AddChNTimes(digitLength);
					t.kind = AnsiSql.Parser.Tokens._INTCON;
				}

				// Real literals followed by a `D` or `F` suffix letter (e.g. `23.0D`) are tokenized as REAL.
				// Ref: https://learn.microsoft.com/en-us/sql/t-sql/data-types/float-and-real-transact-sql
				else if (TryGetRealLiteralFollowedBySuffixLetter(out int realLiteralLength))
				{
					// Example: `23.0D` gives realLiteralLength 4, so REALCON `23.0` is emitted and
					// `D` is scanned next.
					AddChNTimes(realLiteralLength);
					t.kind = AnsiSql.Parser.Tokens._REALCON;
				}

				else
				{
					base.ExtendedScan(ref tstart);
				}
			}
			else if ((previousScanState & BracketIdentFlag) != 0 && line == bracketIdentifierLine)
			{
				// We want not to stop in the middle of a bracket identifier, so here we can check for any specific scenario.
				if (ch == '\'')
				{
					// A quote becomes a one-character token of its own, so the scanner does not
					// read on to a closing quote inside the brackets.
					AddCh();
					t.kind = Tokens._SQUOTE;
				}
				else if (ch == '"')
				{
					AddCh();
					t.kind = Tokens._DQUOTE;
				}
				// Keep a string literal prefix (N', U&') as part of the identifier.
				else if (StartsPrefixedStringLiteral())
				{
					// Only the prefix letter is consumed. For `N'`, the quote after it is read on
					// the next call by the SQUOTE rule above.
					AddCh();
					t.kind = AnsiSql.Parser.Tokens._IDENT;
				}
				// Unicode whitespace (e.g. U+FEFF or U+3000) inside a bracket-quoted identifier extends the identifier.
				// Specification from sources:
				// - https://learn.microsoft.com/en-us/sql/relational-databases/tables/database-identifiers
				// - https://learn.microsoft.com/en-us/sql/t-sql/data-types/nchar-and-nvarchar-transact-sql
				else if (IsSpecialWhitespaceInBracketIdent(ch))
				{
					// Consumes the whole run, so two U+3000 in a row form one IDENT token.
					while (IsSpecialWhitespaceInBracketIdent(ch))
					{
						AddCh();
					}
					t.kind = AnsiSql.Parser.Tokens._IDENT;
				}
			}
			else
			{
				base.ExtendedScan(ref tstart);
			}
		}
		/// <summary>
		/// The set of Unicode whitespace characters this scanner accepts as valid identifier-interior whitespace
		/// inside a `[...]` bracket-quoted identifier.
		/// </summary>
		static bool IsSpecialWhitespaceInBracketIdent(int character)
		{
			// Ordinary space, tab, line feed and carriage return are not in this set; only
			// vertical tab and form feed from the control range are.
			return character == VerticalTab
				|| character == FormFeed
				|| character == NoBreakSpace
				|| character == OghamSpaceMark
				|| (character >= FirstGeneralPunctuationSpace && character <= LastGeneralPunctuationSpace)
				|| character == NarrowNoBreakSpace
				|| character == MediumMathematicalSpace
				|| character == IdeographicSpace
				|| character == ZeroWidthNoBreakSpace;
		}
		/// <summary>
		/// Consumes `times` characters through AddCh; a count of zero or less consumes nothing.
		/// </summary>
		void AddChNTimes(int times)
		{
			for (; times > 0; times--)
			{
				AddCh();
			}
		}
		/// <summary>
		/// Called with ch on the first of three opening quotes. It consumes those quotes, then the
		/// body up to the next closing triple quote, then the closing three, and finally sets the
		/// kind. If input ends first, it returns with the text read so far and t.kind not set here.
		/// </summary>
		void ScanTripleDoubleQuote(int kind)
		{
			AddChNTimes(3);

			while (!IsTripleDoubleQuoted())
			{
				AddCh();
				// char.MaxValue + 1 is the end-of-input value of ch, the same key the start table
				// maps to -1.
				if (ch == char.MaxValue + 1)
				{
					return;
				}
			}

			// Consume closing triple quote character.

			AddChNTimes(3);

			// Set the token kind.
			t.kind = kind;
		}

		// Check for character to known boundaries to avoid us reading the 32 characters all the time.
		bool TryGetDigitRunFollowedBySuffixLetter(out int digitCount)
		{
			// Succeeds only when the digits starting at ch are directly followed by a suffix
			// letter. digitCount is then the number of digits, ch included, without the letter.
			// Example: for `12M`, lookAhead[0] is '2' and lookAhead[1] is 'M', so digitCount is 1
			// + 1 = 2.
			digitCount = 0;

			if (!char.IsAsciiDigit((char)ch))
			{
				return false;
			}

			// If every peeked character is a digit and the buffer filled the whole window, the run
			// may go on, so the window is doubled and peeked again from the start.
			for (int peekLength = InitialDigitRunPeekLength; ; peekLength *= 2)
			{
				char[] lookAhead = new char[peekLength];
				int available = buffer.Peek(peekLength, lookAhead);

				for (int peek = 0; peek < available; peek++)
				{
					if (!char.IsAsciiDigit(lookAhead[peek]))
					{
						digitCount = peek + 1;
						return IsIntegerSuffixLetter(lookAhead[peek]);
					}
				}

				// A short read means input ends inside the digits, so no suffix letter follows.
				if (available < peekLength)
				{
					return false;
				}
			}
		}

		// Counts how many characters (starting with the current `ch`) form a Transact-SQL real literal:
		//   [digits] [.digits] [E|e [+|-] digits]
		// Returns -1 when the text ends before the literal does, and 0 when it is not a real literal
		// (a plain integer, or a dot not followed by digits such as `23.D`).
		static int GetRealLiteralLength(ReadOnlySpan<char> text)
		{
			// The returned value is an index into text that excludes any suffix letter, and the
			// caller reads text[length] as that letter. Example: for `1E5D` there is one digit,
			// then E, no sign and one exponent digit, so 3 is returned and text[3] is 'D'.
			int index = SkipDigits(text, 0);
			if (index == text.Length)
			{
				return -1;
			}

			bool hasFractionDigits = false;
			if (text[index] == '.')
			{
				int afterDot = SkipDigits(text, index + 1);
				if (afterDot == text.Length)
				{
					return -1;
				}
				if (afterDot == index + 1)
				{
					// Dot not followed by any digit ⇒ not a real literal.
					return 0;
				}
				hasFractionDigits = true;
				index = afterDot;
			}
			else if (index == 0)
			{
				// Neither digits nor a dot at the start means there is no literal to measure.
				return 0;
			}

			char next = text[index];
			if (next == 'E' || next == 'e')
			{
				int afterExponent = index + 1;
				// The sign is optional: `1E+5` and `1E5` both qualify, while `1E+` followed by a
				// non-digit returns 0 below.
				if (afterExponent < text.Length)
				{
					char sign = text[afterExponent];
					if (sign == '+' || sign == '-')
					{
						afterExponent++;
					}
				}
				int afterExponentDigits = SkipDigits(text, afterExponent);
				if (afterExponentDigits == text.Length)
				{
					return -1;
				}
				if (afterExponentDigits == afterExponent)
				{
					return 0;
				}
				index = afterExponentDigits;
			}
			else if (!hasFractionDigits)
			{
				// Integer without dot or exponent — let the existing INTCON-with-D path handle it.
				return 0;
			}

			return index;
		}

		/// <summary>
		/// Returns the first index at or after start that is not an ASCII digit, or text.Length if
		/// the digits run to the end.
		/// </summary>
		static int SkipDigits(ReadOnlySpan<char> text, int start)
		{
			int index = start;
			while (index < text.Length && char.IsAsciiDigit(text[index]))
			{
				index++;
			}
			return index;
		}

		bool TryGetRealLiteralFollowedBySuffixLetter(out int literalLength)
		{
			// Builds text from ch plus the peeked characters, so GetRealLiteralLength sees the
			// literal from its first character. A result of -1 widens the window. A positive
			// length is always below text.Length, because reaching the end returns -1, so
			// text[length] is in range. Example: `.5F` passes the leading-dot check, gives length
			// 2, and text[2] is 'F'. `12D` returns 0 here; the digit-run rule handles it.
			literalLength = 0;

			if (!char.IsAsciiDigit((char)ch) && ch != '.')
			{
				return false;
			}

			// A leading '.' must be followed by at least one digit (otherwise we're not a real literal).
			if (ch == '.' && !char.IsAsciiDigit((char)buffer.Peek()))
			{
				return false;
			}

			for (int peekLength = InitialDigitRunPeekLength; ; peekLength *= 2)
			{
				char[] lookAhead = new char[peekLength];
				int available = buffer.Peek(peekLength, lookAhead);

				char[] text = new char[available + 1];
				text[0] = (char)ch;
				Array.Copy(lookAhead, 0, text, 1, available);

				int length = GetRealLiteralLength(text);
				if (length >= 0)
				{
					literalLength = length;
					return length > 0 && IsRealSuffixLetter(text[length]);
				}

				if (available < peekLength)
				{
					return false;
				}
			}
		}

		// Counts the blanks that follow `$`; succeeds only when at least one blank is followed by a sign.
		bool TryGetSpacesBeforeMoneySign(out int spaceCount)
		{
			// lookAhead[0] is the character after `$`, so the index of the first non-blank equals
			// the blank count. Example: `$ +1` gives spaceCount 1 and true, while `$+1` gives 0
			// and false and moves on to the later rules.
			spaceCount = 0;

			for (int peekLength = InitialDigitRunPeekLength; ; peekLength *= 2)
			{
				char[] lookAhead = new char[peekLength];
				int available = buffer.Peek(peekLength, lookAhead);

				for (int peek = 0; peek < available; peek++)
				{
					char character = lookAhead[peek];
					if (character != ' ')
					{
						spaceCount = peek;
						return peek > 0 && (character == '+' || character == '-');
					}
				}

				if (available < peekLength)
				{
					return false;
				}
			}
		}

		static bool IsIntegerSuffixLetter(char character)
		{
			// These are the letters after which ExtendedScan splits a digit run off as INTCON;
			// upper and lower case are both listed.
			switch (character)
			{
				case 'M':
				case 'K':
				case 'G':
				case 'P':
				case 'm':
				case 'k':
				case 'g':
				case 'p':
				case 'D':
				case 'd':
				case 'F':
				case 'f':
					return true;

				default:
					return false;
			}
		}

		static bool IsRealSuffixLetter(char character)
		{
			// A subset of the integer suffix letters, checked right after a real literal.
			switch (character)
			{
				case 'D':
				case 'd':
				case 'F':
				case 'f':
					return true;

				default:
					return false;
			}
		}

		bool StartsPrefixedStringLiteral()
		{
			// Tests ch against the following characters, with either case for the prefix letter:
			// `N'` and `U&'` qualify, while `N` followed by anything else does not.
			char[] nextCharacters = GetPeekCharacters(2);
			switch (ch)
			{
				case 'N':
				case 'n':
					return nextCharacters[0] == '\'';
				case 'U':
				case 'u':
					return nextCharacters[0] == '&' && nextCharacters[1] == '\'';
				default:
					return false;
			}
		}

		// Check for outer double quoting (this will avoid "strange" behaviors from an inner double quoted literal on character replacements).
		bool IsTripleDoubleQuoted()
		{
			// Requires exactly three quotes at ch. In a run of four quotes, the first position
			// fails because of the fourth quote, so the run matches only at its last three.
			char character = '"';
			char[] nextCharacters = GetPeekCharacters(3);
			return ch == character && nextCharacters[0] == character && nextCharacters[1] == character && nextCharacters[2] != character;
		}

		/// <summary>
		/// The eight characters that start a compound assignment when followed by `=`; the switch
		/// below has a case for each.
		/// </summary>
		readonly static HashSet<char> CompoundOperatorStartChar = new HashSet<char> { '+', '&', '^', '|', '/', '%', '*', '-' };
		/// <summary>
		/// Consumes the operator character and the `=`, both already checked by the caller.
		/// </summary>
		protected void ScanCompoundAssignmentOperator(ref int tstart, char startingChar)
		{
			AddCh();
			AddCh();
			t.kind = GetTokenKindForCompoundAssignmentOperator(startingChar);
		}

		/// <summary>
		/// Maps the starting character to its token kind. Any character outside
		/// CompoundOperatorStartChar throws ArgumentException; ExtendedScan never triggers that,
		/// because it calls this only for members of that set.
		/// </summary>
		int GetTokenKindForCompoundAssignmentOperator(char startingChar)
		{
			switch (startingChar)
			{
				case '+':
					return Tokens._ADDASSGN;
				case '&':
					return Tokens._BITWISEANDASSGN;
				case '^':
					return Tokens._BITWISEEXCLUSIVEORASSGN;
				case '|':
					return Tokens._BITWISEORASSGN;
				case '/':
					return Tokens._DIVIDEASSGN;
				case '%':
					return Tokens._MODULUSASSGN;
				case '*':
					return Tokens._MULTIPLYASSGN;
				case '-':
					return Tokens._SUBTRACTASSGN;
				default:
					throw new ArgumentException("Invalid compound operator starting character.");
			}
		}
		/// <summary>
		/// Fills the start table with character codes: 64 '@' and 35 '#' enter the name state, and
		/// 92 '\' enters the escaped-name state. The operator characters go to their `=` states, 33
		/// '!' to the `!&gt;`/`!&lt;` state, 93 ']' to the `]]` state, and the end-of-input value
		/// to -1.
		/// </summary>
		static Scanner()
		{
			start = new Dictionary<int, int>(128);
			start.Add(64, 1);
			// '#' starts a name too (#temp, ##global): state 1 takes it, and OnNextToken turns such an ATIDENT not
			// starting with '@' into an IDENT. Added: the table lacked it.
			start.Add(35, 1);
			start.Add(92, 3);
			start.Add(43, 4);
			start.Add(38, 6);
			start.Add(94, 8);
			start.Add(124, 10);
			start.Add(47, 12);
			start.Add(37, 14);
			start.Add(42, 16);
			start.Add(33, 24);
			start.Add(45, 20);
			start.Add(93, 22);
			start.Add(char.MaxValue + 1, -1);
		}

		/// <summary>
		/// Hands the buffer to the base scanner; the static constructor has already filled the
		/// start table.
		/// </summary>
		public Scanner(Zenletia.Parsers.Coco.Buffer buffer)
			: base(buffer)
		{ }

		/// <summary>
		/// Sets the instance map to the shared one, building the shared map on first use. It calls
		/// base.InitLiterals before copying the base class's literalKinds0 into a builder and
		/// adding this class's spellings. CompareExchange publishes the result only if no other
		/// thread has done so. Concurrent first calls may each build a map, but all of them end up
		/// using the one published first.
		/// </summary>
		protected override void InitLiterals()
		{
			if (literalKinds == null)
			{
				if (literalKinds0 == null)
				{
					base.InitLiterals();
					var literalKinds = AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
					SetupLiterals(literalKinds);
					System.Threading.Interlocked.CompareExchange(ref literalKinds0, literalKinds.ToImmutable(), null);
				}
				// Assigns the instance field; the builder above is a local variable with the same
				// name.
				literalKinds = literalKinds0;
			}
		}

		/// <summary>
		/// Runs the generated state machine for characters in the start table and otherwise defers
		/// to the base scanner. Each state consumes ch with AddCh and jumps to the next state.
		/// Accepting states set recEnd to pos and end with a kind from Extent + 1 to Extent + 12.
		/// </summary>
		protected override Zenletia.Parsers.Coco.Token NextTokenImpl(int recEnd)
		{
			// A missing key leaves startingNumber at 0.
			start.TryGetValue(ch, out int startingNumber);
			if (startingNumber == 0)
				return base.NextTokenImpl(recEnd);
			AddCh();
			switch (startingNumber) {
			case -1: { t.kind = eofSym; break; } // NextCh already done
			// Reached when the characters read do not complete a pattern: tlen cuts the token back
			// to end at recEnd before the base scanner resumes.
			case 0:
				{
				tlen = recEnd - t.pos;
				SetScannerBehindT();
				return base.NextTokenImpl(recEnd);
				}
			// Name state, entered after `@`, `#`, a completed escape or another accepted
			// character. It loops while characters pass the test, where code points from 'a'
			// upward are checked in Bits.anonym1. It ends with kind Extent + 1 on the first
			// character that fails, and a backslash inside the name starts an escape.
			case 1:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 65535 && (Bits.anonym1[(ch - 96) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 2:
				// A backslash inside a name needs `u` and then four hex digits in 0-9 or a-f
				// (cases 25, 27, 29, 31). More hex digits move through 35, 37 and 39, and from
				// those states other name characters continue in case 1.
				if (ch == 'u') {AddCh(); goto case 25;}
				else {goto case 0;}
			case 3:
				if (ch == 'u') {AddCh(); goto case 26;}
				else {goto case 0;}
			case 4:
				// Handles `+=`; a lone `+` goes to case 0 and is left to the base scanner. States
				// 6 to 21 repeat this pattern for `&=`, `^=`, `|=`, `/=`, `%=`, `*=` and `-=`,
				// each with its own kind.
				if (ch == '=') {AddCh(); goto case 5;}
				else {goto case 0;}
			case 5:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 2; break;}
			case 6:
				if (ch == '=') {AddCh(); goto case 7;}
				else {goto case 0;}
			case 7:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 3; break;}
			case 8:
				if (ch == '=') {AddCh(); goto case 9;}
				else {goto case 0;}
			case 9:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 4; break;}
			case 10:
				if (ch == '=') {AddCh(); goto case 11;}
				else {goto case 0;}
			case 11:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 5; break;}
			case 12:
				if (ch == '=') {AddCh(); goto case 13;}
				else {goto case 0;}
			case 13:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 6; break;}
			case 14:
				if (ch == '=') {AddCh(); goto case 15;}
				else {goto case 0;}
			case 15:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 7; break;}
			case 16:
				if (ch == '=') {AddCh(); goto case 17;}
				else {goto case 0;}
			case 17:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 8; break;}
			case 18:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 9; break;}
			case 19:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 10; break;}
			case 20:
				if (ch == '=') {AddCh(); goto case 21;}
				else {goto case 0;}
			case 21:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 11; break;}
			case 22:
				// Handles `]]`; a single `]` goes to case 0.
				if (ch == ']') {AddCh(); goto case 23;}
				else {goto case 0;}
			case 23:
				{t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 12; break;}
			case 24:
				// `!>` gives Extent + 9 and `!<` gives Extent + 10, through the kind-only states
				// 18 and 19.
				if (ch == '>') {AddCh(); goto case 18;}
				else if (ch == '<') {AddCh(); goto case 19;}
				else {goto case 0;}
			case 25:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 27;}
				else {goto case 0;}
			case 26:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 28;}
				else {goto case 0;}
			case 27:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 29;}
				else {goto case 0;}
			case 28:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 30;}
				else {goto case 0;}
			case 29:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 31;}
				else {goto case 0;}
			case 30:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 32;}
				else {goto case 0;}
			case 31:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 33;}
				else {goto case 0;}
			case 32:
				if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 34;}
				else {goto case 0;}
			case 33:
				recEnd = pos;
				// Accepting state after four hex digits. Name characters outside 0-9 and a-f (g-z
				// and those flagged in Bits.anonym2) continue in case 1, and another hex digit
				// goes on to 35.
				if (ch >= '#' && ch <= '$' || ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch >= 181 && ch <= 65535 && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 35;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 34:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch >= 181 && ch <= 65535 && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 36;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 35:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch >= 181 && ch <= 65535 && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 37;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 36:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch >= 181 && ch <= 65535 && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 38;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 37:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch >= 181 && ch <= 65535 && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 39;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 38:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch == '@' || ch == '_' || ch >= 'g' && ch <= 'z' || ch == 170 || ch >= 181 && ch <= 65535 && (Bits.anonym2[(ch - 176) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {AddCh(); goto case 40;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 39:
				recEnd = pos;
				// Last state of the hex chain; from here every character passing the case 1 test
				// continues as an ordinary name.
				if (ch >= '#' && ch <= '$' || ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 65535 && (Bits.anonym1[(ch - 96) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			case 40:
				recEnd = pos;
				if (ch >= '#' && ch <= '$' || ch >= '0' && ch <= '9' || ch == '@' || ch == '_' || ch >= 'a' && ch <= 65535 && (Bits.anonym1[(ch - 96) >> 4] & (1 << (ch & 15))) != 0) {AddCh(); goto case 1;}
				else if (ch == '\\') {AddCh(); goto case 2;}
				else {t.kind = Miberia.AnsiSql.Parser.Tokens.Extent + 1; break;}
			}
			// Copies the consumed characters from tval into the token text; a length of zero gives
			// an empty string.
			t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
			// The base hook runs first, and then this class's OnNextToken adjusts the kind.
			OnNextTokenCore();
			OnNextToken();
			return t;
		}
		void OnNextToken()
		{
			if ((ScanState & 0x20000000) != 0 && t.kind == Tokens._ATIDENT && t.val[0] != '@')
			{
				t.kind = AnsiSql.Parser.Tokens._IDENT;
			}
		}
	} // end Scanner
}

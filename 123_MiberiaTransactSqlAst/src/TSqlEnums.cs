/*
 * Builds the table that turns a Keyword value into its SQL spelling, and declares ten keyword node
 * types that each narrow Keyword to their own enum. The table is the base keyword strings from
 * EnumValues.keywordValues followed by the T-SQL strings listed here, and ToText indexes it by the
 * enum's integer value, so enum order and list order must match. Each node type casts its enum to
 * Keyword for the TSqlKeyword base and builds instances through TSqlEmit on implicit conversion.
 * Each also reports a fixed AST type and a per-class node index, and has a nested serializer that
 * recreates empty instances under a fixed key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>transact Keywords</summary>
    public static class TSqlKeywordExt
    {
        /// <summary>
        /// Holds the 'Values' of the 'Keywords' renderized as constants.
        /// </summary>
        public static readonly string[] Values = new List<string>().Concat(EnumValues.keywordValues).Concat([
            "ALL_SPARSE_COLUMNS",
            "ABORT",
            "ACCELERATED_DATABASE_RECOVERY",
            "ALLOWED",
            "ALLOW_ENCRYPTED_VALUE_MODIFICATIONS",
            "APPEND",
            "ASSEMBLY",
            "AUTO",
            "AUTOMATIC_TUNING",
            "AUTO_CLEANUP",
            "AUTO_CREATE_STATISTICS",
            "BIT_LENGTH",
            "BLOCKSIZE",
            "BROWSE",
            "BUCKET_COUNT",
            "BUFFERCOUNT",
            "BULK",
            "BULK_LOGGED",
            "CATCH",
            "CERTIFICATE",
            "CHANGE",
            "CHANGE_RETENTION",
            "CHECKPOINT",
            "CHECKSUM",
            "CHECK_EXPIRATION",
            "CHECK_POLICY",
            "CLEAR",
            "CLEANUP_POLICY",
            "CLUSTERED",
            "COLUMN_SET",
            "COLUMNSTORE",
            "COLUMNSTORE_ARCHIVE",
            "COMPATIBILITY_LEVEL",
            "COMPRESSION_DELAY",
            "CONCAT",
            "CONFIGURATION",
            "CONTAINED",
            "CONTAINMENT",
            "CONTAINSTABLE",
            "CONTENT",
            "CONTINUE_AFTER_ERROR",
            "CONTRACT",
            "CONTROL",
            "CONVERSATION",
            "COOKIE",
            "COPY_ONLY",
            "CREDENTIAL",
            "CURSOR_DEFAULT",
            "CUSTOM",
            "DATABASE_SNAPSHOT",
            "DATA_COMPRESSION",
            "DATA_CONSISTENCY_CHECK",
            "DATA_DELETION",
            "DATEFORMAT",
            "DATETIME2",
            "DATETIMEOFFSET",
            "DBCC",
            "DEADLOCK_PRIORITY",
            "DECRYPTION",
            "DEFAULT_DATABASE",
            "DEFAULT_FULLTEXT_LANGUAGE",
            "DEFAULT_LANGUAGE",
            "DEFAULT_SCHEMA",
            "DELAY",
            "DELAYED_DURABILITY",
            "DENY",
            "DEPENDENTS",
            "DESCRIPTION",
            "DIALOG",
            "DIFFERENTIAL",
            "DIRECTORY_NAME",
            "DISK",
            "DISTRIBUTED",
            "DISTRIBUTION",
            "DOCUMENT",
            "DUMP",
            "E",
            "ELEMENTS",
            "ENABLE_BROKER",
            "ENCRYPTED",
            "ENCRYPTION",
            "ENCRYPTION_TYPE",
            "ERRLVL",
            "ERROR_BROKER_CONVERSATIONS",
            "EXPIREDATE",
            "EXPLICIT",
            "EXTERNALPUSHDOWN",
            "FAIL_UNSUPPORTED",
            "FAST_FORWARD",
        ]).Concat([
            "FEDERATED_SERVICE_ACCOUNT",
            "FILE",
            "FILEGROUP",
            "FILESTREAM",
            "FILESTREAM_ON",
            "FILETABLE",
            "FILETABLE_NAMESPACE",
            "FILE_SNAPSHOT",
            "FILLFACTOR",
            "FILTER_COLUMN",
            "FORCE",
            "FORCED",
            "FORCE_LAST_GOOD_PLAN",
            "FORCESCAN",
            "FORCESEEK",
            "FORWARD_ONLY",
            "FREETEXT",
            "FULLSCAN",
            "HASHED",
            "HEAP",
            "HIDDEN",
            "HIERARCHYID",
            "HIGH",
            "HINT",
            "HISTORY_RETENTION_PERIOD",
            "HISTORY_TABLE",
            "HOLDLOCK",
            "IDENTITY_INSERT",
            "IDENTITYCOL",
            "IGNORE_CONSTRAINTS",
            "IGNORE_TRIGGERS",
            "IMAGE",
            "INCREMENTAL",
            "INFINITE",
            "INIT",
            "KEEPIDENTITY",
            "KEEPDEFAULTS",
            "KEEP_CDC",
            "KEEP_REPLICATION",
            "KEYSET",
            "KILL",
            "LABEL",
            "LIFETIME",
            "LINENO",
            "LOAD",
            "LOADHISTORY",
            "LOCK_ESCALATION",
            "LOGIN",
            "LOW",
            "MARK",
            "MASKED",
            "MAXDOP",
            "MAXTRANSFERSIZE",
            "MAX_DURATION",
            "MEDIADESCRIPTION",
            "MEDIANAME",
            "MEDIAPASSWORD",
            "MEMORY_OPTIMIZED",
            "MESSAGE",
            "MIRROR",
            "MODE",
            "MONEY",
            "MULTI_USER",
            "MUST_CHANGE",
            "NATIVE_COMPILATION",
            "NEW_BROKER",
            "NOCHECK",
            "NOEXPAND",
            "NOFORMAT",
            "NOINIT",
            "NOLOCK",
            "NONCLUSTERED",
            "NON_TRANSACTED_ACCESS",
            "NORECOMPUTE",
            "NORECOVERY",
            "NORESET",
            "NOREWIND",
            "NORMAL",
            "NOSKIP",
            "NOUNLOAD",
            "NOWAIT",
            "NO_CHECKSUM",
            "NO_COMPRESSION",
            "NO_LOG",
            "NO_TRUNCATE",
            "NO_WAIT",
            "NTEXT",
            "OFFSETS",
            "OFF_WITHOUT_DATA_RECOVERY",
            "OLD_PASSWORD",
            "ONLINE",
            "OPENDATASOURCE",
            "OPENQUERY",
            "OPENROWSET",
            "OPENXML",
            "OPTIMISTIC",
            "OPTIMIZE",
            "OVERRIDE",
            "OWNERSHIP",
        ]).Concat([
            "PAGE",
            "PAGLOCK",
            "PASSWORD",
            "PAUSE",
            "PARAMETERIZATION",
            "PERSISTED",
            "PERSISTENT_VERSION_STORE_FILEGROUP",
            "PERSIST_SAMPLE_PERCENT",
            "PLAN",
            "PRINT",
            "PROC",
            "PROCEDURE_CACHE",
            "QUERY_CAPTURE_POLICY",
            "QUERY_STORE",
            "RAISERROR",
            "RANDOMIZED",
            "RAW",
            "READ_ONLY",
            "READCOMMITTED",
            "READCOMMITTEDLOCK",
            "READONLY",
            "READPAST",
            "READTEXT",
            "READUNCOMMITTED",
            "READ_WRITE",
            "READ_WRITE_FILEGROUPS",
            "REBUILD",
            "RECEIVE",
            "RECOMPILE",
            "RECONFIGURE",
            "RECOVERY",
            "REMOTE",
            "REMOTE_DATA_ARCHIVE",
            "REORGANIZE",
            "REPEATABLEREAD",
            "REPLACE",
            "REPLICATION",
            "RESAMPLE",
            "RESTART",
            "RESTORE",
            "RESTRICTED_USER",
            "RESUME",
            "RETAINDAYS",
            "RETENTION_PERIOD",
            "REVERT",
            "REWIND",
            "ROOT",
            "ROWCOUNT",
            "ROWGUIDCOL",
            "ROWLOCK",
            "ROWVERSION",
            "RULE",
            "SAMPLE",
            "SAVE",
            "SCHEMABINDING",
            "SCHEME",
            "SCOPED",
            "SCROLL_LOCKS",
            "SECONDARY",
            "SECURITYAUDIT",
            "SEMANTICKEYPHRASETABLE",
            "SEMANTICSIMILARITYDETAILSTABLE",
            "SEMANTICSIMILARITYTABLE",
            "SEND",
            "SEQUENCE_NUMBER",
            "SERVICE",
            "SETERROR",
            "SETUSER",
            "SEXTSIZE",
            "SHUTDOWN",
            "SINGLE_USER",
            "SMALLDATETIME",
            "SMALLMONEY",
            "SNAPSHOT",
            "SPARSE",
            "SPLIT",
            "SQL_VARIANT",
            "SQLCA",
            "SQLERROR",
            "STANDBY",
            "STALE_QUERY_THRESHOLD_DAYS",
            "STATS",
            "STOPAT",
            "STOPATMARK",
            "STOPBEFOREMARK",
            "STOP_ON_ERROR",
            "SUSPEND",
            "SUSPEND_FOR_SNAPSHOT_BACKUP",
            "SWITCH",
            "SYSNAME",
            "SYSTEM_VERSIONING",
            "TABLOCK",
            "TABLOCKX",
            "TAKE",
            "TAPE",
            "TARGET_RECOVERY_TIME",
            "TEXTIMAGE_ON",
            "THROW",
            "TIMEOUT",
            "TOP",
            "TORN_PAGE_DETECTION",
            "TRACK_COLUMNS_UPDATED",
            "TRACKING",
            "TRANSACTION_ID",
            "TRUNCATE_ONLY",
            "TRY",
            "TRY_CONVERT",
            "TWO_DIGIT_YEAR_CUTOFF",
            "TYPE_WARNING",
            "TSEQUAL",
            "UNDEFINED",
            "UNIQUEIDENTIFIER",
            "UNLOAD",
            "UNLOCK",
            "UPDATETEXT",
            "UPDLOCK",
            "URL",
            "USED",
            "VERIFYONLY",
            "VIEW_METADATA",
            "WAIT_AT_LOW_PRIORITY",
            "WAITFOR",
            "WEEK",
            "WHEN_SUPPORTED",
            "WRITETEXT",
            "XLOCK",
            "XML_COMPRESSION",
            "XMLSCHEMA",
            "PROVIDER",
            "PUSHDOWN",
            "FORMAT_TYPE",
            "FORMAT_OPTIONS",
            "SERDE_METHOD",
            "DATA_SOURCE",
            "FILE_FORMAT",
            "REJECT_TYPE",
            "REJECT_VALUE",
            "COLLECTION",
            "PERMISSION_SET",
            "PROPERTY",
            "SPATIAL",
            "TRANSFER",
            "UNCHECKED",
            "VISIBILITY",
            "CHANGETABLE",
            "CHANGES",
            "FULLTEXT",
            "ACCENT_SENSITIVITY",
            "ROUTE",
            "FILENAME",
            "LAST",
        ]).ToArray();

        /// <summary>
        /// Runs once, after the Values initializer above has finished, before the class is first
        /// used. An exception thrown here reaches callers wrapped in a TypeInitializationException,
        /// and later uses of the type fail the same way, so ToText stops working entirely instead
        /// of returning shifted text.
        /// </summary>
        static TSqlKeywordExt()
        {
            // 988 is the expected total of base entries plus the T-SQL entries above. Only the
            // count is checked: swapping two strings, or adding one while removing another, keeps
            // the length at 988 and passes, yet maps keywords to the wrong text.
            if (Values.Length != 988)
            {
                // The message does not include the actual length, so read Values.Length directly
                // when this fires.
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
            }
        }

        /// <summary>
        /// Being an extension method, it works on any Keyword value, including one cast from the
        /// narrower enums used by the node types below.
        /// </summary>
        public static string ToText(this Keyword keyword)
        {
            // Direct array lookup by the enum's integer value. With N entries in
            // EnumValues.keywordValues, value N yields "ALL_SPARSE_COLUMNS" and N + 1 yields
            // "ABORT". A value below 0, or of 988 or more, throws IndexOutOfRangeException, and
            // there is no fallback text.
            return Values[(int)keyword];
        }
    }

    // lockEscalationMethodKeyword
    public class TSqlLockEscalationMethodKeyword : TSqlKeyword
    {
        /// <summary>
        /// Returned by the nested Serializer's Key. The ten uniqueKey constants in this file all
        /// differ from one another.
        /// </summary>
        private const long uniqueKey = 639276723842738337;

        /// <summary>
        /// Only the nested Serializer calls this, to get an instance with no text, kind or metadata
        /// passed in.
        /// </summary>
        protected TSqlLockEscalationMethodKeyword() {}
        /// <summary>
        /// Parse-side constructor that keeps the source text and AtomMetadata. The cast to Keyword
        /// reuses the integer value, so each TSqlLockEscalationMethodKeywordEnum member must have
        /// the same number as the Keyword member it stands for, or the node holds a different
        /// keyword and ToText gives a different string.
        /// </summary>
        internal TSqlLockEscalationMethodKeyword(string text, TSqlLockEscalationMethodKeywordEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Emit-side constructor: unlike the one above, it takes no text string and uses
        /// EmitMetadata instead of AtomMetadata. The same numbering rule applies to the cast.
        /// </summary>
        internal TSqlLockEscalationMethodKeyword(TSqlLockEscalationMethodKeywordEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Lets an enum member be written where this node type is expected. Each conversion creates
        /// a new node through the shared TSqlEmit.Instance instead of calling the constructors here
        /// directly.
        /// </summary>
        public static implicit operator TSqlLockEscalationMethodKeyword(TSqlLockEscalationMethodKeywordEnum kind)
        {
            // Passes the default Comments value, so a node made by conversion never receives
            // comments from this path.
            return TSqlEmit.Instance.LockEscalationMethodKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        /// <summary>
        /// The same constant for every instance of this class, taken from TSqlConstants.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.LockEscalationMethodKeyword; } }
        /// <summary>
        /// Returns the static field, so all instances of this class share one index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Atom.GetNodeIndex runs once, during this class's static initialization, and the result
        /// is stored here for NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// The MEF Export attribute publishes this type as an ISerializerDelegate, so a composition
        /// container can discover it. The new modifier hides the Serializer nested in the base
        /// type, so this class gets its own serializer with its own Key.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlLockEscalationMethodKeyword>
        {
            /// <summary>
            /// The context argument is not read; the instance is built with the protected
            /// parameterless constructor.
            /// </summary>
            protected override TSqlLockEscalationMethodKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlLockEscalationMethodKeyword();
            }
            /// <summary>
            /// Returns this class's uniqueKey.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // lowNormalHighKeyword
    public class TSqlLowNormalHighKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer key for this node type, distinct from the other nine keys in this file.
        /// </summary>
        private const long uniqueKey = 639276723842738488;

        protected TSqlLowNormalHighKeyword() {}
        /// <summary>
        /// Casting TSqlLowNormalHigh to Keyword keeps the integer value, so its members must be
        /// numbered as the matching Keyword members.
        /// </summary>
        internal TSqlLowNormalHighKeyword(string text, TSqlLowNormalHigh kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Emit-side variant without a text argument, using EmitMetadata.
        /// </summary>
        internal TSqlLowNormalHighKeyword(TSqlLowNormalHigh kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Converting a TSqlLowNormalHigh value goes through TSqlEmit.Instance.LowNormalHighKeyword
        /// with the default Comments value, and yields a new node each time.
        /// </summary>
        public static implicit operator TSqlLowNormalHighKeyword(TSqlLowNormalHigh kind)
        {
            return TSqlEmit.Instance.LowNormalHighKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.LowNormalHighKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once per class during type initialization and shared by all instances through
        /// NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlLowNormalHighKeyword>
        {
            /// <summary>
            /// Returns an empty instance from the protected constructor; the serializer context is
            /// not used here.
            /// </summary>
            protected override TSqlLowNormalHighKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlLowNormalHighKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // mustChangeUnlockKeyword
    public class TSqlMustChangeUnlockKeyword : TSqlKeyword
    {
        /// <summary>
        /// Key returned by this class's Serializer; it differs from every other uniqueKey in this
        /// file.
        /// </summary>
        private const long uniqueKey = 639276723842738652;

        protected TSqlMustChangeUnlockKeyword() {}
        /// <summary>
        /// TSqlMustChangeUnlockEnum is cast straight to Keyword, so its numbering has to line up
        /// with Keyword for the base class to hold the intended keyword.
        /// </summary>
        internal TSqlMustChangeUnlockKeyword(string text, TSqlMustChangeUnlockEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlMustChangeUnlockKeyword(TSqlMustChangeUnlockEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Each implicit conversion calls TSqlEmit.Instance.MustChangeUnlockKeyword and passes the
        /// default Comments value.
        /// </summary>
        public static implicit operator TSqlMustChangeUnlockKeyword(TSqlMustChangeUnlockEnum kind)
        {
            return TSqlEmit.Instance.MustChangeUnlockKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.MustChangeUnlockKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// One index per class, fetched from Atom.GetNodeIndex when the class is initialized.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported for MEF discovery as an ISerializerDelegate; new hides the base type's nested
        /// Serializer.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlMustChangeUnlockKeyword>
        {
            protected override TSqlMustChangeUnlockKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlMustChangeUnlockKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // nonePartialKeyword
    public class TSqlNonePartialKeyword : TSqlKeyword
    {
        /// <summary>
        /// Unique serializer key for TSqlNonePartialKeyword within this file.
        /// </summary>
        private const long uniqueKey = 639276723842738816;

        protected TSqlNonePartialKeyword() {}
        /// <summary>
        /// The TSqlNonePartial value passes to the base as a Keyword of the same integer value; a
        /// numbering mismatch selects a different keyword.
        /// </summary>
        internal TSqlNonePartialKeyword(string text, TSqlNonePartial kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlNonePartialKeyword(TSqlNonePartial kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Builds the node through the shared emitter with the default Comments value, instead of
        /// calling the internal constructors.
        /// </summary>
        public static implicit operator TSqlNonePartialKeyword(TSqlNonePartial kind)
        {
            return TSqlEmit.Instance.NonePartialKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.NonePartialKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Static, so every TSqlNonePartialKeyword reports the same NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlNonePartialKeyword>
        {
            /// <summary>
            /// Creates a blank instance for deserialization and ignores the context argument.
            /// </summary>
            protected override TSqlNonePartialKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlNonePartialKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // nonTransactedAccessKeyword
    public class TSqlNonTransactedAccessKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer key for this type; it is distinct from the nine other keys here.
        /// </summary>
        private const long uniqueKey = 639276723842738980;

        protected TSqlNonTransactedAccessKeyword() {}
        /// <summary>
        /// Parse-side constructor. Casting TSqlNonTransactedAccessEnum relies on its members
        /// sharing Keyword's numbering.
        /// </summary>
        internal TSqlNonTransactedAccessKeyword(string text, TSqlNonTransactedAccessEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlNonTransactedAccessKeyword(TSqlNonTransactedAccessEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Implicit conversion routes through TSqlEmit.Instance.NonTransactedAccessKeyword with the
        /// default Comments value.
        /// </summary>
        public static implicit operator TSqlNonTransactedAccessKeyword(TSqlNonTransactedAccessEnum kind)
        {
            return TSqlEmit.Instance.NonTransactedAccessKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.NonTransactedAccessKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Set once during static initialization from Atom.GetNodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlNonTransactedAccessKeyword>
        {
            /// <summary>
            /// Uses the protected constructor, the only caller of it in this class.
            /// </summary>
            protected override TSqlNonTransactedAccessKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlNonTransactedAccessKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // offWithoutDataRecoveryKeywords
    public class TSqlOffWithoutDataRecoveryKeywords : TSqlKeyword
    {
        /// <summary>
        /// Serializer key for TSqlOffWithoutDataRecoveryKeywords; no other class here shares it.
        /// </summary>
        private const long uniqueKey = 639276723842739138;

        protected TSqlOffWithoutDataRecoveryKeywords() {}
        /// <summary>
        /// The TSqlOffWithoutDataRecovery kind becomes a Keyword by integer value, so the two enums
        /// must agree on numbering.
        /// </summary>
        internal TSqlOffWithoutDataRecoveryKeywords(string text, TSqlOffWithoutDataRecovery kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecovery kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Converting an enum value yields a new node from
        /// TSqlEmit.Instance.OffWithoutDataRecoveryKeywords, built with the default Comments value.
        /// </summary>
        public static implicit operator TSqlOffWithoutDataRecoveryKeywords(TSqlOffWithoutDataRecovery kind)
        {
            return TSqlEmit.Instance.OffWithoutDataRecoveryKeywords(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.OffWithoutDataRecoveryKeywords; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Shared by all instances; fetched once when the class initializes.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlOffWithoutDataRecoveryKeywords>
        {
            /// <summary>
            /// The context is not read; the returned instance has nothing set by its constructor.
            /// </summary>
            protected override TSqlOffWithoutDataRecoveryKeywords CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlOffWithoutDataRecoveryKeywords();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // percentRowsKeyword
    public class TSqlPercentRowsKeyword : TSqlKeyword
    {
        /// <summary>
        /// Key that identifies this class's serializer, distinct from every other uniqueKey in this
        /// file.
        /// </summary>
        private const long uniqueKey = 639276723842739304;

        protected TSqlPercentRowsKeyword() {}
        /// <summary>
        /// TSqlPercentRows is cast to Keyword by value, so each member's number must match its
        /// Keyword counterpart.
        /// </summary>
        internal TSqlPercentRowsKeyword(string text, TSqlPercentRows kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlPercentRowsKeyword(TSqlPercentRows kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Implicit conversion defers to TSqlEmit.Instance.PercentRowsKeyword and passes the
        /// default Comments value.
        /// </summary>
        public static implicit operator TSqlPercentRowsKeyword(TSqlPercentRows kind)
        {
            return TSqlEmit.Instance.PercentRowsKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.PercentRowsKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Obtained once per class from Atom.GetNodeIndex and returned by NodeIndex for every
        /// instance.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported under ISerializerDelegate through MEF; new hides the inherited nested
        /// Serializer.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlPercentRowsKeyword>
        {
            protected override TSqlPercentRowsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlPercentRowsKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // permissionsKeyword
    public class TSqlPermissionsKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer key for TSqlPermissionsKeyword, unlike any other key in this file.
        /// </summary>
        private const long uniqueKey = 639276723842739467;

        protected TSqlPermissionsKeyword() {}
        /// <summary>
        /// The cast from TSqlPermissions to Keyword keeps the integer value, so numbering must line
        /// up with Keyword.
        /// </summary>
        internal TSqlPermissionsKeyword(string text, TSqlPermissions kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlPermissionsKeyword(TSqlPermissions kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Creates each node through TSqlEmit.Instance.PermissionsKeyword, using the default
        /// Comments value.
        /// </summary>
        public static implicit operator TSqlPermissionsKeyword(TSqlPermissions kind)
        {
            return TSqlEmit.Instance.PermissionsKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.PermissionsKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned during static initialization and shared by all instances.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlPermissionsKeyword>
        {
            /// <summary>
            /// Returns a bare instance made by the protected constructor; the context goes unused.
            /// </summary>
            protected override TSqlPermissionsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlPermissionsKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // procedureOrProcKeyword
    public class TSqlProcedureOrProcKeyword : TSqlKeyword
    {
        /// <summary>
        /// Key returned by this type's Serializer; distinct from the other keys shown.
        /// </summary>
        private const long uniqueKey = 639276723842739623;

        protected TSqlProcedureOrProcKeyword() {}
        /// <summary>
        /// TSqlProcedureProc is cast to Keyword by value; a member numbered differently from its
        /// Keyword counterpart yields the wrong keyword.
        /// </summary>
        internal TSqlProcedureOrProcKeyword(string text, TSqlProcedureProc kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlProcedureOrProcKeyword(TSqlProcedureProc kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Each conversion builds a new node through TSqlEmit.Instance.ProcedureOrProcKeyword with
        /// the default Comments value.
        /// </summary>
        public static implicit operator TSqlProcedureOrProcKeyword(TSqlProcedureProc kind)
        {
            return TSqlEmit.Instance.ProcedureOrProcKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ProcedureOrProcKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// One value per class from Atom.GetNodeIndex, taken at type initialization.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlProcedureOrProcKeyword>
        {
            /// <summary>
            /// Gives the serializer a fresh, empty instance; the context is not consulted.
            /// </summary>
            protected override TSqlProcedureOrProcKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlProcedureOrProcKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }

    // propertyKeyword
    public class TSqlPropertyKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer key for TSqlPropertyKeyword; it differs from the other nine in this file.
        /// </summary>
        private const long uniqueKey = 639276723842739780;

        protected TSqlPropertyKeyword() {}
        /// <summary>
        /// The cast of TSqlPropertyKeywordEnum to Keyword depends on the two enums sharing
        /// numbering for the same keyword.
        /// </summary>
        internal TSqlPropertyKeyword(string text, TSqlPropertyKeywordEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }
        internal TSqlPropertyKeyword(TSqlPropertyKeywordEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Implicit conversion goes through TSqlEmit.Instance.PropertyKeyword with the default
        /// Comments value, not through the constructors here.
        /// </summary>
        public static implicit operator TSqlPropertyKeyword(TSqlPropertyKeywordEnum kind)
        {
            return TSqlEmit.Instance.PropertyKeyword(kind, default(Comments));
        }

#pragma warning disable CS0672, CS0114
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.PropertyKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once in static initialization; every instance reports this same index.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected new class Serializer :
            Zenletia.Common.AST.Atom.Serializer<TSqlPropertyKeyword>
        {
            /// <summary>
            /// Builds an empty instance via the protected constructor; the serializer context is
            /// not used.
            /// </summary>
            protected override TSqlPropertyKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlPropertyKeyword();
            }
            /// <summary>
            /// Returns this class's uniqueKey.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
#pragma warning restore CS0672, CS0114
    }
}

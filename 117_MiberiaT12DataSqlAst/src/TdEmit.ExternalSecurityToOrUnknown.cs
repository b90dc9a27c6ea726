/*
 * Builds T12Data-specific SQL syntax nodes for table options, journaling, isolated loading, map
 * colocation, ordering and similar clauses. Every node type except external security has a public
 * helper. That helper makes any keyword, operator or punctuator tokens the node needs and calls an
 * internal Create method, which passes everything on to the node's constructor. ANSI keywords come
 * from SqlEmit.Instance and T12Data keywords from Instance, so one node can hold both kinds of
 * token. A nullable bool argument decides whether an optional token is built, and a null falls
 * back to a per-option default field; when a helper takes a Comments argument, that one object
 * goes to every token it builds.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using T12Keyword = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        #region Create nodes

        /// <summary>
        /// ExcludeFromCodeCoverage keeps these one-line factories out of coverage reports. External
        /// security has no token-building helper, so the caller must pass the External and Security
        /// keywords, the optional privilege, the optional trusted keyword and the name, all already
        /// built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExternalSecurity CreateExternalSecurity(SqlKeyword external, SqlKeyword security, Option<SqlSecurityPrivilege> privilege, Option<SqlKeyword> trusted, SqlName name)
        {
            return new TdExternalSecurity(external, security, privilege, trusted, name);
        }

        /// <summary>
        /// Each bool controls whether one keyword is present: true builds it, false leaves the
        /// Option empty, and null uses fallbackOptionNoDefaultValue or
        /// fallbackOptionProtectionDefaultValue. For example, FallbackOption(no: true) yields No,
        /// then Fallback, then Protection only if its default field is true. The Fallback keyword
        /// is built on every call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdFallbackOption FallbackOption(bool? no = null, bool? protection = null, Comments comments = null)
        {
            // The cast gives the true arm the same Option type as the Empty arm, so the
            // conditional has one type. No is an ANSI keyword (SqlKeyword), while Protection is a
            // T12Data keyword (TdKeyword).
            return CreateFallbackOption(
                (no ?? fallbackOptionNoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty,
                Instance.Keyword(T12Keyword.Fallback, comments),
                (protection ?? fallbackOptionProtectionDefaultValue) ? (Option<TdKeyword>)Instance.Keyword(T12Keyword.Protection, comments) : Option<TdKeyword>.Empty);
        }

        /// <summary>
        /// This internal Create method, like every other one here, makes no checks. It forwards its
        /// arguments unchanged and in the same order to the node constructor, so a caller that
        /// already holds tokens can build the node without new ones being made.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdFallbackOption CreateFallbackOption(Option<SqlKeyword> no, TdKeyword fallback, Option<TdKeyword> protection)
        {
            return new TdFallbackOption(no, fallback, protection);
        }

        /// <summary>
        /// Builds no tokens and takes no Comments, so the node holds only the supplied name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIdentNameOption IdentNameOption(SqlName identName)
        {
            return CreateIdentNameOption(identName);
        }

        [ExcludeFromCodeCoverage]
        internal TdIdentNameOption CreateIdentNameOption(SqlName identName)
        {
            return new TdIdentNameOption(identName);
        }

        /// <summary>
        /// Puts an ANSI For keyword in front of the supplied purpose value, which is passed on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingPurpose IsolatedLoadingPurpose(TdIsolatedLoadingPurposeValue value, Comments comments = null)
        {
            return CreateIsolatedLoadingPurpose(SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingPurpose CreateIsolatedLoadingPurpose(SqlKeyword @for, TdIsolatedLoadingPurposeValue value)
        {
            return new TdIsolatedLoadingPurpose(@for, value);
        }

        /// <summary>
        /// Builds a node that holds a single ANSI All keyword. The Insert and None helpers below
        /// work the same way, each with its own keyword and the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingAll IsolatedLoadingAll(Comments comments = null)
        {
            return CreateIsolatedLoadingAll(SqlEmit.Instance.Keyword(AnsiKeyword.All, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingAll CreateIsolatedLoadingAll(SqlKeyword all)
        {
            return new TdIsolatedLoadingAll(all);
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingInsert IsolatedLoadingInsert(Comments comments = null)
        {
            return CreateIsolatedLoadingInsert(SqlEmit.Instance.Keyword(AnsiKeyword.Insert, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingInsert CreateIsolatedLoadingInsert(SqlKeyword insert)
        {
            return new TdIsolatedLoadingInsert(insert);
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingNone IsolatedLoadingNone(Comments comments = null)
        {
            return CreateIsolatedLoadingNone(SqlEmit.Instance.Keyword(AnsiKeyword.None, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingNone CreateIsolatedLoadingNone(SqlKeyword none)
        {
            return new TdIsolatedLoadingNone(none);
        }

        /// <summary>
        /// journalKeyword is an optional node wrapped with Option.New. The before flag adds an ANSI
        /// Before keyword, and the Journal keyword is always last. Passing before: false leaves
        /// Before out even when journalBeforeDefaultValue is true, because ?? replaces only null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJournal Journal(TdAfterJournalValuesEnums journalKeyword = null, bool? before = null, Comments comments = null)
        {
            return CreateJournal(
                Option.New(journalKeyword),
                (before ?? journalBeforeDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Before, comments) : Option<SqlKeyword>.Empty,
                Instance.Keyword(T12Keyword.Journal, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdJournal CreateJournal(Option<TdAfterJournalValuesEnums> journalKeyword, Option<SqlKeyword> before, TdKeyword journal)
        {
            return new TdJournal(journalKeyword, before, journal);
        }

        /// <summary>
        /// Colocate and Using are always built, and equal only decides whether an Equal operator
        /// stands between Using and the name. For example, MapColocation(n, equal: true) gives
        /// Colocate, Using, Equal, n, and the three tokens share one Comments object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMapColocation MapColocation(SqlName colocationName, bool? equal = null, Comments comments = null)
        {
            return CreateMapColocation(
                Instance.Keyword(T12Keyword.Colocate, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments),
                (equal ?? mapColocationEqualDefaultValue) ? (Option<SqlOperator>)SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty,
                colocationName);
        }

        [ExcludeFromCodeCoverage]
        internal TdMapColocation CreateMapColocation(TdKeyword colocate, SqlKeyword @using, Option<SqlOperator> equal, SqlName colocationName)
        {
            return new TdMapColocation(colocate, @using, equal, colocationName);
        }

        /// <summary>
        /// Always builds the Map keyword and an Assign operator, not the Equal operator that
        /// MapColocation uses. It then adds the map name and the optional colocation node made by
        /// MapColocation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMapOption MapOption(SqlName mapName, TdMapColocation colocation = null, Comments comments = null)
        {
            return CreateMapOption(SqlEmit.Instance.Keyword(AnsiKeyword.Map, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), mapName, Option.New(colocation));
        }

        [ExcludeFromCodeCoverage]
        internal TdMapOption CreateMapOption(SqlKeyword map, SqlOperator assign, SqlName mapName, Option<TdMapColocation> colocation)
        {
            return new TdMapOption(map, assign, mapName, colocation);
        }

        /// <summary>
        /// Permanent and Spool below share this shape: one T12Data keyword followed by the caller's
        /// TdStorageOption, passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdPermanent Permanent(TdStorageOption storageOption, Comments comments = null)
        {
            return CreatePermanent(Instance.Keyword(T12Keyword.Permanent, comments), storageOption);
        }

        [ExcludeFromCodeCoverage]
        internal TdPermanent CreatePermanent(TdKeyword permanent, TdStorageOption storageOption)
        {
            return new TdPermanent(permanent, storageOption);
        }

        [ExcludeFromCodeCoverage]
        public TdSpool Spool(TdStorageOption storageOption, Comments comments = null)
        {
            return CreateSpool(Instance.Keyword(T12Keyword.Spool, comments), storageOption);
        }

        [ExcludeFromCodeCoverage]
        internal TdSpool CreateSpool(TdKeyword spool, TdStorageOption storageOption)
        {
            return new TdSpool(spool, storageOption);
        }

        /// <summary>
        /// The modifier comes first and is optional, followed by the fixed ANSI After keyword and
        /// the T12Data Journal keyword. Omitting the modifier still yields the After and Journal
        /// tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableAfterJournalOption TableAfterJournalOption(TdTableJournalModifierOption noDualLocalNotLocal = null, Comments comments = null)
        {
            return CreateTableAfterJournalOption(Option.New(noDualLocalNotLocal), SqlEmit.Instance.Keyword(AnsiKeyword.After, comments), Instance.Keyword(T12Keyword.Journal, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableAfterJournalOption CreateTableAfterJournalOption(Option<TdTableJournalModifierOption> noDualLocalNotLocal, SqlKeyword after, TdKeyword journal)
        {
            return new TdTableAfterJournalOption(noDualLocalNotLocal, after, journal);
        }

        /// <summary>
        /// Here the caller's limit node comes before the DataBlockSize keyword in constructor
        /// order, while TableDataBlockSizeOption below puts the keyword, Assign and literal first.
        /// Only the keyword receives the comments, since the limit is already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableDataBlockSizeLimitOption TableDataBlockSizeLimitOption(TdDataBlockSizeLimit limit, Comments comments = null)
        {
            return CreateTableDataBlockSizeLimitOption(limit, Instance.Keyword(T12Keyword.DataBlockSize, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableDataBlockSizeLimitOption CreateTableDataBlockSizeLimitOption(TdDataBlockSizeLimit limit, TdKeyword dataBlockSize)
        {
            return new TdTableDataBlockSizeLimitOption(limit, dataBlockSize);
        }

        /// <summary>
        /// The DataBlockSize keyword, an Assign operator and the literal are always present. The
        /// size measure is optional and wrapped with Option.New, so TableDataBlockSizeOption(lit)
        /// gives three tokens plus an empty measure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableDataBlockSizeOption TableDataBlockSizeOption(SqlLiteralExpr blockSize, TdDataBlockSizeMeasure sizeMeasure = null, Comments comments = null)
        {
            return CreateTableDataBlockSizeOption(Instance.Keyword(T12Keyword.DataBlockSize, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), blockSize, Option.New(sizeMeasure));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableDataBlockSizeOption CreateTableDataBlockSizeOption(TdKeyword dataBlockSize, SqlOperator assign, SqlLiteralExpr blockSize, Option<TdDataBlockSizeMeasure> sizeMeasure)
        {
            return new TdTableDataBlockSizeOption(dataBlockSize, assign, blockSize, sizeMeasure);
        }

        /// <summary>
        /// FreeSpace, Assign and the literal are always present, and percent decides whether an
        /// ANSI Percent keyword follows. For example, TableFreeSpaceOption(lit, percent: true)
        /// gives FreeSpace, Assign, lit, Percent, while null uses
        /// tableFreeSpaceOptionPercentDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableFreeSpaceOption TableFreeSpaceOption(SqlLiteralExpr integer, bool? percent = null, Comments comments = null)
        {
            return CreateTableFreeSpaceOption(
                Instance.Keyword(T12Keyword.FreeSpace, comments),
                SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments),
                integer,
                (percent ?? tableFreeSpaceOptionPercentDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Percent, comments) : Option<SqlKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdTableFreeSpaceOption CreateTableFreeSpaceOption(TdKeyword freeSpace, SqlOperator assign, SqlLiteralExpr integer, Option<SqlKeyword> percent)
        {
            return new TdTableFreeSpaceOption(freeSpace, assign, integer, percent);
        }

        /// <summary>
        /// With is always first and Isolated and Loading are always built. No (ANSI) and Concurrent
        /// (T12Data) are each added on their own flag, and a null flag uses its own default field.
        /// For example, no: true, concurrent: false gives With, No, Isolated, Loading, plus the
        /// purpose node if one is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableIsolatedLoadingOption TableIsolatedLoadingOption(bool? no = null, bool? concurrent = null, TdIsolatedLoadingPurpose purpose = null, Comments comments = null)
        {
            return CreateTableIsolatedLoadingOption(
                SqlEmit.Instance.Keyword(AnsiKeyword.With, comments),
                (no ?? tableIsolatedLoadingOptionNoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty,
                (concurrent ?? tableIsolatedLoadingOptionConcurrentDefaultValue) ? (Option<TdKeyword>)Instance.Keyword(T12Keyword.Concurrent, comments) : Option<TdKeyword>.Empty,
                Instance.Keyword(T12Keyword.Isolated, comments),
                Instance.Keyword(T12Keyword.Loading, comments),
                Option.New(purpose));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableIsolatedLoadingOption CreateTableIsolatedLoadingOption(SqlKeyword @with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Option<TdIsolatedLoadingPurpose> purpose)
        {
            return new TdTableIsolatedLoadingOption(@with, no, concurrent, isolated, loading, purpose);
        }

        /// <summary>
        /// Builds a modifier node holding only the ANSI No keyword. The Dual helper below does the
        /// same with the T12Data Dual keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableJournalNoModifierOption TableJournalNoModifierOption(Comments comments = null)
        {
            return CreateTableJournalNoModifierOption(SqlEmit.Instance.Keyword(AnsiKeyword.No, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableJournalNoModifierOption CreateTableJournalNoModifierOption(SqlKeyword no)
        {
            return new TdTableJournalNoModifierOption(no);
        }

        [ExcludeFromCodeCoverage]
        public TdTableJournalDualModifierOption TableJournalDualModifierOption(Comments comments = null)
        {
            return CreateTableJournalDualModifierOption(Instance.Keyword(T12Keyword.Dual, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableJournalDualModifierOption CreateTableJournalDualModifierOption(TdKeyword dual)
        {
            return new TdTableJournalDualModifierOption(dual);
        }

        /// <summary>
        /// Local is always built, and not decides whether an ANSI Not keyword goes before it. Null
        /// uses tableJournalLocalOrNotLocalModifierOptionNotDefaultValue, so not: true gives Not,
        /// Local.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableJournalLocalOrNotLocalModifierOption TableJournalLocalOrNotLocalModifierOption(bool? not = null, Comments comments = null)
        {
            return CreateTableJournalLocalOrNotLocalModifierOption(
                (not ?? tableJournalLocalOrNotLocalModifierOptionNotDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments) : Option<SqlKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Local, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableJournalLocalOrNotLocalModifierOption CreateTableJournalLocalOrNotLocalModifierOption(Option<SqlKeyword> not, SqlKeyword local)
        {
            return new TdTableJournalLocalOrNotLocalModifierOption(not, local);
        }

        /// <summary>
        /// Has the same token layout as Journal above, but it takes a TdTableJournalModifierOption
        /// and reads its own default field, tableJournalOptionBeforeDefaultValue. The two defaults
        /// can therefore differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableJournalOption TableJournalOption(TdTableJournalModifierOption noOrDual = null, bool? before = null, Comments comments = null)
        {
            return CreateTableJournalOption(
                Option.New(noOrDual),
                (before ?? tableJournalOptionBeforeDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Before, comments) : Option<SqlKeyword>.Empty,
                Instance.Keyword(T12Keyword.Journal, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableJournalOption CreateTableJournalOption(Option<TdTableJournalModifierOption> noOrDual, Option<SqlKeyword> before, TdKeyword journal)
        {
            return new TdTableJournalOption(noOrDual, before, journal);
        }

        /// <summary>
        /// Has no optional parts: With, Journal, Table, an Assign operator and the name are always
        /// built in that order, and the four tokens share the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableJournalTableOption TableJournalTableOption(SqlName name, Comments comments = null)
        {
            return CreateTableJournalTableOption(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), Instance.Keyword(T12Keyword.Journal, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdTableJournalTableOption CreateTableJournalTableOption(SqlKeyword @with, TdKeyword journal, SqlKeyword table, SqlOperator assign, SqlName name)
        {
            return new TdTableJournalTableOption(@with, journal, table, assign, name);
        }

        /// <summary>
        /// Log is always built, and no decides whether an ANSI No keyword goes before it. Null uses
        /// tableLogOptionNoDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableLogOption TableLogOption(bool? no = null, Comments comments = null)
        {
            return CreateTableLogOption(
                (no ?? tableLogOptionNoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Log, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableLogOption CreateTableLogOption(Option<SqlKeyword> no, SqlKeyword log)
        {
            return new TdTableLogOption(no, log);
        }

        /// <summary>
        /// Only the MergeBlockRatio keyword is always built. The modifier and percentValue are
        /// wrapped with Option.New, and assign and percent each decide their own token. The flags
        /// are read apart from percentValue, so percent: true with no value still adds the Percent
        /// keyword. For example, assign: true, percentValue: 60, percent: true gives
        /// MergeBlockRatio, Assign, 60, Percent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableMergeBlockRatioOption TableMergeBlockRatioOption(TdTableOptionMergeBlockRatioModifier modifier = null, bool? assign = null, SqlLiteralExpr percentValue = null, bool? percent = null, Comments comments = null)
        {
            return CreateTableMergeBlockRatioOption(
                Option.New(modifier),
                Instance.Keyword(T12Keyword.MergeBlockRatio, comments),
                (assign ?? tableMergeBlockRatioOptionAssignDefaultValue) ? (Option<SqlOperator>)SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty,
                Option.New(percentValue),
                (percent ?? tableMergeBlockRatioOptionPercentDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Percent, comments) : Option<SqlKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdTableMergeBlockRatioOption CreateTableMergeBlockRatioOption(Option<TdTableOptionMergeBlockRatioModifier> modifier, TdKeyword mergeBlockRatio, Option<SqlOperator> assign, Option<SqlLiteralExpr> percentValue, Option<SqlKeyword> percent)
        {
            return new TdTableMergeBlockRatioOption(modifier, mergeBlockRatio, assign, percentValue, percent);
        }

        /// <summary>
        /// Builds a modifier node holding only the ANSI No keyword. The Default modifier below does
        /// the same with the ANSI Default keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableOptionNoModifier TableOptionNoModifier(Comments comments = null)
        {
            return CreateTableOptionNoModifier(SqlEmit.Instance.Keyword(AnsiKeyword.No, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableOptionNoModifier CreateTableOptionNoModifier(SqlKeyword no)
        {
            return new TdTableOptionNoModifier(no);
        }

        [ExcludeFromCodeCoverage]
        public TdTableOptionDefaultModifier TableOptionDefaultModifier(Comments comments = null)
        {
            return CreateTableOptionDefaultModifier(SqlEmit.Instance.Keyword(AnsiKeyword.Default, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableOptionDefaultModifier CreateTableOptionDefaultModifier(SqlKeyword @default)
        {
            return new TdTableOptionDefaultModifier(@default);
        }

        /// <summary>
        /// Builds a node holding only the ANSI Queue keyword, tagged with the caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableQueueOption TableQueueOption(Comments comments = null)
        {
            return CreateTableQueueOption(SqlEmit.Instance.Keyword(AnsiKeyword.Queue, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdTableQueueOption CreateTableQueueOption(SqlKeyword queue)
        {
            return new TdTableQueueOption(queue);
        }

        /// <summary>
        /// Wraps the name in Lpar and Rpar punctuators, and both punctuators carry the same
        /// comments. The name is passed on unchanged between them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOrderColumnName OrderColumnName(SqlName orderColumnName, Comments comments = null)
        {
            return CreateOrderColumnName(SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), orderColumnName, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdOrderColumnName CreateOrderColumnName(SqlPunctuator lpar, SqlName orderColumnName, SqlPunctuator rpar)
        {
            return new TdOrderColumnName(lpar, orderColumnName, rpar);
        }

        /// <summary>
        /// Order and By are always built. valuesHash and orderColumnName are each wrapped with
        /// Option.New and nothing compares them, so a caller may pass both, either or neither.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOrdering Ordering(TdValuesHash valuesHash = null, TdOrderColumnName orderColumnName = null, Comments comments = null)
        {
            return CreateOrdering(SqlEmit.Instance.Keyword(AnsiKeyword.Order, comments), SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), Option.New(valuesHash), Option.New(orderColumnName));
        }

        [ExcludeFromCodeCoverage]
        internal TdOrdering CreateOrdering(SqlKeyword order, SqlKeyword by, Option<TdValuesHash> valuesHash, Option<TdOrderColumnName> orderColumnName)
        {
            return new TdOrdering(order, by, valuesHash, orderColumnName);
        }

        /// <summary>
        /// Builds the ANSI Or and Unknown keywords in that order, both carrying the same comments,
        /// and passes them to CreateOrUnknown.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOrUnknown OrUnknown(Comments comments = null)
        {
            return CreateOrUnknown(SqlEmit.Instance.Keyword(AnsiKeyword.Or, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Unknown, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdOrUnknown CreateOrUnknown(SqlKeyword or, SqlKeyword unknown)
        {
            return new TdOrUnknown(or, unknown);
        }

        #endregion
    }
}

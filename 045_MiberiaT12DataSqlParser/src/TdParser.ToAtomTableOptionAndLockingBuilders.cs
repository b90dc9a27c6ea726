/*
 * Turns scanned tokens into AST nodes for the T12Data SQL dialect. Each ToAtom overload wraps one
 * token in a typed keyword or operator atom that carries the token text, an enum kind and metadata
 * filled by CreateAtomMetadata. A null token yields null, so optional grammar words simply drop
 * out. The Create* helpers combine these atoms into larger nodes: isolated loading and other table
 * options, block size measures, precision arguments, type aliases and locking clauses. Where one
 * token position can hold several keywords, the token's kind picks the node variant.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.OptionExt;
using Keyword = Miberia.T12Data.Sql.Ast.Keyword;
using Operator = Miberia.T12Data.Sql.Ast.Operator;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Every word goes through ToAtom, so an optional word that was not written (for example NO
        /// in WITH CONCURRENT ISOLATED LOADING) arrives as a null token and is stored as a null
        /// atom. The purpose is passed in already built, typically by CreateIsolatedPurposeValue.
        /// </summary>
        private TdOption CreateIsolatedLoading(Token with, Token no, Token concurrent, Token isolated, Token loading, TdIsolatedLoadingPurpose isolatedLoadingPurpose)
        {
            return new TdTableIsolatedLoadingOption(
                ToAtom(with, AnsiKeyword.With),
                ToAtom(no, AnsiKeyword.No),
                ToAtom(concurrent, Keyword.Concurrent),
                ToAtom(isolated, Keyword.Isolated),
                ToAtom(loading, Keyword.Loading),
                isolatedLoadingPurpose);
        }

        /// <summary>
        /// The FOR token becomes the shared preposition atom, and the value token's kind selects
        /// which purpose variant wraps it.
        /// </summary>
        private TdIsolatedLoadingPurpose CreateIsolatedPurposeValue(Token f, Token value)
        {
            var _for = ToAtom(f, AnsiKeyword.For);
            // Kinds are compared against the ANSI parser's token constants. For example, a value
            // token of kind _INSERT yields a TdIsolatedLoadingInsert holding an Insert keyword
            // atom.
            var kind = value.kind;
            if (kind == Miberia.AnsiSql.Parser.Tokens._ALL) return new TdIsolatedLoadingPurpose(_for, new TdIsolatedLoadingAll(ToAtom(value, AnsiKeyword.All)));
            if (kind == Miberia.AnsiSql.Parser.Tokens._INSERT) return new TdIsolatedLoadingPurpose(_for, new TdIsolatedLoadingInsert(ToAtom(value, AnsiKeyword.Insert)));
            if (kind == Miberia.AnsiSql.Parser.Tokens._NONE) return new TdIsolatedLoadingPurpose(_for, new TdIsolatedLoadingNone(ToAtom(value, AnsiKeyword.None)));
            // Any kind other than ALL, INSERT or NONE gives null rather than a purpose node, so
            // callers must accept a missing purpose.
            return null;
        }

        /// <summary>
        /// ToCommaSeq merges the select-list expressions with the commas between them, so the comma
        /// tokens survive in the tree. The start options and trailing clauses are only converted to
        /// sequences. The method is virtual so a derived parser can return its own body type.
        /// </summary>
        protected virtual TdSelectBody CreateSelectBody(IList<ISqlSelectBodyStartOption> selectBodyStart, IList<SqlExpr> expr0, IList<Token> commas0, IList<SqlSelectBodyClause> selectBodyClauses)
        {
            return new TdSelectBody(
                selectBodyStart.ToSeq(),
                ToCommaSeq(expr0, commas0),
                selectBodyClauses.ToSeq()
      );
        }

        /// <summary>
        /// The null check lets callers pass optional tokens straight through. The metadata local
        /// starts at default and is filled by CreateAtomMetadata through a ref. The ref result goes
        /// directly into the constructor, and the same pattern repeats in every overload below.
        /// </summary>
        private TdKeyword ToAtom(Token tk, Keyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Same as the keyword overload, but produces an operator atom tagged with a T12Data
        /// Operator kind.
        /// </summary>
        private TdOperator ToAtom(Token tk, Operator kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdOperator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// This and the following protected virtual overloads differ only in the enum that types
        /// the token and the atom class built from it. Overload resolution on the enum argument
        /// chooses the node type, and derived parsers may override any one of them.
        /// </summary>
        protected virtual TdBlockCompressionValueKeyword ToAtom(Token tk, BlockCompressionValue kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdBlockCompressionValueKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdCollationValueKeyword ToAtom(Token tk, CollationValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdCollationValueKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdSessionDebugTypeKeyword ToAtom(Token tk, SessionDebugType kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdSessionDebugTypeKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdCalendarValueKeyword ToAtom(Token tk, CalendarValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdCalendarValueKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdBinaryJsonKeyword ToAtom(Token tk, BinaryJson kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdBinaryJsonKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdXmlOrXmlTypeKeyword ToAtom(Token tk, XmlOrXmlType kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdXmlOrXmlTypeKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdDateformKeyword ToAtom(Token tk, DateformValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdDateformKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdNotationValueKeyword ToAtom(Token tk, NotationValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdNotationValueKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdFunctionActionsKeyword ToAtom(Token tk, FunctionActions kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdFunctionActionsKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdFunctionValuesKeyword ToAtom(Token tk, FunctionValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdFunctionValuesKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdSingleOrMultipleKeyword ToAtom(Token tk, SingleOrMultipleKeyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdSingleOrMultipleKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdLoggingOptionKeyword ToAtom(Token tk, LoggingOptionKeyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdLoggingOptionKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdIOUnitsKeyword ToAtom(Token tk, IOUnitsKeyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdIOUnitsKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdAfterJournalValuesKeyword ToAtom(Token tk, AfterJournalValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdAfterJournalValuesKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdFlushOptionsKeyword ToAtom(Token tk, FlushOptions kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdFlushOptionsKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdSetRoleValuesKeyword ToAtom(Token tk, SetRoleValues kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdSetRoleValuesKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdTriggerExecutionStatusKeyword ToAtom(Token tk, TriggerExecutionStatusKeyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdTriggerExecutionStatusKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdAsOrToKeyword ToAtom(Token tk, AsOrToKeywordEnum kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdAsOrToKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Returns a TdTimeZoneKeywordEnum node for a TimeZoneKeyword kind; the node and enum names
        /// are the reverse of the pattern used by the other overloads.
        /// </summary>
        protected virtual TdTimeZoneKeywordEnum ToAtom(Token tk, TimeZoneKeyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdTimeZoneKeywordEnum(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual TdCharacterSetKeyword ToAtom(Token tk, CharacterSetKeyword kind)
        {
            if (tk == null) return null;
            AtomMetadata metadata = default;
            return new TdCharacterSetKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Builds the NO prefix that can precede MERGEBLOCKRATIO; the DEFAULT prefix below is its
        /// only sibling.
        /// </summary>
        private TdTableOptionMergeBlockRatioModifier CreateNoTableOptionModifier(Token tk) =>
    new TdTableOptionNoModifier(ToAtom(tk, AnsiKeyword.No));

        private TdTableOptionMergeBlockRatioModifier CreateDefaultTableOptionModifier(Token tk) =>
        new TdTableOptionDefaultModifier(ToAtom(tk, AnsiKeyword.Default));

        /// <summary>
        /// The '=' token is tagged as AnsiOperator.Assign here, whereas the data block size and
        /// free space builders tag it as Equal. When no percent value was parsed, Option.Empty
        /// stands in its place. Otherwise the token is typed by ToLiteral and wrapped as a literal
        /// expression.
        /// </summary>
        private TdTableOption TableMergeBlockRatioOption(TdTableOptionMergeBlockRatioModifier tableOptionMergeBlockRatioModifier, Token mergeBlockRatio, Token equal, Token percentValue, Token percent) =>
        new TdTableMergeBlockRatioOption(
            tableOptionMergeBlockRatioModifier,
            ToAtom(mergeBlockRatio, Keyword.MergeBlockRatio),
            ToAtom(equal, AnsiOperator.Assign),
            percentValue == null ? Option.Empty : CreateLiteralExpression(ToAtom(percentValue, ToLiteral(percentValue))),
            ToAtom(percent, AnsiKeyword.Percent));

        /// <summary>
        /// The size token becomes a literal expression through ToLiteral, and the unit node usually
        /// comes from CreateDataBlockSizeMeasure, which may be null when no unit was written.
        /// </summary>
        private TdTableDataBlockSizeOption CreateTableDataBlockSizeOption(Token db, Token eq, Token intgr, TdDataBlockSizeMeasure msr) =>
            new TdTableDataBlockSizeOption(
            ToAtom(db, Keyword.DataBlockSize),
            ToAtom(eq, AnsiOperator.Equal),
            CreateLiteralExpression(ToAtom(intgr, ToLiteral(intgr))),
            msr
            );

        /// <summary>
        /// The DATABLOCKSIZE atom is built once and shared by all three outcomes.
        /// </summary>
        private TdTableDataBlockSizeLimitOption CreateTableDataBlockSizeLimitOption(Token token, Token datablocksize)
        {
            var dbs = ToAtom(datablocksize, Keyword.DataBlockSize);
            // MAXIMUM and MINIMUM are matched by kind. Any other token falls through to the
            // Default variant, so an unexpected kind is still labelled as DEFAULT rather than
            // rejected.
            if (token.kind == Tokens._MAXIMUM) return new TdTableDataBlockSizeLimitOption(new TdDataBlockSizeLimitMaximum(ToAtom(token, Keyword.Maximum)), dbs);
            if (token.kind == Tokens._MINIMUM) return new TdTableDataBlockSizeLimitOption(new TdDataBlockSizeLimitMinimum(ToAtom(token, Keyword.Minimum)), dbs);
            return new TdTableDataBlockSizeLimitOption(new TdDataBlockSizeLimitDefault(ToAtom(token, AnsiKeyword.Default)), dbs);
        }

        /// <summary>
        /// Same shape as the data block size option, with a trailing PERCENT keyword atom in place
        /// of a unit node.
        /// </summary>
        private TdTableFreeSpaceOption CreateTableFreeSpaceOption(Token fs, Token eq, Token intgr, Token prcnt) =>
            new TdTableFreeSpaceOption(
            ToAtom(fs, Keyword.FreeSpace),
            ToAtom(eq, AnsiOperator.Equal),
            CreateLiteralExpression(ToAtom(intgr, ToLiteral(intgr))),
            ToAtom(prcnt, AnsiKeyword.Percent));

        /// <summary>
        /// The first non-null token wins, checked in the order bytes, KBYTES, kilobytes. If all
        /// three are null, no measure is produced.
        /// </summary>
        private TdDataBlockSizeMeasure CreateDataBlockSizeMeasure(Token b, Token kb, Token kilob)
        {
            if (b is not null) return new TdDataBlockSizeBytes(ToAtom(b, Keyword.Bytes));
            if (kb is not null) return new TdDataBlockSizeKBytes(ToAtom(kb, Keyword.KBytes));
            if (kilob is not null) return new TdDataBlockSizeKilobytes(ToAtom(kilob, Keyword.Bytes));
            return null;
        }

        /// <summary>
        /// Only a '*' token (_TIMES) is recognised; it becomes an undefined-size precision holding
        /// a Multiply operator atom. Any other kind returns null so the caller can handle it
        /// another way. tk must not be null, because its kind is read directly.
        /// </summary>
        protected virtual SqlDataTypeSizeArgument ConvertFromTokenToTdPrecision(Token tk, Token minusToken = null)
        {
            if (tk.kind == Miberia.AnsiSql.Parser.Tokens._TIMES)
            {
                var nl = ToAtom(tk, AnsiOperator.Multiply);
                return new TdPrecisionIntegerUndefined(nl);
            }
            return null;
        }

        /// <summary>
        /// Wraps an already parsed expression that is not a numeric literal so it can stand as a
        /// size argument.
        /// </summary>
        protected virtual SqlDataTypeSizeArgument CreatePrecisionNonNumericLiteral(SqlExpr value)
        {
            return new TdPrecisionNonNumericLiteral(value);
        }

        /// <summary>
        /// The mapper looks the token up among the TdTypeAlias values. A default result means no
        /// dialect-specific alias matched, and the ANSI base mapping is used instead.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            var keyword = mapper.GetKeyword<TdTypeAlias>(tk, nameof(TdTypeAlias));
            if (keyword == default) return base.ToSqlTypeAlias(tk);
            AtomMetadata metadata = default;
            return new TdTypeAliasKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// The locking config builders each keep the introducing keyword (ROW, DATABASE, TABLE,
        /// VIEW) as an atom beside the object name. The simple form has no keyword and stores only
        /// the name.
        /// </summary>
        private TdLockingRowConfig CreateTdLockingRowConfig(Token rw) => new(ToAtom(rw, AnsiKeyword.Row));
        private TdLockingDbConfig CreateTdLockingDbConfig(Token db, SqlName dbname) => new(ToAtom(db, AnsiKeyword.Database), dbname);
        private TdLockingSimpleConfig CreateTdLockingSimpleConfig(SqlName name) => new(name);
        private TdLockingTableConfig CreateTdLockingTableConfig(Token tb, SqlName tn) => new(ToAtom(tb, AnsiKeyword.Table), tn);
        private TdLockingViewConfig CreateTdLockingViewConfig(Token view, SqlName identifier) => new(ToAtom(view, AnsiKeyword.View), identifier);
        /// <summary>
        /// FOR and IN get separate preposition node types, so the tree records which word the
        /// locking clause used.
        /// </summary>
        private TdLockingForPreposition CreateLockingForPreposition(Token t) => new(ToAtom(t, AnsiKeyword.For));
        private TdLockingInPreposition CreateLockingInPreposition(Token t) => new(ToAtom(t, AnsiKeyword.In));
        private TdLockingAccessType CreateTdLockingAccessType(Token token) => new(ToAtom(token, AnsiKeyword.Access));
        /// <summary>
        /// EXCLUSIVE and EXCL produce distinct node types even though they appear as alternatives
        /// here, which keeps the spelling the source used.
        /// </summary>
        private TdLockingExclusiveType CreateTdLockingExclusiveType(Token token) => new(ToAtom(token, Keyword.Exclusive));
        private TdLockingExclType CreateTdLockingExclType(Token token) => new(ToAtom(token, Keyword.Excl));
        private TdLockingShareType CreateTdLockingShareType(Token token) => new(ToAtom(token, Keyword.Share));
        /// <summary>
        /// The override token is optional; when it is absent, ToAtom returns null and the read type
        /// holds no OVERRIDE atom.
        /// </summary>
        private TdLockingReadType CreateTdLockingReadType(Token read, Token overrideToken) => new(ToAtom(read, Keyword.Read), ToAtom(overrideToken, Keyword.Override));
        private TdLockingWriteType CreateTdLockingWriteType(Token token) => new(ToAtom(token, Keyword.Write));
        /// <summary>
        /// LOAD COMMITTED is kept as two atoms, with COMMITTED tagged as an ANSI keyword and LOAD
        /// as a T12Data keyword.
        /// </summary>
        private TdLockingLoadCommittedType CreateTdLockingLoadCommittedType(Token load, Token committed) => new(ToAtom(load, Keyword.Load), ToAtom(committed, AnsiKeyword.Committed));
        /// <summary>
        /// The parsed locking clauses are converted to a sequence in their original order and
        /// stored together with the statement that follows them.
        /// </summary>
        private TdLockingTransaction CreateLockingTransaction(IList<TdLocking> lk, ISqlStatement st) => new(lk.ToSeq(), st);
    }
}

/*
 * Models a LIKE clause naming a source table inside a table definition, as an immutable node made
 * of a keyword, the source table name and a sequence of options. The node also serves as a table
 * element, a table reference and a lineage relation of kind Like. Its constructors reject null
 * members. Its serializer writes and reads Like, SourceTable and the options in one fixed order.
 * Its Builder either copies an origin or asks SqlEmit for a new clause. SqlTableLikeClauseOption
 * is the abstract base for the options: it holds the including-or-excluding keyword and leaves
 * copying to subclasses.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {

    /// <summary>
    /// The attributes attach a grammar label and a category. The three fields are assigned only by
    /// the member constructors and remain null on error nodes.
    /// </summary>
    [GrammarElement("LIKE TABLE")]
    [Category("DDL Content")]
    public class SqlTableLikeClause : SqlCompound, ISqlTableElement, ISqlTableContentsSource, ISqlTableCreationAlternative, ISqlTableReference, IScriptLineageRelation {
        #region Node members definitions

        public readonly SqlKeyword Like;
        public readonly SqlName SourceTable;
        public readonly Sequence<SqlTableLikeClauseOption> LikeClauseOptions;

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs in the initializer argument, so a null member throws before any
        /// field is assigned. When it returns, the result is always true, so like is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableLikeClause(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions)
            : this(MemberValidation(like, sourceTable, likeClauseOptions) ? like : null, sourceTable, likeClauseOptions, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions) {
            string argName = null;
            if (like == null) {
                argName = "Like";
            }
 else if (sourceTable == null) {
                argName = "SourceTable";
            }
 else if (likeClauseOptions == null) {
                argName = "LikeClauseOptions";
            }
            if (argName != null) {
                throw new ArgumentNullException(argName, "SqlTableLikeClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns members without checks. The int parameter only selects this overload and is
        /// never read; the serializer's CreateObject calls this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClause(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions, int __filler)
            : base(0) {
            this.Like = like;
            this.SourceTable = sourceTable;
            this.LikeClauseOptions = likeClauseOptions;
        }

        #endregion

        #region Production constructors

        /// <summary>
        /// Validates the same way as the plain constructor, then records the location through the
        /// base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableLikeClause(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(like, sourceTable, likeClauseOptions) ? like : null, sourceTable, likeClauseOptions) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClause(ref LocationInfo locationInfo, SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions)
            : base(ref locationInfo, false) {
            this.Like = like;
            this.SourceTable = sourceTable;
            this.LikeClauseOptions = likeClauseOptions;
        }

        #endregion

        #region Error constructors

        /// <summary>
        /// These error-node constructors leave Like, SourceTable and LikeClauseOptions null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableLikeClause(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableLikeClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClause(PlainAtom node)
            : base(node) { }

        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TableLikeClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Like);
                case 1: return slot.Fill(this.SourceTable);
                case 2: return this.LikeClauseOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Node Factory

        /// <summary>
        /// Creates a single NodeFactory on first access and caches it; the factory produces error
        /// nodes and Builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableLikeClause, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        public const string NodeName = "TableLikeClause";
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableLikeClause, Builder> {
            protected override SqlTableLikeClause CreateErrorNode(ref LocationInfo location) {
                return new SqlTableLikeClause(ref location);
            }

            protected override SqlTableLikeClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlTableLikeClause(text);
            }

            public override Builder CreateBuilder(SqlTableLikeClause node) {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public SqlTableLikeClause Copy(SqlName sourceTable = null, Sequence<SqlTableLikeClauseOption> likeClauseOptions = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlTableLikeClause copy = SqlEmit.Instance.CreateTableLikeClause(this.Like, sourceTable ?? this.SourceTable, likeClauseOptions ?? this.LikeClauseOptions);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateTableLikeClause(ctx.Apply<SqlKeyword>(this.Like), ctx.Apply<SqlName>(this.SourceTable), ctx.Apply<SqlTableLikeClauseOption>(this.LikeClauseOptions));
        }

        #endregion
        #region Serialization

        /// <summary>
        /// Serializes and de-serializes instances of this type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlTableLikeClause> {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the members of <paramref name="node"/>
            /// </summary>
            protected override void WriteChildren(SqlTableLikeClause node, SerializerContext ctx) {
                ctx.Write<SqlKeyword>(node.Like);
                ctx.Write<SqlName>(node.SourceTable);
                node.LikeClauseOptions.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members and creates a new object of <see cref="SqlTableLikeClause"/>
            /// </summary>
            protected override SqlTableLikeClause CreateObject(SerializerContext ctx) {
                // Reads Like, then SourceTable, then the options, matching WriteChildren's order.
                // It bypasses validation through the four-argument constructor.
                var res = new SqlTableLikeClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<SqlTableLikeClauseOption>.Read(ctx), 0);
                return res;
            }
        }
        private const long uniqueKey = 639276723485419096L;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableLikeClause> {
            /// <summary>
            /// With an origin, the builder starts from the origin's source table and options. The
            /// Like keyword cannot be edited here.
            /// </summary>
            public Builder(SqlTableLikeClause origin = null)
                : base(origin) {
                if (origin != null) {
                    this.sourceTable.Value = origin.SourceTable;
                    this.likeClauseOptions = origin.LikeClauseOptions;
                }
            }

            public override int TypeId => SqlConstants.TableLikeClause;

            /// <summary>
            /// A Member wrapper for the source table: SetValue, SetBuilder and GetBuilder all act
            /// on this one slot, and BuildImpl reads it through GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlName> sourceTable;

            public SqlName SourceTable {
                get {
                    return this.sourceTable.Value;
                }
                set {
                    // Throws ArgumentNullException on null, so the source table can be replaced
                    // through this property but never cleared.
                    this.sourceTable.SetValue(value ?? throw new ArgumentNullException("value", "SourceTable value can't be null."), this);
                }
            }
            public TBuilder GetSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName {
                return this.GetBuilder(factory, ref this.sourceTable);
            }
            public void SetSourceTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.sourceTable.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy bound by reference to the sourceTable field, so writes through it
            /// reach this builder's member rather than a copy.
            /// </summary>
            public MemberProxy<SqlName> GetSourceTableSlot() {
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.sourceTable);
            }

            private Sequence<SqlTableLikeClauseOption> likeClauseOptions;
            private SequenceBuilder<SqlTableLikeClauseOption> likeClauseOptionsBuilder;

            /// <summary>
            /// Created on demand from the current options; BuildImpl uses its result whenever it
            /// exists.
            /// </summary>
            public SequenceBuilder<SqlTableLikeClauseOption> LikeClauseOptionsBuilder => likeClauseOptionsBuilder ?? (likeClauseOptionsBuilder = this.CreateSequenceBuilder(this.likeClauseOptions));
            public Sequence<SqlTableLikeClauseOption> LikeClauseOptions {
                get {
                    return likeClauseOptions;
                }
                // Setting the sequence marks the builder modified and discards the sequence
                // builder, so earlier edits made through it no longer apply.
                set {
                    this.likeClauseOptions = value;
                    this.SetModified();
                    likeClauseOptionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's Like keyword; if GetValue yields null, Copy
            /// also keeps the origin's source table. Without an origin, SqlEmit builds a new clause
            /// with the builder's comments, and an ArgumentNullException for a missing member is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlTableLikeClause BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.sourceTable.GetValue(), this.likeClauseOptionsBuilder?.Build() ?? likeClauseOptions, this.CopyTrackerToken);
                }

                try {
                    var res = SqlEmit.Instance.TableLikeClause(this.sourceTable.GetValue(), this.likeClauseOptionsBuilder?.Build() ?? likeClauseOptions, this.Comments);
                    return res;
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        public RelationKind RelationKind => RelationKind.Like;

        /// <summary>
        /// GetSourceTable and GetName both return SourceTable, one typed as SqlName and the other
        /// as ISqlName.
        /// </summary>
        public SqlName GetSourceTable() {
            return this.SourceTable;
        }

        public ISqlName GetName() {
            return this.SourceTable;
        }

        /// <summary>
        /// The clause has no alias member, so this always returns null.
        /// </summary>
        public ISqlName GetTableAlias() {
            return null;
        }
    }

    /// <summary>
    /// Subclasses add their own members and must implement CopyTableLikeClauseOption, to which Copy
    /// delegates.
    /// </summary>
    public abstract class SqlTableLikeClauseOption : SqlCompound {
        #region Node members definitions

        /// <summary>
        /// Unlike the members of the clause above, no constructor here checks this keyword for
        /// null, and the error constructors leave it null.
        /// </summary>
        public readonly SqlIncludingOrExcludingKeyword Keyword;

        public const string NodeName = "TableLikeClauseOption";

        #endregion

        #region Constructors

        /// <summary>
        /// Assigns the keyword without checks; the int parameter only distinguishes the overload
        /// and is never read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClauseOption(SqlIncludingOrExcludingKeyword keyword, int __filler)
            : base(0) {
            this.Keyword = keyword;
        }

        #endregion

        #region Production constructors

        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClauseOption(ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword)
            : base(ref locationInfo, false) {
            this.Keyword = keyword;
        }

        #endregion

        #region Error constructors

        /// <summary>
        /// Error constructors for subclasses; Keyword is not assigned here and stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClauseOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClauseOption(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClauseOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableLikeClauseOption(PlainAtom node)
            : base(node) { }

        #endregion
        #region Copy

        /// <summary>
        /// Represents a copy (deep clone) operation.
        /// </summary>
        /// <param name="keyword">Use this parameter to overwrite this.Keyword</param>
        /// <param name="trackerTokenSource">Use this parameter to receive a reference to all the copied nodes in the operation.</param>
        /// <returns>Returns a deep clone of <see cref="SqlTableLikeClauseOption"/>.</returns>
        [ExcludeFromCodeCoverage]
        public SqlTableLikeClauseOption Copy(SqlIncludingOrExcludingKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Dispatches to the subclass override, so the subclass decides the concrete type of
            // the copy.
            return this.CopyTableLikeClauseOption(keyword, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract SqlTableLikeClauseOption CopyTableLikeClauseOption(SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource);
        #endregion
    }
}

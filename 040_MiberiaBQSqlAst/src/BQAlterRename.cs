/*
 * Defines the BigQuery form of an ALTER ... RENAME syntax node. It extends the ANSI rename node
 * with an optional IfExists member, which sits between Column and SourceColumnName in slot,
 * serialization and copy order. Nodes are built in four ways: through validating constructors,
 * through the nested Builder (which rebuilds through BQEmit or Copy), by the Serializer reading
 * the six children back in write order, or as error nodes from the factory. Every instance
 * constructor reads InitToken, so BQLanguageServices is initialized before any node exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
    public class BQAlterRename : SqlAlterRename
    {
        /// <summary>
        /// Optional BigQuery-only member, stored here rather than in the base class; an empty
        /// Option means the clause is absent.
        /// </summary>
        [After("Column")]
        public readonly Option<SqlIfNotExists> IfExists;
        #region Constant

        public new const string NodeName = "AlterRename";
        #endregion

        /// <summary>
        /// Copied from BQLanguageServices in the static constructor; reading that static field
        /// triggers BQLanguageServices' type initialization.
        /// </summary>
        static readonly Nil InitToken;

        #region Constructors

        static BQAlterRename()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating entry point: MemberValidation either throws or returns true, so rename always
        /// passes through unchanged. The trailing 0 selects the non-validating protected overload
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterRename(
            SqlKeyword rename,
            Option<SqlAlterRenameElementKeyword> column,
            Option<SqlIfNotExists> ifExists,
            Option<SqlName> sourceColumnName,
            SqlKeyword to,
            Sequence<SqlName, SqlComma> targetColumnName)
            : this(
                MemberValidation(rename, to, targetColumnName) ? rename : null,
                column,
                ifExists,
                sourceColumnName,
                to,
                targetColumnName,
                0
            )
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword rename, SqlKeyword to, Sequence<SqlName, SqlComma> targetColumnName)
        {
            // Members are checked in the order Rename, To, TargetColumnName, and only the first
            // null one is named. For example, a null rename and a null to report only Rename.
            var paramName =
                rename == null ? nameof(Rename)
                : to == null ? nameof(To)
                : targetColumnName == null ? nameof(TargetColumnName)
                : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "BQAlterRename must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one with the same
        /// member list. The Serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterRename(
            SqlKeyword rename,
            Option<SqlAlterRenameElementKeyword> column,
            Option<SqlIfNotExists> ifExists,
            Option<SqlName> sourceColumnName,
            SqlKeyword to,
            Sequence<SqlName, SqlComma> targetColumnName,
            int _filler)
            : base(rename, column, sourceColumnName, to, targetColumnName, 0)
        {
            _ = InitToken;
            IfExists = ifExists;
        }

        /// <summary>
        /// Same check as the first internal constructor, but it also records source location
        /// through the ref LocationInfo overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterRename(
            SqlKeyword rename,
            Option<SqlAlterRenameElementKeyword> column,
            Option<SqlIfNotExists> ifExists,
            Option<SqlName> sourceColumnName,
            SqlKeyword to,
            Sequence<SqlName, SqlComma> targetColumnName,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(rename, to, targetColumnName) ? rename : null,
                column,
                ifExists,
                sourceColumnName,
                to,
                targetColumnName)
        {}

        [ExcludeFromCodeCoverage]
        protected BQAlterRename(
            ref LocationInfo locationInfo,
            SqlKeyword rename,
            Option<SqlAlterRenameElementKeyword> column,
            Option<SqlIfNotExists> ifExists,
            Option<SqlName> sourceColumnName,
            SqlKeyword to,
            Sequence<SqlName, SqlComma> targetColumnName)
            : base(ref locationInfo, rename, column, sourceColumnName, to, targetColumnName)
        {
            _ = InitToken;
            IfExists = ifExists;
        }

        /// <summary>
        /// Error-node constructor; isError is passed to the base unchanged, and IfExists stays at
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterRename(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQAlterRename(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only constructor, always built as an error node (isError is true).
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterRename(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQAlterRename(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region AST node

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return BQConstants.AlterRename; } }

        /// <summary>
        /// Slot order is Rename, Column, IfExists, SourceColumnName, To, TargetColumnName. Index 2
        /// is the extra BigQuery member, so the base members after Column shift up by one. Any
        /// index outside 0..5 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Rename);
                case 1: return Column.Fill(ref slot);
                case 2: return IfExists.Fill(ref slot);
                case 3: return SourceColumnName.Fill(ref slot);
                case 4: return slot.Fill(To);
                case 5: return TargetColumnName.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
        #endregion

        #region Factories

        /// <summary>
        /// Created on the first read of Factory and cached here afterwards.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<BQAlterRename, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies the two error-node shapes (by location or by raw text) and wraps existing nodes
        /// in a Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQAlterRename, Builder>
        {

            protected override BQAlterRename CreateErrorNode(ref LocationInfo location)
            {
                return new BQAlterRename(ref location);
            }

            protected override BQAlterRename CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQAlterRename(text);
            }

            public override Builder CreateBuilder(BQAlterRename node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The nullable Option parameters tell "not given" (null) apart from "given as empty". For
        /// example, passing an empty Option for ifExists removes the clause, while omitting it
        /// keeps this node's IfExists. Rename and To always come from this node. A null
        /// targetColumnName keeps the current list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new BQAlterRename Copy(
            Option<SqlAlterRenameElementKeyword>? column = null,
            Option<SqlIfNotExists>? ifExists = null,
            Option<SqlName>? sourceColumnName = null,
            Sequence<SqlName, SqlComma> targetColumnName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = BQEmit.Instance.CreateAlterRename(
                this.Rename,
                column.HasValue ? column.Value : this.Column,
                ifExists.HasValue ? ifExists.Value : this.IfExists,
                sourceColumnName.HasValue ? sourceColumnName.Value : this.SourceColumnName,
                this.To,
                targetColumnName ?? this.TargetColumnName);
            // Links the new node to this one through the optional tracker token source before it
            // is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes all six members, including the Rename and To keywords, through the replacer
        /// context and rebuilds the node through BQEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateAlterRename(
                ctx.Apply(this.Rename),
                ctx.Apply(this.Column),
                ctx.Apply(this.IfExists),
                ctx.Apply(this.SourceColumnName),
                ctx.Apply(this.To),
                ctx.Apply(this.TargetColumnName));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported so it can be discovered as an ISerializerDelegate; Key ties serialized data to
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAlterRename>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly, because children
            /// are read back by position.
            /// </summary>
            protected override void WriteChildren(BQAlterRename node, SerializerContext ctx)
            {
                ctx.Write(node.Rename);
                node.Column.Serialize(ctx);
                node.IfExists.Serialize(ctx);
                node.SourceColumnName.Serialize(ctx);
                ctx.Write(node.To);
                node.TargetColumnName.Serialize(ctx);
            }

            /// <summary>
            /// Reads through the protected constructor with the 0 filler, so no null check runs on
            /// deserialized keywords.
            /// </summary>
            protected override BQAlterRename CreateObject(SerializerContext ctx)
            {
                return new BQAlterRename(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlAlterRenameElementKeyword>.Read(ctx),
                    Option<SqlIfNotExists>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Identifies this node type's serialized form through Serializer.Key; changing it would
        /// break reading data written with the old key.
        /// </summary>
        const long uniqueKey = 639276723729959975L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<BQAlterRename>
        {
            /// <summary>
            /// Column is held as a plain node, while IfExists and SourceColumnName use Member,
            /// which can hold either a value or a nested builder.
            /// </summary>
            SqlAlterRenameElementKeyword column;
            Member<SqlIfNotExists> ifExists;
            Member<SqlName> sourceColumnName;
            Sequence<SqlName, SqlComma> targetColumnName;
            /// <summary>
            /// Created lazily from targetColumnName by TargetColumnNameBuilder, and thrown away
            /// when TargetColumnName is assigned.
            /// </summary>
            SequenceBuilder<SqlName, SqlComma> targetColumnNameBuilder;

            /// <summary>
            /// Loads the origin's members so that BuildImpl can copy from it. Empty Options leave
            /// the matching fields at their defaults.
            /// </summary>
            public Builder(BQAlterRename origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Column.HasValue)
                        this.column = origin.Column.Value;
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    if (origin.SourceColumnName.HasValue)
                        this.sourceColumnName.Value = origin.SourceColumnName.Value;
                    this.targetColumnName = origin.TargetColumnName;
                }
            }

            public override int TypeId { get { return BQConstants.AlterRename; } }

            public SqlAlterRenameElementKeyword Column
            {
                get { return this.column; }
                set { this.column = value; SetModified(); }
            }

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for IfExists; at build time, when one is present, its
                // result takes precedence over the stored value.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // Exposes the ifExists field through a ref-returning accessor, so the proxy reads
                // and writes the builder's own storage.
                return CreateMemberProxy(this, m => ref m.ifExists);
            }
            public SqlName SourceColumnName
            {
                get { return this.sourceColumnName.Value; }
                set { this.sourceColumnName.SetValue(value, this); }
            }

            public TBuilder GetSourceColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.sourceColumnName);
            }

            public void SetSourceColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.sourceColumnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSourceColumnNameSlot()
            {
                return CreateMemberProxy(this, m => ref m.sourceColumnName);
            }
            public SequenceBuilder<SqlName, SqlComma> TargetColumnNameBuilder { get { return this.targetColumnNameBuilder ?? (this.targetColumnNameBuilder = CreateSequenceBuilder(this.targetColumnName)); } }

            public Sequence<SqlName, SqlComma> TargetColumnName
            {
                get { return this.targetColumnName; }
                // Resetting the builder makes the assigned sequence the one that gets built.
                // Without the reset, an earlier TargetColumnNameBuilder would override it.
                set { this.targetColumnName = value; SetModified(); this.targetColumnNameBuilder = null; }
            }

            /// <summary>
            /// With an origin, the node is produced by Copy, which keeps the origin's Rename and To
            /// keywords. Without one, BQEmit.AlterRename receives only the column, the two optional
            /// members, the target list and Comments. In both paths a nested builder's output wins
            /// over a stored value.
            /// </summary>
            protected override BQAlterRename BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        column: this.column,
                        ifExists: Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                        sourceColumnName: Option.New(this.sourceColumnName.Builder?.Build() ?? this.sourceColumnName.Value),
                        targetColumnName: this.targetColumnNameBuilder?.Build() ?? this.targetColumnName,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.AlterRename(
                        this.column,
                        this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                        this.sourceColumnName.Builder?.Build() ?? this.sourceColumnName.Value,
                        this.targetColumnNameBuilder?.Build() ?? this.targetColumnName,
                        this.Comments
                    );
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion
    }
}

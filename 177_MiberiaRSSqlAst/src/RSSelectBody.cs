/*
 * An immutable syntax node for a SELECT body that adds an optional top clause ahead of the start
 * options, columns and clause list inherited from SqlSelectBody. Nodes are made through
 * constructors that null-check the three sequence members, through Copy and Replace (both go
 * through RSEmit.Instance), or through the nested Builder, which keeps an editable value or
 * sub-builder per member and produces a node in BuildImpl. GetSlot exposes the four children by
 * index in a fixed order, and the Serializer writes and reads them in that same order. The
 * NodeFactory, created lazily by the static Factory property, supplies error nodes and builders.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSSelectBody : SqlSelectBody
    {
        [FirstAttribute]
        public readonly Option<RSTopClause> TopClause;

        public const string NodeName = "SelectBody";
        /// <summary>
        /// Set once by the static constructor from RSLanguageServices.InitToken, so reading it
        /// forces RSLanguageServices to be initialized before any node of this type is constructed.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static RSSelectBody.NodeFactory factory;
        /// <summary>
        /// Reported as Serializer.Key, so it identifies this node kind to the serialization layer.
        /// </summary>
        const long uniqueKey = 639276723833005885L;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
        {
            // Reports only the first null member, checked in the order StartOptions, Columns,
            // SelectBodyClauses; for example, if both columns and selectBodyClauses are null the
            // exception names "Columns". The top clause is not checked because Option<RSTopClause>
            // is a value type (Copy takes it as a nullable).
            string str = (startOptions == null) ? "StartOptions" : (columns == null ? "Columns" : (selectBodyClauses == null) ? "SelectBodyClauses" : null);
            if (str != null)
                throw new System.ArgumentNullException(str, "RSSelectBody must not contain null members.");
            // Returns true only so that it can sit inside a constructor-chain expression; a
            // failure throws instead of returning false.
            return true;
        }

        /// <summary>
        /// The ternary runs the null checks before chaining, and the default branch is never
        /// reached because MemberValidation throws rather than returning false. The trailing 0
        /// selects the overload that has no location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSelectBody(Option<RSTopClause> topClause, Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses) : this(MemberValidation(startOptions, columns, selectBodyClauses) ? topClause : default, startOptions, columns, selectBodyClauses, 0) { }

        /// <summary>
        /// Same validation as above, but chains to the overload that records source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSelectBody(Option<RSTopClause> topClause, Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startOptions, columns, selectBodyClauses) ? topClause : default, startOptions, columns, selectBodyClauses) { }

        /// <summary>
        /// __filler only separates this signature from the validating internal constructor and its
        /// value is ignored. This constructor skips MemberValidation, and the Serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSelectBody(
          Option<RSTopClause> topClause,
          Sequence<ISqlSelectBodyStartOption> startOptions,
          Sequence<SqlExpr, SqlComma> columns,
          Sequence<SqlSelectBodyClause> selectBodyClauses,
          int __filler)
          : base(startOptions, columns, selectBodyClauses, 0)
        {
            Nil initToken = RSSelectBody.InitToken;
            this.TopClause = topClause;
        }

        [ExcludeFromCodeCoverage]
        protected RSSelectBody(
          ref LocationInfo locationInfo,
          Option<RSTopClause> topClause,
          Sequence<ISqlSelectBodyStartOption> startOptions,
          Sequence<SqlExpr, SqlComma> columns,
          Sequence<SqlSelectBodyClause> selectBodyClauses)
          : base(ref locationInfo, startOptions, columns, selectBodyClauses)
        {
            Nil initToken = RSSelectBody.InitToken;
            this.TopClause = topClause;
        }

        /// <summary>
        /// Error-node constructor: TopClause keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSelectBody(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            Nil initToken = RSSelectBody.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSSelectBody(Sequence<PlainAtom> text)
          : base(text)
        {
            Nil initToken = RSSelectBody.InitToken;
        }

        /// <summary>
        /// Passes isError as true, so every node made here is an error node; NodeFactory uses it
        /// for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSSelectBody(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            Nil initToken = RSSelectBody.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSSelectBody(PlainAtom node)
          : base(node)
        {
            Nil initToken = RSSelectBody.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.SelectBody;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the top clause and indexes 1 to 3 are the inherited members, so SlotCount
            // must stay one past the highest index.
            switch (index)
            {
                case 0:
                    return this.TopClause.Fill(ref slot);
                case 1:
                    return this.StartOptions.Fill(ref slot);
                case 2:
                    return this.Columns.Fill(ref slot);
                case 3:
                    return this.SelectBodyClauses.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<RSSelectBody, RSSelectBody.Builder> Factory => RSSelectBody.factory ?? (RSSelectBody.factory = new RSSelectBody.NodeFactory());

        [ExcludeFromCodeCoverage]
        public RSSelectBody Copy(
          Option<RSTopClause>? topClause = null,
          Sequence<ISqlSelectBodyStartOption> startOptions = null,
          Sequence<SqlExpr, SqlComma> columns = null,
          Sequence<SqlSelectBodyClause> selectBodyClauses = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. Because topClause is a nullable Option,
            // omitting it keeps this.TopClause, while passing an Option with no value gives a copy
            // without a top clause. Sequences cannot be cleared this way, since null means "keep".
            RSSelectBody rsSelectBody = RSEmit.Instance.CreateSelectBody(topClause.HasValue ? topClause.Value : this.TopClause, startOptions ?? this.StartOptions, columns ?? this.Columns, selectBodyClauses ?? this.SelectBodyClauses);
            // Copy tracking runs only after the new node exists.
            this.TrackCopy(rsSelectBody, trackerTokenSource);
            return rsSelectBody;
        }

        /// <summary>
        /// Applies the replacer to each member in slot order and always builds a fresh node, even
        /// if nothing changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => RSEmit.Instance.CreateSelectBody(ctx.Apply<RSTopClause>(this.TopClause), ctx.Apply<ISqlSelectBodyStartOption>(this.StartOptions), ctx.Apply<SqlExpr, SqlComma>(this.Columns), ctx.Apply<SqlSelectBodyClause>(this.SelectBodyClauses));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => RSLanguageServices.Instance;

        static RSSelectBody() => RSSelectBody.InitToken = RSLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSSelectBody, RSSelectBody.Builder>
        {
            /// <summary>
            /// Error nodes from the factory are created through the isError constructor.
            /// </summary>
            protected override RSSelectBody CreateErrorNode(ref LocationInfo location) => new RSSelectBody(ref location);

            protected override RSSelectBody CreateErrorNode(Sequence<PlainAtom> text) => new RSSelectBody(text);

            public override RSSelectBody.Builder CreateBuilder(RSSelectBody node) => new RSSelectBody.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSSelectBody>
        {
            /// <summary>
            /// Must stay fixed for data written earlier to be matched to this serializer.
            /// </summary>
            public override long Key => RSSelectBody.uniqueKey;

            protected override void WriteChildren(RSSelectBody node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, or members would
                // be read into the wrong places.
                node.TopClause.Serialize(ctx);
                node.StartOptions.Serialize<ISqlSelectBodyStartOption>(ctx);
                node.Columns.Serialize<SqlExpr, SqlComma>(ctx);
                node.SelectBodyClauses.Serialize<SqlSelectBodyClause>(ctx);
            }

            /// <summary>
            /// Reads members in the order WriteChildren wrote them and uses the non-validating
            /// constructor.
            /// </summary>
            protected override RSSelectBody CreateObject(SerializerContext ctx) => new RSSelectBody(Option<RSTopClause>.Read(ctx), Sequence<ISqlSelectBodyStartOption>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Sequence<SqlSelectBodyClause>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSSelectBody>
        {
            /// <summary>
            /// Each sequence member has a plain value and a lazily created builder. When the
            /// builder exists, BuildImpl uses its output instead of the plain value.
            /// </summary>
            Sequence<ISqlSelectBodyStartOption> startOptions;
            SequenceBuilder<ISqlSelectBodyStartOption> startOptionsBuilder;
            Sequence<SqlExpr, SqlComma> columns;
            SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
            Sequence<SqlSelectBodyClause> selectBodyClauses;
            SequenceBuilder<SqlSelectBodyClause> selectBodyClausesBuilder;
            /// <summary>
            /// Holds either a finished top clause or a sub-builder for one. BuildImpl prefers the
            /// sub-builder's result.
            /// </summary>
            BaseBuilder.Member<RSTopClause> topClause;

            public Builder(RSSelectBody origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                // Copied only when present, so an origin with no top clause leaves the member at
                // its default.
                if (origin.TopClause.HasValue)
                    this.topClause.Value = origin.TopClause.Value;
                this.startOptions = origin.StartOptions;
                this.columns = origin.Columns;
                this.selectBodyClauses = origin.SelectBodyClauses;
            }

            public override int TypeId => RSConstants.SelectBody;

            public RSTopClause TopClause
            {
                get => this.topClause.Value;
                set => this.topClause.SetValue(value, this);
            }

            public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : RSTopClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<RSTopClause, TNode, TBuilder>(factory, ref this.topClause);

            public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : RSTopClause => this.topClause.SetBuilder((IAstBuilder<RSTopClause>)builder, this);

            public MemberProxy<RSTopClause> GetTopClauseSlot() => BaseBuilder.CreateMemberProxy<RSSelectBody.Builder, RSTopClause>(this, builder => ref builder.topClause);

            /// <summary>
            /// Created on first access from the current startOptions. Later edits go through this
            /// builder until StartOptions is assigned.
            /// </summary>
            public SequenceBuilder<ISqlSelectBodyStartOption> StartOptionsBuilder => this.startOptionsBuilder ?? (this.startOptionsBuilder = this.CreateSequenceBuilder<ISqlSelectBodyStartOption>(this.startOptions));

            public Sequence<ISqlSelectBodyStartOption> StartOptions
            {
                get => this.startOptions;
                set
                {
                    this.startOptions = value;
                    this.SetModified();
                    // Dropping the builder makes the assigned value take effect. Without this,
                    // BuildImpl would use the old builder's output and ignore the new value.
                    this.startOptionsBuilder = null;
                }
            }

            public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder => this.columnsBuilder ?? (this.columnsBuilder = this.CreateSequenceBuilder<SqlExpr, SqlComma>(this.columns));

            public Sequence<SqlExpr, SqlComma> Columns
            {
                get => this.columns;
                set
                {
                    this.columns = value;
                    this.SetModified();
                    // Same reason as for StartOptions: a stale ColumnsBuilder would override the
                    // assigned value.
                    this.columnsBuilder = null;
                }
            }

            public SequenceBuilder<SqlSelectBodyClause> SelectBodyClausesBuilder => this.selectBodyClausesBuilder ?? (this.selectBodyClausesBuilder = this.CreateSequenceBuilder<SqlSelectBodyClause>(this.selectBodyClauses));

            public Sequence<SqlSelectBodyClause> SelectBodyClauses
            {
                get => this.selectBodyClauses;
                set
                {
                    this.selectBodyClauses = value;
                    this.SetModified();
                    // Same reason: a stale SelectBodyClausesBuilder would override the assigned
                    // value.
                    this.selectBodyClausesBuilder = null;
                }
            }

            protected override RSSelectBody BuildImpl()
            {
                // With an origin, the node is built through Copy so that the copy is tracked with
                // CopyTrackerToken. The top clause is passed as a non-null nullable so Copy uses
                // the builder's top clause instead of falling back to the origin's. Null sequences
                // still fall back to the origin's members inside Copy.
                if (this.Origin != null)
                    return this.Origin.Copy(new Option<RSTopClause>?(Option.New<RSTopClause>(this.topClause.Builder?.Build() ?? this.topClause.Value)), this.startOptionsBuilder?.Build() ?? this.startOptions, this.columnsBuilder?.Build() ?? this.columns, this.selectBodyClausesBuilder?.Build() ?? this.selectBodyClauses, this.CopyTrackerToken);
                // Without an origin there is nothing to fall back to, so every member must come
                // from this builder.
                try
                {
                    return RSEmit.Instance.SelectBody(this.topClause.Builder?.Build() ?? this.topClause.Value, this.startOptionsBuilder?.Build() ?? this.startOptions, this.columnsBuilder?.Build() ?? this.columns, this.selectBodyClausesBuilder?.Build() ?? this.selectBodyClauses);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while creating the node is rethrown as the
                    // exception from GetMissingMemberException, so the error is reported against
                    // the builder.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

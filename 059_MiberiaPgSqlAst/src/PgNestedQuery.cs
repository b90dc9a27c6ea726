/*
 * Models a parenthesized query as a syntax-tree node with seven children: opening paren, inner
 * query, optional ORDER BY, offset and fetch-first clauses, closing paren, and a second optional
 * ORDER BY after the closing paren. The internal constructors check the three required members and
 * then pass everything to the protected constructors, which hand all but OrderBy2 to the base. The
 * error and text constructors are reached through NodeFactory. GetSlot, Copy, Replace, the
 * Serializer and the Builder all handle the seven members in the same order, so a member added or
 * moved must be changed in each of them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgNestedQuery : SqlNestedQuery
    {
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so it executes before
        /// any base constructor. It either throws or returns true, which means lpar is always
        /// passed on unchanged. The trailing 0 selects the protected overload that takes the filler
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNestedQuery(
            SqlPunctuator lpar,
            ISqlQuery select,
            Option<SqlOrderBy> orderBy,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause,
            SqlPunctuator rpar,
            Option<SqlOrderBy> orderBy2)
            : this(MemberValidation(lpar, select, rpar)? lpar: null, select, orderBy, resultOffset, fetchFirstClause, rpar, orderBy2, 0)
        {
        }

        /// <summary>
        /// Checks Lpar, then Select, then Rpar, and reports only the first one that is null. For
        /// example, a non-null lpar with a null select throws ArgumentNullException with parameter
        /// name "Select". The Option members are not checked because they are values that may be
        /// empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar)
        {
            String memberName =
                lpar == null ? "Lpar" :
                select == null ? "Select" :
                rpar == null ? "Rpar" : null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "PgNestedQuery must not contain null members.");

            return true;
        }

        /// <summary>
        /// Performs no null checks of its own; the filler int only keeps this signature apart from
        /// the internal overload with the same leading parameters. The serializer calls it
        /// directly, so members read from a stream skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNestedQuery(
            SqlPunctuator lpar,
            ISqlQuery select,
            Option<SqlOrderBy> orderBy,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause,
            SqlPunctuator rpar,
            Option<SqlOrderBy> orderBy2,
            int __filler) : base(lpar, select, orderBy, resultOffset, fetchFirstClause, rpar, 0)
        {
            // Reading the static field ensures its initializer, and so
            // PgLanguageServices.InitToken, has run before the node is used. Each constructor
            // repeats this read.
            _ = InitToken;
            this.OrderBy2 = orderBy2;
        }
        static readonly Nil InitToken = PgLanguageServices.InitToken;

        /// <summary>
        /// This is the only member the class adds to the base. It sits after Rpar and is exposed as
        /// slot 6.
        /// </summary>
        public readonly Option<SqlOrderBy> OrderBy2;

        /// <summary>
        /// Same checks as the first internal constructor, with a source location passed by
        /// reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNestedQuery(
            SqlPunctuator lpar,
            ISqlQuery select,
            Option<SqlOrderBy> orderBy,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause,
            SqlPunctuator rpar,
            Option<SqlOrderBy> orderBy2, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, select, rpar)? lpar: null, select, orderBy, resultOffset, fetchFirstClause, rpar, orderBy2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgNestedQuery(
            ref LocationInfo locationInfo,
            SqlPunctuator lpar,
            ISqlQuery select,
            Option<SqlOrderBy> orderBy,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause,
            SqlPunctuator rpar,
            Option<SqlOrderBy> orderBy2)
            : base(ref locationInfo, lpar, select, orderBy, resultOffset, fetchFirstClause, rpar)
        {
            _ = InitToken;
            this.OrderBy2 = orderBy2;
        }

        /// <summary>
        /// Builds an error node at a location; isError is forwarded as given, and OrderBy2 stays at
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNestedQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNestedQuery(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes isError true to the base; NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNestedQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgNestedQuery(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.NestedQuery; } }

        /// <summary>
        /// Slots follow source order: 0 Lpar, 1 Select, 2 to 4 the inner optional clauses, 5 Rpar,
        /// 6 OrderBy2. Optional members fill the slot through their own Fill so that an empty
        /// Option can be reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return slot.Fill(this.Select);
                case 2:
                    return this.OrderBy.Fill(ref slot);
                case 3:
                    return this.ResultOffset.Fill(ref slot);
                case 4:
                    return this.FetchFirstClause.Fill(ref slot);
                case 5:
                    return slot.Fill(this.Rpar);
                case 6:
                    return this.OrderBy2.Fill(ref slot);
                // Any index outside 0 to 6, including a negative one, throws.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        /// <summary>
        /// Lets the shared factory create error nodes of this exact type and wrap an existing node
        /// in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgNestedQuery, Builder>
        {
            protected override PgNestedQuery CreateErrorNode(ref LocationInfo location)
            {
                return new PgNestedQuery(ref location);
            }

            protected override PgNestedQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNestedQuery(text);
            }

            public override Builder CreateBuilder(PgNestedQuery node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgNestedQuery, Builder> Factory
        {
            // Created on first access and cached in the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Called by the base set-query logic, which knows only the three inner clauses; Select and
        /// OrderBy2 are left as they are because Copy treats null as "keep".
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(orderBy: orderBy, resultOffset: resultOffset, fetchFirstClause: fetchFirstClause, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current value, while a non-null Option replaces it, even when
        /// it is empty. For example, Copy() keeps OrderBy, but Copy(orderBy: an empty Option) drops
        /// it. Lpar and Rpar are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgNestedQuery Copy(
            ISqlQuery select = null,
            Option<SqlOrderBy>? orderBy = null,
            Option<SqlResultOffsetClause>? resultOffset = null,
            Option<SqlFetchFirstClause>? fetchFirstClause = null,
            Option<SqlOrderBy>? orderBy2 = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgNestedQuery node = PgEmit.Instance.CreateNestedQuery(
                this.Lpar,
                select ?? this.Select,
                orderBy != null ? orderBy.Value : this.OrderBy,
                resultOffset != null ? resultOffset.Value : this.ResultOffset,
                fetchFirstClause != null ? fetchFirstClause.Value : this.FetchFirstClause,
                this.Rpar,
                orderBy2 != null? orderBy2.Value : this.OrderBy2);
            // The new node and the token source are handed to TrackCopy before the copy is
            // returned.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the seven members goes through the replacer context in slot order, and the
            // node is rebuilt from the results, including both parens.
            return PgEmit.Instance.CreateNestedQuery(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Select),
                ctx.Apply(this.OrderBy),
                ctx.Apply(this.ResultOffset),
                ctx.Apply(this.FetchFirstClause),
                ctx.Apply(this.Rpar),
                ctx.Apply(this.OrderBy2));
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through the composition attribute so that it can be
        /// picked up by export discovery. Key returns uniqueKey to tag this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgNestedQuery>
        {
            public override long Key { get { return uniqueKey; } }

            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(PgNestedQuery node, SerializerContext ctx)
            {
                // Required members are written directly, while optional ones use the Option's own
                // Serialize so that Option.Read can restore an absent clause as absent.
                ctx.Write(node.Lpar);
                ctx.Write(node.Select);
                node.OrderBy.Serialize(ctx);
                node.ResultOffset.Serialize(ctx);
                node.FetchFirstClause.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.OrderBy2.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in write order and passes 0 to select the protected constructor.
            /// </summary>
            protected override PgNestedQuery CreateObject(SerializerContext ctx)
            {
                return new PgNestedQuery(
                    (SqlPunctuator)ctx.Read(),
                    (ISqlQuery)ctx.Read(),
                    Option<SqlOrderBy>.Read(ctx),
                    Option<SqlResultOffsetClause>.Read(ctx),
                    Option<SqlFetchFirstClause>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    Option<SqlOrderBy>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return PgLanguageServices.Instance; }
        }
        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723732208456L;

        public const String NodeName = "NestedQuery";
        static NodeFactory factory = null;

        /// <summary>
        /// Holds the members while a node is being edited. Lpar and Rpar are not stored here: with
        /// an origin they come from the origin through Copy, otherwise PgEmit.NestedQuery supplies
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgNestedQuery>
        {
            Member<ISqlQuery> select;
            Member<SqlOrderBy> orderBy;
            Member<SqlResultOffsetClause> resultOffset;
            Member<SqlFetchFirstClause> fetchFirstClause;
            Member<SqlOrderBy> orderBy2;

            // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
            public Builder(PgNestedQuery origin = null) : base(origin)
            {
                // Without an origin every member starts unset, and Select has to be given before
                // Build.
                if (origin != null)
                {
                    this.select.Value = origin.Select;
                    // An optional member is copied only when present, so an absent clause stays
                    // unset in the builder.
                    if (origin.OrderBy.HasValue) this.orderBy.Value = origin.OrderBy.Value;
                    if (origin.ResultOffset.HasValue) this.resultOffset.Value = origin.ResultOffset.Value;
                    if (origin.FetchFirstClause.HasValue) this.fetchFirstClause.Value = origin.FetchFirstClause.Value;
                    if (origin.OrderBy2.HasValue) this.orderBy2.Value = origin.OrderBy2.Value;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.NestedQuery; }
            }

            public ISqlQuery Select
            {
                get { return select.Value; }
                set
                {
                    // Select is required, so null is rejected here; the setters for the optional
                    // clauses accept null.
                    select.SetValue(value ?? throw new ArgumentNullException("value", "Select value can't be null."), this);
                }
            }
            public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by reference so that the member can record a child builder
                // created from the factory.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.select);
            }

            public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlQuery
            {
                this.select.SetBuilder(builder, this);
            }
            public MemberProxy<ISqlQuery> GetSelectSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own select
                // field rather than a copy of it.
                return CreateMemberProxy<Builder, ISqlQuery>(this, builder => ref builder.select);
            }

            public SqlOrderBy OrderBy
            {
                get { return orderBy.Value; }
                set
                {
                    orderBy.SetValue(value, this);
                }
            }
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrderBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.orderBy);
            }
            /// <summary>
            /// Shortcut that uses the default SqlOrderBy factory.
            /// </summary>
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return GetOrderByBuilder(SqlOrderBy.Factory);
            }

            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrderBy
            {
                this.orderBy.SetBuilder(builder, this);
            }
            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return CreateMemberProxy<Builder, SqlOrderBy>(this, builder => ref builder.orderBy);
            }

            public SqlResultOffsetClause ResultOffset
            {
                get { return resultOffset.Value; }
                set
                {
                    resultOffset.SetValue(value, this);
                }
            }
            public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlResultOffsetClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.resultOffset);
            }

            public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlResultOffsetClause
            {
                this.resultOffset.SetBuilder(builder, this);
            }
            public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
            {
                return CreateMemberProxy<Builder, SqlResultOffsetClause>(this, builder => ref builder.resultOffset);
            }

            public SqlFetchFirstClause FetchFirstClause
            {
                get { return fetchFirstClause.Value; }
                set
                {
                    fetchFirstClause.SetValue(value, this);
                }
            }
            public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFetchFirstClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.fetchFirstClause);
            }
            public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
            {
                return GetFetchFirstClauseBuilder(SqlFetchFirstClause.Factory);
            }

            public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFetchFirstClause
            {
                this.fetchFirstClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlFetchFirstClause>(this, builder => ref builder.fetchFirstClause);
            }

            public SqlOrderBy OrderBy2
            {
                get { return orderBy2.Value; }
                set
                {
                    orderBy2.SetValue(value, this);
                }
            }
            public TBuilder GetOrderBy2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrderBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.orderBy2);
            }
            public SqlOrderBy.Builder GetOrderBy2Builder()
            {
                return GetOrderBy2Builder(SqlOrderBy.Factory);
            }

            public void SetOrderBy2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrderBy
            {
                this.orderBy2.SetBuilder(builder, this);
            }
            public MemberProxy<SqlOrderBy> GetOrderBy2Slot()
            {
                return CreateMemberProxy<Builder, SqlOrderBy>(this, builder => ref builder.orderBy2);
            }

            /// <summary>
            /// Each member prefers a child builder's result and falls back to the stored value.
            /// </summary>
            protected override PgNestedQuery BuildImpl()
            {
                // With an origin, every optional member is passed to Copy as a non-null argument.
                // Copy therefore takes all optional clauses from the builder, not from the origin.
                if (this.Origin != null)
                    return Origin.Copy(
                        select.GetValue(),
                        Option.New(orderBy.Builder?.Build() ?? orderBy.Value),
                        Option.New(resultOffset.Builder?.Build() ?? resultOffset.Value),
                        Option.New(fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value),
                        Option.New(orderBy2.Builder?.Build() ?? orderBy2.Value),
                        CopyTrackerToken);

                // Without an origin, the node is created from scratch along with the builder's
                // comments.
                try
                {
                    return PgEmit.Instance.NestedQuery(
						select.GetValue(),
						orderBy.Builder?.Build() ?? orderBy.Value,
						resultOffset.Builder?.Build() ?? resultOffset.Value,
						fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value,
						orderBy2.Builder?.Build() ?? orderBy2.Value,
						this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from creation, for example when Select was never
                    // set, is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

/*
 * Builds and carries the tree node for a parenthesized set query. Its three required members are
 * the left punctuator, the inner set query and the right punctuator, alongside the order-by,
 * offset and fetch-first options held by the SqlSetQuery base. Nodes come from the validating
 * constructors, from the error-node constructors used by NodeFactory, from the Serializer reading
 * children in the order it writes them, or from Builder. The members are readonly, so Copy,
 * Replace and Builder.BuildImpl each return a new node made through TSqlEmit instead of changing
 * this one. GetSlot and SlotCount expose the six children in the same fixed order the serializer
 * uses.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlParenthesizedSelect : SqlSetQuery, ITSqlAst
    {
        /// <summary>
        /// The Compound.First and Compound.After attributes chain the members as Lpar, then
        /// SetQuery, then Rpar, the same order GetSlot and WriteChildren follow for indexes 0 to 2.
        /// </summary>
        [Compound.First]
        public readonly SqlPunctuator Lpar;
        [Compound.After("Lpar")]
        public readonly ISqlSetQuery SetQuery;
        [Compound.After("SetQuery")]
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ParenthesizedSelect";
        /// <summary>
        /// Assigned once by the static constructor; every instance constructor reads it into a
        /// discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Filled on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842539309L;

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer; since that method either
        /// throws or returns true, the conditional always forwards lpar unchanged to the unchecked
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlParenthesizedSelect(SqlPunctuator lpar, ISqlSetQuery setQuery, SqlPunctuator rpar, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            : this(MemberValidation(lpar, setQuery, rpar) ? lpar : null, setQuery, rpar, orderBy, resultOffset, fetchFirstClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, ISqlSetQuery setQuery, SqlPunctuator rpar)
        {
            // Reports only the first null in declaration order: with lpar set but setQuery and
            // rpar both null, the exception names SetQuery.
            string missingMember = lpar is null ? "Lpar" : setQuery is null ? "SetQuery" : rpar is null ? "Rpar" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TSqlParenthesizedSelect must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload: members are assigned as given without MemberValidation. The unused
        /// __filler parameter separates its signature from the validating internal constructor that
        /// takes the same six members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlParenthesizedSelect(SqlPunctuator lpar, ISqlSetQuery setQuery, SqlPunctuator rpar, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler)
            : base(orderBy, resultOffset, fetchFirstClause, 0)
        {
            _ = InitToken;
            Lpar = lpar;
            SetQuery = setQuery;
            Rpar = rpar;
        }

        /// <summary>
        /// Same null check as the first constructor, but forwards source location information to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlParenthesizedSelect(SqlPunctuator lpar, ISqlSetQuery setQuery, SqlPunctuator rpar, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, setQuery, rpar) ? lpar : null, setQuery, rpar, orderBy, resultOffset, fetchFirstClause)
        {
        }

        /// <summary>
        /// Unchecked location-carrying overload; putting locationInfo first keeps its signature
        /// distinct from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlParenthesizedSelect(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlSetQuery setQuery, SqlPunctuator rpar, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            : base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
        {
            _ = InitToken;
            Lpar = lpar;
            SetQuery = setQuery;
            Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructor whose error flag is chosen by the caller; Lpar, SetQuery and Rpar
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlParenthesizedSelect(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, as NodeFactory does for CreateErrorNode(text); the
        /// member fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlParenthesizedSelect(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(location); passes true as the error flag to the
        /// base, leaving all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlParenthesizedSelect(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base; none of the three members is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlParenthesizedSelect(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static TSqlParenthesizedSelect()
        {
            // Reading TSqlLanguageServices.InitToken here means TSqlLanguageServices is
            // initialized before any node of this type can be constructed.
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same id that Builder.TypeId returns, so a node and its builder report one type.
            get { return TSqlConstants.ParenthesizedSelect; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 2 fill the slot with the required members, and 3 to 5 with the optional
            // base clauses, which are read into locals before Fill is called on them. Any index
            // other than 0 to 5 throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Lpar);
                case 1:
                    return slot.Fill((ICompound)SetQuery);
                case 2:
                    return slot.Fill((Atom)Rpar);
                case 3:
                    Option<SqlOrderBy> orderBy = OrderBy;
                    return orderBy.Fill(ref slot);
                case 4:
                    Option<SqlResultOffsetClause> resultOffset = ResultOffset;
                    return resultOffset.Fill(ref slot);
                case 5:
                    Option<SqlFetchFirstClause> fetchFirstClause = FetchFirstClause;
                    return fetchFirstClause.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 6; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlParenthesizedSelect, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passes null for setQuery so Copy keeps the current SetQuery while only the given
            // clauses change.
            return Copy(null, orderBy, resultOffset, fetchFirstClause, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlParenthesizedSelect Copy(ISqlSetQuery setQuery = null, Option<SqlOrderBy>? orderBy = default, Option<SqlResultOffsetClause>? resultOffset = default, Option<SqlFetchFirstClause>? fetchFirstClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lpar and Rpar are always reused from this node. A clause is replaced only when its
            // nullable argument has a value: Copy(orderBy: null) keeps OrderBy, while passing an
            // Option that holds no clause clears it.
            TSqlParenthesizedSelect copy = TSqlEmit.Instance.CreateParenthesizedSelect(
                Lpar,
                setQuery ?? SetQuery,
                Rpar,
                orderBy.HasValue ? orderBy.Value : OrderBy,
                resultOffset.HasValue ? resultOffset.Value : ResultOffset,
                fetchFirstClause.HasValue ? fetchFirstClause.Value : FetchFirstClause);
            // Records the copy against the given tracker token source, which is null when the
            // caller relies on the default.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, punctuators and optional clauses included, is passed through the
            // replacer context, and TSqlEmit assembles the results into a new node.
            return TSqlEmit.Instance.CreateParenthesizedSelect(
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<ISqlSetQuery>(SetQuery),
                ctx.Apply<SqlPunctuator>(Rpar),
                ctx.Apply<SqlOrderBy>(OrderBy),
                ctx.Apply<SqlResultOffsetClause>(ResultOffset),
                ctx.Apply<SqlFetchFirstClause>(FetchFirstClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlParenthesizedSelect, Builder>
        {
            /// <summary>
            /// Error nodes carry only location or text; both paths use the constructors that leave
            /// members null.
            /// </summary>
            protected override TSqlParenthesizedSelect CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlParenthesizedSelect(ref location);
            }

            protected override TSqlParenthesizedSelect CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlParenthesizedSelect(text);
            }

            /// <summary>
            /// Hands the node to Builder as its Origin, so building later produces a copy of that
            /// node.
            /// </summary>
            public override Builder CreateBuilder(TSqlParenthesizedSelect node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlParenthesizedSelect>
        {
            /// <summary>
            /// Identifies this serializer's payloads; it is exported through MEF as an
            /// ISerializerDelegate.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the reads in CreateObject: the three required children
            /// first, then the three options.
            /// </summary>
            protected override void WriteChildren(TSqlParenthesizedSelect node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<ISqlSetQuery>(node.SetQuery);
                ctx.Write<SqlPunctuator>(node.Rpar);
                Option<SqlOrderBy> orderBy = node.OrderBy;
                orderBy.Serialize(ctx);
                Option<SqlResultOffsetClause> resultOffset = node.ResultOffset;
                resultOffset.Serialize(ctx);
                Option<SqlFetchFirstClause> fetchFirstClause = node.FetchFirstClause;
                fetchFirstClause.Serialize(ctx);
            }

            protected override TSqlParenthesizedSelect CreateObject(SerializerContext ctx)
            {
                // Calls the overload with the filler argument, which assigns the read children
                // without MemberValidation.
                return new TSqlParenthesizedSelect(
                    (SqlPunctuator)ctx.Read(),
                    (ISqlSetQuery)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Option<SqlOrderBy>.Read(ctx),
                    Option<SqlResultOffsetClause>.Read(ctx),
                    Option<SqlFetchFirstClause>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlParenthesizedSelect>
        {
            /// <summary>
            /// Created lazily and shared by all builders; each lambda returns a reference to the
            /// matching member field of whichever builder the proxy works on.
            /// </summary>
            private static BaseBuilder.MemberAccessor<ISqlSetQuery, Builder> setQueryAccessor;
            private static BaseBuilder.MemberAccessor<SqlOrderBy, Builder> orderByAccessor;
            private static BaseBuilder.MemberAccessor<SqlResultOffsetClause, Builder> resultOffsetAccessor;
            private static BaseBuilder.MemberAccessor<SqlFetchFirstClause, Builder> fetchFirstClauseAccessor;

            /// <summary>
            /// Only the set query and the three clauses are editable here; when copying from an
            /// Origin, the punctuators come from that node.
            /// </summary>
            private BaseBuilder.Member<ISqlSetQuery> setQuery;
            private BaseBuilder.Member<SqlOrderBy> orderBy;
            private BaseBuilder.Member<SqlResultOffsetClause> resultOffset;
            private BaseBuilder.Member<SqlFetchFirstClause> fetchFirstClause;

            /// <summary>
            /// With an origin, SetQuery is always copied, but a clause is copied only when the
            /// origin has it, so an absent clause leaves its member at its default.
            /// </summary>
            public Builder(TSqlParenthesizedSelect origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    setQuery.Value = origin.SetQuery;
                    if (origin.OrderBy.HasValue)
                    {
                        orderBy.Value = origin.OrderBy.Value;
                    }
                    if (origin.ResultOffset.HasValue)
                    {
                        resultOffset.Value = origin.ResultOffset.Value;
                    }
                    if (origin.FetchFirstClause.HasValue)
                    {
                        fetchFirstClause.Value = origin.FetchFirstClause.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.ParenthesizedSelect; }
            }

            public ISqlSetQuery SetQuery
            {
                get { return setQuery.Value; }
                // Rejects null with ArgumentNullException, whereas the clause setters below accept
                // null.
                set { setQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetQuery value can't be null."), this); }
            }

            public TBuilder GetSetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlSetQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so the nested builder obtained from the factory
                // is stored in setQuery and consulted later.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlSetQuery, TNode, TBuilder>(factory, ref setQuery);
            }

            public void SetSetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlSetQuery
            {
                setQuery.SetBuilder((IAstBuilder<ISqlSetQuery>)builder, this);
            }

            public MemberProxy<ISqlSetQuery> GetSetQuerySlot()
            {
                // Builds the accessor once and caches it; the proxy then reads and writes this
                // builder's setQuery member through it.
                return BaseBuilder.CreateMemberProxy<Builder, ISqlSetQuery>(this,
                    setQueryAccessor ?? (setQueryAccessor = new BaseBuilder.MemberAccessor<ISqlSetQuery, Builder>(builder => ref builder.setQuery)));
            }

            public SqlOrderBy OrderBy
            {
                get { return orderBy.Value; }
                // Accepts null, which leaves this clause empty unless a nested builder supplies
                // one at build time.
                set { orderBy.SetValue(value, this); }
            }

            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrderBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy);
            }

            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                // Shortcut that uses SqlOrderBy's own factory for the nested builder.
                return GetOrderByBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
            }

            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrderBy
            {
                orderBy.SetBuilder((IAstBuilder<SqlOrderBy>)builder, this);
            }

            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlOrderBy>(this,
                    orderByAccessor ?? (orderByAccessor = new BaseBuilder.MemberAccessor<SqlOrderBy, Builder>(builder => ref builder.orderBy)));
            }

            public SqlResultOffsetClause ResultOffset
            {
                get { return resultOffset.Value; }
                set { resultOffset.SetValue(value, this); }
            }

            public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlResultOffsetClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref resultOffset);
            }

            public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlResultOffsetClause
            {
                resultOffset.SetBuilder((IAstBuilder<SqlResultOffsetClause>)builder, this);
            }

            public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlResultOffsetClause>(this,
                    resultOffsetAccessor ?? (resultOffsetAccessor = new BaseBuilder.MemberAccessor<SqlResultOffsetClause, Builder>(builder => ref builder.resultOffset)));
            }

            public SqlFetchFirstClause FetchFirstClause
            {
                get { return fetchFirstClause.Value; }
                set { fetchFirstClause.SetValue(value, this); }
            }

            public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFetchFirstClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref fetchFirstClause);
            }

            public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
            {
                // Shortcut that uses SqlFetchFirstClause's own factory for the nested builder.
                return GetFetchFirstClauseBuilder<SqlFetchFirstClause, SqlFetchFirstClause.Builder>(SqlFetchFirstClause.Factory);
            }

            public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFetchFirstClause
            {
                fetchFirstClause.SetBuilder((IAstBuilder<SqlFetchFirstClause>)builder, this);
            }

            public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlFetchFirstClause>(this,
                    fetchFirstClauseAccessor ?? (fetchFirstClauseAccessor = new BaseBuilder.MemberAccessor<SqlFetchFirstClause, Builder>(builder => ref builder.fetchFirstClause)));
            }

            protected override TSqlParenthesizedSelect BuildImpl()
            {
                // For each clause, a nested builder that is set wins: its Build result is used,
                // and only when that is null, or no builder exists, does the stored Value apply.
                SqlOrderBy builtOrderBy = ((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value;
                SqlResultOffsetClause builtResultOffset = ((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value;
                SqlFetchFirstClause builtFetchFirstClause = ((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value;

                // With an origin, the result is a tracked copy that keeps the origin's
                // punctuators. Each clause is wrapped in a non-null Option argument, so Copy
                // always takes the builder's value, even an empty one, instead of the origin's
                // clause.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        setQuery.GetValue(),
                        Option.New<SqlOrderBy>(builtOrderBy),
                        Option.New<SqlResultOffsetClause>(builtResultOffset),
                        Option.New<SqlFetchFirstClause>(builtFetchFirstClause),
                        CopyTrackerToken);
                }
                // Without an origin, TSqlEmit assembles a fresh node together with the builder's
                // Comments. An ArgumentNullException raised there is turned into the builder's
                // missing-member exception.
                try
                {
                    return TSqlEmit.Instance.ParenthesizedSelect(setQuery.GetValue(), builtOrderBy, builtResultOffset, builtFetchFirstClause, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

/*
 * Supplies construction, slot access, serialization, copying and building for the parenthesized
 * query node. Its six children keep one fixed order: Lpar, Select, OrderBy, ResultOffset,
 * FetchFirstClause, Rpar. GetSlot, the Serializer's write and read, and Replace all walk them in
 * that order, so a change to one of these needs the same change in the others. The validating
 * constructors reject a null Lpar, Select or Rpar, while the protected constructors store whatever
 * they are given. Copy and the nested Builder never change the readonly fields; they create new
 * nodes through SqlEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.BaseBuilder;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

// GENERATED AST
#nullable disable
namespace Miberia.AnsiSql.AST
{
    public partial class SqlNestedQuery
    {
        /// <summary>
        /// Public name of this node kind; the numeric kind reported by AstType and Builder.TypeId
        /// comes from SqlConstants instead.
        /// </summary>
        public const string NodeName = "NestedQuery";
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node's records in a serialized stream, so it
        /// must not change once data has been written with it.
        /// </summary>
        const long uniqueKey = 639276723486184649;
        /// <summary>
        /// Creates error nodes, either from a source location or from raw text, and wraps an
        /// existing node in a Builder for editing.
        /// </summary>
        class NodeFactory : Factory<SqlNestedQuery, SqlNestedQuery.Builder>
        {
            protected override SqlNestedQuery CreateErrorNode(ref LocationInfo location) => new SqlNestedQuery(ref location);
            protected override SqlNestedQuery CreateErrorNode(Sequence<PlainAtom> text) => new SqlNestedQuery(text);
            public override SqlNestedQuery.Builder CreateBuilder(SqlNestedQuery node) => new SqlNestedQuery.Builder(node);
        }
        /// <summary>
        /// The conditional calls MemberValidation first, which either throws or returns true, so
        /// lpar always reaches the unchecked constructor unchanged; the trailing 0 only selects
        /// that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNestedQuery(SqlPunctuator lpar, ISqlQuery select, Zenletia.Common.AST.Option<SqlOrderBy> orderBy, Zenletia.Common.AST.Option<SqlResultOffsetClause> resultOffset, Zenletia.Common.AST.Option<SqlFetchFirstClause> fetchFirstClause, SqlPunctuator rpar) : this(MemberValidation(lpar, select, rpar) ? lpar : null, select, orderBy, resultOffset, fetchFirstClause, rpar, 0) { }
        /// <summary>
        /// Names only the first missing member, checked in the order Lpar, Select, Rpar: if both
        /// select and rpar are null, the exception names Select. The three Option arguments are not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar)
        {
            string missingMember = lpar == null ? "Lpar" :
                select == null ? "Select" :
                rpar == null ? "Rpar" :
                null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "SqlNestedQuery must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked constructor: the optional clauses go to the SqlSetQuery base, and the required
        /// members are stored as given, null included. The Serializer calls this overload directly,
        /// so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNestedQuery(SqlPunctuator lpar, ISqlQuery select, Zenletia.Common.AST.Option<SqlOrderBy> orderBy, Zenletia.Common.AST.Option<SqlResultOffsetClause> resultOffset, Zenletia.Common.AST.Option<SqlFetchFirstClause> fetchFirstClause, SqlPunctuator rpar, int __filler) : base(orderBy, resultOffset, fetchFirstClause, 0)
        {
            this.Lpar = lpar;
            this.Select = select;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal SqlNestedQuery(SqlPunctuator lpar, ISqlQuery select, Zenletia.Common.AST.Option<SqlOrderBy> orderBy, Zenletia.Common.AST.Option<SqlResultOffsetClause> resultOffset, Zenletia.Common.AST.Option<SqlFetchFirstClause> fetchFirstClause, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, select, rpar) ? lpar : null, select, orderBy, resultOffset, fetchFirstClause, rpar) { }
        [ExcludeFromCodeCoverage]
        protected SqlNestedQuery(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlQuery select, Zenletia.Common.AST.Option<SqlOrderBy> orderBy, Zenletia.Common.AST.Option<SqlResultOffsetClause> resultOffset, Zenletia.Common.AST.Option<SqlFetchFirstClause> fetchFirstClause, SqlPunctuator rpar) : base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
        {
            this.Lpar = lpar;
            this.Select = select;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Passes the location and error flag straight to the base; no members are set, so Lpar,
        /// Select and Rpar stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNestedQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error node built from raw text, created by NodeFactory.CreateErrorNode(Sequence).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNestedQuery(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node tied to a location with the error flag fixed to true, created by the other
        /// NodeFactory.CreateErrorNode overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNestedQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlNestedQuery(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.NestedQuery;
            }
        }
        /// <summary>
        /// Maps a slot index to a child in the same order the serializer writes: 0 is Lpar, 1 is
        /// Select, 2 to 4 are the optional clauses and 5 is Rpar. The clauses fill the slot through
        /// their Option, so an absent clause is handled by Option.Fill rather than here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.Select);
                case 2: return this.OrderBy.Fill(ref slot);
                case 3: return this.ResultOffset.Fill(ref slot);
                case 4: return this.FetchFirstClause.Fill(ref slot);
                case 5: return slot.Fill(this.Rpar);
                // SlotCount is 6, so any index outside 0 to 5 ends here.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }
        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance on every later
        /// read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlNestedQuery, SqlNestedQuery.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by Key; it writes and
        /// reads the six children in matching order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlNestedQuery>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Required members are written as nodes, while each optional clause serializes itself
            /// through its Option, so the Option.Read calls in CreateObject must sit at the same
            /// positions.
            /// </summary>
            protected override void WriteChildren(SqlNestedQuery node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.Select);
                node.OrderBy.Serialize(ctx);
                node.ResultOffset.Serialize(ctx);
                node.FetchFirstClause.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Reads in exactly the order WriteChildren wrote and calls the unchecked constructor
            /// (note the trailing 0), so no MemberValidation is applied to the values read.
            /// </summary>
            protected override SqlNestedQuery CreateObject(SerializerContext ctx)
            {
                return new SqlNestedQuery((SqlPunctuator)ctx.Read(), (ISqlQuery)ctx.Read(), Zenletia.Common.AST.Option<SqlOrderBy>.Read(ctx), Zenletia.Common.AST.Option<SqlResultOffsetClause>.Read(ctx), Zenletia.Common.AST.Option<SqlFetchFirstClause>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Hook for SqlSetQuery copies: the null select keeps the current inner query, and only the
        /// clauses the caller passes are replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, orderBy, resultOffset, fetchFirstClause, trackerTokenSource);
        /// <summary>
        /// A null argument keeps the current value. The clause parameters are nullable Options, so
        /// null means "keep", while any supplied Option, with or without a value, replaces the
        /// clause. Lpar and Rpar cannot be changed here and are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNestedQuery Copy(ISqlQuery select = null, Option<SqlOrderBy>? orderBy = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirstClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlNestedQuery res = SqlEmit.Instance.CreateNestedQuery(Lpar, select ?? Select, orderBy.HasValue ? orderBy.Value : OrderBy, resultOffset.HasValue ? resultOffset.Value : ResultOffset, fetchFirstClause.HasValue ? fetchFirstClause.Value : FetchFirstClause, Rpar);
            // Records the new node as a copy of this one using the given tracker token source,
            // which may be null by default.
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        /// <summary>
        /// Rebuilds the node with every child, punctuators included, passed through the replacer
        /// context in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateNestedQuery(ctx.Apply(Lpar), ctx.Apply(Select), ctx.Apply(OrderBy), ctx.Apply(ResultOffset), ctx.Apply(FetchFirstClause), ctx.Apply(Rpar));
        /// <summary>
        /// Holds only the inner query and the three clauses, each as either a value or a child
        /// builder; Lpar and Rpar cannot be edited here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNestedQuery>
        {
            Member<ISqlQuery> select;
            Member<SqlOrderBy> orderBy;
            Member<SqlResultOffsetClause> resultOffset;
            Member<SqlFetchFirstClause> fetchFirstClause;
            /// <summary>
            /// With an origin, copies its inner query and only the clauses that are present, so
            /// absent clauses stay unset in the builder.
            /// </summary>
            public Builder(SqlNestedQuery origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.select.Value = origin.Select;
                    if (origin.OrderBy.HasValue)
                    {
                        this.orderBy.Value = origin.OrderBy.Value;
                    }
                    if (origin.ResultOffset.HasValue)
                    {
                        this.resultOffset.Value = origin.ResultOffset.Value;
                    }
                    if (origin.FetchFirstClause.HasValue)
                    {
                        this.fetchFirstClause.Value = origin.FetchFirstClause.Value;
                    }
                }
            }
            public override int TypeId
            {
                get
                {
                    return SqlConstants.NestedQuery;
                }
            }
            public ISqlQuery Select
            {
                get
                {
                    return this.select.Value;
                }
                // Select is required, so null is rejected at once; the clause setters, by
                // contrast, pass null on to SetValue.
                set
                {
                    this.select.SetValue(value ?? throw new ArgumentNullException("value", "Select value can't be null."), this);
                }
            }
            /// <summary>
            /// Has no parameterless overload: the caller chooses the concrete ISqlQuery type
            /// through TNode and the factory.
            /// </summary>
            public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<ISqlQuery, TNode, TBuilder>(factory, ref this.select);
            }
            public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
            {
                this.select.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the select field itself by ref through a static lambda, so writes
            /// through the proxy land in this builder.
            /// </summary>
            public MemberProxy<ISqlQuery> GetSelectSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.select);
            }
            public SqlOrderBy OrderBy
            {
                get
                {
                    return this.orderBy.Value;
                }
                set
                {
                    this.orderBy.SetValue(value, this);
                }
            }
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref this.orderBy);
            }
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return this.GetOrderByBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
            }
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
            {
                this.orderBy.SetBuilder(builder, this);
            }
            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.orderBy);
            }
            public SqlResultOffsetClause ResultOffset
            {
                get
                {
                    return this.resultOffset.Value;
                }
                set
                {
                    this.resultOffset.SetValue(value, this);
                }
            }
            public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlResultOffsetClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref this.resultOffset);
            }
            public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlResultOffsetClause
            {
                this.resultOffset.SetBuilder(builder, this);
            }
            public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.resultOffset);
            }
            public SqlFetchFirstClause FetchFirstClause
            {
                get
                {
                    return this.fetchFirstClause.Value;
                }
                set
                {
                    this.fetchFirstClause.SetValue(value, this);
                }
            }
            public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFetchFirstClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref this.fetchFirstClause);
            }
            public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
            {
                return this.GetFetchFirstClauseBuilder<SqlFetchFirstClause, SqlFetchFirstClause.Builder>(SqlFetchFirstClause.Factory);
            }
            public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchFirstClause
            {
                this.fetchFirstClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.fetchFirstClause);
            }
            /// <summary>
            /// For each clause, a child builder wins over a stored value: its Build() result is
            /// used when a builder is set, and the stored value otherwise.
            /// </summary>
            protected override SqlNestedQuery BuildImpl()
            {
                // When editing an existing node, Origin.Copy keeps the origin's Lpar and Rpar and
                // tracks the copy with this builder's token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.select.GetValue(), Option.New<SqlOrderBy>(((Zenletia.Common.AST.IBuilder<SqlOrderBy>)this.orderBy.Builder)?.Build() ?? this.orderBy.Value), Option.New<SqlResultOffsetClause>(((Zenletia.Common.AST.IBuilder<SqlResultOffsetClause>)this.resultOffset.Builder)?.Build() ?? this.resultOffset.Value), Option.New<SqlFetchFirstClause>(((Zenletia.Common.AST.IBuilder<SqlFetchFirstClause>)this.fetchFirstClause.Builder)?.Build() ?? this.fetchFirstClause.Value), this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit.Instance.NestedQuery creates the node from the
                // members plus the builder's Comments; no punctuators are passed from here.
                try
                {
                    return SqlEmit.Instance.NestedQuery(this.select.GetValue(), ((Zenletia.Common.AST.IBuilder<SqlOrderBy>)this.orderBy.Builder)?.Build() ?? this.orderBy.Value, ((Zenletia.Common.AST.IBuilder<SqlResultOffsetClause>)this.resultOffset.Builder)?.Build() ?? this.resultOffset.Value, ((Zenletia.Common.AST.IBuilder<SqlFetchFirstClause>)this.fetchFirstClause.Builder)?.Build() ?? this.fetchFirstClause.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building, for example for a missing
                    // inner query, is converted by GetMissingMemberException before it leaves.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
#pragma warning restore 0168, 0219, 0658, 1522, 1591

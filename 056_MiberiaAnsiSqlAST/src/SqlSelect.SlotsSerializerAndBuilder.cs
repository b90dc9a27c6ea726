namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a "select query" node.
    /// </summary>
    [GrammarElement("SELECT", true, false)]
    [Category("Query", true, false)]
    public partial class SqlSelect
        : SqlSetQuery
        , ISqlSelect
        , ISqlCodeUnit
        , ISqlReturnValue
        , ISqlNamedElement
    {
        /// <summary>
        /// Represents the <c>SELECT</c> keyword.
        /// </summary>
        [First]
        public readonly SqlKeyword Select;

        /// <summary>
        /// Represents the expression list of the select statement.
        /// </summary>
        [After(nameof(SqlSelect.Select))]
        public readonly SqlSelectBody SelectBody;

        public const string NodeName = "Select";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486190995;

        /// <summary>
        /// Constructs a <see cref="SqlSelect"/> node.
        /// </summary>
        /// <param name="select">Represents the <c>SELECT</c> keyword.</param>
        /// <param name="selectBody">Represents a <see cref="SqlSelectBody"/>.</param>
        /// <exception cref="System.ArgumentException"></exception>
        [ExcludeFromCodeCoverage]
        internal SqlSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            : this(MemberValidation(select, selectBody)?select:default(SqlKeyword) ,selectBody, orderBy, resultOffset, fetchFirstClause, 0) { }

        /// <summary>
        /// Runs a basic null parameter validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword select, SqlSelectBody selectBody)
        {
            // The null SELECT keyword is reported under the node name and the null body under the
            // member name; when both are null, only the keyword is reported.
            var argError = select == null ? SqlSelect.NodeName : selectBody == null ? nameof(SelectBody) : default(string);
            if (argError != null)
                throw new System.ArgumentNullException(argError, String.Concat(nameof(SqlSelect), " must not contain null members."));
            return true;
        }

        /// <summary>
        /// Constructs a <see cref="SqlSelect"/> node.
        /// </summary>
        /// <param name="select">Represents the <c>SELECT</c> keyword.</param>
        /// <param name="selectBody">Represents a <see cref="SqlSelectBody"/>.</param>
        /// <param name="__filler">Useless param for overload resolution issue.</param>
        [ExcludeFromCodeCoverage]
        protected SqlSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, [MaybeNull] int __filler)
            : base(orderBy, resultOffset, fetchFirstClause, 0)
        {
            this.Select = select;
            this.SelectBody = selectBody;
        }

        /// <summary>
        /// Constructs a <see cref="SqlSelect"/> node.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="select">Represents the <c>SELECT</c> keyword.</param>
        /// <param name="selectBody">Represents a <see cref="SqlSelectBody"/>.</param>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        internal SqlSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(select, selectBody)?select:default(SqlKeyword), selectBody, orderBy, resultOffset, fetchFirstClause){}

        /// <summary>
        /// Constructs a <see cref="SqlSelect"/> node.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="select">Represents the <c>SELECT</c> keyword.</param>
        /// <param name="selectBody">Represents a <see cref="SqlSelectBody"/>.</param>
        /// <param name="locationInfo"></param>
        [ExcludeFromCodeCoverage]
        protected SqlSelect(ref LocationInfo locationInfo, SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            : base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
        {
            this.Select = select;
            this.SelectBody = selectBody;
        }

        /// <summary>
        /// Constructs a <see cref="SqlSelect"/> node.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [ExcludeFromCodeCoverage]
        protected SqlSelect(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructs a "missing" <see cref="SqlSelect"/> node.
        /// </summary>
        /// <param name="text">Text of the node.</param>
        /// <see cref="Zenletia.Common.AST.DiagnosticNodes.MissingNode(Type, string)"/>
        [ExcludeFromCodeCoverage]
        protected internal SqlSelect(Sequence<PlainAtom> text)
            : base (text)
        {
        }

        /// <summary>
        /// Constructs an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSelect(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSelect(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the AST node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Select; } }

        /// <summary>
        /// Gets the indexed member.
        /// </summary>
        /// <param name="index">The index of the member.</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, [DisallowNull, NotNull] ref Slot slot)
        {
            switch (index)
            {
                // Slot indexes follow the declared member order: keyword, body, then the three
                // optional clauses inherited from the set query. SlotCount must stay equal to the
                // number of cases here.
                case 0: return slot.Fill(Select);
                case 1: return slot.Fill(SelectBody);
                // The optional clauses fill the slot through their Option wrapper, so an absent
                // clause still occupies its index.
                case 2: return OrderBy.Fill(ref slot);
                case 3: return ResultOffset.Fill(ref slot);
                case 4: return FetchFirstClause.Fill(ref slot);
                // Any index outside 0 to 4 is rejected, which keeps callers within SlotCount.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the amount of direct children nodes (first level only).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Produces error and missing nodes for this type and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSelect, SqlSelect.Builder>
        {
            protected override SqlSelect CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSelect(ref location);
            }

            protected override SqlSelect CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSelect(text);
            }

            public override SqlSelect.Builder CreateBuilder(SqlSelect node)
            {
                return new SqlSelect.Builder(node);
            }
        }

        /// <summary>
        /// The factory is created lazily on first access. Without a lock, concurrent first calls
        /// may each create one, and the last assignment is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSelect, SqlSelect.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Exported through MEF as a serializer delegate, so the composition container can discover
        /// it without an explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSelect>
        {
            /// <summary>
            /// The key identifies this node type in serialized data, so changing it breaks reading
            /// data written earlier.
            /// </summary>
            public override long Key { get { return SqlSelect.uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, body, order by,
            /// offset, fetch.
            /// </summary>
            protected override void WriteChildren(SqlSelect node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.SelectBody);
                node.OrderBy.Serialize(ctx);
                node.ResultOffset.Serialize(ctx);
                node.FetchFirstClause.Serialize(ctx);
            }

            /// <summary>
            /// The constructor with the trailing filler is called here, which skips the null-member
            /// validation that the internal overloads perform.
            /// </summary>
            protected override SqlSelect CreateObject(SerializerContext ctx)
            {
                return new SqlSelect((SqlKeyword)ctx.Read(), (SqlSelectBody)ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSelect>
        {
            /// <summary>
            /// Only the body and the clauses that are present are copied from the origin. The
            /// keyword is not copied, and BuildImpl takes it from the origin through Copy.
            /// </summary>
            public Builder(SqlSelect origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // The body is assigned to the member directly rather than through the property
                    // setter, so it bypasses the null check in the setter.
                    this.selectBody.Value = origin.SelectBody;
                    if (origin.OrderBy.HasValue)
                        this.orderBy.Value = origin.OrderBy.Value;
                    if (origin.ResultOffset.HasValue)
                        this.resultOffset.Value = origin.ResultOffset.Value;
                    if (origin.FetchFirstClause.HasValue)
                        this.fetchFirstClause.Value = origin.FetchFirstClause.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.Select; } }

            #region SelectBody
            private Member<SqlSelectBody> selectBody;
            public SqlSelectBody SelectBody
            {
                get { return this.selectBody.Value; }
                // The body is required, so null is rejected here, while the optional clause
                // setters accept null.
                set { this.selectBody.SetValue(value ?? throw new System.ArgumentNullException("value", "SelectBody value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder of the <see cref="SelectBody"/> compatible with the specified type. If the builder doesn't exists one is created through the <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node supported by the builder.</typeparam>
            /// <typeparam name="TBuilder">Type of the builder.</typeparam>
            /// <param name="factory">The builder's factory.</param>
            /// <returns>The <see cref="SelectBody"/>'s builder.</returns>
            public TBuilder GetSelectBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlSelectBody
            {
                // The body's builder is created on first request and stored in the member, so
                // later calls return the same builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.selectBody);
            }

            /// <summary>
            /// Gets the builder of the <see cref="SelectBody"/> compatible with the <see cref="SqlSelectBody"/>'s interface. If the builder doesn't exists one is created through the <see cref="SqlSelectBody.Factory"/>.
            /// </summary>
            /// <returns>The <see cref="SelectBody"/>'s builder.</returns>
            public SqlSelectBody.Builder GetSelectBodyBuilder()
            {
                return this.GetSelectBodyBuilder(SqlSelectBody.Factory);
            }

            /// <summary>
            /// Sets the builder of the <see cref="SelectBody"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node build.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetSelectBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSelectBody
            {
                this.selectBody.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy configurator for the <see cref="SelectBody"/>.
            /// </summary>
            public MemberProxy<SqlSelectBody> GetSelectBodySlot()
            {
                // The lambda returns the member by reference so the proxy acts on the builder's
                // own field and not on a copy of the struct.
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.selectBody);
            }
            #endregion

            #region OrderBy
            private Member<SqlOrderBy> orderBy;
            public SqlOrderBy OrderBy
            {
                get { return this.orderBy.Value; }
                // Null clears the order by; BuildImpl then wraps the null in an empty Option.
                set { this.orderBy.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder of the <see cref="OrderBy"/> compatible with the specified type. If the builder doesn't exists one is created through the <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node supported by the builder.</typeparam>
            /// <typeparam name="TBuilder">Type of the builder.</typeparam>
            /// <param name="factory">The builder's factory.</param>
            /// <returns>The <see cref="OrderBy"/>'s builder.</returns>
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlOrderBy
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.orderBy);
            }

            /// <summary>
            /// Gets the builder of the <see cref="OrderBy"/> compatible with the <see cref="SqlOrderBy"/>'s interface. If the builder doesn't exists one is created through the <see cref="SqlOrderBy.Factory"/>.
            /// </summary>
            /// <returns>The <see cref="OrderBy"/>'s builder.</returns>
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return this.GetOrderByBuilder(SqlOrderBy.Factory);
            }

            /// <summary>
            /// Sets the builder of the <see cref="OrderBy"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node build.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrderBy
            {
                this.orderBy.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy configurator for the <see cref="OrderBy"/>.
            /// </summary>
            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.orderBy);
            }
            #endregion

            #region ResultOffset
            private Member<SqlResultOffsetClause> resultOffset;
            public SqlResultOffsetClause ResultOffset
            {
                get { return this.resultOffset.Value; }
                set { this.resultOffset.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder of the <see cref="ResultOffset"/> compatible with the specified type. If the builder doesn't exists one is created through the <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node supported by the builder.</typeparam>
            /// <typeparam name="TBuilder">Type of the builder.</typeparam>
            /// <param name="factory">The builder's factory.</param>
            /// <returns>The <see cref="ResultOffset"/>'s builder.</returns>
            public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlResultOffsetClause
            {
                // No parameterless overload exists for this member, unlike the other clauses, so a
                // factory must always be supplied.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.resultOffset);
            }

            /// <summary>
            /// Sets the builder of the <see cref="ResultOffset"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node build.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlResultOffsetClause
            {
                this.resultOffset.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy configurator for the <see cref="ResultOffset"/>.
            /// </summary>
            public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.resultOffset);
            }
            #endregion

            #region FetchFirstClause
            private Member<SqlFetchFirstClause> fetchFirstClause;
            public SqlFetchFirstClause FetchFirstClause
            {
                get { return this.fetchFirstClause.Value; }
                set { this.fetchFirstClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the builder of the <see cref="FetchFirstClause"/> compatible with the specified type. If the builder doesn't exists one is created through the <paramref name="factory"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node supported by the builder.</typeparam>
            /// <typeparam name="TBuilder">Type of the builder.</typeparam>
            /// <param name="factory">The builder's factory.</param>
            /// <returns>The <see cref="FetchFirstClause"/>'s builder.</returns>
            public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlFetchFirstClause
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.fetchFirstClause);
            }

            /// <summary>
            /// Gets the builder of the <see cref="FetchFirstClause"/> compatible with the <see cref="SqlFetchFirstClause"/>'s interface. If the builder doesn't exists one is created through the <see cref="SqlFetchFirstClause.Factory"/>.
            /// </summary>
            /// <returns>The <see cref="FetchFirstClause"/>'s builder.</returns>
            public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
            {
                return this.GetFetchFirstClauseBuilder(SqlFetchFirstClause.Factory);
            }

            /// <summary>
            /// Sets the builder of the <see cref="FetchFirstClause"/>.
            /// </summary>
            /// <typeparam name="TNode">Type of the node build.</typeparam>
            /// <param name="builder">The builder.</param>
            public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFetchFirstClause
            {
                this.fetchFirstClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a member proxy configurator for the <see cref="FetchFirstClause"/>.
            /// </summary>
            public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.fetchFirstClause);
            }
            #endregion


            /// <summary>
            /// A pending child builder takes precedence over a stored value, so edits made through
            /// a sub-builder are not lost.
            /// </summary>
            protected override SqlSelect BuildImpl()
            {
                // With an origin, the node is copied so that the origin's keyword and copy
                // tracking are kept. Without one, the node is emitted fresh and carries the
                // builder's comments.
                if (Origin != null)
                {
                    // Each optional clause is wrapped in an explicit Option, even when empty, so
                    // that Copy clears a removed clause instead of keeping the origin's clause.
                    return Origin.Copy(
                        selectBody.Builder?.Build() ?? selectBody.Value,
                        Option.New(orderBy.Builder?.Build() ?? orderBy.Value),
                        Option.New(resultOffset.Builder?.Build() ?? resultOffset.Value),
                        Option.New(fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value),
                        this.CopyTrackerToken);
                }
                // A fresh build with no body set makes the emitter throw ArgumentNullException,
                // which is converted here into a missing-member error.
                try
                {
                    return SqlEmit.Instance.Select(
                        selectBody.Builder?.Build() ?? selectBody.Value,
                        orderBy.Builder?.Build() ?? orderBy.Value,
                        resultOffset.Builder?.Build() ?? resultOffset.Value,
                        fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value,
                        this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        /// <summary>
        /// Set-query copies that change only the inherited clauses go through Copy, so the keyword
        /// and body are reused as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(orderBy:orderBy, resultOffset:resultOffset, fetchFirstClause:fetchFirstClause, trackerTokenSource:trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlSelect Copy(SqlSelectBody selectBody=null, Option<SqlOrderBy>? orderBy=null, Option<SqlResultOffsetClause>? resultOffset=null, Option<SqlFetchFirstClause>? fetchFirstClause=null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null nullable Option means the member is kept from this node, while a given
            // Option, even an empty one, replaces it. A null body always keeps the current body,
            // so the body cannot be removed through Copy.
            var result = SqlEmit.Instance.CreateSelect(this.Select, selectBody??this.SelectBody, orderBy is null ? this.OrderBy : orderBy.Value, resultOffset is null ? this.ResultOffset : resultOffset.Value, fetchFirstClause is null ? this.FetchFirstClause : fetchFirstClause.Value);
            // The copy is recorded against this node so that copies can be traced back to their
            // source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // Every child, including the keyword, is passed through the replacer before a new node
            // is created, so a replacement anywhere in the subtree produces a new node.
            return SqlEmit.Instance.CreateSelect(
                ctx.Apply(this.Select),
                ctx.Apply(this.SelectBody),
                ctx.Apply(this.OrderBy),
                ctx.Apply(this.ResultOffset),
                ctx.Apply(this.FetchFirstClause));
        }
    }
}

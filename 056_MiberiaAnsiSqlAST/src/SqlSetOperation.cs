/*
 * Represents a query made of a leading statement (Left) followed by a sequence of further queries
 * (Parts), with the optional order-by, result-offset and fetch-first clauses inherited from
 * SqlSetQuery. Public constructors reject a null Left or Parts before chaining to overloads that
 * store the fields. The same five children appear in one fixed order in slot access,
 * serialization, replacement and copying. Copies and replacements are made through
 * SqlEmit.Instance, while the nested Builder collects values or child builders and turns them into
 * a node in BuildImpl.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <inheritdoc cref="ISqlSetQuery" />
    public class SqlSetOperation : SqlSetQuery, ISqlSelect, ISqlDataInsertionQuery, ISqlCoverableElement
    {
        /// <summary>
        /// First element of the union, intersection or substraction.
        /// </summary>
        [First]
        public readonly ISqlStatement Left;
        /// <summary>
        /// Parts after the first select.
        /// </summary>
        [After("Left")]
        public readonly Sequence<ISqlQuery> Parts;

        /// <summary>
        /// Reports Select as the element kind for this node whatever the kind of its Left or Parts.
        /// </summary>
        public ElementKind GetElementKind()
        {
            // The value is fixed here, so every instance gives the same answer.
            return ElementKind.Select;
        }

        /// <summary>
        /// Only Left is searched for an INTO clause, so one sitting in any of the Parts is not
        /// found here.
        /// </summary>
        public bool TryGetIntoClause(out SqlInto into)
        {
            // An out parameter must be assigned on every path, so into is null unless Left
            // supplies a clause.
            into = null;
            // If Left implements ISqlDataInsertionQuery, both its result and its into value are
            // passed through; otherwise the method returns false.
            if (Left is ISqlDataInsertionQuery dataInsertionQuery)
                return dataInsertionQuery.TryGetIntoClause(out into);
            return false;
        }

        /// <inheritdoc />
        public new CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.DQL_SELECT;

        /// <inheritdoc />
        public new CoverageTraits CoverageTraits => Miberia.AnsiSql.AST.CoverageTraits.Query;

        #region constructor
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal SqlSetOperation(
            ISqlStatement left, Sequence<ISqlQuery> parts,
            Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            : this(MemberValidation(left, parts) ? left : null, parts,
                  orderBy, resultOffset, fetchFirstClause, 0)
        {
        }

        /// <exception cref="ArgumentNullException"/>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
              ISqlStatement left, Sequence<ISqlQuery> parts)
        {
            // Left is checked before Parts, so when both are null the exception names only Left.
            var error = left is null ? nameof(Left) :
                     parts is null ? nameof(Parts) : null;

            // The member name becomes the exception's parameter name, which tells the caller which
            // member was missing.
            if (error is not null) throw new System.ArgumentNullException(error, $"SqlSetOperation must not contain null members.");

            // Always returns true or throws, so the constructor's ternary always passes left on
            // and its null branch is never taken; this lets the check run inside the constructor
            // initializer, before the chained constructor stores anything.
            return true;
        }

        /// <inheritdoc cref="SqlSetOperation(ISqlStatement, Sequence{ISqlQuery}, Option{SqlOrderBy}, Option{SqlResultOffsetClause}, Option{SqlFetchFirstClause})"/>
        [ExcludeFromCodeCoverage]
        protected SqlSetOperation(
            ISqlStatement left, Sequence<ISqlQuery> parts,
            Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler)
            : base(orderBy, resultOffset, fetchFirstClause, 0)
        {
            // The int parameter only gives this overload a different signature from the validating
            // internal one and is not read here; no null check happens on this path.
            this.Left = left;
            this.Parts = parts;
        }

        /// <inheritdoc cref="SqlSetOperation(ISqlStatement, Sequence{ISqlQuery}, Option{SqlOrderBy}, Option{SqlResultOffsetClause}, Option{SqlFetchFirstClause})"/>
        [ExcludeFromCodeCoverage]
        internal SqlSetOperation(
            ISqlStatement left, Sequence<ISqlQuery> parts,
            Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo)
              : this(ref locationInfo, MemberValidation(left, parts) ? left : null, parts,
                  orderBy, resultOffset, fetchFirstClause)
        {
        }

        /// <inheritdoc cref="SqlSetOperation(ISqlStatement, Sequence{ISqlQuery}, Option{SqlOrderBy}, Option{SqlResultOffsetClause}, Option{SqlFetchFirstClause})"/>
        [ExcludeFromCodeCoverage]
        protected SqlSetOperation(ref LocationInfo locationInfo,
            ISqlStatement left, Sequence<ISqlQuery> parts,
            Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
              : base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
        {
            // No validation is done here; the internal overload with the same arguments runs
            // MemberValidation before it chains to this one.
            this.Left = left;
            this.Parts = parts;
        }


        /// <inheritdoc cref="SqlSetOperation()"/>
        [ExcludeFromCodeCoverage]
        protected SqlSetOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <inheritdoc cref="SqlSetOperation()"/>
        [ExcludeFromCodeCoverage]
        protected internal SqlSetOperation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <inheritdoc cref="SqlSetOperation()"/>
        [ExcludeFromCodeCoverage]
        protected internal SqlSetOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <inheritdoc cref="SqlSetOperation()"/>
        [ExcludeFromCodeCoverage]
        protected SqlSetOperation(PlainAtom node) : base(node)
        {
        }
        #endregion constructor
        #region compound

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SetOperation;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order is Left, Parts, OrderBy, ResultOffset, FetchFirstClause, the same
            // order the serializer writes and Replace rebuilds.
            switch (index)
            {
                // Left is a single node and is given to the slot directly, while Parts and the
                // three Option clauses fill the slot through their own Fill methods.
                case 0: return slot.Fill(Left);
                case 1: return Parts.Fill(ref slot);
                case 2: return OrderBy.Fill(ref slot);
                case 3: return ResultOffset.Fill(ref slot);
                case 4: return FetchFirstClause.Fill(ref slot);
                // Any index outside 0 to 4 is rejected, matching the slot count of five.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #endregion compound

        /// <summary>
        /// Gets the factory unique instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlSetOperation, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "SetOperation";

        /// <summary>
        /// Set by the Factory getter on its first access and reused on every later access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Error nodes come from the location constructor, which passes isError true to the base,
        /// or from the text constructor, and Left and Parts are left unset in both; CreateBuilder
        /// wraps an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSetOperation, Builder>
        {
            /// <inheritdoc/>
            protected override SqlSetOperation CreateErrorNode(ref LocationInfo location) => new SqlSetOperation(ref location);

            /// <inheritdoc/>
            protected override SqlSetOperation CreateErrorNode(Sequence<PlainAtom> text) => new SqlSetOperation(text);

            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlSetOperation node) => new Builder(node);
        }

        #region serializer

        /// <summary>
        /// The constant is returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723486405787L;

        /// <summary>
        /// The Export attribute makes this serializer discoverable through composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetOperation>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(SqlSetOperation node, SerializerContext ctx)
            {
                // CreateObject reads values back in this same order, so adding, removing or
                // reordering a write here must be matched there.
                ctx.Write(node.Left);
                node.Parts.Serialize(ctx);
                node.OrderBy.Serialize(ctx);
                node.ResultOffset.Serialize(ctx);
                node.FetchFirstClause.Serialize(ctx);
            }

            /// <inheritdoc/>
            protected override SqlSetOperation CreateObject(SerializerContext ctx)
                => new SqlSetOperation(
                    (ISqlStatement)ctx.Read(), Sequence<ISqlQuery>.Read(ctx),
                    Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0
                    );
        }
        #endregion serializer

        #region proxies
        /// <summary>
        /// The base class calls this to change only the three inherited clauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <inheritdoc/>
        protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for left and parts makes Copy keep this node's Left and Parts.
            return this.Copy(null, null, orderBy, resultOffset, fetchFirstClause, trackerTokenSource);
        }

        /// <summary>
        /// Copy this node with optional changes.
        /// </summary>
        /// <param name="left">Replacement to node <see cref="Left"/> or null to keep the original.</param>
        /// <param name="parts">Replacement to node <see cref="Parts"/> or null to keep the original.</param>
        [ExcludeFromCodeCoverage]
        public SqlSetOperation Copy(
                ISqlStatement left = null, Sequence<ISqlQuery> parts = null,
                Option<SqlOrderBy>? orderBy = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirstClause = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument falls back to the current member through ??. For the clauses, a
            // non-null Option argument replaces the current one, so an Option with no value leaves
            // that clause empty in the copy.
            var newCompound = SqlEmit.Instance.CreateSetOperation(
                    left ?? Left, parts ?? Parts,
                    orderBy ?? OrderBy, resultOffset ?? ResultOffset, fetchFirstClause ?? FetchFirstClause
                    );
            // The copy is recorded through the given token source, which is null when the caller
            // passes none.
            TrackCopy(newCompound, trackerTokenSource);
            return newCompound;
        }

        /// <summary>
        /// Every child is passed through ctx.Apply in slot order, and a new node is built from the
        /// results even when nothing was replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <inheritdoc/>
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateSetOperation(
                    ctx.Apply(Left), ctx.Apply(Parts),
                    ctx.Apply(OrderBy), ctx.Apply(ResultOffset), ctx.Apply(FetchFirstClause)
                    );
        #endregion proxies

        #region builders
        /// <summary>
        /// Gets a builder associated to the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSetOperation>
        {
            /// <summary>
            /// Each Member holds either a plain value or a child builder for one child of the node
            /// being built.
            /// </summary>
            BaseBuilder.Member<ISqlStatement> left = default;
            Sequence<ISqlQuery> parts = default;
            /// <summary>
            /// Created from parts on first access to PartsBuilder; once it exists, BuildImpl uses
            /// its Build result instead of parts.
            /// </summary>
            SequenceBuilder<ISqlQuery> partsBuilder = default;
            BaseBuilder.Member<SqlOrderBy> orderBy = default;
            BaseBuilder.Member<SqlResultOffsetClause> resultOffset = default;
            BaseBuilder.Member<SqlFetchFirstClause> fetchFirstClause = default;

            /// <inheritdoc cref="SqlSetOperation.SqlSetOperation(ISqlStatement, Sequence{ISqlQuery}, Option{SqlOrderBy}, Option{SqlResultOffsetClause}, Option{SqlFetchFirstClause})"/>
            public Builder(SqlSetOperation origin = null) : base(origin)
            {
                // With no origin every member keeps its default, so Left must be set before
                // building a new node.
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    parts = origin.Parts;
                    // Optional clauses are copied only when present, so absent ones stay at their
                    // default.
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

            public override int TypeId => SqlConstants.SetOperation;

            public ISqlStatement Left
            {
                get => left.Value;
                // Null is rejected at once with the parameter name "value", unlike the optional
                // clause setters.
                set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
            }

            /// <summary>
            /// The field is passed by reference so the child builder obtained from the factory can
            /// be stored inside it.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref left);
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement
                => left.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the left field, so the proxy reads and
            /// writes that field directly.
            /// </summary>
            public MemberProxy<ISqlStatement> GetLeftSlot()
                => CreateMemberProxy(this, static _ => ref _.left);


            public SequenceBuilder<ISqlQuery> PartsBuilder
            {
                // Created lazily from the current parts and then kept until Parts is set again.
                get => partsBuilder ?? (partsBuilder = CreateSequenceBuilder(this.parts));
            }

            public Sequence<ISqlQuery> Parts
            {
                get => parts;
                set
                {
                    // Clearing partsBuilder after the assignment makes BuildImpl use the new
                    // sequence; a builder kept from before would otherwise override it.
                    parts = value;
                    SetModified();
                    partsBuilder = null;
                }
            }


            public SqlOrderBy OrderBy
            {
                get => orderBy.Value;
                // There is no null check here, unlike Left, since the order-by clause is optional.
                set => orderBy.SetValue(value, this);
            }

            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref orderBy);
            /// <summary>
            /// Shortcut that uses SqlOrderBy.Factory, so the child builder is a SqlOrderBy.Builder.
            /// </summary>
            public SqlOrderBy.Builder GetOrderByBuilder()
                => GetOrderByBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
                => orderBy.SetBuilder(builder, this);
            public MemberProxy<SqlOrderBy> GetOrderBySlot()
                => CreateMemberProxy(this, static _ => ref _.orderBy);
            public SqlResultOffsetClause ResultOffset
            {
                get => resultOffset.Value;
                set => resultOffset.SetValue(value, this);
            }

            public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlResultOffsetClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref resultOffset);
            /// <summary>
            /// Stores the given builder in the member, and its Build result is used in BuildImpl.
            /// </summary>
            public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlResultOffsetClause
                => resultOffset.SetBuilder(builder, this);
            public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
                => CreateMemberProxy(this, static _ => ref _.resultOffset);
            public SqlFetchFirstClause FetchFirstClause
            {
                get => fetchFirstClause.Value;
                set => fetchFirstClause.SetValue(value, this);
            }

            public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFetchFirstClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref fetchFirstClause);
            /// <summary>
            /// Shortcut that uses SqlFetchFirstClause.Factory to get a SqlFetchFirstClause.Builder.
            /// </summary>
            public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
                => GetFetchFirstClauseBuilder<SqlFetchFirstClause, SqlFetchFirstClause.Builder>(SqlFetchFirstClause.Factory);
            public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchFirstClause
                => fetchFirstClause.SetBuilder(builder, this);
            public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
                => CreateMemberProxy(this, static _ => ref _.fetchFirstClause);

            /// <inheritdoc/>
            protected override SqlSetOperation BuildImpl()
            {
                // When editing an existing node, the result comes from Origin.Copy. For each
                // member, the child builder's output wins over the stored value. A null Left or
                // Parts falls back to the origin's value inside Copy. Each clause is wrapped by
                // Option.New, so Copy never sees a null Option and always replaces the origin's
                // clause with the builder's.
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), this.partsBuilder?.Build() ?? parts,
                            Option.New(this.orderBy.Builder?.Build() ?? orderBy.Value), Option.New(this.resultOffset.Builder?.Build() ?? resultOffset.Value), Option.New(this.fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value),
                            base.CopyTrackerToken
                            );
                }
                // For a new node the members are taken the same way but passed unwrapped to
                // SqlEmit.Instance.SetOperation.
                try
                {
                    return SqlEmit.Instance.SetOperation(left.GetValue(), this.partsBuilder?.Build() ?? parts,
                            this.orderBy.Builder?.Build() ?? orderBy.Value, this.resultOffset.Builder?.Build() ?? resultOffset.Value, this.fetchFirstClause.Builder?.Build() ?? fetchFirstClause.Value
                            );
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from creating the node, such as when Left was never
                    // set, is turned into the base builder's missing-member exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }

        #endregion builders
    }

}

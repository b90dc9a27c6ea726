/*
 * An immutable syntax-tree node for a select query with an optional time option expression before
 * a required SqlSelect, plus the order-by, result-offset and fetch-first members held by the
 * SqlSetQuery base. GetSlot, Copy, Replace, the Builder and the Serializer all walk the same five
 * members in one order: time option, select, order by, offset, fetch first. New nodes come from
 * TdEmit.Instance rather than from changes to an existing node, and Copy records each new node
 * against its source through TrackCopy. The Builder gathers plain values or nested builders per
 * member and turns them into a node through Copy when it has an origin node, or through the
 * emitter when it does not.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{   
    /// <summary>
    /// OrderBy, ResultOffset and FetchFirstClause, used throughout below, are inherited from
    /// SqlSetQuery, which receives them through the base constructor calls.
    /// </summary>
    public class TdTemporalSelect : SqlSetQuery, IT12DataAst
    {
		/// <summary>
		/// The First and After attributes put TimeOptionExpression ahead of Select, matching slots
		/// 0 and 1 in GetSlot and the write order in the serializer.
		/// </summary>
		[First]
        public readonly Option<TdTimeOptionExpression> TimeOptionExpression;
        [After(nameof(TimeOptionExpression))]
        public readonly SqlSelect Select;

        /* <doc:generate>
        * See <see cref="TdEmitter.TemporalSelect(Option{TdTimeOptionExpression}, SqlSelect)"/> docs for more information.
        </doc:generate> */
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSelect select)
        {
            // Only Select is checked; the optional members are not examined here. The method
            // returns true or throws, so it can sit inside a constructor initializer and run
            // before any chained constructor.
            String __arg_Name;
            if (select == null) { __arg_Name = "Select"; } else { __arg_Name = null; }
            
            // The parameter name reported is "Select"; Builder.BuildImpl catches
            // ArgumentNullException and turns it into a missing-member exception.
            if (__arg_Name != null)
                throw new ArgumentNullException(__arg_Name, "TdTemporalSelect must not contain null members.");
            return true;
        }
        
        /* <doc:generate>
        * See <see cref="TdEmitter.TemporalSelect(Option{TdTimeOptionExpression}, SqlSelect)"/> docs for more information.
        </doc:generate> */
        [ExcludeFromCodeCoverage]
        internal TdTemporalSelect(Option<TdTimeOptionExpression> timeOptionExpression, SqlSelect select, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) : this(MemberValidation(select) ? timeOptionExpression : default, select, orderBy, resultOffset, fetchFirstClause, 0) { }

        /// <summary>
        /// As in the overload above, the ternary exists only to call MemberValidation first; it
        /// returns true or throws, so the default branch is never taken and the time option passes
        /// through unchanged. This overload also carries the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTemporalSelect(Option<TdTimeOptionExpression> timeOptionExpression, SqlSelect select, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(select) ? timeOptionExpression : default, select, orderBy, resultOffset, fetchFirstClause) { }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the validating internal one
        /// with the same leading parameters. Nothing here checks Select, so callers such as
        /// Serializer.CreateObject reach the base without MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalSelect(Option<TdTimeOptionExpression> timeOptionExpression, SqlSelect select, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler) : base(orderBy, resultOffset, fetchFirstClause, 0)
        {
            // Reading InitToken makes sure this type's static initializer, which reads
            // TdLanguageServices.InitToken, has run; the value itself is thrown away. Every
            // constructor starts with this line.
            _ = InitToken;
            TimeOptionExpression = timeOptionExpression;
            Select = select; 
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalSelect(ref LocationInfo locationInfo, Option<TdTimeOptionExpression> timeOptionExpression, SqlSelect select, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) : base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
        {
            _ = InitToken;
            TimeOptionExpression = timeOptionExpression;
            Select = select; 
        }

        /// <summary>
        /// Error node: only the base gets the location and flag, so every member here keeps its
        /// default and Select is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalSelect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;  
        }

        /// <summary>
        /// Built from a sequence of atoms, with no members assigned, so Select stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTemporalSelect(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag; NodeFactory uses this overload for error nodes at
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTemporalSelect(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalSelect(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        public const string NodeName = "TemporalSelect";
        
        /// <summary>
        /// Must return the same id as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TemporalSelect;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 to 4 maps to time option, select, order by, offset and fetch first; for
            // example index 2 fills the slot from OrderBy. Optional members fill through
            // Option.Fill, while the required Select fills the slot directly. Any other index,
            // such as 5 or -1, throws ArgumentException.
            switch (index)
            {
                case 0: return TimeOptionExpression.Fill(ref slot);
                case 1:  return slot.Fill(Select);
                case 2:  return OrderBy.Fill(ref slot);
                case 3:  return ResultOffset.Fill(ref slot);
                case 4:  return FetchFirstClause.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds"); 
        }
        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on the first read of Factory and reused afterward.
        /// </summary>
        private static TdTemporalSelect.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTemporalSelect, TdTemporalSelect.Builder>
        {
            protected override TdTemporalSelect CreateErrorNode(ref LocationInfo location) => new TdTemporalSelect(ref location);
            protected override TdTemporalSelect CreateErrorNode(Sequence<PlainAtom> text) => new TdTemporalSelect(text);

            public override Builder CreateBuilder(TdTemporalSelect node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdTemporalSelect, TdTemporalSelect.Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Passes null for the time option and Select so that Copy keeps this node's current values
        /// and only the set-query members can change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
            =>Copy(null, null, orderBy, resultOffset, fetchFirstClause, trackerTokenSource);
        /* <doc:generate>
        * See <see cref="TdEmitter.TemporalSelect(Option{TdTimeOptionExpression}, SqlSelect)"/> docs for more information.
        </doc:generate> */
        [ExcludeFromCodeCoverage]
        public new TdTemporalSelect Copy(
            Option<TdTimeOptionExpression>? timeOptionExpression = null, SqlSelect select = null, Option<SqlOrderBy>? orderBy = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirstClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. Because the option arguments are nullable,
            // a supplied empty option replaces a present one, while null leaves it alone. Select
            // cannot be cleared this way, since null means keep.
            var Result = TdEmit.Instance.CreateTemporalSelect(timeOptionExpression ?? this.TimeOptionExpression, select ?? this.Select, orderBy ?? base.OrderBy, resultOffset ?? base.ResultOffset, fetchFirstClause ?? base.FetchFirstClause);
            // Links the new node to this one through the token source, which may be null when
            // callers pass none.
            this.TrackCopy(Result, trackerTokenSource);
            return Result;
        }

        /// <summary>
        /// Each member goes through ctx.Apply in slot order, and a new node is always created, even
        /// when nothing is replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateTemporalSelect(ctx.Apply(this.TimeOptionExpression), ctx.Apply(this.Select), ctx.Apply(base.OrderBy), ctx.Apply(base.ResultOffset), ctx.Apply(base.FetchFirstClause));

        /// <summary>
        /// Each Member slot holds either a plain value or a nested builder; at build time the
        /// nested builder's result wins over the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTemporalSelect>
        {
            BaseBuilder.Member<TdTimeOptionExpression> timeOptionExpression;
			BaseBuilder.Member<SqlSelect> select;
			BaseBuilder.Member<SqlOrderBy> orderBy;
			BaseBuilder.Member<SqlResultOffsetClause> resultOffset;
			BaseBuilder.Member<SqlFetchFirstClause> fetchFirstClause;

            public Builder(TdTemporalSelect origin = null) : base(origin)
            {
                // Optional members are copied only when present, so absent options leave their
                // slot empty; Select is copied unconditionally.
                if (origin != null)
                {
                    if (origin.TimeOptionExpression.HasValue) timeOptionExpression.Value = origin.TimeOptionExpression.Value;
                    this.select.Value = origin.Select;
                    if (origin.OrderBy.HasValue) this.orderBy.Value = origin.OrderBy.Value;
                    if (origin.ResultOffset.HasValue) this.resultOffset.Value = origin.ResultOffset.Value;
                    if (origin.FetchFirstClause.HasValue) this.fetchFirstClause.Value = origin.FetchFirstClause.Value;
                }
            }

            public override int TypeId => TdConstants.TemporalSelect;
            /// <summary>
            /// Unlike Select below, this setter accepts null.
            /// </summary>
            public TdTimeOptionExpression TimeOptionExpression { get => this.timeOptionExpression.Value; set => this.timeOptionExpression.SetValue(value, this); }
            public TBuilder GetTimeOptionExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.timeOptionExpression);
            public void SetTimeOptionExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeOptionExpression => this.timeOptionExpression.SetBuilder(builder, this);
            public MemberProxy<TdTimeOptionExpression> GetTimeOptionExpressionSlot() => CreateMemberProxy<Builder, TdTimeOptionExpression>(this, c => ref c.timeOptionExpression);

            /// <summary>
            /// A null Select is rejected at assignment instead of at build time.
            /// </summary>
            public SqlSelect Select { get => this.select.Value; set => this.select.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Select value can't be null."), this); }
            public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSelect where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.select);
            /// <summary>
            /// Shortcut using SqlSelect.Factory; ResultOffset has only the factory-taking overload.
            /// </summary>
            public SqlSelect.Builder GetSelectBuilder() => GetSelectBuilder(SqlSelect.Factory);
            public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSelect => this.select.SetBuilder(builder, this);
            public MemberProxy<SqlSelect> GetSelectSlot() => CreateMemberProxy<Builder, SqlSelect>(this, c => ref c.select);

            public SqlOrderBy OrderBy { get => this.orderBy.Value; set => this.orderBy.SetValue(value, this); }
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.orderBy);
            public SqlOrderBy.Builder GetOrderByBuilder() => GetOrderByBuilder(SqlOrderBy.Factory);
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy => this.orderBy.SetBuilder(builder, this);
            public MemberProxy<SqlOrderBy> GetOrderBySlot() => CreateMemberProxy<Builder, SqlOrderBy>(this, c => ref c.orderBy);

            public SqlResultOffsetClause ResultOffset { get => this.resultOffset.Value; set => this.resultOffset.SetValue(value, this); }
            public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlResultOffsetClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.resultOffset);
            public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlResultOffsetClause => this.resultOffset.SetBuilder(builder, this);
            public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot() => CreateMemberProxy<Builder, SqlResultOffsetClause>(this, c => ref c.resultOffset);

            public SqlFetchFirstClause FetchFirstClause { get => this.fetchFirstClause.Value; set => this.fetchFirstClause.SetValue(value, this); }
            public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFetchFirstClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.fetchFirstClause);
            public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder() => GetFetchFirstClauseBuilder(SqlFetchFirstClause.Factory);
            public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchFirstClause => this.fetchFirstClause.SetBuilder(builder, this);
            public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot() => CreateMemberProxy<Builder, SqlFetchFirstClause>(this, c => ref c.fetchFirstClause);

            /* <doc:generate>
             * See <seealso cref="TdEmitter.TemporalSelect(Option{TdTimeOptionExpression}, SqlSelect)" />.
            </doc:generate>*/
            protected override TdTemporalSelect BuildImpl()
            {
                // With an origin, every member is wrapped with Option.New and passed to Copy with
                // CopyTrackerToken, so the result is tracked against the origin. Select here comes
                // from a nested builder or from the value copied out of the origin.
                if (this.Origin != null)
                    return this.Origin.Copy(Option.New<TdTimeOptionExpression>(this.timeOptionExpression.Builder?.Build() ?? this.timeOptionExpression.Value), this.select.Builder?.Build() ?? this.select.Value, Option.New<SqlOrderBy>(this.orderBy.Builder?.Build() ?? this.orderBy.Value), Option.New<SqlResultOffsetClause>(this.resultOffset.Builder?.Build() ?? this.resultOffset.Value), Option.New<SqlFetchFirstClause>(this.fetchFirstClause.Builder?.Build() ?? this.fetchFirstClause.Value), this.CopyTrackerToken);
                // Any ArgumentNullException raised inside the try, whether by a nested builder or
                // by the emitter call, is replaced by the exception returned from
                // GetMissingMemberException.
                try
                {
                    return TdEmit.Instance.TemporalSelect(this.timeOptionExpression.Builder?.Build() ?? this.timeOptionExpression.Value, this.select.Builder?.Build() ?? this.select.Value, this.orderBy.Builder?.Build() ?? this.orderBy.Value, this.resultOffset.Builder?.Build() ?? this.resultOffset.Value, this.fetchFirstClause.Builder?.Build() ?? this.fetchFirstClause.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624304420;

		/// <summary>
		/// Exported for MEF composition as an ISerializerDelegate. WriteChildren and CreateObject
		/// must list the members in the same order, or reading will assign data to the wrong
		/// member.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTemporalSelect>
        {
            public override long Key { get { return TdTemporalSelect.uniqueKey; } }
            protected override void WriteChildren(TdTemporalSelect node, SerializerContext ctx)
            {
                // Optional members serialize through their Option, which can record absence;
                // Select is written directly as a required child.
                node.TimeOptionExpression.Serialize(ctx);
                ctx.Write(node.Select);
                node.OrderBy.Serialize(ctx);
                node.ResultOffset.Serialize(ctx);
                node.FetchFirstClause.Serialize(ctx);
            }
            /// <summary>
            /// Arguments are evaluated left to right, matching the write order. This uses the
            /// filler constructor, so MemberValidation does not run on data read back.
            /// </summary>
            protected override TdTemporalSelect CreateObject(SerializerContext ctx) => new TdTemporalSelect(Option<TdTimeOptionExpression>.Read(ctx), (SqlSelect)ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
        }
		
        /// <summary>
        /// Read by every constructor to force the static initializer above.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
    }
}

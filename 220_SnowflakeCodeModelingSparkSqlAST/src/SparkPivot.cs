/*
 * Models a Spark PIVOT clause as a seven-child syntax node: the PIVOT keyword, an opening
 * parenthesis, comma-separated aggregate expressions, FOR, a pivot column list, an IN clause and a
 * closing parenthesis. Internal constructors reject null members, while the protected ones only
 * store them; the serializer and error-node factory use the protected ones. GetSlot, Replace and
 * the serializer all visit the children in one fixed order, and that order must stay the same
 * across them. Copy and the nested Builder change only the aggregate expressions, column list and
 * IN clause. New nodes are created through SparkEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [CategoryAttribute("Functions & Expressions", true, false)]
    [GrammarElementAttribute("PIVOT", true, false)]
    public class SparkPivot : SparkSelectBodyClause
    {
        public const string NodeName = "Pivot";
        /// <summary>
        /// Key reported by the nested Serializer to identify this node type.
        /// </summary>
        private const long uniqueKey = 638379769184665540L;

        #region Factory methods

        #region Invalid sequence canonizers

        /// <summary>
        /// MemberValidation sits inside the argument list, so it runs before the chained
        /// constructor stores anything. It either returns true, which passes pivot through, or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPivot(SqlKeyword pivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateExprs,
            SqlKeyword @for, SparkPivotColumnList pivotColumnList, SparkPivotInClause pivotInClause,
            SqlPunctuator rpar) : this(
            MemberValidation(pivot, lpar, aggregateExprs, @for, pivotColumnList, pivotInClause, rpar) ? pivot : null,
            lpar, aggregateExprs, @for, pivotColumnList, pivotInClause, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword pivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateExprs, SqlKeyword @for, SparkPivotColumnList pivotColumnList, SparkPivotInClause pivotInClause, SqlPunctuator rpar)
        {
            // Names the first null member in declaration order. For example, with pivot set and
            // lpar null the result is "Lpar", even when later members are also null.
            var name = pivot == null ? NodeName : lpar == null ? "Lpar" : aggregateExprs == null ? "AggregateExprs" : @for == null ? "For" : pivotColumnList == null ? "PivotColumnList" : pivotInClause == null ? "PivotInClause" : rpar == null ? "Rpar" : null;
            if (name != null) {
                throw new ArgumentNullException(name, "SparkPivot must not contain null members.");
            }
            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Stores members without checking them. The serializer's CreateObject calls this
        /// constructor with 0, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkPivot(SqlKeyword pivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateExprs, SqlKeyword @for, SparkPivotColumnList pivotColumnList, SparkPivotInClause pivotInClause, SqlPunctuator rpar, int __filler) : base(0)
        {
            Pivot = pivot;
            Lpar = lpar;
            AggregateExprs = aggregateExprs;
            For = @for;
            PivotColumnList = pivotColumnList;
            PivotInClause = pivotInClause;
            Rpar = rpar;
        }

        #region Invalid sequence normalizers

        /// <summary>
        /// Same validation as the constructor above, but it also records a source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPivot(SqlKeyword pivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateExprs, SqlKeyword @for, SparkPivotColumnList pivotColumnList, SparkPivotInClause pivotInClause, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pivot, lpar, aggregateExprs, @for, pivotColumnList, pivotInClause, rpar) ? pivot : null, lpar, aggregateExprs, @for, pivotColumnList, pivotInClause, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPivot(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword pivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateExprs, SqlKeyword @for, SparkPivotColumnList pivotColumnList, SparkPivotInClause pivotInClause, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Pivot = pivot;
            Lpar = lpar;
            AggregateExprs = aggregateExprs;
            For = @for;
            PivotColumnList = pivotColumnList;
            PivotInClause = pivotInClause;
            Rpar = rpar;
        }
        #endregion

        /// <summary>
        /// Builds a node that has a location and an error flag but no children, so every member
        /// field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkPivot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkPivot(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always an error node, because it passes true as isError. Factory1136 uses this for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkPivot(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPivot(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Pivot;

        /// <summary>
        /// Index 2 lets the sequence fill the slot itself rather than passing it as one child.
        /// Indexes 0 to 6 match SlotCount, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Pivot);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return AggregateExprs.Fill(ref slot);
                case 3:
                    return slot.Fill(For);
                case 4:
                    return slot.Fill(PivotColumnList);
                case 5:
                    return slot.Fill(PivotInClause);
                case 6:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// A null argument keeps the current member, so Copy cannot clear a member. The PIVOT, FOR
        /// and parenthesis tokens are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkPivot Copy(Sequence<SqlExpr, SqlComma> aggregateExprs = null, SparkPivotColumnList pivotColumnList = null, SparkPivotInClause pivotInClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through SparkEmit rather than a constructor, then TrackCopy links the copy to
            // this node using the optional token source.
            var copy = SparkEmit.Instance.CreatePivot(Pivot, Lpar, aggregateExprs ?? AggregateExprs, For, pivotColumnList ?? PivotColumnList, pivotInClause ?? PivotInClause, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to all seven children in slot order and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SparkEmit.Instance.CreatePivot(
                ctx.Apply<SqlKeyword>(Pivot),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlExpr, SqlComma>(AggregateExprs),
                ctx.Apply<SqlKeyword>(For),
                ctx.Apply<SparkPivotColumnList>(PivotColumnList),
                ctx.Apply<SparkPivotInClause>(PivotInClause),
                ctx.Apply<SqlPunctuator>(Rpar));

        #region Fields

        public readonly SqlKeyword Pivot;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlExpr, SqlComma> AggregateExprs;
        public readonly SqlKeyword For;
        public readonly SparkPivotColumnList PivotColumnList;
        public readonly SparkPivotInClause PivotInClause;
        public readonly SqlPunctuator Rpar;

        #endregion

        #region Factory and builder

        /// <summary>
        /// Cached on first access to Factory.
        /// </summary>
        private static Factory<SparkPivot, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkPivot, Builder> Factory => factory ?? (factory = new Factory1136());

        [ExcludeFromCodeCoverage]
        private class Factory1136 : Factory<SparkPivot, Builder>
        {
            /// <summary>
            /// Error nodes are built from either a location or raw text, using the error-only
            /// constructors.
            /// </summary>
            protected override SparkPivot CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) =>
                new SparkPivot(ref location);

            protected override SparkPivot CreateErrorNode(Sequence<PlainAtom> text) => new SparkPivot(text);

            public override Builder CreateBuilder(SparkPivot node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkPivot>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Write order must match the read order in CreateObject. Otherwise the casts there
            /// would receive the wrong child types.
            /// </summary>
            protected override void WriteChildren(SparkPivot node, SerializerContext ctx)
            {
                ctx.Write(node.Pivot);
                ctx.Write(node.Lpar);
                node.AggregateExprs.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.PivotColumnList);
                ctx.Write(node.PivotInClause);
                ctx.Write(node.Rpar);
            }

            protected override SparkPivot CreateObject(SerializerContext ctx)
            {
                // Each Read consumes the next child in the order WriteChildren wrote them, and C#
                // evaluates these arguments left to right.
                return new SparkPivot((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlKeyword)ctx.Read(), (SparkPivotColumnList)ctx.Read(), (SparkPivotInClause)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkPivot>
        {
            private Sequence<SqlExpr, SqlComma> aggregateExprs;
            private SequenceBuilder<SqlExpr, SqlComma> aggregateExprsBuilder;
            private Member<SparkPivotColumnList> pivotColumnList;
            private Member<SparkPivotInClause> pivotInClause;
            /// <summary>
            /// Without an origin all three members start empty, so BuildImpl must receive them from
            /// the setters or sub-builders.
            /// </summary>
            public Builder(SparkPivot origin = null) : base(origin)
            {
                if (origin != null)
                {
                    aggregateExprs = origin.AggregateExprs;
                    pivotColumnList.Value = origin.PivotColumnList;
                    pivotInClause.Value = origin.PivotInClause;
                }
            }

            public override int TypeId => SparkConstants.Pivot;

            /// <summary>
            /// Created on first use from the current aggregateExprs. Once it exists, its Build
            /// result takes precedence over aggregateExprs in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> AggregateExprsBuilder => aggregateExprsBuilder ?? (aggregateExprsBuilder = CreateSequenceBuilder(aggregateExprs));

            public Sequence<SqlExpr, SqlComma> AggregateExprs
            {
                get => aggregateExprs;
                set
                {
                    // Dropping the sequence builder makes sure the newly assigned sequence is the
                    // one BuildImpl uses.
                    aggregateExprs = value;
                    SetModified();
                    aggregateExprsBuilder = null;
                }
            }

            public SparkPivotColumnList PivotColumnList
            {
                get => pivotColumnList.Value;
                // The builder rejects null here, unlike Copy, which treats null as "keep".
                set => pivotColumnList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PivotColumnList value can't be null."), this);
            }

            /// <summary>
            /// There is no parameterless overload for the column list, because SparkPivotColumnList
            /// is abstract and the caller must name a concrete factory.
            /// </summary>
            public TBuilder GetPivotColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkPivotColumnList where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SparkPivotColumnList, TNode, TBuilder>(factory, ref pivotColumnList);
            public void SetPivotColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkPivotColumnList => pivotColumnList.SetBuilder(builder, this);
            public MemberProxy<SparkPivotColumnList> GetPivotColumnListSlot()
            {
                return CreateMemberProxy<SparkPivot.Builder, SparkPivotColumnList>(this, (SparkPivot.Builder builder) => ref builder.pivotColumnList);
            }

            public SparkPivotInClause PivotInClause
            {
                get => pivotInClause.Value;
                set => pivotInClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PivotInClause value can't be null."), this);
            }

            public TBuilder GetPivotInClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkPivotInClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SparkPivotInClause, TNode, TBuilder>(factory, ref pivotInClause);
            /// <summary>
            /// Uses SparkPivotInClause.Factory as the default builder factory.
            /// </summary>
            public SparkPivotInClause.Builder GetPivotInClauseBuilder() => GetPivotInClauseBuilder(SparkPivotInClause.Factory);
            public void SetPivotInClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkPivotInClause => pivotInClause.SetBuilder(builder, this);
            public MemberProxy<SparkPivotInClause> GetPivotInClauseSlot()
            {
                return CreateMemberProxy<SparkPivot.Builder, SparkPivotInClause>(this, (SparkPivot.Builder builder) => ref builder.pivotInClause);
            }


            protected override SparkPivot BuildImpl()
            {
                // With an origin, any member still null falls back to the origin's value through
                // Copy's null handling, and the origin's tracker token is passed on.
                if (Origin != null)
                    return Origin.Copy(
                        aggregateExprsBuilder?.Build() ?? aggregateExprs,
                        pivotColumnList.GetValue(),
                        pivotInClause.Builder?.Build() ?? pivotInClause.Value,
                        CopyTrackerToken);
                try
                {
                    // Note the argument order here: column list first, then aggregates, then IN
                    // clause. Comments collected on the builder go to the new node.
                    return SparkEmit.Instance.Pivot(
                        pivotColumnList.GetValue(),
                        aggregateExprsBuilder?.Build() ?? aggregateExprs,
                        pivotInClause.Builder?.Build() ?? pivotInClause.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Rewraps a null member from SparkEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}

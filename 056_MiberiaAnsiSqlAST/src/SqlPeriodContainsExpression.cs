/*
 * Defines the syntax-tree node for a period "contains" comparison, with three children in slot
 * order: left expression, operator and right expression. Nodes come from the validating
 * constructors, from Copy and Replace (both go through SqlEmit.Instance), from the nested Builder,
 * or from the Serializer, which writes Left, Operator and Right and reads them back in that same
 * order. The static Factory property creates the nested NodeFactory on first use; it makes error
 * nodes and builders. Builder stores only Left and Right, and the operator comes from the origin
 * node or from SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlPeriodContainsExpression : SqlPeriodExpression
    {
        public const string NodeName = "PeriodContainsExpression";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723486133472L;
        /// <summary>
        /// Returns the inherited Operator under a name specific to this node kind; it holds no
        /// separate state.
        /// </summary>
        public SqlOperator Contains => Operator;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so a null member
        /// throws before any base constructor runs. It returns true whenever it returns at all, so
        /// the conditional always passes left through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPeriodContainsExpression(SqlExpr left, SqlOperator @operator, SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            // Only the first null is reported, checked in the order Left, Operator, Right; with
            // left and right both null, the exception names "Left".
            var nullMemberName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlPeriodContainsExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no null checks, and the ignored int parameter only gives it a different signature
        /// from the validating overload; the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPeriodContainsExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

        /// <summary>
        /// Located form of the validating constructor, using the same trick of validating inside
        /// the initializer before delegating to the location-taking overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPeriodContainsExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodContainsExpression(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodContainsExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory.CreateErrorNode(text) uses this constructor to build an error node from raw
        /// text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPeriodContainsExpression(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// NodeFactory.CreateErrorNode(ref location) uses this constructor, which always passes
        /// isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPeriodContainsExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodContainsExpression(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
       protected override int AstType => SqlConstants.PeriodContainsExpression;

        /// <summary>
        /// Maps index 0, 1 and 2 to Left, Operator and Right, matching SlotCount and the serializer
        /// order; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
       protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);

            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
       protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]

        public static Factory<SqlPeriodContainsExpression, SqlPeriodContainsExpression.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// This override and the two below send the base-class copy hooks to the typed Copy, so
        /// copying through any base type still gives this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected override SqlPeriodExpression CopyPeriodExpression(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]

        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]

        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]

        public SqlPeriodContainsExpression Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy cannot clear a child, and
            // the Operator is always reused; for example, Copy(right: x) keeps the original Left
            // and Operator and uses x as Right.
            var result = SqlEmit.Instance.CreatePeriodContainsExpression(left ?? Left, Operator, right ?? Right);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, Replace passes all three children through the context, including the
        /// Operator.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreatePeriodContainsExpression(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Right));

        [ExcludeFromCodeCoverage]

        private class NodeFactory : Factory<SqlPeriodContainsExpression, Builder>
        {
            protected override SqlPeriodContainsExpression CreateErrorNode(ref LocationInfo location) => new SqlPeriodContainsExpression(ref location);

            protected override SqlPeriodContainsExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlPeriodContainsExpression(text);

            public override Builder CreateBuilder(SqlPeriodContainsExpression node) =>
                new SqlPeriodContainsExpression.Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns the uniqueKey constant, and
        /// WriteChildren and CreateObject must keep the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPeriodContainsExpression>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlPeriodContainsExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Reads the three values in the order they were written and casts each one, so an
            /// out-of-order or mismatched stream fails with InvalidCastException; the
            /// non-validating constructor is used.
            /// </summary>
            protected override SqlPeriodContainsExpression CreateObject(SerializerContext ctx) =>
                new SqlPeriodContainsExpression
                (
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    0
               );
        }
        
        [ExcludeFromCodeCoverage]

        public class Builder : CompoundBuilder<SqlPeriodContainsExpression>
        {
            /// <summary>
            /// The child fields are passed by ref to GetBuilder and to the proxy lambdas, so those
            /// calls act on the field itself.
            /// </summary>
            private Member<SqlExpr> left;
            private Member<SqlExpr> right;

            public Builder(SqlPeriodContainsExpression origin = null) : base(origin)
            {
                // Seeding from the origin means any member the caller never sets keeps the
                // origin's child.
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.PeriodContainsExpression;

            public SqlExpr Left
            {
                get { return left.Value; }
                // A null value is rejected here with ArgumentNullException instead of being
                // stored.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            /// <summary>
            /// Hands the left field by ref to the base GetBuilder, which returns a child builder of
            /// the requested type for that member.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr{
                left.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own left
                // field.
                return CreateMemberProxy<SqlPeriodContainsExpression.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (SqlPeriodContainsExpression.Builder arg) => ref arg.left);
            }

            public SqlExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr{
                right.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy<SqlPeriodContainsExpression.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (SqlPeriodContainsExpression.Builder arg) => ref arg.right);
            }

            /// <summary>
            /// With an origin, the result comes from Origin.Copy, which keeps the origin's Operator
            /// and uses the origin's child for any null member. Without an origin, SqlEmit builds a
            /// fresh node with Comments, and an ArgumentNullException for a missing member is
            /// rethrown as the exception that GetMissingMemberException produces.
            /// </summary>
            protected override SqlPeriodContainsExpression BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.PeriodContainsExpression(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}

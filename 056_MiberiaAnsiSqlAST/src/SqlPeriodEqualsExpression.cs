/*
 * Defines the syntax-tree node for a period "equals" comparison, with three children in slot
 * order: left expression, operator and right expression. Nodes come from the validating
 * constructors, from Copy and Replace through SqlEmit.Instance, from the nested Builder, or from
 * the Serializer, which writes and reads Left, Operator and Right in the same order. The static
 * Factory property creates the nested NodeFactory on first use; it makes error nodes and builders.
 * Builder stores only the two operands, and the operator is taken from the origin node or supplied
 * by SqlEmit.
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
    public class SqlPeriodEqualsExpression : SqlPeriodExpression
    {
        public const string NodeName = "PeriodEqualsExpression";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723486134808L;
        /// <summary>
        /// Returns the inherited Operator under a name specific to this node kind; it holds no
        /// separate state.
        /// </summary>
        public SqlOperator Equals => Operator;

        /// <summary>
        /// Null checks happen in the initializer argument list, so MemberValidation throws before
        /// the base constructor runs. Because it returns true whenever it returns, left is always
        /// forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPeriodEqualsExpression(SqlExpr left, SqlOperator @operator, SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            // Reports only the first null, in the order Left, Operator, Right; if both the
            // operator and right are null, the parameter name is "Operator".
            var nullMemberName = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlPeriodEqualsExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation, and the unused int only sets this signature apart; the Serializer
        /// relies on it when rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPeriodEqualsExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

        /// <summary>
        /// Located variant, which checks members before delegating to the location-taking
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPeriodEqualsExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodEqualsExpression(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodEqualsExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory.CreateErrorNode(text) uses this constructor for error nodes built from raw
        /// text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPeriodEqualsExpression(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// NodeFactory.CreateErrorNode(ref location) uses this constructor, which always marks the
        /// node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPeriodEqualsExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodEqualsExpression(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
       protected override int AstType => SqlConstants.PeriodEqualsExpression;

        /// <summary>
        /// Index 0, 1 and 2 give Left, Operator and Right, in line with SlotCount and the
        /// serializer; any other index throws ArgumentException.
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
        /// The NodeFactory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]

        public static Factory<SqlPeriodEqualsExpression, SqlPeriodEqualsExpression.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// This override and the next two route every inherited copy hook to the typed Copy, so the
        /// copy keeps the subclass type.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected override SqlPeriodExpression CopyPeriodExpression(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]

        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]

        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]

        public SqlPeriodEqualsExpression Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the existing child, and the Operator is never replaced; for
            // example, Copy(left: y) returns a node with y as Left and the original Operator and
            // Right.
            var result = SqlEmit.Instance.CreatePeriodEqualsExpression(left ?? Left, Operator, right ?? Right);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// All three children, the Operator included, are passed through the replacer context
        /// before a new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreatePeriodEqualsExpression(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Right));

        [ExcludeFromCodeCoverage]

        private class NodeFactory : Factory<SqlPeriodEqualsExpression, Builder>
        {
            protected override SqlPeriodEqualsExpression CreateErrorNode(ref LocationInfo location) => new SqlPeriodEqualsExpression(ref location);

            protected override SqlPeriodEqualsExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlPeriodEqualsExpression(text);

            public override Builder CreateBuilder(SqlPeriodEqualsExpression node) =>
                new SqlPeriodEqualsExpression.Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns uniqueKey, and the child
        /// order in WriteChildren must match the order CreateObject reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPeriodEqualsExpression>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlPeriodEqualsExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// The three values are cast in write order, so a type mismatch throws
            /// InvalidCastException, and the node is built without null validation.
            /// </summary>
            protected override SqlPeriodEqualsExpression CreateObject(SerializerContext ctx) =>
                new SqlPeriodEqualsExpression
                (
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    0
               );
        }
        
        [ExcludeFromCodeCoverage]

        public class Builder : CompoundBuilder<SqlPeriodEqualsExpression>
        {
            /// <summary>
            /// These fields are handed out by ref to GetBuilder and to the proxy lambdas, so
            /// changes land in the builder itself.
            /// </summary>
            private Member<SqlExpr> left;
            private Member<SqlExpr> right;

            public Builder(SqlPeriodEqualsExpression origin = null) : base(origin)
            {
                // Copying the origin's children first means members the caller leaves alone keep
                // the original values.
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.PeriodEqualsExpression;

            public SqlExpr Left
            {
                get { return left.Value; }
                // Null is refused with ArgumentNullException rather than being stored.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            /// <summary>
            /// Passes the left field by ref to the base GetBuilder, which yields a typed child
            /// builder for that member.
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
                // The ref-returning lambda gives the proxy direct access to the builder's left
                // field.
                return CreateMemberProxy<SqlPeriodEqualsExpression.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (SqlPeriodEqualsExpression.Builder arg) => ref arg.left);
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
                return CreateMemberProxy<SqlPeriodEqualsExpression.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (SqlPeriodEqualsExpression.Builder arg) => ref arg.right);
            }

            /// <summary>
            /// With an origin, Origin.Copy reuses its Operator and replaces only the non-null
            /// members. Otherwise SqlEmit creates the node with Comments, and an
            /// ArgumentNullException for an unset member becomes the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override SqlPeriodEqualsExpression BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.PeriodEqualsExpression(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}

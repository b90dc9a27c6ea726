/*
 * Defines the syntax-tree node for a binary expression marked with the PRECEDES grammar element.
 * The node holds a left expression, an operator and a right expression. Nodes come from the
 * validating internal constructors, from the nested Builder, or from the Serializer. All three
 * paths expose the children in the fixed order Left, Operator, Right. The Builder tracks only the
 * two operands and takes the operator from its origin node or leaves it to SqlEmit. Copy and
 * Replace never mutate a node; both build a new one through
 * SqlEmit.Instance.CreatePeriodPrecedesExpression.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    [Category("Operator")]
    [GrammarElement("PRECEDES")]
    public class SqlPeriodPrecedesExpression : SqlPeriodExpression
    {
        #region Constructors

        #region Regular constructors

        /// <summary>
        /// Public-facing constructor that rejects null children. The check sits inside the argument
        /// expression because C# runs nothing before a this(...) call. MemberValidation either
        /// throws or yields true, so left is passed on unchanged.
        /// </summary>
        internal SqlPeriodPrecedesExpression(SqlExpr left, SqlOperator @operator, SqlExpr right) :
            this(MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, right, 0)
        { }

        /// <summary>
        /// Throws for the first null member only, checked in the order Left, Operator, Right. For
        /// example, with both left and right null, the exception names "Left".
        /// </summary>
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            string member = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (member != null)
            {
                throw new ArgumentNullException(member, "SqlPeriodPrecedesExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor. The unused int parameter only gives it a signature distinct
        /// from the three-argument internal constructor, so the Serializer and subclasses can call
        /// it without triggering MemberValidation.
        /// </summary>
        protected SqlPeriodPrecedesExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

        #endregion

        #region Fused constructors


        /// <summary>
        /// Same null check as the regular constructor, but the node also records the source
        /// location passed by reference.
        /// </summary>
        internal SqlPeriodPrecedesExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator, right) { }
        protected SqlPeriodPrecedesExpression(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right) { }
        protected SqlPeriodPrecedesExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal SqlPeriodPrecedesExpression(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error-node constructor: forwards isError = true to the base. Used by
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        protected internal SqlPeriodPrecedesExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SqlPeriodPrecedesExpression(PlainAtom node) : base(node) { }

        #endregion

        #endregion

        #region Properties

        protected override int AstType => SqlConstants.PeriodPrecedesExpression;

        /// <summary>
        /// Must match the number of cases GetSlot handles, indexes 0 through 2.
        /// </summary>
        protected override int SlotCount => 3;

        #endregion

        #region Functions

        /// <summary>
        /// Slot order Left, Operator, Right is the same order the Serializer writes. Any index
        /// outside 0 to 2 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        #region Factory

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field, so later calls return the same
        /// NodeFactory.
        /// </summary>
        public static Factory<SqlPeriodPrecedesExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<SqlPeriodPrecedesExpression, Builder>
        {
            protected override SqlPeriodPrecedesExpression CreateErrorNode(ref LocationInfo location) => new SqlPeriodPrecedesExpression(ref location);
            protected override SqlPeriodPrecedesExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlPeriodPrecedesExpression(text);
            public override Builder CreateBuilder(SqlPeriodPrecedesExpression node) => new Builder(node);
        }

        /// <summary>
        /// Mutable builder for the two operands. The operator is not a member here: BuildImpl
        /// either reuses the origin's operator through Copy or lets SqlEmit supply one.
        /// </summary>
        public new class Builder : CompoundBuilder<SqlPeriodPrecedesExpression>
        {
            private Member<SqlExpr> left;
            private Member<SqlExpr> right;

            /// <summary>
            /// When started from an existing node, the builder preloads its operands so a Build
            /// with no changes copies them as they are.
            /// </summary>
            public Builder(SqlPeriodPrecedesExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.PeriodPrecedesExpression;

            public SqlExpr Left
            {
                get => this.left.Value;
                // Null is rejected here, so an operand can only be unset if it was never assigned.
                set => this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.left);

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.left.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns a reference to the field itself, so the proxy reads and writes
            /// this builder's left member directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.left);


            public SqlExpr Right
            {
                get => this.right.Value;
                set => this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.right);

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.right.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetRightSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.right);


            protected override SqlPeriodPrecedesExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's operator and
                    // takes the builder's current operands.
                    return this.Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted from the operands plus any
                    // comments collected on the builder.
                    return SqlEmit.Instance.PeriodPrecedesExpression(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter, such as from an operand that was
                    // never set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it
        /// without a direct reference.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPeriodPrecedesExpression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlPeriodPrecedesExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Reads must follow the WriteChildren order exactly. The filler overload is used, so a
            /// deserialized node skips null validation.
            /// </summary>
            protected override SqlPeriodPrecedesExpression CreateObject(SerializerContext ctx)
            {
                return new SqlPeriodPrecedesExpression
                (
                    (SqlExpr)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Fixed value returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723486139227;

        #endregion

        #endregion

        #region Copy

        /// <summary>
        /// Each base-level copy hook forwards to the typed Copy, so copying through a base
        /// reference still yields a SqlPeriodPrecedesExpression.
        /// </summary>
        protected override SqlPeriodExpression CopyPeriodExpression(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        /// <summary>
        /// A null argument means "keep the current child". For example, Copy(right: x) keeps Left
        /// and Operator and replaces only Right.
        /// </summary>
        public SqlPeriodPrecedesExpression Copy(SqlExpr left = default(SqlExpr), SqlExpr right = default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy = SqlEmit.Instance.CreatePeriodPrecedesExpression(left ?? this.Left, this.Operator, right ?? this.Right);
            // Registers the copy with the tracker token source, which may be null when the default
            // is used.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replace

        /// <summary>
        /// Unlike Copy, the replacer context is applied to all three children, so the operator can
        /// be replaced too.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreatePeriodPrecedesExpression(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));

        #endregion

        #region Properties

        /// <summary>
        /// Same object as Operator, under the grammar element's name.
        /// </summary>
        public SqlOperator Precedes => this.Operator;

        #endregion

        #region Static Members

        public const string NodeName = "PeriodPrecedesExpression";

        #endregion
    }

}

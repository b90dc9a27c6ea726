/*
 * Represents a subtraction as an immutable syntax-tree node holding a left operand, an operator
 * token and a right operand. Nodes are created by the validating constructors, the serializer, the
 * lazily created factory or the nested Builder. Build either copies the builder's origin with new
 * operands or asks the shared emitter for a fresh node. Generic traversal sees the children
 * through three ordered slots, and the serializer writes and reads them in that same Left,
 * Operator, Right order, so these orders must stay in step. Copy and Replace return new nodes
 * through the emitter instead of changing this one.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;

    public class InfExprMinus : InfExprBinaryOperation
    {
        public const string NodeName = "Minus";
        /// <summary>
        /// Cached factory instance, null until the Factory property is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Alias for the inherited Operator, named after this node kind.
        /// </summary>
        public InfExprOperator Minus => this.Operator;

        /// <summary>
        /// The conditional in the initializer runs MemberValidation before any base constructor. It
        /// either throws or yields true, so left always passes through unchanged. The trailing 0
        /// only selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprMinus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right) 
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Checks members in the order Left, Operator, Right and reports only the first null one.
        /// For example, with left and right both null the exception names "Left". It returns true
        /// so that it can sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        {
            string name = null;
            if (left == null)
                name = "Left";
            else if (@operator == null)
                name = "Operator";
            else if (right == null)
                name = "Right";
            if (name != null) throw new ArgumentNullException(name, "InfExprMinus must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating overload whose int parameter exists only to give it a distinct signature.
        /// The serializer calls it directly, so values read from a stream skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprMinus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) 
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Validates like the three-argument constructor and also passes the source location by
        /// reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprMinus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprMinus(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right) :
            base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprMinus(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms. NodeFactory uses it when no well-formed
        /// subtraction is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprMinus(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location, with isError fixed to true. This is the overload
        /// NodeFactory calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprMinus(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprMinus(PlainAtom node) :
            base(node)
        {
        }

        /// <summary>
        /// Must equal the Builder's TypeId, since both identify the node kind as
        /// InfExprConstants.Minus.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.Minus;

        /// <summary>
        /// Maps slot indexes to children: 0 is Left, 1 is Operator and 2 is Right. Any other index,
        /// negatives included, throws ArgumentException, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723443496305L;

        /// <summary>
        /// Creates the factory on first access and reuses it afterwards, with no locking around the
        /// assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprMinus, InfExprMinus.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Both base-class copy hooks forward to Copy, so copying through the base type still
        /// yields an InfExprMinus.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation CopyBinaryOperation(InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments gives a new node
        /// with the same children. A child cannot be cleared this way. The operator token is always
        /// taken from this node, and TrackCopy then associates the result with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprMinus Copy(InfExprExpression left = null, InfExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = InfExprEmit.Instance.CreateMinus(left??Left, this.Operator, right??Right);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, this passes the operator through the replacer too, so all three children
        /// can be substituted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateMinus(ctx.Apply(Left), ctx.Apply(this.Operator), ctx.Apply(Right));
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprMinus, InfExprMinus.Builder>
        {
            protected override InfExprMinus CreateErrorNode(ref LocationInfo location) => new InfExprMinus(ref location);

            protected override InfExprMinus CreateErrorNode(Sequence<PlainAtom> text) => new InfExprMinus(text);

            public override InfExprMinus.Builder CreateBuilder(InfExprMinus node) => new InfExprMinus.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprMinus>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject, because each child is read
            /// back positionally.
            /// </summary>
            protected override void WriteChildren(InfExprMinus node, SerializerContext ctx)
            {
                ctx.Write<InfExprExpression>(node.Left);
                ctx.Write<InfExprOperator>(node.Operator);
                ctx.Write<InfExprExpression>(node.Right);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls return Left, Operator
            /// and Right in the order they were written.
            /// </summary>
            protected override InfExprMinus CreateObject(SerializerContext ctx) =>
                new InfExprMinus((InfExprExpression) ctx.Read(), (InfExprOperator) ctx.Read(), (InfExprExpression) ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprMinus>
        {
            /// <summary>
            /// Operand members edited in place through ref access by the builder and member-proxy
            /// helpers; there is no operator member.
            /// </summary>
            private Member<InfExprExpression> left;
            private Member<InfExprExpression> right;

            /// <summary>
            /// With an origin, both operands start from the origin's children so unchanged members
            /// carry over into Build.
            /// </summary>
            public Builder(InfExprMinus origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => InfExprConstants.Minus;

            public InfExprExpression Left
            {
                get => left.Value;
                // Null is rejected immediately rather than at Build time.
                set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
            }

            /// <summary>
            /// Passes the member by ref so the child builder is stored in this builder's own field.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfExprExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfExprExpression, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfExprExpression
            {
                left.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda binds the proxy to this builder's left field, so writes
            /// through it change this builder.
            /// </summary>
            public MemberProxy<InfExprExpression> GetLeftSlot()
            {
                return CreateMemberProxy(this, b => ref b.left);
            }

            public InfExprExpression Right
            {
                get => right.Value;
                set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfExprExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfExprExpression, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfExprExpression
            {
                right.SetBuilder(builder, this);
            }

            public MemberProxy<InfExprExpression> GetRightSlot()
            {
                return CreateMemberProxy(this, b => ref b.right);
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's operator and uses the
            /// builder's operands and copy-tracker token. Without one, the emitter creates the node
            /// from the operands and Comments. A null operand then surfaces as
            /// ArgumentNullException, which GetMissingMemberException turns into the builder's
            /// missing-member error.
            /// </summary>
            protected override InfExprMinus BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                try
                {
                    return InfExprEmit.Instance.Minus(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException arg)
                {
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }
}

/*
 * Defines a syntax tree node for a binary operation, storing a left expression, an operator token
 * and a right expression, and adds the type id, traversal slots, serialization, builder and copy
 * support for it. Construction goes through validating constructors that reject null members,
 * through the Builder, or through the Serializer, which skips that check. The Builder tracks only
 * the operands, reusing the origin's operator or letting InfExprEmit supply one. Traversal slots
 * and the serialized form both follow the order Left, Operator, Right. Copy and Replace create new
 * nodes through InfExprEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// The operands and operator come from InfExprBinaryOperation; this class binds them to the
    /// Modulus type id.
    /// </summary>
    public class InfExprModulus : InfExprBinaryOperation
    {
        public const string NodeName = "Modulus";

        /// <summary>
        /// Lazily created factory instance, assigned by the Factory getter.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer Key that identifies this node type in serialized data; the ConcatPipe node
        /// uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723443502952L;


        /// <summary>
        /// Exposes the inherited Operator under this node's own name.
        /// </summary>
        public InfExprOperator Modulus
        {
            get { return this.Operator; }
        }

        /// <summary>
        /// Validation happens in the constructor initializer, before the base constructor runs.
        /// Because MemberValidation either throws or returns true, left is always forwarded as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprModulus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right) :
            this((MemberValidation(left, @operator, right)) ? left : null, @operator, right, 0)
        { }
        /// <summary>
        /// Checks Left, then Operator, then Right, and throws for the first null one. For example,
        /// null left and null right report Left.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        {
            const string errorMessageMemberNull = "InfExprModulus must not contain null members.";
            string memberErrorIdentifier =
                (left is null) ? nameof(Left) :
                (@operator is null) ? nameof(Operator) :
                (right is null) ? nameof(Right) :
                null;
            if (memberErrorIdentifier is not null)
            {
                throw new ArgumentNullException(memberErrorIdentifier, errorMessageMemberNull);
            }
            return true;
        }
        /// <summary>
        /// Unvalidated path used by the Serializer. The dummy int exists only to give this overload
        /// a signature distinct from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprModulus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) :
            base(left, @operator, right, 0)
        { }

        /// <summary>
        /// Validates like the three-argument constructor, then forwards the location info to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprModulus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, @operator, right)) ? left : null, @operator, right) { }
        [ExcludeFromCodeCoverage]
        protected InfExprModulus(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right) :
            base(ref locationInfo, left, @operator, right) { }
        [ExcludeFromCodeCoverage]
        protected InfExprModulus(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error-node constructors: NodeFactory uses this one for raw text and the next one for a
        /// location, which sets isError to true in the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprModulus(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal InfExprModulus(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected InfExprModulus(PlainAtom node) : base(node) { }

        /// <summary>
        /// Same id as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return InfExprConstants.Modulus; }
        }
        /// <summary>
        /// Slot 0 is Left, 1 is Operator and 2 is Right, and out-of-range indexes throw. The casts
        /// pick the compound or atom overload of slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill((ICompound)Left),
                1 => slot.Fill((Atom)Operator),
                2 => slot.Fill((ICompound)Right),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }
        /// <summary>
        /// Kept equal to the indexes handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Creates the NodeFactory on first use and caches it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprModulus, InfExprModulus.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }




        /// <summary>
        /// Provides error nodes and builders to the generic Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprModulus, InfExprModulus.Builder>
        {
            protected override InfExprModulus CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprModulus(ref location);
            }
            protected override InfExprModulus CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprModulus(text);
            }
            public override InfExprModulus.Builder CreateBuilder(InfExprModulus node)
            {
                return new InfExprModulus.Builder(node);
            }
        }

        /// <summary>
        /// MEF export lets this serializer be found as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprModulus>
        {
            public override long Key { get { return InfExprModulus.uniqueKey; } }
            /// <summary>
            /// Must stay in the same order that CreateObject reads.
            /// </summary>
            protected override void WriteChildren(InfExprModulus node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }
            protected override InfExprModulus CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the Read calls consume Left, Operator
                // and Right as written. The 0 filler bypasses MemberValidation.
                return new InfExprModulus((InfExprExpression)ctx.Read(), (InfExprOperator)ctx.Read(), (InfExprExpression)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Only the operands are builder members. The operator comes from the origin on copy or is
        /// left to InfExprEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprModulus>
        {
            private Member<InfExprExpression> left;
            private Member<InfExprExpression> right;
            /// <summary>
            /// Preloads both operands from an origin so that untouched members survive a rebuild.
            /// </summary>
            public Builder(InfExprModulus origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return InfExprConstants.Modulus; } }

            /// <summary>
            /// Null is rejected here before SetValue stores the value with this builder as owner.
            /// </summary>
            public InfExprExpression Left
            {
                get { return left.Value; }
                set
                {
                    left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
                }
            }
            /// <summary>
            /// Hands the left member by reference to the base GetBuilder, which produces a nested
            /// builder through the factory.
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
            /// Proxy bound by reference to the left field of this builder.
            /// </summary>
            public MemberProxy<InfExprExpression> GetLeftSlot()
            {
                return CreateMemberProxy(this, _ => ref _.left);
            }
            public InfExprExpression Right
            {
                get { return right.Value; }
                set
                {
                    right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
                }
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
                return CreateMemberProxy(this, _ => ref _.right);
            }

            /// <summary>
            /// With an origin, the builder copies it, so its operator and tracker token carry over.
            /// Otherwise a fresh node comes from InfExprEmit with Comments, and an
            /// ArgumentNullException there is rethrown as GetMissingMemberException's result.
            /// </summary>
            protected override InfExprModulus BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.Modulus(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Both base copy hooks forward to Copy, so copies keep the InfExprModulus type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation CopyBinaryOperation(InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(left, right, trackerTokenSource);
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(left, right, trackerTokenSource);
        /// <summary>
        /// Each null argument falls back to the current operand, and the operator is always reused.
        /// For example, Copy(left: y) keeps Right and Operator but uses y. TrackCopy records the
        /// new node as a copy of this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprModulus Copy(InfExprExpression left = null, InfExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = InfExprEmit.Instance.CreateModulus(left ?? Left, this.Operator, right ?? Right);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Passes every child, including the operator, through the context, whereas Copy leaves the
        /// operator untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateModulus(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
    }
}

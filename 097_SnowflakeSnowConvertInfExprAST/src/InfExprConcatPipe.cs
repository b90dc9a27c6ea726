/*
 * Defines a syntax tree node for a binary operation, holding a left expression, an operator token
 * and a right expression, with its type id, slot layout, serialization, builder and copy logic.
 * Nodes come from the validating constructors, from the Builder, or from the Serializer, which
 * uses a non-validating constructor. The Builder edits only the two operands and takes the
 * operator from the origin node or leaves it to InfExprEmit. Children are exposed to generic
 * traversal as slots 0 to 2 and are serialized in the same Left, Operator, Right order. Copy and
 * Replace return new nodes built through InfExprEmit.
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
    /// Left, Operator and Right live in the InfExprBinaryOperation base; this class adds the
    /// members that tie them to the ConcatPipe type id.
    /// </summary>
    public class InfExprConcatPipe : InfExprBinaryOperation
    {
        public const string NodeName = "ConcatPipe";

        /// <summary>
        /// Cached factory, filled on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to tag this node type in serialized data; the Modulus
        /// node uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723443504865L;


        /// <summary>
        /// Second name for the inherited Operator, read straight from the base.
        /// </summary>
        public InfExprOperator ConcatPipe
        {
            get { return this.Operator; }
        }

        /// <summary>
        /// MemberValidation runs inside the constructor chain, before the base constructor. It
        /// throws on any null member and otherwise returns true, so left passes through unchanged
        /// and the ternary's null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprConcatPipe(InfExprExpression left, InfExprOperator @operator, InfExprExpression right) :
            this((MemberValidation(left, @operator, right)) ? left : null, @operator, right, 0)
        { }
        /// <summary>
        /// Members are checked in the order Left, Operator, Right, and only the first null one is
        /// reported. For example, a null operator together with a null right operand throws
        /// ArgumentNullException with parameter name Operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        {
            const string errorMessageMemberNull = "InfExprConcatPipe must not contain null members.";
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
        /// Non-validating overload. The unused int only separates its signature from the validating
        /// three-argument constructor, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprConcatPipe(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) :
            base(left, @operator, right, 0)
        { }

        /// <summary>
        /// Same validation as the three-argument constructor, but the source location is forwarded
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprConcatPipe(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, @operator, right)) ? left : null, @operator, right) { }
        [ExcludeFromCodeCoverage]
        protected InfExprConcatPipe(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right) :
            base(ref locationInfo, left, @operator, right) { }
        [ExcludeFromCodeCoverage]
        protected InfExprConcatPipe(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// NodeFactory builds error nodes from raw text with this overload and from a location with
        /// the next one, which passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprConcatPipe(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal InfExprConcatPipe(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected InfExprConcatPipe(PlainAtom node) : base(node) { }

        /// <summary>
        /// Same constant that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return InfExprConstants.ConcatPipe; }
        }
        /// <summary>
        /// Slot 0 is Left, 1 is Operator and 2 is Right, and any other index throws. The casts
        /// choose which slot.Fill overload receives the child, compound or atom.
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
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Built on first access and reused afterwards through the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprConcatPipe, InfExprConcatPipe.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }




        /// <summary>
        /// Supplies error nodes and builders for the generic Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprConcatPipe, InfExprConcatPipe.Builder>
        {
            protected override InfExprConcatPipe CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprConcatPipe(ref location);
            }
            protected override InfExprConcatPipe CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprConcatPipe(text);
            }
            public override InfExprConcatPipe.Builder CreateBuilder(InfExprConcatPipe node)
            {
                return new InfExprConcatPipe.Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate so it can be discovered by type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprConcatPipe>
        {
            public override long Key { get { return InfExprConcatPipe.uniqueKey; } }
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(InfExprConcatPipe node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }
            protected override InfExprConcatPipe CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls return Left,
                // Operator and Right in the order they were written. The filler overload is used,
                // so MemberValidation is skipped.
                return new InfExprConcatPipe((InfExprExpression)ctx.Read(), (InfExprOperator)ctx.Read(), (InfExprExpression)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Holds only the two operands. The operator is not a member here, so a build takes it from
        /// the origin node or leaves it to InfExprEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprConcatPipe>
        {
            private Member<InfExprExpression> left;
            private Member<InfExprExpression> right;
            /// <summary>
            /// With an origin, both operands are preloaded, so members the caller never sets carry
            /// over on build.
            /// </summary>
            public Builder(InfExprConcatPipe origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return InfExprConstants.ConcatPipe; } }

            /// <summary>
            /// The setter rejects null with ArgumentNullException before storing the value through
            /// SetValue with this builder.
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
            /// Delegates to the base GetBuilder with the left member by reference, so the nested
            /// builder is tied to this slot.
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
            /// The proxy reaches the left field by reference, so writes through it change this
            /// builder.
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
            /// With an origin, the builder copies it, which keeps its operator and passes
            /// CopyTrackerToken for copy tracking. Otherwise InfExprEmit creates a new node
            /// carrying Comments, and any ArgumentNullException raised there is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override InfExprConcatPipe BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.ConcatPipe(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Both base copy hooks route to Copy, so copying through a base type still yields an
        /// InfExprConcatPipe.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation CopyBinaryOperation(InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(left, right, trackerTokenSource);
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(left, right, trackerTokenSource);
        /// <summary>
        /// Null arguments keep the current operand, and the operator is never replaced. For
        /// example, Copy(right: x) gives this Left, this Operator and x. TrackCopy then links the
        /// new node to this one using the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprConcatPipe Copy(InfExprExpression left = null, InfExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = InfExprEmit.Instance.CreateConcatPipe(left ?? Left, this.Operator, right ?? Right);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Unlike Copy, this applies the context to all three children, including the operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateConcatPipe(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
    }
}

/*
 * Represents an addition as an immutable syntax-tree node with left and right operand expressions
 * and an operator token between them. Construction goes through checking constructors, the
 * serializer, a lazily created factory or the nested Builder. The Builder stores operands and on
 * Build either copies its origin node or requests a new node from the shared emitter. The three
 * children are exposed in the order Left, Operator, Right both to slot-based traversal and to
 * serialization, and the writer and reader depend on that shared order. Copying and replacement
 * always produce a new node via the emitter.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;

    public class InfExprPlus : InfExprBinaryOperation
    {
        public const string NodeName = "Plus";
        /// <summary>
        /// Holds the factory once created; stays null until Factory is read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Same token as Operator, exposed under the node kind's name.
        /// </summary>
        public InfExprOperator Plus => this.Operator;

        /// <summary>
        /// MemberValidation in the initializer throws before base construction if any member is
        /// null, otherwise evaluates to true and leaves left unchanged. The 0 argument routes to
        /// the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprPlus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right) 
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Returns after naming only the first null member, tested as Left, then Operator, then
        /// Right. For example, a null operator with a null right names "Operator". The bool return
        /// lets it be called inside a constructor initializer.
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
            if (name != null) throw new ArgumentNullException(name, "InfExprPlus must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload told apart by its int parameter alone. Deserialization calls it, so
        /// nothing here rejects null members from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprPlus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) 
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Performs the same null check, then hands the location by reference to the located base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprPlus(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprPlus(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right) :
            base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprPlus(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from text atoms, created by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprPlus(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, passing isError as true; NodeFactory calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprPlus(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprPlus(PlainAtom node) :
            base(node)
        {
        }

        /// <summary>
        /// Kept equal to Builder.TypeId; both use InfExprConstants.Plus.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.Plus;

        /// <summary>
        /// Index 0 gives Left, 1 gives Operator and 2 gives Right. Every other value throws
        /// ArgumentException, consistent with SlotCount of 3.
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
        /// Serves as this node type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723443482340L;

        /// <summary>
        /// Lazily creates one NodeFactory, but the null check and store are not synchronized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprPlus, InfExprPlus.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each base-class copy hook forwards here so the returned node is an InfExprPlus.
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
        /// Null arguments fall back to this node's own children, so no argument can remove a child.
        /// The operator is never replaced here. After the emitter builds the node, TrackCopy
        /// records it against the supplied token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprPlus Copy(InfExprExpression left = null, InfExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = InfExprEmit.Instance.CreatePlus(left??Left, this.Operator, right??Right);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Sends the operator through the replacer as well as both operands, which Copy does not
        /// do.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreatePlus(ctx.Apply(Left), ctx.Apply(this.Operator), ctx.Apply(Right));
        }

        /// <summary>
        /// Backs the public Factory property with error-node and builder creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprPlus, InfExprPlus.Builder>
        {
            protected override InfExprPlus CreateErrorNode(ref LocationInfo location) => new InfExprPlus(ref location);

            protected override InfExprPlus CreateErrorNode(Sequence<PlainAtom> text) => new InfExprPlus(text);

            public override InfExprPlus.Builder CreateBuilder(InfExprPlus node) => new InfExprPlus.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprPlus>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written Left, Operator, Right and must be read back in that order.
            /// </summary>
            protected override void WriteChildren(InfExprPlus node, SerializerContext ctx)
            {
                ctx.Write<InfExprExpression>(node.Left);
                ctx.Write<InfExprOperator>(node.Operator);
                ctx.Write<InfExprExpression>(node.Right);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so each Read consumes the child written in
            /// the matching position.
            /// </summary>
            protected override InfExprPlus CreateObject(SerializerContext ctx) =>
                new InfExprPlus((InfExprExpression) ctx.Read(), (InfExprOperator) ctx.Read(), (InfExprExpression) ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprPlus>
        {
            /// <summary>
            /// Builder state for the two operands, reached by ref from the helper methods; no
            /// operator member exists.
            /// </summary>
            private Member<InfExprExpression> left;
            private Member<InfExprExpression> right;

            /// <summary>
            /// An origin seeds both operands, so members left untouched keep the origin's values at
            /// Build.
            /// </summary>
            public Builder(InfExprPlus origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => InfExprConstants.Plus;

            public InfExprExpression Left
            {
                get => left.Value;
                // Throws at assignment when given null.
                set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
            }

            /// <summary>
            /// The ref to the field lets the base helper keep the child builder inside this
            /// builder.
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
            /// The proxy writes into this builder's left field through the ref-returning lambda.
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
            /// With an origin, this copies it, reusing its operator with the current operands and
            /// copy-tracker token. Otherwise the emitter builds a node from the operands and
            /// Comments. If an operand is missing, its ArgumentNullException is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override InfExprPlus BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                try
                {
                    return InfExprEmit.Instance.Plus(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException arg)
                {
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }
}

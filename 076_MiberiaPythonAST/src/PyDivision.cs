/*
 * Represents a Python equality comparison as a syntax node with a left operand, an operator and a
 * right operand, all held by the PyBinaryOperation base. Nodes come from validating constructors,
 * the nested Builder, Copy, Replace or the Serializer. The child order Left, Operator, Right is
 * shared by GetSlot, WriteChildren and CreateObject. The Builder either copies an origin node,
 * keeping its operator, or asks PyEmit for a new node. Error nodes that carry only a location or
 * raw text come from the lazily created NodeFactory.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyDivision : PyBinaryOperation
    {
        public const string NodeName = "Division";

        /// <summary>
        /// Stays null until the Factory property is first read, which creates it and keeps it for
        /// later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key so serialized data can name this node type.
        /// </summary>
        private const long uniqueKey = 637145036893524815L;

        /// <summary>
        /// Returns the same object as Operator under a division-specific name.
        /// </summary>
        public PyOperator Div { get { return this.Operator; } }

        /// <summary>
        /// The conditional always yields left, because MemberValidation either throws or returns
        /// true. It exists only to run the null check before chaining to the four-argument
        /// constructor, which does not check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDivision(PyExpr left, PyOperator @operator, PyExpr right) : this(
            MemberValidation(left, @operator, right) ? left : null, 
            @operator, 
            right, 
            default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
        {
            // Checks run in the order Left, Operator, Right. If both left and right are null, the
            // exception names Left.
            string missingMemberName = (left == null)? nameof(Left)
                : (@operator == null)? nameof(Operator)
                : (right == null)? nameof(Right)
                : null;

            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, $"{nameof(PyDivision)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Performs no null check of its own. The Serializer calls it directly, so deserialized
        /// children are used as read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDivision(PyExpr left, PyOperator @operator, PyExpr right, int __filler) : base(left, @operator, right, default(int))
        {
        }
        
        #region Node and Factory definition

        /// <summary>
        /// Uses the same check-then-chain pattern as the plain validating constructor, and also
        /// records the given source location on the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDivision(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(left, @operator, right) ? left : null, 
            @operator, 
            right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDivision(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right) : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDivision(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyDivision(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always marks the node as an error and gives it no operands; the NodeFactory uses this
        /// for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDivision(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyDivision(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Division; } }

        /// <summary>
        /// Index 0 is Left, 1 is Operator and 2 is Right. Any other index throws, so this must stay
        /// in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Left);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(this.Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyDivision, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDivision, Builder>
        {
            protected override PyDivision CreateErrorNode(ref LocationInfo location) { return new PyDivision(ref location); }

            protected override PyDivision CreateErrorNode(Sequence<PlainAtom> text) { return new PyDivision(text); }

            public override Builder CreateBuilder(PyDivision node) { return new Builder(node); }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(left, right, trackerTokenSource);

        /// <summary>
        /// A null argument keeps this node's current child, so Copy cannot clear an operand, and
        /// the operator is always taken from this node. For example, Copy(right: x) divides
        /// this.Left by x. TrackCopy then links the new node to this one through the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDivision Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDivision copy = PyEmit.Instance.CreateDivision(left ?? this.Left, this.Operator, right ?? this.Right);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this applies the replacer context to the operator as well as to both
        /// operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateDivision(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDivision>
        {
            Member<PyExpr> left;

            Member<PyExpr> right;

            /// <summary>
            /// With an origin, both members start from its operands, so a caller can change one
            /// side and keep the other.
            /// </summary>
            public Builder(PyDivision origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;

                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return PyConstants.Division; } }

            public PyExpr Left
            {
                get { return left.Value; }
                // Null is rejected when the value is set rather than when the node is built.
                set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyExpr, TNode, TBuilder>(factory, ref left);

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
                => left.SetBuilder((IAstBuilder<PyExpr>)builder, this);

            /// <summary>
            /// The static lambda returns the left field by reference, so the proxy works on this
            /// builder's own member.
            /// </summary>
            public MemberProxy<PyExpr> GetLeftSlot()
                => CreateMemberProxy(this, static builder => ref builder.left);

            public PyExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyExpr, TNode, TBuilder>(factory, ref right);

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
                => right.SetBuilder((IAstBuilder<PyExpr>)builder, this);

            public MemberProxy<PyExpr> GetRightSlot()
                => CreateMemberProxy(this, static builder => ref builder.right);

            protected override PyDivision BuildImpl()
            {
                // With an origin, the build goes through Copy. This keeps the origin's operator
                // and tracks the copy with this builder's token, and Comments is not passed on
                // this path.
                if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.Division(left.GetValue(), right.GetValue(), comments: Comments);
                }
                catch (ArgumentNullException err)
                {
                    // A null member reported by PyEmit as ArgumentNullException is rethrown
                    // through GetMissingMemberException.
                    throw GetMissingMemberException(err);
                }
            }
        }

        #region Serialization

        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyDivision>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// This write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyDivision node, SerializerContext ctx)
            {
                ctx.Write(node.Left);

                ctx.Write(node.Operator);

                ctx.Write(node.Right);
            }

            protected override PyDivision CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads follow the write order.
                // The int overload skips MemberValidation.
                PyDivision result = new PyDivision((PyExpr)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), default(int))
                    ;

                return result;
            }
        }

        #endregion Serialization
    }
}

/*
 * Represents a Python equality comparison as a syntax node with a left operand, an operator and a
 * right operand stored in the PyBinaryOperation base. Construction paths include validating
 * constructors, the nested Builder, Copy, Replace and the Serializer. The child order Left,
 * Operator, Right is shared by GetSlot and by both directions of serialization. A Builder made
 * from an existing node rebuilds through Copy, while one made from nothing asks PyEmit for a new
 * node. Error nodes carrying only a location or raw text come from NodeFactory, which is created
 * on first use.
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
    public class PyEq : PyBinaryOperation
    {
        public const string NodeName = "Eq";

        /// <summary>
        /// Null until the Factory property's first read fills it.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serves as Serializer.Key, the tag for this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 636625024530359242L;

        /// <summary>
        /// Gives the Operator under an equality-specific name; it is the same object.
        /// </summary>
        public PyOperator Eql { get { return this.Operator; } }

        /// <summary>
        /// MemberValidation returns true or throws, so left is always what gets passed on. The
        /// conditional only forces the null check to run before chaining to the unchecked
        /// four-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyEq(PyExpr left, PyOperator @operator, PyExpr right) : this(
            MemberValidation(left, @operator, right) ? left : null, 
            @operator, 
            right, 
            default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
        {
            // Left is tested first and Right last. With only right null, the exception names
            // Right; with all three null, it names Left.
            string missingMemberName = (left == null)? nameof(Left)
                : (@operator == null)? nameof(Operator)
                : (right == null)? nameof(Right)
                : null;

            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, $"{nameof(PyEq)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Does no null check. Both the validating constructor and the Serializer reach the base
        /// through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyEq(PyExpr left, PyOperator @operator, PyExpr right, int __filler) : base(left, @operator, right, default(int))
        {
        }
        
        #region Node and Factory definition

        /// <summary>
        /// Validates like the plain constructor, then passes the location along with the three
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyEq(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(left, @operator, right) ? left : null, 
            @operator, 
            right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyEq(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right) : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyEq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyEq(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always passes true for the error flag, producing an error node without operands that
        /// NodeFactory uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyEq(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyEq(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Eq; } }

        /// <summary>
        /// Slots 0, 1 and 2 map to Left, Operator and Right. Any other index throws, which matches
        /// SlotCount.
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
        public static Factory<PyEq, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyEq, Builder>
        {
            protected override PyEq CreateErrorNode(ref LocationInfo location) { return new PyEq(ref location); }

            protected override PyEq CreateErrorNode(Sequence<PlainAtom> text) { return new PyEq(text); }

            public override Builder CreateBuilder(PyEq node) { return new Builder(node); }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(left, right, trackerTokenSource);

        /// <summary>
        /// Null arguments fall back to this node's own children, and the operator is always reused.
        /// For example, Copy(left: a) yields a compared with this.Right. TrackCopy then ties the
        /// new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyEq Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyEq copy = PyEmit.Instance.CreateEq(left ?? this.Left, this.Operator, right ?? this.Right);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes the operator through the replacer context too, whereas Copy keeps the operator
        /// fixed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateEq(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyEq>
        {
            Member<PyExpr> left;

            Member<PyExpr> right;

            /// <summary>
            /// Seeding both members from the origin lets a caller replace one operand and keep the
            /// other.
            /// </summary>
            public Builder(PyEq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;

                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return PyConstants.Eq; } }

            public PyExpr Left
            {
                get { return left.Value; }
                // A null value throws immediately instead of waiting for the build.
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
            /// The lambda yields a reference to the left field, so the proxy reads and writes this
            /// builder's member.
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

            protected override PyEq BuildImpl()
            {
                // A builder with an origin builds through Copy. This keeps the origin's operator
                // and tracks the copy with CopyTrackerToken, but does not pass Comments.
                if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.Eq(left.GetValue(), right.GetValue(), comments: Comments);
                }
                catch (ArgumentNullException err)
                {
                    // Turns an ArgumentNullException from PyEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(err);
                }
            }
        }

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyEq>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// CreateObject reads children back in this same order.
            /// </summary>
            protected override void WriteChildren(PyEq node, SerializerContext ctx)
            {
                ctx.Write(node.Left);

                ctx.Write(node.Operator);

                ctx.Write(node.Right);
            }

            protected override PyEq CreateObject(SerializerContext ctx)
            {
                // The reads run left to right in argument order, matching the writes. The int
                // overload skips MemberValidation.
                PyEq result = new PyEq((PyExpr)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), default(int))
                    ;

                return result;
            }
        }

        #endregion Serialization
    }
}

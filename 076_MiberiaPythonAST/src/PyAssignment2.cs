/*
 * Defines an immutable node holding a left expression, an operator and a right expression, along
 * with its factory, serializer and mutable builder. The internal constructors run MemberValidation
 * and then chain to protected constructors that only store the fields. Children are exposed by
 * position through GetSlot and SlotCount. Copy and Replace return new nodes made by
 * PyEmit.Instance rather than changing this one. The Builder edits only Left and Right, so a copy
 * built from an origin keeps the origin's Assign.
 */
using System;

using Zenletia.Common.AST;

namespace Miberia.Python.AST
{
    public class PyAssignment2 : PyStat
    {
        public readonly PyExpr Left;
        public readonly PyOperator Assign;
        public readonly PyExpr Right;

        public const string NodeName = "Assignment2";

        private static NodeFactory factory = null;

        private const long uniqueKey = 637829417760945204;

        /// <summary>
        /// Validation runs inside the this(...) argument list, so a null member throws before any
        /// field is stored. The conditional never yields null, because MemberValidation either
        /// returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyAssignment2(PyExpr left, PyOperator assign, PyExpr right) : this((MemberValidation(left, assign, right) ? left : null), assign, right, 0) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator assign, PyExpr right)
        {
            // The checks run in declaration order and only the first null is reported: with both
            // left and right null, the exception names "Left".
            var member_error =
                left is null? "Left" :
                assign is null? "Assign" :
                right is null? "Right" :
                null;
            if (!(member_error is null))
                throw new ArgumentNullException(member_error, $"{nameof(PyAssignment2)} must not contain null members.");
#pragma warning disable CS0162
            return true;
#pragma warning restore CS0162
        }

        /// <summary>
        /// Stores the members without checking them. The int parameter exists only to give this
        /// constructor a signature distinct from the validating internal one with the same three
        /// member types.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAssignment2(PyExpr left, PyOperator assign, PyExpr right, int __filler) : base(0)
        {
            this.Left = left;
            this.Assign = assign;
            this.Right = right;
        }

        /// <summary>
        /// Validates like the first constructor, but the node keeps the given source location and
        /// passes false as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyAssignment2(PyExpr left, PyOperator assign, PyExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, assign, right) ? left : null), assign, right) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAssignment2(ref LocationInfo locationInfo, PyExpr left, PyOperator assign, PyExpr right) : base(ref locationInfo, false)
        {
            this.Left = left;
            this.Assign = assign;
            this.Right = right;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAssignment2(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyAssignment2(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node from a location only; Left, Assign and Right stay null on it, as
        /// they do for the text and atom constructors.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyAssignment2(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAssignment2(PlainAtom node) : base(node) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get
            {
                return PyConstants.Assignment2;
            }
        }

        /// <summary>
        /// Maps positions to children in declaration order: 0 is Left, 1 is Assign and 2 is Right,
        /// which matches SlotCount of 3. Index 3, or any negative index, throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.Assign);
                case 2:
                    return slot.Fill(this.Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance afterwards; new
        /// hides the base member of the same name.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<PyAssignment2, Builder> Factory
        {
            get
            {
                if (factory is null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments gives a new node
        /// with the same children. Assign cannot be passed in and is always reused. TrackCopy
        /// records the copy with the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyAssignment2 Copy(PyExpr left = null, PyExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateAssignment2(left ?? this.Left, this.Assign, right ?? this.Right);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a replacement node from the result of the context's Apply on each child, taken in
        /// slot order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateAssignment2(ctx.Apply<PyExpr>(this.Left), ctx.Apply<PyOperator>(this.Assign), ctx.Apply<PyExpr>(this.Right));

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAssignment2, Builder>
        {
            protected override PyAssignment2 CreateErrorNode(ref LocationInfo location) =>
                new PyAssignment2(ref location);
            protected override PyAssignment2 CreateErrorNode(Sequence<PlainAtom> text) =>
                new PyAssignment2(text);

            public override Builder CreateBuilder(PyAssignment2 node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that composition can discover it. Key
        /// reports the class's uniqueKey constant.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAssignment2>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyAssignment2 node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Assign);
                ctx.Write(node.Right);
            }

            protected override PyAssignment2 CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls return Left,
                // Assign and Right in the order WriteChildren wrote them. This calls the
                // non-validating constructor, so the children are stored exactly as they were
                // read.
                var __loaded_ = new PyAssignment2((PyExpr)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
                return __loaded_;
            }
        }

        /// <summary>
        /// Holds Left and Right as Member fields. Each field takes either a value through SetValue
        /// or a child builder through SetBuilder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAssignment2>
        {
            private Member<PyExpr> left;
            private Member<PyExpr> right;

            public Builder(PyAssignment2 origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => PyConstants.Assignment2;

            public PyExpr Left
            {
                get => left.Value;
                // Rejects null with an ArgumentNullException that names the value parameter,
                // before anything is stored.
                set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }

            /// <summary>
            /// Obtains a child builder for Left from the given factory. The field is passed by ref
            /// so that the base class updates the stored Member in place.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref left); }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            { left.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda returns the field by reference, so reads and writes through the proxy act
            /// on this builder's left field itself.
            /// </summary>
            public MemberProxy<PyExpr> GetLeftSlot()
            { return CreateMemberProxy(this, builder => ref builder.left); }

            public PyExpr Right
            {
                get => right.Value;
                set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref right); }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            { right.SetBuilder(builder, this); }

            public MemberProxy<PyExpr> GetRightSlot()
            { return CreateMemberProxy(this, builder => ref builder.right); }

            protected override PyAssignment2 BuildImpl()
            {
                // With an origin, the node is built by copying it. If GetValue returns null,
                // Copy's ?? keeps the origin's child.
                if (!(Origin is null))
                    return Origin.Copy(this.left.GetValue(), this.right.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, a fresh node is made from the two members and the
                    // builder's comments. An ArgumentNullException from a missing member is turned
                    // into the builder's missing-member exception.
                    return PyEmit.Instance.Assignment2(this.left.GetValue(), this.right.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

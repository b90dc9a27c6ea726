/*
 * Models the modulo binary operation as a syntax-tree node, with a cached factory, a
 * composition-exported serializer and a builder that assembles its operands. Internal constructors
 * check left, operator and right for null before reaching the base class, while protected ones
 * used by deserialization and error nodes skip that check. The three children are exposed as
 * ordered slots, and the serializer writes and reads them in that same order. New nodes from Copy,
 * Replace and the builder all come from PyEmit.Instance, and a builder started from an existing
 * node builds by copying it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyModulo : PyBinaryOperation
    {
        public const string NodeName = "Modulo";

        /// <summary>
        /// Exposes the inherited Operator under the node-specific name Modulo.
        /// </summary>
        public PyOperator Modulo { get { return this.Operator; } }

        /// <summary>
        /// MemberValidation returns true or throws, so left always passes through. Calling it
        /// inside the argument list means the null check runs before any chained constructor, and
        /// the 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyModulo(PyExpr left, PyOperator @operator, PyExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

        /// <summary>
        /// The first null child wins, in the order Left, Operator, Right. For example, left set but
        /// operator and right null throws ArgumentNullException with parameter name "Operator".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
        {
            string toThrow = left == null ? "Left" :
                             @operator == null ? "Operator" :
                             right == null ? "Right" : null;
            
            if (toThrow != null) throw new ArgumentNullException(toThrow, "PyModulo must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this unchecked overload a signature distinct from the
        /// internal three-node constructor. Deserialization calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyModulo(PyExpr left, PyOperator @operator, PyExpr right, int __filler)
            : base(left, @operator, right, 0) {  }

        /// <summary>
        /// Uses the same in-argument check as the plain constructor, then forwards the location by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyModulo(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected PyModulo(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right)
            : base(ref locationInfo, left, @operator, right) {  }

        [ExcludeFromCodeCoverage]
        protected PyModulo(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {  }

        /// <summary>
        /// Builds an error node from raw text for NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyModulo(Sequence<PlainAtom> text)
            : base(text) {  }

        /// <summary>
        /// Passes true for isError, giving the factory its location-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyModulo(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {  }
            
        [ExcludeFromCodeCoverage]
        protected PyModulo(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Modulo; } }

        /// <summary>
        /// Index 0 is left, 1 is operator and 2 is right, matching SlotCount of 3. Every other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case (0): return slot.Fill(this.Left);
                case (1): return slot.Fill(this.Operator);
                case (2): return slot.Fill(this.Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        /// <summary>
        /// Filled by the Factory getter on first use and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyModulo, Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }   

        /// <summary>
        /// Routes the base class's operand-replacing copy to the typed Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Passing null for an operand keeps this node's existing one. The operator is never
        /// replaced here, and TrackCopy registers the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyModulo Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emitted = PyEmit.Instance.CreateModulo(left ?? this.Left, this.Operator, right ?? this.Right);
            this.TrackCopy(emitted, trackerTokenSource);
            return emitted;
        }

        /// <summary>
        /// Applies the replacer to all three children, including the operator that Copy leaves
        /// untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateModulo(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyModulo, Builder>
        {
            protected override PyModulo CreateErrorNode(ref LocationInfo location)
            {
                return new PyModulo(ref location);
            }

            protected override PyModulo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyModulo(text);
            }

            public override Builder CreateBuilder(PyModulo node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyModulo>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here fixes the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyModulo node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override PyModulo CreateObject(SerializerContext ctx)
            {
                // Reads the children in the written order into the filler constructor, so they are
                // not checked for null.
                PyModulo node = new PyModulo((PyExpr)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
                return node;
            }
        }
        
        /// <summary>
        /// Serializer key for modulo nodes. PyLessThanOrEqual uses a different value.
        /// </summary>
        private const long uniqueKey = 637145033364185315L;

        /// <summary>
        /// Holds the left and right operands for a node under construction. The operator comes from
        /// neither a builder field nor a setter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyModulo>
        {
            /// <summary>
            /// An origin copies its operands into the members, and BuildImpl later derives the
            /// result from that origin.
            /// </summary>
            public Builder(PyModulo origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }
                        
            public override int TypeId { get { return PyConstants.Modulo; } }

            private Member<PyExpr> left;
            public PyExpr Left
            {
                get { return this.left.Value; }
                // Assigning null throws at once, so an operand can only be missing if it was never
                // set.
                set { this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
            }

            /// <summary>
            /// Hands the right field by reference to the base GetBuilder, so a child builder
            /// created for it stays attached to this builder's member.
            /// </summary>
            public TBuilder GetLeftBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.left); }
            
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr 
            { this.left.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda returns a ref to the left field, letting the proxy work on the builder's
            /// member directly.
            /// </summary>
            public MemberProxy<PyExpr> GetLeftSlot()
            { return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<PyExpr, Builder>(builder => ref builder.left)); }

            private Member<PyExpr> right;
            public PyExpr Right
            {
                get { return this.right.Value; }
                set { this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.right); }
            
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr 
            { this.right.SetBuilder(builder, this); }

            public MemberProxy<PyExpr> GetRightSlot()
            { return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<PyExpr, Builder>(builder => ref builder.right)); }

            /// <summary>
            /// A seeded builder copies its origin with the current operands and the copy-tracker
            /// token. Otherwise it emits a new node carrying Comments. An ArgumentNullException
            /// from the emitter is turned into the exception from GetMissingMemberException.
            /// </summary>
            protected override PyModulo BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.Modulo(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }
    }
}

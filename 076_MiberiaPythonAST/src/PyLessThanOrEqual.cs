/*
 * Defines the syntax-tree node for a less-than-or-equal binary operation, along with a lazily
 * created factory, a serializer exported for composition and a mutable builder. Internal
 * constructors reject null children before handing off to the base class, while the serializer and
 * error-node paths use protected constructors that skip that check. The node exposes left,
 * operator and right as three indexed slots in a fixed order. Copy, Replace and the builder all
 * produce new nodes through the shared PyEmit instance instead of changing this one, and a builder
 * seeded from an existing node builds by copying it.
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
    public class PyLessThanOrEqual : PyBinaryOperation
    {
        public const string NodeName = "LessThanOrEqual";

        /// <summary>
        /// Returns the inherited Operator under a name specific to this node kind.
        /// </summary>
        public PyOperator LessOrEqual { get { return this.Operator; } }

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes left.
        /// Calling it in the argument list runs the null check before the chained and base
        /// constructors. The trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLessThanOrEqual(PyExpr left, PyOperator @operator, PyExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

        /// <summary>
        /// Checks the children in the order Left, Operator, Right and reports only the first null
        /// one. For example, a null operator together with a null right gives an
        /// ArgumentNullException whose parameter name is "Operator".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
        {
            string toThrow = left == null ? "Left" :
                             @operator == null ? "Operator" :
                             right == null ? "Right" : null;
            
            if (toThrow != null) throw new ArgumentNullException(toThrow, "PyLessThanOrEqual must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored. It only separates this unvalidated signature from the
        /// internal one that takes the same three nodes, and the serializer uses it to rebuild
        /// stored nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLessThanOrEqual(PyExpr left, PyOperator @operator, PyExpr right, int __filler)
            : base(left, @operator, right, 0) {  }

        /// <summary>
        /// Uses the same validate-in-argument approach as the three-argument constructor, then
        /// forwards the source location by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLessThanOrEqual(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected PyLessThanOrEqual(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right)
            : base(ref locationInfo, left, @operator, right) {  }

        /// <summary>
        /// Lets derived classes decide whether a node built only from a location is flagged as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLessThanOrEqual(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {  }

        /// <summary>
        /// Builds an error node from raw text. NodeFactory calls it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLessThanOrEqual(Sequence<PlainAtom> text)
            : base(text) {  }

        /// <summary>
        /// Always passes true for isError, which gives the factory's location-based error path its
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLessThanOrEqual(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {  }
            
        [ExcludeFromCodeCoverage]
        protected PyLessThanOrEqual(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.LessThanOrEqual; } }

        /// <summary>
        /// Slots follow source order: 0 is left, 1 is operator and 2 is right. Any other index,
        /// including a negative one, throws, so valid indices are 0 to SlotCount - 1.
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
        /// Stays null until the Factory getter first runs, which then stores and reuses one
        /// NodeFactory.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyLessThanOrEqual, Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }   

        /// <summary>
        /// Lets the base class copy the node with new operands while Copy still returns the
        /// concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps this node's current operand, so Copy() with no arguments
        /// duplicates the node. The operator is always reused, and TrackCopy records the new node
        /// before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLessThanOrEqual Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emitted = PyEmit.Instance.CreateLessThanOrEqual(left ?? this.Left, this.Operator, right ?? this.Right);
            this.TrackCopy(emitted, trackerTokenSource);
            return emitted;
        }

        /// <summary>
        /// Unlike Copy, this runs the operator through the replacer as well, so any of the three
        /// children can be substituted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateLessThanOrEqual(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyLessThanOrEqual, Builder>
        {
            protected override PyLessThanOrEqual CreateErrorNode(ref LocationInfo location)
            {
                return new PyLessThanOrEqual(ref location);
            }

            protected override PyLessThanOrEqual CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyLessThanOrEqual(text);
            }

            public override Builder CreateBuilder(PyLessThanOrEqual node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF export as ISerializerDelegate lets composition discover this serializer, and Key
        /// links stored data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLessThanOrEqual>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Children are written as left, operator, right, and CreateObject must read them back
            /// in that same order.
            /// </summary>
            protected override void WriteChildren(PyLessThanOrEqual node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override PyLessThanOrEqual CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children pass through without the
                // null check.
                PyLessThanOrEqual node = new PyLessThanOrEqual((PyExpr)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
                return node;
            }
        }
        
        /// <summary>
        /// Serializer key for this node type. PyModulo uses a different value.
        /// </summary>
        private const long uniqueKey = 637145023338687492L;

        /// <summary>
        /// Collects left and right operands before building a node. The operator is not a builder
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLessThanOrEqual>
        {
            /// <summary>
            /// When an origin is given, its operands seed both members, and BuildImpl later copies
            /// that origin.
            /// </summary>
            public Builder(PyLessThanOrEqual origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }
                        
            public override int TypeId { get { return PyConstants.LessThanOrEqual; } }

            private Member<PyExpr> left;
            public PyExpr Left
            {
                get { return this.left.Value; }
                // Null is rejected at assignment, so an unset operand can only come from never
                // assigning it.
                set { this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
            }

            /// <summary>
            /// Passes the left field by reference to the base GetBuilder, so any child builder it
            /// sets up is stored in this builder's member and not in a copy.
            /// </summary>
            public TBuilder GetLeftBuilder< TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.left); }
            
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr 
            { this.left.SetBuilder(builder, this); }

            /// <summary>
            /// The accessor lambda returns a ref to the left field, so the proxy reads and writes
            /// this builder's member in place.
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
            /// With an origin, the node is built by copying that origin with the current operands,
            /// tracked by CopyTrackerToken. Without one, a fresh node is emitted that carries the
            /// builder's Comments. An ArgumentNullException from the emitter is rethrown as the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override PyLessThanOrEqual BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.LessThanOrEqual(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }
    }
}

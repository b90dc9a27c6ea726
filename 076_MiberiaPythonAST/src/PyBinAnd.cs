/*
 * Defines the AST node for the bitwise-and binary operation: a PyBinaryOperation whose Left,
 * Operator and Right children are fixed at construction. Its partial sections cover the node
 * itself, a lazily created factory, a MEF-exported serializer and a builder. Direct constructors
 * validate that no child is null, while the serializer path uses the filler constructor and skips
 * that check. Copy, Replace and the Builder all create nodes through PyEmit.Instance, and the
 * builder keeps only the two operands.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Python.AST;

namespace Miberia.Python.AST
{
    public partial class PyBinAnd : PyBinaryOperation
    {
        /// <summary>
        /// This is the node kind as a string. PyConstants.BinAnd is its integer counterpart, used
        /// by AstType and TypeId.
        /// </summary>
        public const String NodeName = "BinAnd";

        /// <summary>
        /// Stays null until the Factory property first reads it, then holds that one NodeFactory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The nested Serializer exposes this as its Key. Keeping it in a const lets the node and
        /// its serializer share one value.
        /// </summary>
        private const long uniqueKey = 637805963951161747L;

        /// <summary>
        /// And only aliases the inherited Operator child; it holds no state of its own.
        /// </summary>
        public PyOperator And { get { return this.Operator; } }
    }

    // node implementation
    partial class PyBinAnd
    {
        // constructor
        [ExcludeFromCodeCoverage]
        internal PyBinAnd(PyExpr left, PyOperator @operator, PyExpr right) : this(MemberValidation(left, @operator, right)?left: null, @operator, right, 0) { }
        // constructor - member validation
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
        {
            // The first null found, checked in the order Left, Operator, Right, is the one named.
            // For example, a null operator and a null right report "Operator".
            String errorMember = null;
            if(left == null) errorMember = "Left";
            else if(@operator == null) errorMember = "Operator";
            else if(right == null) errorMember = "Right";
            // The member name becomes paramName, and the fixed sentence becomes the message.
            if (errorMember != null) throw new ArgumentNullException(errorMember,"PyBinAnd must not contain null members." );
            // The true result only lets the calling ternary forward left. The throw above runs
            // inside the this(...) argument list, before any base constructor.
            return true;
        }
        // constructor
        [ExcludeFromCodeCoverage]
        protected PyBinAnd(PyExpr left, PyOperator @operator, PyExpr right,int __filler) : base(left, @operator, right,0) { }
        
        // constructor
        [ExcludeFromCodeCoverage]
        internal PyBinAnd(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right)? left: null, @operator, right )
        {}
        // constructor
        [ExcludeFromCodeCoverage]
        protected PyBinAnd(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }
        // constructor
        [ExcludeFromCodeCoverage]
        protected PyBinAnd(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        
        /// <summary>
        /// Used by NodeFactory for error nodes built from raw text. Like the location-only
        /// constructor below, it performs no member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyBinAnd(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// A location alone makes an error node: true is passed as isError to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyBinAnd(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected PyBinAnd(PlainAtom node)
            : base(node) { }
        
        // encoded type
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // This value must equal the Builder's TypeId so that a node and its builder agree on
            // the type.
            get { return PyConstants.BinAnd; }
        }
        
        // slots
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 to 2, matching a SlotCount of 3. The order Left, Operator, Right
            // mirrors the serializer's write order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Left);
                case 1:
                    return slot.Fill(Operator);
                case 2:
                    return slot.Fill(Right);
                default:
                    // An index of 3 or higher, or any negative index, throws ArgumentException.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Keep this in step with the cases in GetSlot: a larger count without a matching case
        /// makes the extra index throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        // factory
        [ExcludeFromCodeCoverage]
        public static Factory<PyBinAnd, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        // copy
        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right, trackerTokenSource); }

        /// <summary>
        /// Omitted or null operands keep this node's children. For example, Copy(left: a) yields
        /// BinAnd(a, Operator, Right). The operator is never replaced by Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBinAnd Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateBinAnd(left ?? this.Left, this.Operator, right ?? this.Right);
            // Links the new node to this one through the optional token source before it is
            // returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        // replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to all three children, including the operator, before a
            // fresh node is created.
            return PyEmit.Instance.CreateBinAnd(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
        }
    }
    // factory
    partial class PyBinAnd
    {
        /// <summary>
        /// Backs the static Factory property. Its error nodes come from the constructors that
        /// bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<PyBinAnd, Builder>
        {
            protected override PyBinAnd CreateErrorNode(ref LocationInfo location)
            {
                return new PyBinAnd(ref location);
            }
            protected override PyBinAnd CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyBinAnd(text);
            }
            /// <summary>
            /// The new Builder has this node as its origin, so building it produces a copy of the
            /// node.
            /// </summary>
            public override Builder CreateBuilder(PyBinAnd node) { return new Builder(node); }
        }
    }
    // serializer
    partial class PyBinAnd
    {
        /// <summary>
        /// Export makes this class discoverable as an ISerializerDelegate through MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyBinAnd>
        {
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                PyBinAnd node, SerializerContext ctx)
            {
                // Writing Left, then Operator, then Right must match the three Read calls in
                // CreateObject.
                ctx.Write(node.Left);

                ctx.Write(node.Operator);

                ctx.Write(node.Right);
            }
            
            protected override PyBinAnd CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads come back as Left, Operator,
                // Right. The filler overload means deserialized children are not null-checked.
                return new PyBinAnd((PyExpr)ctx.Read(),(PyOperator)ctx.Read(),(PyExpr)ctx.Read(), 0);
            }
        }
    }
    // builder
    partial class PyBinAnd
    {
        /// <summary>
        /// The new modifier hides the inherited Builder type with one that produces PyBinAnd.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<PyBinAnd>
        {
            public Builder(PyBinAnd origin = null) : base(origin) {
                if (origin != null) {
                        // Direct writes to Member.Value bypass the setters' null checks. No
                        // operator is stored, because BuildImpl takes it from Origin.
                        left.Value = origin.Left;
            right.Value = origin.Right;

                }
                
            }


            public override int TypeId 
            { 
                // Matches the AstType of the built node.
                get { return PyConstants.BinAnd; } 
            }
            
            Member<PyExpr> left;
            public PyExpr Left {
                get { return left.Value; }
                // A null is refused here at once instead of being reported later by BuildImpl.
                set { left.SetValue(value == null ? 
throw new ArgumentNullException("value", "Left value can't be null.") : value,this); }
            }
            public TBuilder GetLeftBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                // Hands the left field by reference to the base GetBuilder together with the
                // supplied factory.
                return GetBuilder(factory,ref left);
            }
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr 
            {
                left.SetBuilder(builder, this);
            }
            public MemberProxy<PyExpr> GetLeftSlot()
            {
                // The cached static lambda yields a ref to the left field and is reused by every
                // Builder instance after its first use.
                return BaseBuilder.CreateMemberProxy(this, accessor ?? (accessor =  m => ref m.left));
            }
            static MemberAccessor<PyExpr, Builder> accessor;
            Member<PyExpr> right;
            public PyExpr Right {
                get { return right.Value; }
                set { right.SetValue(value == null ? 
throw new ArgumentNullException("value", "Right value can't be null.") : value,this); }
            }
            public TBuilder GetRightBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return GetBuilder(factory,ref right);
            }
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr 
            {
                right.SetBuilder(builder, this);
            }
            public MemberProxy<PyExpr> GetRightSlot()
            {
                // Mirrors GetLeftSlot with its own static accessor2, which targets the right
                // field.
                return BaseBuilder.CreateMemberProxy(this, accessor2 ?? (accessor2 =  m => ref m.right));
            }
            static MemberAccessor<PyExpr, Builder> accessor2;

            protected override PyBinAnd BuildImpl()
            {
                // When an origin exists, the result is a tracked copy that keeps the origin's
                // operator.
                if (Origin != null) return Origin.Copy(left.GetValue(),right.GetValue(),CopyTrackerToken);
                // With no origin, only the operands and Comments are passed. A missing operand's
                // ArgumentNullException is rethrown as the builder's missing-member exception.
                try { return PyEmit.Instance.BinAnd(left.GetValue(),right.GetValue(),this.Comments); }
                catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }
    }
}

/*
 * Represents an xor expression whose three children are a bitwise-and operand, an xor operator and
 * a further PyBitwiseXor. The left operand goes to the PyBitwiseXor base, and this class keeps the
 * operator and the right-hand xor in its own readonly fields. The internal constructors null-check
 * all three children in order before delegating. Serialization, slot access and Replace all use
 * the same order: BitwiseAnd, BtwsXor, BitwiseXor. The Builder exposes only the two operands. The
 * operator is always taken from the source node when copying, and is never passed when BuildImpl
 * creates a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Chaining through the BitwiseXor member lets a sequence of xor operations nest to any depth.
    /// </summary>
    public 
    class PyBitwiseXorOpAnd : PyBitwiseXor
    {
        // Compound node id.
        public const string NodeName ="BitwiseXorOpAnd";
        /// <summary>
        /// Stays null until the Factory property is first read.
        /// </summary>
        private static PyBitwiseXorOpAnd.NodeFactory factory = null;
        /// <summary>
        /// Validation runs inside the initializer argument, so any null child throws before the
        /// base constructor sees the operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal 
        PyBitwiseXorOpAnd(PyBitwiseAnd bitwiseAnd, PyOperator btwsXor, PyBitwiseXor bitwiseXor): this(PyBitwiseXorOpAnd.MemberValidation(bitwiseAnd, btwsXor, bitwiseXor) ? bitwiseAnd : null, btwsXor, bitwiseXor, 0)
        {}

        /// <summary>
        /// The ?? chain reports only the first null member in the order BitwiseAnd, BtwsXor, then
        /// the xor child. For example, if both the operator and the xor child are null, the
        /// exception names BtwsXor. For the xor child, the name used is PyBitwiseXor.NodeName
        /// instead of a literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static 
        bool MemberValidation(PyBitwiseAnd bitwiseAnd, PyOperator btwsXor, PyBitwiseXor bitwiseXor)
        {
            string nullMember = null ?? 
            (bitwiseAnd == null ? "BitwiseAnd" : null) ?? 
            (btwsXor == null ? "BtwsXor" : null) ?? 
            (bitwiseXor == null ? PyBitwiseXor.NodeName : null);
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "PyBitwiseXorOpAnd must not contain null members.");

            return true;
        }

        /// <summary>
        /// Skips validation and is used directly by the serializer. The base receives only the left
        /// operand, and the other two children are stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorOpAnd(PyBitwiseAnd bitwiseAnd, PyOperator btwsXor, PyBitwiseXor bitwiseXor, int __filler): base(bitwiseAnd, 0)
        {
            this.BtwsXor = btwsXor;
            this.BitwiseXor = bitwiseXor;
        }

        /// <summary>
        /// Applies the same three-way null check, then records the location through the protected
        /// location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal 
        PyBitwiseXorOpAnd(PyBitwiseAnd bitwiseAnd, PyOperator btwsXor, PyBitwiseXor bitwiseXor, ref LocationInfo locationInfo): this(ref locationInfo, PyBitwiseXorOpAnd.MemberValidation(bitwiseAnd, btwsXor, bitwiseXor) ? bitwiseAnd : null, btwsXor, bitwiseXor)
        {}

        /// <summary>
        /// The base constructor takes the location and the left operand; the operator and
        /// right-hand xor are assigned afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorOpAnd(ref LocationInfo locationInfo, PyBitwiseAnd bitwiseAnd, PyOperator btwsXor, PyBitwiseXor bitwiseXor): base(ref locationInfo, bitwiseAnd)
        {
            this.BtwsXor = btwsXor;
            this.BitwiseXor = bitwiseXor;
        }

        /// <summary>
        /// Builds an error node with a caller-chosen flag; the operator and xor fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorOpAnd(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {}

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        PyBitwiseXorOpAnd(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Builds an error node at a location, always marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        PyBitwiseXorOpAnd(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorOpAnd(PlainAtom node): base(node)
        {}

        /// <summary>
        /// Returns the same id as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override 
        int AstType
        {
            get 
            { 
                return PyConstants.BitwiseXorOpAnd; 
            }
        }

        [ExcludeFromCodeCoverage]
        protected override 
        int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 2 follow the serialization order and must match SlotCount. Any other
            // index throws ArgumentException.
            switch(index)
            {
                case 0:
                    return slot.Fill(BitwiseAnd);
                case 1:
                    return slot.Fill(BtwsXor);
                case 2:
                    return slot.Fill(BitwiseXor);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override 
        int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Created on the first read and reused afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static 
        Zenletia.Common.AST.Factory<PyBitwiseXorOpAnd, PyBitwiseXorOpAnd.Builder> Factory
        {
            get
            {
                return PyBitwiseXorOpAnd.factory ?? (PyBitwiseXorOpAnd.factory = new NodeFactory());
            }
        }
    
    /// <summary>
    /// This operator child is readonly and has no Builder member, so Copy and BuildImpl never take
    /// it from the caller.
    /// </summary>
    public 
    readonly PyOperator BtwsXor;

    
    /// <summary>
    /// Holds the right-hand xor subtree, which may itself be another PyBitwiseXorOpAnd.
    /// </summary>
    public 
    readonly PyBitwiseXor BitwiseXor;

    
        /// <summary>
        /// The base type's copy hook passes a null bitwiseXor, so the current right-hand subtree is
        /// kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBitwiseXor CopyBitwiseXor (PyBitwiseAnd bitwiseAnd, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy (bitwiseAnd, bitwiseXor: null, trackerTokenSource: trackerTokenSource);
        }
    
        /// <summary>
        /// Each null argument falls back to this node's own child, and BtwsXor is always reused.
        /// For example, Copy(bitwiseXor: y) keeps BitwiseAnd and the operator but puts y on the
        /// right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public
        PyBitwiseXorOpAnd Copy(PyBitwiseAnd bitwiseAnd = null, PyBitwiseXor bitwiseXor = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyBitwiseXorOpAnd copy = PyEmit.Instance.CreateBitwiseXorOpAnd(bitwiseAnd: bitwiseAnd ?? BitwiseAnd, btwsXor: BtwsXor, bitwiseXor: bitwiseXor ?? BitwiseXor);
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }
    
        /// <summary>
        /// Unlike Copy, this applies the replacer to all three children, including the operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateBitwiseXorOpAnd(bitwiseAnd: ctx.Apply(BitwiseAnd), btwsXor: ctx.Apply(BtwsXor), bitwiseXor: ctx.Apply(BitwiseXor));
        }

    /// <summary>
    /// Gives the shared Factory machinery its error nodes and builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class
    NodeFactory : Factory<PyBitwiseXorOpAnd, PyBitwiseXorOpAnd.Builder>
    {
        protected override
        PyBitwiseXorOpAnd CreateErrorNode(ref LocationInfo location)
        {
            return new PyBitwiseXorOpAnd(ref location);
        }

        protected override
        PyBitwiseXorOpAnd CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyBitwiseXorOpAnd(text);
        }

        public override
        PyBitwiseXorOpAnd.Builder CreateBuilder(PyBitwiseXorOpAnd node)
        {
            return new PyBitwiseXorOpAnd.Builder(node);
        }
    }
    
    /// <summary>
    /// Serializer.Key returns this key to identify this node type.
    /// </summary>
    const long uniqueKey = 637807038231781797L;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal 
        class Serializer : CompoundSerializer<PyBitwiseXorOpAnd>
        {
            public override long Key
            {
                get
                {
                    return PyBitwiseXorOpAnd.uniqueKey;
                }
            }
        
            /// <summary>
            /// The write order must match the three Read calls in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyBitwiseXorOpAnd node, SerializerContext ctx)
            {
                ctx.Write(node.BitwiseAnd);
                ctx.Write(node.BtwsXor);
                ctx.Write(node.BitwiseXor);
            }
        
            /// <summary>
            /// The argument expressions are evaluated left to right, so the reads line up with
            /// WriteChildren. The filler constructor skips MemberValidation.
            /// </summary>
            protected override PyBitwiseXorOpAnd CreateObject(SerializerContext ctx)
            {
                PyBitwiseXorOpAnd node = new PyBitwiseXorOpAnd((PyBitwiseAnd)ctx.Read(), (PyOperator)ctx.Read(), (PyBitwiseXor)ctx.Read(), 0);
                return node;
            }
        }
        /// <summary>
        /// The 'new' modifier hides the inherited Builder. There is no operator member; given an
        /// origin, the builder takes that node's two operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public 
        new
        class Builder : CompoundBuilder<PyBitwiseXorOpAnd>
        {
            /// <summary>
            /// Each member holds either a finished value or a nested builder.
            /// </summary>
            BaseBuilder.Member<PyBitwiseAnd> bitwiseAnd;
            BaseBuilder.Member<PyBitwiseXor> bitwiseXor;
            
            public
            Builder(PyBitwiseXorOpAnd origin = null): base(origin)
            {
                if (origin != null)
                {            
                    this.bitwiseAnd.Value = origin.BitwiseAnd;
                    this.bitwiseXor.Value = origin.BitwiseXor;
                }
            }
    
            public override
            int TypeId
            {
                get
                {
                    return PyConstants.BitwiseXorOpAnd;
                } 
            }
            public
            PyBitwiseAnd BitwiseAnd
            {
                get
                {
                    return this.bitwiseAnd.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException; SetBitwiseAndBuilder supplies a
                    // builder instead.
                    this.bitwiseAnd.SetValue(value ?? throw new System.ArgumentNullException("value", "BitwiseAnd value can't be null."), this);
                }
            }
            public
            TBuilder GetBitwiseAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyBitwiseAnd
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so the helper can store the builder it returns.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.bitwiseAnd);
            }
            
            public 
            void SetBitwiseAndBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyBitwiseAnd
            {
                this.bitwiseAnd.SetBuilder(builder, this);
            }
    
            public
            MemberProxy<PyBitwiseAnd> GetBitwiseAndSlot()
            {
                // Gives a proxy over the left-operand member through a ref-returning accessor.
                return CreateMemberProxy<PyBitwiseXorOpAnd.Builder, PyBitwiseAnd>(this, builder => ref builder.bitwiseAnd);
            }
    
            
            public
            PyBitwiseXor BitwiseXor
            {
                get
                {
                    return this.bitwiseXor.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException; SetBitwiseXorBuilder supplies a
                    // builder instead.
                    this.bitwiseXor.SetValue(value ?? throw new System.ArgumentNullException("value", "BitwiseXor value can't be null."), this);
                }
            }
            public
            TBuilder GetBitwiseXorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyBitwiseXor
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Does the same for the right-hand xor member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.bitwiseXor);
            }
            
            public 
            void SetBitwiseXorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyBitwiseXor
            {
                this.bitwiseXor.SetBuilder(builder, this);
            }
    
            public
            MemberProxy<PyBitwiseXor> GetBitwiseXorSlot()
            {
                // Gives a proxy over the right-hand xor member for in-place reads and writes.
                return CreateMemberProxy<PyBitwiseXorOpAnd.Builder, PyBitwiseXor>(this, builder => ref builder.bitwiseXor);
            }
    
            protected override 
            PyBitwiseXorOpAnd BuildImpl()
            {
                // With an origin, the builder copies it, so the origin's BtwsXor carries over
                // while both operands come from this builder.
                if (this.Origin != null)
                {
                    return Origin.Copy (
                    bitwiseAnd: bitwiseAnd.GetValue(), bitwiseXor: bitwiseXor.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
    
                try
                {
                    // Without an origin, only the two operands and the builder's Comments are
                    // passed to the emitter.
                    return PyEmit.Instance.BitwiseXorOpAnd(
                    bitwiseAnd: bitwiseAnd.GetValue(), bitwiseXor: bitwiseXor.GetValue(), comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing operand's ArgumentNullException becomes the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}

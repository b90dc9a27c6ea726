/*
 * Represents an xor-level expression that is just one bitwise-and operand, with no xor operator
 * and no other children. The internal constructors reject a null operand first, then pass it to
 * the PyBitwiseXor base through protected constructors. The serializer and the error factory reach
 * the protected constructors directly, bypassing that check. Copy, Replace and Builder.BuildImpl
 * each return a new node built through the PyEmit singleton instead of changing an existing one.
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
    /// Has exactly one slot, the BitwiseAnd operand kept by the PyBitwiseXor base.
    /// </summary>
    public 
    class PyBitwiseXorAnd : PyBitwiseXor
    {
        // Compound node id.
        public const string NodeName ="BitwiseXorAnd";
        /// <summary>
        /// Stays null until the Factory property is first read, which creates the instance and
        /// stores it here.
        /// </summary>
        private static PyBitwiseXorAnd.NodeFactory factory = null;
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null operand
        /// throws before any base constructor runs. The ternary never yields null, because
        /// validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal 
        PyBitwiseXorAnd(PyBitwiseAnd bitwiseAnd): this(PyBitwiseXorAnd.MemberValidation(bitwiseAnd) ? bitwiseAnd : null, 0)
        {}

        /// <summary>
        /// The ?? chain yields the name of the first null member; with a single member it can only
        /// be BitwiseAnd. It returns true so it can sit inline in constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static 
        bool MemberValidation(PyBitwiseAnd bitwiseAnd)
        {
            string nullMember = null ?? 
            (bitwiseAnd == null ? "BitwiseAnd" : null);
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "PyBitwiseXorAnd must not contain null members.");

            return true;
        }

        /// <summary>
        /// Skips validation. The int parameter only separates this overload from the validating
        /// one, and Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorAnd(PyBitwiseAnd bitwiseAnd, int __filler): base(bitwiseAnd, 0)
        {}

        /// <summary>
        /// Applies the same null check, then records the source location through the
        /// location-taking protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal 
        PyBitwiseXorAnd(PyBitwiseAnd bitwiseAnd, ref LocationInfo locationInfo): this(ref locationInfo, PyBitwiseXorAnd.MemberValidation(bitwiseAnd) ? bitwiseAnd : null)
        {}

        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorAnd(ref LocationInfo locationInfo, PyBitwiseAnd bitwiseAnd): base(ref locationInfo, bitwiseAnd)
        {}

        /// <summary>
        /// Builds an error node whose error flag is chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorAnd(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {}

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        PyBitwiseXorAnd(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Builds an error node at a location, always with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        PyBitwiseXorAnd(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected 
        PyBitwiseXorAnd(PlainAtom node): base(node)
        {}

        /// <summary>
        /// Returns the same id as Builder.TypeId, so a builder and the nodes it produces report one
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override 
        int AstType
        {
            get 
            { 
                return PyConstants.BitwiseXorAnd; 
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot and holds BitwiseAnd. Any other index, negative ones
        /// included, throws ArgumentException. Keep this in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override 
        int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(BitwiseAnd);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override 
        int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Built on the first read and cached in the static field, so later reads return the same
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static 
        Zenletia.Common.AST.Factory<PyBitwiseXorAnd, PyBitwiseXorAnd.Builder> Factory
        {
            get
            {
                return PyBitwiseXorAnd.factory ?? (PyBitwiseXorAnd.factory = new NodeFactory());
            }
        }
    
    
        /// <summary>
        /// The base type's copy hook forwards here, so a null bitwiseAnd keeps the current operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBitwiseXor CopyBitwiseXor (PyBitwiseAnd bitwiseAnd, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy (bitwiseAnd, trackerTokenSource);
        }
    
        /// <summary>
        /// A null argument falls back to this node's own operand. For example, Copy() gives a node
        /// with the same BitwiseAnd, while Copy(x) gives one holding x. TrackCopy then records the
        /// copy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public
        PyBitwiseXorAnd Copy(PyBitwiseAnd bitwiseAnd = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyBitwiseXorAnd copy = PyEmit.Instance.CreateBitwiseXorAnd(bitwiseAnd: bitwiseAnd ?? BitwiseAnd);
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }
    
        /// <summary>
        /// Applies the replacer to the single child and builds the result through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateBitwiseXorAnd(bitwiseAnd: ctx.Apply(BitwiseAnd));
        }

    /// <summary>
    /// Gives the shared Factory machinery its error nodes and builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class
    NodeFactory : Factory<PyBitwiseXorAnd, PyBitwiseXorAnd.Builder>
    {
        protected override
        PyBitwiseXorAnd CreateErrorNode(ref LocationInfo location)
        {
            return new PyBitwiseXorAnd(ref location);
        }

        protected override
        PyBitwiseXorAnd CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyBitwiseXorAnd(text);
        }

        public override
        PyBitwiseXorAnd.Builder CreateBuilder(PyBitwiseXorAnd node)
        {
            return new PyBitwiseXorAnd.Builder(node);
        }
    }
    
    /// <summary>
    /// Serializer.Key returns this key to identify this node type in serialized data.
    /// </summary>
    const long uniqueKey = 637807038231771802L;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it by composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal 
        class Serializer : CompoundSerializer<PyBitwiseXorAnd>
        {
            public override long Key
            {
                get
                {
                    return PyBitwiseXorAnd.uniqueKey;
                }
            }
        
            /// <summary>
            /// Writes the one child; CreateObject must read it back in the same order.
            /// </summary>
            protected override void WriteChildren(PyBitwiseXorAnd node, SerializerContext ctx)
            {
                ctx.Write(node.BitwiseAnd);
            }
        
            /// <summary>
            /// Casts the child it reads and builds the node with the filler constructor, which
            /// skips MemberValidation.
            /// </summary>
            protected override PyBitwiseXorAnd CreateObject(SerializerContext ctx)
            {
                PyBitwiseXorAnd node = new PyBitwiseXorAnd((PyBitwiseAnd)ctx.Read(), 0);
                return node;
            }
        }
        /// <summary>
        /// The 'new' modifier hides the Builder inherited from the base type. Given an origin, the
        /// builder starts with that node's operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public 
        new
        class Builder : CompoundBuilder<PyBitwiseXorAnd>
        {
            /// <summary>
            /// Holds either a finished operand value or a nested builder for it.
            /// </summary>
            BaseBuilder.Member<PyBitwiseAnd> bitwiseAnd;
            
            public
            Builder(PyBitwiseXorAnd origin = null): base(origin)
            {
                if (origin != null)
                {            
                    this.bitwiseAnd.Value = origin.BitwiseAnd;
                }
            }
    
            public override
            int TypeId
            {
                get
                {
                    return PyConstants.BitwiseXorAnd;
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
                    // A null value throws ArgumentNullException; to supply the operand as a
                    // builder, call SetBitwiseAndBuilder instead.
                    this.bitwiseAnd.SetValue(value ?? throw new System.ArgumentNullException("value", "BitwiseAnd value can't be null."), this);
                }
            }
            public
            TBuilder GetBitwiseAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyBitwiseAnd
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so the shared helper can replace its content with the
                // builder it returns.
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
                // The ref-returning lambda lets the proxy read and write the member in place on
                // this builder.
                return CreateMemberProxy<PyBitwiseXorAnd.Builder, PyBitwiseAnd>(this, builder => ref builder.bitwiseAnd);
            }
    
            protected override 
            PyBitwiseXorAnd BuildImpl()
            {
                // With an origin, the builder copies that node with the current operand and its
                // own copy-tracker token instead of building from nothing.
                if (this.Origin != null)
                {
                    return Origin.Copy (
                    bitwiseAnd: bitwiseAnd.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
    
                try
                {
                    return PyEmit.Instance.BitwiseXorAnd(
                    bitwiseAnd: bitwiseAnd.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // A missing operand surfaces as ArgumentNullException, which is turned into
                    // the base builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}

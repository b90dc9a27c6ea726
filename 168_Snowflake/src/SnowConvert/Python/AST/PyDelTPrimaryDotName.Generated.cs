/*
 * Represents a del target made of a single PyTPrimaryDotName child. The public-facing internal
 * constructors check the child for null before storing it; the protected filler constructors store
 * it without a check. GetSlot and SlotCount expose the child as position 0 for generic tree walks,
 * while Copy and Replace build new nodes through PyEmit.Instance. A lazily created factory makes
 * error nodes and builders, the exported Serializer writes and reads the child under a fixed key,
 * and the nested Builder holds the child as an editable member until BuildImpl emits the node.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The PyDelTPrimaryDotName node
    /// </summary>
    public class PyDelTPrimaryDotName : PyDelTarget
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "DelTPrimaryDotName";
        
        /// <summary>
        /// Child of the <see cref="PyDelTPrimaryDotName"/> node, corresponding to its TPrimaryDotName member
        /// </summary>
        public readonly PyTPrimaryDotName TPrimaryDotName;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PyDelTPrimaryDotName"/> class.
        /// </summary>
        /// <param name="tPrimaryDotName"></param>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName)
                : this(MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null, 0)
        {
        }
        
        /// <summary>
        /// Called inside the constructor's this(...) argument so the null check runs before any
        /// field is set; it returns true or throws, so the surrounding "? tPrimaryDotName : null"
        /// passes the child through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimaryDotName tPrimaryDotName)
        {
            // The name given to ArgumentNullException is the member name "TPrimaryDotName", not
            // the C# parameter name.
            var lastKeyword = (tPrimaryDotName == null) ? "TPrimaryDotName"
                : null;
            if (lastKeyword != null) 
                throw new ArgumentNullException(lastKeyword, "PyDelTPrimaryDotName must not contain null members.");
                
            return true;
        }
        
        /// <summary>
        /// The unused int __filler only gives this unchecked constructor a different signature from
        /// the validating internal one; the Serializer calls it directly, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName, int __filler)
                : base(0)
        {
            this.TPrimaryDotName = tPrimaryDotName;
        }
        
        /// <summary>
        /// Validates first, then delegates to the location-aware constructor below, which passes
        /// isError false to the base so the node is a normal node with a source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName, ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryDotName(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName)
                : base(ref locationInfo, false)
        {
            this.TPrimaryDotName = tPrimaryDotName;
        }
        
        /// <summary>Internal constructor that creates an error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryDotName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>Internal constructor that creates an error node from error text.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDelTPrimaryDotName(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>Internal constructor that creates an empty error node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDelTPrimaryDotName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>Internal constructor that creates an error node from an atom.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTPrimaryDotName(PlainAtom node) : base(node) { }
        
        /// <summary>
        /// Type id for this node; Builder.TypeId returns the same constant, which keeps built nodes
        /// and builders matched.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.DelTPrimaryDotName; } }

        /// <summary>
        /// Slot indexing must agree with SlotCount: with one child, only index 0 is valid and any
        /// other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Fills the slot with the stored child and returns what Slot.Fill reports.
                case  0: return slot.Fill(TPrimaryDotName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Cache for the Factory property; it is created on first access through the ?? assignment
        /// and reused afterwards.
        /// </summary>
        private static Factory276 factory;

        /// <summary>The node factory.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyDelTPrimaryDotName, Builder> Factory { get { return factory ?? (factory = new Factory276()); } }

        /// <summary>
        /// Returns a copy of this PyDelTPrimaryDotName. Any provided argument will replace the corresponding member in the copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDelTPrimaryDotName Copy(
            PyTPrimary tPrimary = null,
            PyDotName dotName = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Copy takes no replacement for the whole child; it passes tPrimary, dotName and the
            // tracker source to the child's own Copy, wraps that result in a new node, then
            // records the copy with TrackCopy.
            var copy = PyEmit.Instance.CreateDelTPrimaryDotName(TPrimaryDotName.Copy( tPrimary, dotName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over the single child and emits a new node from whatever the
            // context returns for it.
            return PyEmit.Instance.CreateDelTPrimaryDotName(ctx.Apply<PyTPrimaryDotName>(this.TPrimaryDotName));
        }
        
        /// <summary>Gets the name of the node.</summary>
        public override string GetName() { return TPrimaryDotName.GetName(); }

        /// <summary>
        /// Supplies error nodes, built either from a location or from error text, through the
        /// protected internal error constructors, and creates Builders seeded from an existing
        /// node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory276 : Factory<PyDelTPrimaryDotName, Builder>
        {
            protected override PyDelTPrimaryDotName CreateErrorNode(ref LocationInfo location)
            {
                 return new PyDelTPrimaryDotName(ref location);
            }
            
            protected override PyDelTPrimaryDotName CreateErrorNode(Sequence<PlainAtom> text)
            {
                 return new PyDelTPrimaryDotName(text);
            }
            
            public override Builder CreateBuilder(PyDelTPrimaryDotName node) { return new Builder(node); }
        }

        /// <summary>
        /// Returned as the Serializer's Key to label records for this node type; the number itself
        /// has no other use here.
        /// </summary>
        private const long uniqueKey = 638309936253122240L;

        /// <summary>
        /// The Export attribute lets a MEF composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyDelTPrimaryDotName>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PyDelTPrimaryDotName node, SerializerContext ctx)
            {
                // Writes the one child; CreateObject must read in the same order and count.
                ctx.Write<PyTPrimaryDotName>(node.TPrimaryDotName);
            }
            
            protected override PyDelTPrimaryDotName CreateObject(SerializerContext ctx)
            {
                // Reads the child back and uses the filler constructor, so a null read is stored
                // without raising ArgumentNullException.
                return new PyDelTPrimaryDotName(
                    (PyTPrimaryDotName)(ctx.Read()),
                    0);
            }
        }

        /// <summary> Builder class for PyDelTPrimaryDotName. </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDelTPrimaryDotName>
        {
            /// <summary>Initializes a new instance of the <see cref="Builder"/> class.</summary>
            /// <param name="origin">The origin.</param>
            public Builder(PyDelTPrimaryDotName origin = null) : base(origin)
            {
                // When editing an existing node, the builder starts from that node's child so an
                // unchanged build keeps it.
                if (origin != null)
                {
                    this.tPrimaryDotName.Value = origin.TPrimaryDotName;
                }
            }
            public override int TypeId { get { return PyConstants.DelTPrimaryDotName; } }
            
            private BaseBuilder.Member<PyTPrimaryDotName> tPrimaryDotName;

            public PyTPrimaryDotName TPrimaryDotName { get { return this.tPrimaryDotName.Value; }
                
                set
                {
                    // The throw expression rejects null before SetValue runs; SetValue also
                    // receives this builder as its owner.
                    this.tPrimaryDotName.SetValue( value ?? throw new ArgumentNullException(nameof(value), "TPrimaryDotName value can't be null."), this);
                }
            }
            
            public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimaryDotName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the child, created by the given factory and tied to
                // the tPrimaryDotName member by reference.
                return this.GetBuilder<PyTPrimaryDotName, TNode, TBuilder>(factory, ref this.tPrimaryDotName);
            }
            
            public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder()
            {
                 // Convenience overload that uses PyTPrimaryDotName.Factory with the concrete node
                 // and builder types.
                 return this.GetTPrimaryDotNameBuilder<PyTPrimaryDotName, PyTPrimaryDotName.Builder>(PyTPrimaryDotName.Factory);
            }
            
            public void SetTPrimaryDotNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTPrimaryDotName
            {
                 this.tPrimaryDotName.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's field in
                // place rather than a copy of the member struct.
                return CreateMemberProxy<Builder, PyTPrimaryDotName>(this, (Builder node) => ref node.tPrimaryDotName);
            }

            /// <summary>Returns a new <see cref="PyDelTPrimaryDotName"/> instance. All members have to be set to non-null before this can be called.</summary>
            protected override PyDelTPrimaryDotName BuildImpl()
            {
                // Builds through PyEmit.Instance whether or not an Origin was given, so a builder
                // made from an existing node still yields a newly emitted node.
                try 
                {
                     return PyEmit.Instance.DelTPrimaryDotName(this.tPrimaryDotName.GetValue());
                }
                catch (ArgumentNullException e) 
                {
                    // An ArgumentNullException raised because the child was never set is rethrown
                    // as the builder's missing-member exception, which reports the unset member.
                    throw GetMissingMemberException(e);
                }
            }
        } // Builder
        
    } // PyDelTPrimaryDotName
    
} // Snowflake.SnowConvert.Python.AST

/*
 * Defines a syntax-tree node whose only child is a PyTPrimaryBracedSlices, as a concrete kind of
 * PySingleSubscriptAttributeTarget. The internal constructors check that the child is not null
 * before storing it. The protected constructors either store the child without a check or build an
 * error node that has no child. Tree walkers reach the child through SlotCount and GetSlot. Copy
 * and Replace build new nodes through PyEmit.Instance rather than changing this one. A lazily
 * created factory, a serializer and a mutable Builder give the other ways to create or rebuild the
 * node, and the Builder also finishes through PyEmit.Instance.
 */
using System;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;


#nullable disable

namespace Miberia.Python.AST
{
    public class PySingleSubsAttribTargetBrace : PySingleSubscriptAttributeTarget
    {
        /// <summary>
        /// Declared with new, so reading NodeName through this type gives this string instead of
        /// the one in the base class.
        /// </summary>
        public new const string  NodeName = "SingleSubsAttribTargetBrace";
        /// <summary>
        /// Stays null until the Factory property is first read, which creates it and keeps it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer returns this as its Key; the Dot node in the next file uses a
        /// different value.
        /// </summary>
        private const long uniqueKey = 637819779725986690;
        /// <summary>
        /// Set only by the constructors that take a child; the error-node constructors leave it
        /// null.
        /// </summary>
        public readonly PyTPrimaryBracedSlices TPrimaryBracedSlices;
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor runs. The ternary always yields the argument, because validation
        /// either returns true or throws. The 0 picks the unchecked overload below.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices)
            : this(MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : null, 0)
        { }
        /// <summary>
        /// Returns bool only so it can sit inside a constructor-initializer expression; it returns
        /// true or throws, and never returns false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyTPrimaryBracedSlices tPrimaryBracedSlices)
        {
            // The exception names the public field, "TPrimaryBracedSlices", not the camel-case
            // parameter.
            var paramName =
                tPrimaryBracedSlices is null
                    ? "TPrimaryBracedSlices"
                    : null;
            if (paramName is not null) throw new ArgumentNullException(paramName, "PySingleSubsAttribTargetBrace must not contain null members.");
            return true;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, int __filler) : base(0){
            TPrimaryBracedSlices = tPrimaryBracedSlices;
        }
        
        /// <summary>
        /// Same check as the plain internal constructor, but it chains to the located overload,
        /// which marks the node as not an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : null)
        { }
        /// <summary>
        /// Putting the ref location first separates this unchecked overload from the checked one
        /// above. isError is fixed to false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetBrace(ref LocationInfo locationInfo, PyTPrimaryBracedSlices tPrimaryBracedSlices) : base(ref locationInfo, false){
            TPrimaryBracedSlices = tPrimaryBracedSlices;
        }
        /// <summary>
        /// Passes isError on as given and leaves TPrimaryBracedSlices null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetBrace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        /// <summary>
        /// Error node built from raw text; it has no child.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleSubsAttribTargetBrace(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Error node at a location: isError is always true and the child stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleSubsAttribTargetBrace(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetBrace(PlainAtom node) : base(node){}
        /// <summary>
        /// Must agree with GetSlot, which accepts only index 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.SingleSubsAttribTargetBrace;
        
        /// <summary>
        /// Index 0 returns whatever slot.Fill gives for the child. Any other index, negative ones
        /// too, throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(TPrimaryBracedSlices);
            else
                throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Created on first read and reused on every read after that.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PySingleSubsAttribTargetBrace, Builder> Factory => factory ??= new NodeFactory();
        /// <summary>
        /// Only a node that has a child can be copied, because TPrimaryBracedSlices is
        /// dereferenced. The tPrimary and bracedSlices overrides are passed to the child's Copy, so
        /// they replace the child's own parts; what a null override means is decided there. The
        /// same token source goes to the child's copy and to TrackCopy for the new node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PySingleSubsAttribTargetBrace Copy(
            PyTPrimary tPrimary = null, 
            PyBracedSlices bracedSlices = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateSingleSubsAttribTargetBrace(TPrimaryBracedSlices.Copy(tPrimary, bracedSlices, trackerTokenSource: trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs ctx.Apply on the one child and wraps the result in a new node; this node is not
        /// changed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateSingleSubsAttribTargetBrace(ctx.Apply(TPrimaryBracedSlices));

        /// <summary>
        /// Error nodes come from the protected internal constructors, so they have no child.
        /// CreateBuilder seeds a Builder from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySingleSubsAttribTargetBrace, Builder>
        {
            protected override PySingleSubsAttribTargetBrace CreateErrorNode(ref LocationInfo location) => new PySingleSubsAttribTargetBrace(ref location);
            protected override PySingleSubsAttribTargetBrace CreateErrorNode(Sequence<PlainAtom> text) => new PySingleSubsAttribTargetBrace(text);

            public override Builder CreateBuilder(PySingleSubsAttribTargetBrace node) => new Builder(node);
        }
        
       /// <summary>
       /// Export makes the serializer discoverable through MEF as an ISerializerDelegate.
       /// WriteChildren writes exactly one child and CreateObject reads exactly one, so the two
       /// must stay in the same order.
       /// </summary>
       [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
       [Export(typeof(ISerializerDelegate))]
       internal class Serializer : CompoundSerializer<PySingleSubsAttribTargetBrace>
       {
           public override long Key => uniqueKey;
           protected override void WriteChildren(PySingleSubsAttribTargetBrace node, SerializerContext ctx) {
               ctx.Write((PyTPrimaryBracedSlices)node.TPrimaryBracedSlices);
           }
           protected override PySingleSubsAttribTargetBrace CreateObject(SerializerContext ctx) {
               // Uses the unchecked filler constructor, so a null read back is stored as it is. A
               // non-null object of another type fails the cast with InvalidCastException.
               var node = new PySingleSubsAttribTargetBrace((PyTPrimaryBracedSlices)ctx.Read(), __filler: 0);
               return node;
           }
       }
        
        /// <summary>
        /// Holds the child in a Member wrapper, which can carry either a finished node or a nested
        /// builder for it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PySingleSubsAttribTargetBrace>
        {
             /// <summary>
             /// With an origin, the member starts as the origin's child; without one, it starts
             /// empty.
             /// </summary>
             public Builder(PySingleSubsAttribTargetBrace origin = null) : base(origin) {
                if (origin is not null)
                {
                    tPrimaryBracedSlices.Value = origin.TPrimaryBracedSlices;
                }
            }
            public override int TypeId => PyConstants.SingleSubsAttribTargetBrace;

            public PyTPrimaryBracedSlices TPrimaryBracedSlices 
            {
                get => tPrimaryBracedSlices.Value;
                // Null is rejected here; owner: this ties the stored value to this builder.
                set => tPrimaryBracedSlices.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TPrimaryBracedSlices value can't be null."), owner: this);
            }
            /// <summary>
            /// Gets or creates a child builder from the given factory and keeps it in the member
            /// slot, so BuildImpl later reads the result through GetValue.
            /// </summary>
            public TBuilder GetTPrimaryBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimaryBracedSlices
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref tPrimaryBracedSlices);
            /// <summary>
            /// The default overload uses the child type's own Factory and Builder.
            /// </summary>
            public PyTPrimaryBracedSlices.Builder GetTPrimaryBracedSlicesBuilder()
                => GetTPrimaryBracedSlicesBuilder<PyTPrimaryBracedSlices, PyTPrimaryBracedSlices.Builder>(PyTPrimaryBracedSlices.Factory);
            /// <summary>
            /// Puts an outside builder into the member slot in place of a value.
            /// </summary>
            public void SetTPrimaryBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTPrimaryBracedSlices
                => tPrimaryBracedSlices.SetBuilder(builder, owner: this);
            /// <summary>
            /// The static lambda returns a ref to the field and captures nothing, so the proxy
            /// reads and writes this builder's member directly.
            /// </summary>
            public MemberProxy<PyTPrimaryBracedSlices> GetTPrimaryBracedSlicesSlot()
                => CreateMemberProxy<Builder, PyTPrimaryBracedSlices>(this, static builder => ref builder.tPrimaryBracedSlices);
            
            // Member-fields
            private BaseBuilder.Member<PyTPrimaryBracedSlices> tPrimaryBracedSlices;

            /// <summary>
            /// An ArgumentNullException from PyEmit, or from a member that was never set, is turned
            /// by GetMissingMemberException into this builder's missing-member error.
            /// </summary>
            protected override PySingleSubsAttribTargetBrace BuildImpl()
            {
                try 
                {
                    return PyEmit.Instance.SingleSubsAttribTargetBrace((PyTPrimaryBracedSlices)tPrimaryBracedSlices.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

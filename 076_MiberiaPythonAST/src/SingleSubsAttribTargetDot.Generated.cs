/*
 * Defines a syntax-tree node whose only child is a PyTPrimaryDotName, as the dot-access kind of
 * PySingleSubscriptAttributeTarget. Checked internal constructors reject a null child. Protected
 * constructors store the child without a check or build error nodes with no child. The child is
 * exposed through a single slot. Copy and Replace build new nodes through PyEmit.Instance, and a
 * lazy factory, an exported serializer and a Builder cover construction from other sources.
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
    public class PySingleSubsAttribTargetDot : PySingleSubscriptAttributeTarget
    {
        /// <summary>
        /// With new, this string hides the base class's NodeName when read through this type.
        /// </summary>
        public new const string  NodeName = "SingleSubsAttribTargetDot";
        /// <summary>
        /// Null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this as Key; it differs from the Brace node's key.
        /// </summary>
        private const long uniqueKey = 637819779725996543;
        /// <summary>
        /// Assigned only in the constructors that take a child; error nodes keep it null.
        /// </summary>
        public readonly PyTPrimaryDotName TPrimaryDotName;
        
        /// <summary>
        /// Validation runs in the initializer, before the base constructor, and either throws or
        /// returns true, so the ternary always passes the argument on. The 0 chooses the filler
        /// overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName)
            : this(MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null, 0)
        { }
        /// <summary>
        /// Returns true or throws; it is bool only so it fits in a constructor initializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyTPrimaryDotName tPrimaryDotName)
        {
            // The reported parameter name is the field name "TPrimaryDotName".
            var paramName =
                tPrimaryDotName is null
                    ? "TPrimaryDotName"
                    : null;
            if (paramName is not null) throw new ArgumentNullException(paramName, "PySingleSubsAttribTargetDot must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter separates this unchecked overload from the checked one; the Serializer
        /// uses it. The base gets 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName, int __filler) : base(0){
            TPrimaryDotName = tPrimaryDotName;
        }
        
        /// <summary>
        /// Checked like the plain internal constructor, then chains to the located overload, which
        /// sets isError to false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null)
        { }
        /// <summary>
        /// The ref location comes first to keep this unchecked overload apart from the checked one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName) : base(ref locationInfo, false){
            TPrimaryDotName = tPrimaryDotName;
        }
        /// <summary>
        /// Forwards isError unchanged; no child is stored.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        /// <summary>
        /// Error node from raw text, with no child.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleSubsAttribTargetDot(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Error node at a location, with isError fixed to true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleSubsAttribTargetDot(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubsAttribTargetDot(PlainAtom node) : base(node){}
        /// <summary>
        /// Matches GetSlot, which accepts only index 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.SingleSubsAttribTargetDot;
        
        /// <summary>
        /// Index 0 gives slot.Fill's result for the child; every other index throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(TPrimaryDotName);
            else
                throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Created once on first access, then reused.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PySingleSubsAttribTargetDot, Builder> Factory => factory ??= new NodeFactory();
        /// <summary>
        /// Needs a node that has a child, because TPrimaryDotName is dereferenced. tPrimary and
        /// dotName go to the child's Copy, which decides what a null override means. The same token
        /// source is used for the child copy and for TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PySingleSubsAttribTargetDot Copy(
            PyTPrimary tPrimary = null, 
            PyDotName dotName = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateSingleSubsAttribTargetDot(TPrimaryDotName.Copy(tPrimary, dotName, trackerTokenSource: trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Applies ctx to the single child and builds a new node from the result.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateSingleSubsAttribTargetDot(ctx.Apply(TPrimaryDotName));

        /// <summary>
        /// Error nodes are built with no child; CreateBuilder seeds a Builder from a node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySingleSubsAttribTargetDot, Builder>
        {
            protected override PySingleSubsAttribTargetDot CreateErrorNode(ref LocationInfo location) => new PySingleSubsAttribTargetDot(ref location);
            protected override PySingleSubsAttribTargetDot CreateErrorNode(Sequence<PlainAtom> text) => new PySingleSubsAttribTargetDot(text);

            public override Builder CreateBuilder(PySingleSubsAttribTargetDot node) => new Builder(node);
        }
        
       /// <summary>
       /// Exported for MEF as an ISerializerDelegate. The single Write in WriteChildren and the
       /// single Read in CreateObject must stay paired.
       /// </summary>
       [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
       [Export(typeof(ISerializerDelegate))]
       internal class Serializer : CompoundSerializer<PySingleSubsAttribTargetDot>
       {
           public override long Key => uniqueKey;
           protected override void WriteChildren(PySingleSubsAttribTargetDot node, SerializerContext ctx) {
               ctx.Write((PyTPrimaryDotName)node.TPrimaryDotName);
           }
           protected override PySingleSubsAttribTargetDot CreateObject(SerializerContext ctx) {
               // The unchecked filler constructor stores a null child as read. An object of the
               // wrong type throws InvalidCastException at the cast.
               var node = new PySingleSubsAttribTargetDot((PyTPrimaryDotName)ctx.Read(), __filler: 0);
               return node;
           }
       }
        
        /// <summary>
        /// Keeps the child in a Member wrapper, which can hold either a node or a nested builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PySingleSubsAttribTargetDot>
        {
             /// <summary>
             /// Seeds the member from the origin if there is one; otherwise it starts empty.
             /// </summary>
             public Builder(PySingleSubsAttribTargetDot origin = null) : base(origin) {
                if (origin is not null)
                {
                    tPrimaryDotName.Value = origin.TPrimaryDotName;
                }
            }
            public override int TypeId => PyConstants.SingleSubsAttribTargetDot;

            public PyTPrimaryDotName TPrimaryDotName 
            {
                get => tPrimaryDotName.Value;
                // Rejects null; owner: this ties the value to this builder.
                set => tPrimaryDotName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TPrimaryDotName value can't be null."), owner: this);
            }
            /// <summary>
            /// Gets or creates a child builder through the factory and stores it in the member,
            /// from which BuildImpl later gets the result.
            /// </summary>
            public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimaryDotName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref tPrimaryDotName);
            /// <summary>
            /// The default overload uses PyTPrimaryDotName's own Factory and Builder.
            /// </summary>
            public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder()
                => GetTPrimaryDotNameBuilder<PyTPrimaryDotName, PyTPrimaryDotName.Builder>(PyTPrimaryDotName.Factory);
            /// <summary>
            /// Replaces the member's content with an outside builder.
            /// </summary>
            public void SetTPrimaryDotNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTPrimaryDotName
                => tPrimaryDotName.SetBuilder(builder, owner: this);
            /// <summary>
            /// The static, non-capturing lambda returns a ref to the field, so the proxy edits this
            /// builder's member in place.
            /// </summary>
            public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot()
                => CreateMemberProxy<Builder, PyTPrimaryDotName>(this, static builder => ref builder.tPrimaryDotName);
            
            // Member-fields
            private BaseBuilder.Member<PyTPrimaryDotName> tPrimaryDotName;

            /// <summary>
            /// An ArgumentNullException while building, such as from a child that was never set,
            /// becomes GetMissingMemberException's error.
            /// </summary>
            protected override PySingleSubsAttribTargetDot BuildImpl()
            {
                try 
                {
                    return PyEmit.Instance.SingleSubsAttribTargetDot((PyTPrimaryDotName)tPrimaryDotName.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

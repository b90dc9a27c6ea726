/*
 * Represents a single assignment target that wraps one subscript-or-attribute target, as an
 * immutable syntax-tree node with exactly one child. The internal constructors reject a null child
 * before storing it. The protected filler constructor, which the serializer calls, stores whatever
 * it is given. The child fills the node's only slot, index 0, and it is the only value the
 * serializer writes and reads. New nodes are produced through PyEmit by Copy, Replace and the
 * nested Builder, and NodeFactory supplies error nodes and builders.
 */
namespace Miberia.Python.AST
{
    using System;
    using Zenletia.Common.AST;
    
    /// <summary>
    /// A concrete PySingleTarget variant with a single child and no punctuators of its own.
    /// </summary>
    public class PySingleTargetSingleSubscript : PySingleTarget
    {
        /// <summary>
        /// The only child, exposed as slot 0. Copy and the Builder may replace it.
        /// </summary>
        public readonly PySingleSubscriptAttributeTarget SingleSubscriptAttributeTarget;
        
        public const string NodeName = "SingleTargetSingleSubscript";
        
        /// <summary>
        /// Cache for the NodeFactory instance, assigned by the Factory property the first time it
        /// is read.
        /// </summary>
        private static PySingleTargetSingleSubscript.NodeFactory factory;
        
        /// <summary>
        /// Serialization key that Serializer.Key returns for this node type.
        /// </summary>
        private const long uniqueKey = 637819913531624546L;
        
        /// <summary>
        /// Creates an instance of <see cref="PySingleTargetSingleSubscript"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) : this((MemberValidation(singleSubscriptAttributeTarget)
                    ? singleSubscriptAttributeTarget
                    : null), 0)
        {
        }
        
        /// <summary>
        /// Returns true or throws, so the calling constructors' conditional never actually forwards
        /// null. Because it runs inside the argument list, the check completes before the chained
        /// constructor assigns the field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget)
        {
            // With only one child there is a single candidate name. A null argument makes
            // nullMember "SingleSubscriptAttributeTarget", which becomes the exception's parameter
            // name.
            string nullMember = (singleSubscriptAttributeTarget == null) ? "SingleSubscriptAttributeTarget" : null;
            if ((null != nullMember))
            {
                throw new System.ArgumentNullException(nullMember, "PySingleTargetSingleSubscript must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Node type constructor.
        /// </summary>
        /// <param name="__filler">The dummy parameter.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget, int __filler) : 
                base(0)
        {
            // Assigned without a check. The non-location internal constructor arrives here only
            // after validation, while the serializer calls this constructor directly.
            this.SingleSubscriptAttributeTarget = singleSubscriptAttributeTarget;
        }
        
        /// <summary>
        /// Creates an instance of <see cref="PySingleTargetSingleSubscript"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(singleSubscriptAttributeTarget)
                    ? singleSubscriptAttributeTarget
                    : null))
        {
        }
        
        /// <summary>
        /// Structure node constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetSingleSubscript(ref Zenletia.Common.AST.LocationInfo locationInfo, PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) : 
                base(ref locationInfo, false)
        {
            // The structure constructor passes the location with isError false. The
            // location-taking internal constructor validates before delegating here.
            this.SingleSubscriptAttributeTarget = singleSubscriptAttributeTarget;
        }
        
        /// <summary>
        /// Error node constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetSingleSubscript(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds the node from a raw sequence of plain atoms. NodeFactory uses this path to create
        /// error nodes from text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleTargetSingleSubscript(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the error flag and assigns no child, so SingleSubscriptAttributeTarget
        /// stays null on such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleTargetSingleSubscript(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Wraps one plain atom through the base constructor. No child is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetSingleSubscript(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Node type identification value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.SingleTargetSingleSubscript;
            }
        }
        
        /// <summary>
        /// Slot filler.
        /// </summary>
        /// <param name="index">The slot index.</param>
        /// <param name="slot">The slot value.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Only index 0 is valid, matching the SlotCount of 1. It yields the single child
            // through slot.Fill.
            if ((0 == index))
            {
                return slot.Fill(this.SingleSubscriptAttributeTarget);
            }
            else
            {
                // Every other index, such as 1 or -1, throws ArgumentException.
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Exact slot count.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must agree with GetSlot: one slot, index 0.
                return 1;
            }
        }
        
        /// <summary>
        /// The constructor to derive of the node builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PySingleTargetSingleSubscript, PySingleTargetSingleSubscript.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and stores it in the static field. Later
                // reads get that stored instance.
                return PySingleTargetSingleSubscript.factory ?? (PySingleTargetSingleSubscript.factory = new PySingleTargetSingleSubscript.NodeFactory());
            }
        }
        
        /// <summary>
        /// Returns a new node from PyEmit. A non-null argument replaces the child, while null keeps
        /// this node's child, so a copy with no arguments has the same child. TrackCopy then links
        /// the copy to the optional tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PySingleTargetSingleSubscript Copy(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = PyEmit.Instance.CreateSingleTargetSingleSubscript(singleSubscriptAttributeTarget ?? this.SingleSubscriptAttributeTarget);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs ctx.Apply on the one child and emits a new node from the result, leaving this
            // node unchanged.
            return PyEmit.Instance.CreateSingleTargetSingleSubscript(ctx.Apply<PySingleSubscriptAttributeTarget>(this.SingleSubscriptAttributeTarget));
        }
        
        /// <summary>
        /// The class of <see cref="PySingleTargetSingleSubscript"/> node factories.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PySingleTargetSingleSubscript, PySingleTargetSingleSubscript.Builder>
        {
            /// <summary>
            /// Creating an error node from a location uses the constructor that sets the error
            /// flag.
            /// </summary>
            protected override PySingleTargetSingleSubscript CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PySingleTargetSingleSubscript(ref location);
            }
            
            /// <summary>
            /// Creating an error node from text uses the raw-atom-sequence constructor.
            /// </summary>
            protected override PySingleTargetSingleSubscript CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PySingleTargetSingleSubscript(text);
            }
            
            /// <summary>
            /// Returns a Builder whose origin is the given node.
            /// </summary>
            public override PySingleTargetSingleSubscript.Builder CreateBuilder(PySingleTargetSingleSubscript node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it.
        /// It covers only this node type's child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PySingleTargetSingleSubscript>
        {
            public override long Key
            {
                get
                {
                    return PySingleTargetSingleSubscript.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the single child. CreateObject must read back the same value in the same
            /// position.
            /// </summary>
            protected override void WriteChildren(PySingleTargetSingleSubscript node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.SingleSubscriptAttributeTarget);
            }

            protected override PySingleTargetSingleSubscript CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized child is stored without the null
                // check that the internal constructors apply.
                var result = new PySingleTargetSingleSubscript(((PySingleSubscriptAttributeTarget)ctx.Read()), 0);
                return result;
            }
        }

        /// <summary>
        /// The builder of <see cref="PySingleTargetSingleSubscript"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PySingleTargetSingleSubscript>
        {
            /// <summary>
            /// The builder's only member. It holds either a value or a child builder for the
            /// wrapped target.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PySingleSubscriptAttributeTarget> singleSubscriptAttributeTarget;
            
            /// <summary>
            /// Creates a builder instance using the given node as origin.
            /// </summary>
            /// <param name="origin">The element to be used as builder's seed</param>
            public Builder(PySingleTargetSingleSubscript origin = null) : 
                    base(origin)
            {
                // Seeds the member from the origin's child. Without an origin, it remains unset
                // until it is assigned.
                if ((null != origin))
                {
                    this.singleSubscriptAttributeTarget.Value = origin.SingleSubscriptAttributeTarget;
                }
            }
            
            /// <summary>
            /// Node type identification.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return PyConstants.SingleTargetSingleSubscript;
                }
            }
            
            /// <summary>
            /// Gets or sets the builder current member value.
            /// </summary>
            public PySingleSubscriptAttributeTarget SingleSubscriptAttributeTarget
            {
                get
                {
                    return this.singleSubscriptAttributeTarget.Value;
                }
                set
                {
                    // A null value throws immediately. Otherwise SetValue stores the value with
                    // this builder passed along.
                    this.singleSubscriptAttributeTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "SingleSubscriptAttributeTarget value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets the builder of SingleSubscriptAttributeTarget.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetSingleSubscriptAttributeTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : PySingleSubscriptAttributeTarget
                        where TBuilder : Zenletia.Common.AST.BaseBuilder,  Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Hands the member field to GetBuilder by reference, so the resulting child
                // builder is tied to this builder's own storage.
                return this.GetBuilder(factory, ref this.singleSubscriptAttributeTarget);
            }
            
            /// <summary>
            /// Sets the builder of SingleSubscriptAttributeTarget.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetSingleSubscriptAttributeTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PySingleSubscriptAttributeTarget
            {
                // Attaches a child builder to the member in place of a finished node.
                this.singleSubscriptAttributeTarget.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets proxy reference to the entry.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PySingleSubscriptAttributeTarget> GetSingleSubscriptAttributeTargetSlot()
            {
                // The lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member directly rather than a copy.
                return BaseBuilder.CreateMemberProxy(this, (builder)=> { return ref builder.singleSubscriptAttributeTarget; });
            }
            
            /// <summary>
            /// Per instance build action.
            /// </summary>
            protected override PySingleTargetSingleSubscript BuildImpl()
            {
                // With an origin, the build copies it, substituting the member's current value and
                // passing CopyTrackerToken for tracking.
                if ((null != Origin))
                {
                    return Origin.Copy(singleSubscriptAttributeTarget.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the member's value alone. Unlike
                    // the parenthesized variant, no Comments are passed here.
                    return PyEmit.Instance.SingleTargetSingleSubscript(singleSubscriptAttributeTarget.GetValue());
                }
                catch (System.ArgumentNullException explicitArgumentNull)
                {
                    // An ArgumentNullException raised during emission is converted by
                    // GetMissingMemberException, and the exception that returns is thrown.
                    throw GetMissingMemberException(explicitArgumentNull);
                }
            }
        }
    }
}

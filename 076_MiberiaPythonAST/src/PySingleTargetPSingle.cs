/*
 * Represents a parenthesized single assignment target as an immutable syntax-tree node with three
 * children: an opening punctuator, an inner single target and a closing punctuator. The internal
 * constructors check that all three children are non-null before storing them. The protected
 * filler constructor, which the serializer uses, stores them without that check. GetSlot exposes
 * the children by position in the order Lpar, SingleTarget, Rpar, and the serializer writes and
 * reads them in that same order. New nodes come from PyEmit, either directly, through Copy and
 * Replace, or through the nested Builder, which copies from an origin node when it was given one.
 */
namespace Miberia.Python.AST
{
    using System;
    using Zenletia.Common.AST;
    
    /// <summary>
    /// A concrete PySingleTarget variant. Instances are created through PyEmit, the nested Builder,
    /// the NodeFactory error paths or the Serializer.
    /// </summary>
    public class PySingleTargetPSingle : PySingleTarget
    {
        /// <summary>
        /// Opening punctuator in slot 0. Copy carries it over unchanged from the source node.
        /// </summary>
        public readonly PyPunctuator Lpar;
        
        /// <summary>
        /// The wrapped target in slot 1, and the only child that Copy and the Builder can
        /// substitute.
        /// </summary>
        public readonly PySingleTarget SingleTarget;
        
        /// <summary>
        /// Closing punctuator in slot 2. Like Lpar, Copy keeps the source node's instance.
        /// </summary>
        public readonly PyPunctuator Rpar;
        
        public const string NodeName = "SingleTargetPSingle";
        
        /// <summary>
        /// Cache for the NodeFactory instance, filled on the first read of the Factory property.
        /// </summary>
        private static PySingleTargetPSingle.NodeFactory factory;
        
        /// <summary>
        /// Serialization key that Serializer.Key returns for this node type.
        /// </summary>
        private const long uniqueKey = 637819886121166672L;
        
        /// <summary>
        /// Creates an instance of <see cref="PySingleTargetPSingle"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar) : this((MemberValidation(lpar, singleTarget, rpar)
                    ? lpar
                    : null), singleTarget, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks the children in the order Lpar, SingleTarget, Rpar and throws for the first null
        /// one. It either returns true or throws, so the calling constructor's conditional always
        /// forwards the real lpar and its null branch is never taken. Because the check runs inside
        /// the argument list, it happens before any chained constructor stores a field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar)
        {
            // The chained conditionals name only the first null child. For example, with lpar set
            // and both singleTarget and rpar null, the parameter name comes from
            // PySingleTarget.NodeName and Rpar is not reported.
            string nullMember = (lpar == null) ? "Lpar" : ((singleTarget == null) ? PySingleTarget.NodeName : ((rpar == null) ? "Rpar" : null));
            if ((null != nullMember))
            {
                throw new System.ArgumentNullException(nullMember, "PySingleTargetPSingle must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Node type constructor.
        /// </summary>
        /// <param name="__filler">The dummy parameter.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, int __filler) : 
                base(0)
        {
            // Values are assigned without checks. The non-location internal constructor reaches
            // here only after MemberValidation has passed, while the serializer reaches here
            // directly.
            this.Lpar = lpar;
            this.SingleTarget = singleTarget;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Creates an instance of <see cref="PySingleTargetPSingle"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lpar, singleTarget, rpar)
                    ? lpar
                    : null), singleTarget, rpar)
        {
        }
        
        /// <summary>
        /// Structure node constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(ref Zenletia.Common.AST.LocationInfo locationInfo, PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            // The structure constructor passes isError false to the base together with the
            // location. The location-taking internal constructor validates the children before
            // arriving here.
            this.Lpar = lpar;
            this.SingleTarget = singleTarget;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Error node constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds the node from a raw sequence of plain atoms. NodeFactory uses this to create
        /// error nodes from text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleTargetPSingle(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor: it passes isError as true and assigns no children, so Lpar,
        /// SingleTarget and Rpar stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleTargetPSingle(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Wraps a single plain atom through the base constructor and assigns no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetPSingle(Zenletia.Common.AST.PlainAtom node) : 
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
                return PyConstants.SingleTargetPSingle;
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
            // Indices map to children by position: 0 is Lpar, 1 is SingleTarget and 2 is Rpar.
            // This matches the SlotCount of 3.
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(this.Lpar);
                    }
                case 1:
                    {
                        return slot.Fill(this.SingleTarget);
                    }
                case 2:
                    {
                        return slot.Fill(this.Rpar);
                    }
                // Any index outside 0 to 2, including a negative one, throws ArgumentException.
                default:
                    {
                        throw new System.ArgumentException("Index out of bounds");
                    }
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
                return 3;
            }
        }
        
        /// <summary>
        /// The constructor to derive of the node builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PySingleTargetPSingle, PySingleTargetPSingle.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and stores it in the static field, so
                // later reads return that stored instance.
                return PySingleTargetPSingle.factory ?? (PySingleTargetPSingle.factory = new PySingleTargetPSingle.NodeFactory());
            }
        }
        
        /// <summary>
        /// Returns a new node from PyEmit that reuses this node's Lpar and Rpar. It takes
        /// singleTarget if one is given and otherwise keeps the current SingleTarget, so passing
        /// null means keep, not clear. TrackCopy then records the copy against the optional tracker
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PySingleTargetPSingle Copy(PySingleTarget singleTarget = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = PyEmit.Instance.CreateSingleTargetPSingle(this.Lpar, singleTarget ?? this.SingleTarget, this.Rpar);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        
        /// <summary>
        /// Produces a new node with ctx.Apply run on each child in slot order, instead of changing
        /// this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateSingleTargetPSingle(ctx.Apply<PyPunctuator>(this.Lpar), ctx.Apply<PySingleTarget>(this.SingleTarget), ctx.Apply<PyPunctuator>(this.Rpar));
        }
        
        /// <summary>
        /// The class of <see cref="PySingleTargetPSingle"/> node factories.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PySingleTargetPSingle, PySingleTargetPSingle.Builder>
        {
            /// <summary>
            /// Creating an error node from a location maps to the constructor that marks the node
            /// as an error.
            /// </summary>
            protected override PySingleTargetPSingle CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PySingleTargetPSingle(ref location);
            }
            
            protected override PySingleTargetPSingle CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PySingleTargetPSingle(text);
            }
            
            /// <summary>
            /// Returns a Builder seeded with the given node as its origin.
            /// </summary>
            public override PySingleTargetPSingle.Builder CreateBuilder(PySingleTargetPSingle node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it. It handles only this node type's children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PySingleTargetPSingle>
        {
            public override long Key
            {
                get
                {
                    return PySingleTargetPSingle.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PySingleTargetPSingle node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.SingleTarget);
                ctx.Write(node.Rpar);
            }

            protected override PySingleTargetPSingle CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored without the
                // null check. C# evaluates the three ctx.Read calls left to right, which matches
                // the write order.
                var result = new PySingleTargetPSingle(((PyPunctuator)ctx.Read()), ((PySingleTarget)ctx.Read()), ((PyPunctuator)ctx.Read()), 0);
                return result;
            }
        }

        /// <summary>
        /// The builder of <see cref="PySingleTargetPSingle"/> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PySingleTargetPSingle>
        {
            /// <summary>
            /// The builder holds no punctuator members; SingleTarget is its only member.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PySingleTarget> singleTarget;
            
            /// <summary>
            /// Creates a builder instance using the given node as origin.
            /// </summary>
            /// <param name="origin">The element to be used as builder's seed</param>
            public Builder(PySingleTargetPSingle origin = null) : 
                    base(origin)
            {
                // Without an origin, the member stays unset until it is assigned a value or given
                // a child builder.
                if ((null != origin))
                {
                    this.singleTarget.Value = origin.SingleTarget;
                }
            }
            
            /// <summary>
            /// Node type identification.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return PyConstants.SingleTargetPSingle;
                }
            }
            
            /// <summary>
            /// Gets or sets the builder current member value.
            /// </summary>
            public PySingleTarget SingleTarget
            {
                get
                {
                    return this.singleTarget.Value;
                }
                set
                {
                    // Null is rejected before SetValue runs. The builder itself is passed along
                    // with the value.
                    this.singleTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "SingleTarget value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets the builder of SingleTarget.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetSingleTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : PySingleTarget
                        where TBuilder : Zenletia.Common.AST.BaseBuilder,  Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the member field by reference, so GetBuilder works on this builder's own
                // storage for SingleTarget.
                return this.GetBuilder(factory, ref this.singleTarget);
            }
            
            /// <summary>
            /// Sets the builder of SingleTarget.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetSingleTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PySingleTarget
            {
                // Attaches an externally created child builder to SingleTarget instead of a
                // finished node.
                this.singleTarget.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets proxy reference to the entry.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PySingleTarget> GetSingleTargetSlot()
            {
                // The lambda returns a ref to the singleTarget field, so the proxy works on this
                // builder's member directly rather than on a copy.
                return BaseBuilder.CreateMemberProxy(this, (builder)=> { return ref builder.singleTarget; });
            }
            
            /// <summary>
            /// Per instance build action.
            /// </summary>
            protected override PySingleTargetPSingle BuildImpl()
            {
                // When there is an origin, the build goes through Copy, which keeps the origin's
                // punctuators and substitutes the current SingleTarget value.
                if ((null != Origin))
                {
                    return Origin.Copy(singleTarget.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the SingleTarget value plus the
                    // builder's Comments.
                    return PyEmit.Instance.SingleTargetPSingle(singleTarget.GetValue(), Comments);
                }
                catch (System.ArgumentNullException explicitArgumentNull)
                {
                    // An ArgumentNullException raised while emitting is passed to
                    // GetMissingMemberException, and the exception that returns is thrown.
                    throw GetMissingMemberException(explicitArgumentNull);
                }
            }
        }
    }
}

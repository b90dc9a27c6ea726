/*
 * Defines an immutable syntax-tree node with two children: a keyword in slot 0 and a grant keyword
 * in slot 1. The file also holds the node's factory, serializer and builder. Normal creation goes
 * through the internal constructors, which reject null children before storing them. The
 * serializer and the error paths use protected constructors that skip that check. Generic tree
 * code reads the children through GetSlot and SlotCount and rewrites them through Replace. The
 * nested Builder changes only the grant keyword and builds either a copy of an origin node or a
 * fresh node through TdEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;


#nullable enable
#pragma warning disable CS8600
#pragma warning disable CS8601
#pragma warning disable CS8602
#pragma warning disable CS8603
#pragma warning disable CS8604
#pragma warning disable CS8618
#pragma warning disable CS8625
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdUdtGrant
{
/// <summary>
/// Slot 0 child. It is readonly, so a constructor sets it once, and nodes made through the
/// validating constructors never hold null here.
/// </summary>
public readonly TdKeyword Udt;
/// <summary>
/// Slot 1 child. It is the only member the Builder can change.
/// </summary>
public readonly TdUdtGrantKeyword Grant;
}}
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdUdtGrant
    : TdCompound, ISqlGrant, ISqlCompound // -- TdUdtGrant
    {
        public const string NodeName = "UdtGrant";
        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Checks both children, then chains to the filler constructor. The ternary always yields
        /// udt, because MemberValidation either returns true or throws; it is there so the check
        /// can run inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdtGrant(TdKeyword udt, TdUdtGrantKeyword grant) : this (MemberValidation(udt, grant) ? udt : null, grant, 0) {}
        
    
        /// <summary>
        /// Checks Udt before Grant, so when both are null the exception names Udt. It returns true
        /// rather than void so it can sit inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword udt, TdUdtGrantKeyword grant)
        {
            string missingMember =
                                  udt == null ? nameof (Udt) :
                                  grant == null ? nameof (Grant) :
                                  null;
            if (missingMember != null)
            	throw new ArgumentNullException(missingMember, "TdUdtGrant must not contain null members.");
            return true;
        }
#pragma warning restore 0169, 0414
        
        /// <summary>
        /// Stores the children without checking them. The unused int parameter only sets this
        /// signature apart from the internal two-argument constructor, and the serializer uses it
        /// to rebuild nodes without revalidating.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0060, 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        protected TdUdtGrant (TdKeyword udt, TdUdtGrantKeyword grant, int __filler) : base(0) {
            this.Udt = udt;
            this.Grant = grant;
        }
#pragma warning restore IDE0060, 0169, 0414

        
        /// <summary>
        /// Validates in the same way as the plain constructor, but also carries the source location
        /// by ref to the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdtGrant(TdKeyword udt, TdUdtGrantKeyword grant, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(udt, grant) ? udt : null, grant) {}
        
    
        /// <summary>
        /// Passes false in the base constructor's error-flag position, the same position where the
        /// constructor below forwards its isError argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdtGrant (ref LocationInfo locationInfo, TdKeyword udt, TdUdtGrantKeyword grant) : base (ref locationInfo, false) {
            this.Udt = udt;
            this.Grant = grant;
        }
#pragma warning restore 0169, 0414

        
        /// <summary>
        /// None of these constructors assigns Udt or Grant, so both stay null on the nodes they
        /// create. Code that reads them must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdtGrant (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {
        }    
        [ExcludeFromCodeCoverage]
        protected internal TdUdtGrant (Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Always passes true as the error flag, unlike the two-argument location constructor
        /// above, which takes the flag from its caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUdtGrant (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdUdtGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.UdtGrant; } }
        
        /// <summary>
        /// Maps a child index to a field for generic traversal: 0 gives Udt, 1 gives Grant, and any
        /// other index throws ArgumentException. Keep it in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill (Udt);
                case 1: return slot.Fill (Grant);

                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        /// <summary>
        /// Number of valid GetSlot indices, so callers iterate over 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in the serialized stream. Each
        /// grant node in these files has its own value.
        /// </summary>
        const long uniqueKey = 639276723623710741L;
    
        /// <summary>
        /// Hides the inherited Factory with one typed for this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdUdtGrant, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory ()); }
        }
        /// <summary>
        /// Always keeps this node's Udt. A null grant keeps the current Grant, so Copy() repeats
        /// both children, while Copy(g) gives Udt with g. TrackCopy then registers the new node
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUdtGrant Copy(TdUdtGrantKeyword grant = null, ICopyTrackerTokenSource trackerTokenSource = null){
            var res =  TdEmit.Instance.CreateUdtGrant(Udt, grant == null ? Grant : grant);
            TrackCopy(res, trackerTokenSource);
            return res;        
        }

        /// <summary>
        /// Rebuilds the node from each child after the replacer context has applied its
        /// substitutions, keeping the slot order Udt then Grant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            return TdEmit.Instance.CreateUdtGrant(
				ctx.Apply(Udt), 
				ctx.Apply(Grant));        
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    	
	#pragma warning restore IDE1006

        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdUdtGrant, Builder> {
            protected override TdUdtGrant CreateErrorNode (ref LocationInfo location) {
                return new TdUdtGrant (ref location);
            }
            protected override TdUdtGrant CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdUdtGrant (text);
            }
            public override Builder CreateBuilder (TdUdtGrant node) {
                return new Builder (node);
            }
        }

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUdtGrant> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Udt, then Grant. CreateObject reads them back in this same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(TdUdtGrant node, SerializerContext ctx) {
                ctx.Write(node.Udt);
                ctx.Write(node.Grant);
			}

            protected override TdUdtGrant CreateObject(SerializerContext ctx) {
                // Uses the unchecked filler constructor. Each cast throws InvalidCastException if
                // the stream yields a node of another type.
                return new TdUdtGrant ((TdKeyword)ctx.Read(), (TdUdtGrantKeyword)ctx.Read(), 0);
            }
        }

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUdtGrant> {
            /// <summary>
            /// Pending grant keyword. It starts as the origin's Grant, or null when the builder has
            /// no origin.
            /// </summary>
            TdUdtGrantKeyword grant;
            public Builder(TdUdtGrant origin = null)
                : base(origin) {
                if (origin != null) {
grant = origin.Grant;}
            }

            public override int TypeId { get { return TdConstants.UdtGrant; } }public TdUdtGrantKeyword Grant { 

                    get { 
                        return grant; 
                    }

                    // Null is rejected only when there is no origin. With an origin, a null grant
                    // makes Copy keep the origin's Grant. Each accepted value marks the builder as
                    // modified.
                    set {
                        if (Origin == null && value == null){
                            throw new ArgumentNullException (nameof(value), "Grant value can't be null.");
                        }
                        grant = value;
                        SetModified();
                    }
                }

            /// <summary>
            /// With an origin, copies it with the pending grant and the builder's copy tracker
            /// token. Without one, creates a new node through TdEmit from the grant and the
            /// builder's comments; Udt is not passed on this path.
            /// </summary>
            protected override TdUdtGrant BuildImpl() {

                if (Origin != null) {
                   return Origin.Copy(grant, CopyTrackerToken);
                }
	
                // Any ArgumentNullException from node creation is turned into the builder's
                // missing-member exception.
                try {
                   return TdEmit.Instance.UdtGrant(grant, Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

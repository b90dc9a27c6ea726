/*
 * Defines an immutable syntax-tree node with a single keyword child in slot 0, along with its
 * factory, serializer and builder. The internal constructors reject a null child before storing
 * it. The serializer and the error paths use protected constructors that skip that check. Generic
 * tree code reaches the child through GetSlot and SlotCount and rewrites it through Replace. The
 * nested Builder has no settable child, so it either copies its origin node or asks TdEmit for a
 * new node built from the builder's comments alone.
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
    public partial class TdUdtmethodGrant
{
/// <summary>
/// The only child. It is null only on nodes made by the error constructors.
/// </summary>
public readonly TdKeyword Udtmethod;
}}
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdUdtmethodGrant
    : TdCompound, ISqlGrant, ISqlCompound // -- TdUdtmethodGrant
    {
        public const string NodeName = "UdtmethodGrant";
        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// The ternary always yields udtmethod, because MemberValidation returns true or throws; it
        /// exists so the null check can run inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdtmethodGrant(TdKeyword udtmethod) : this (MemberValidation(udtmethod) ? udtmethod : null, 0) {}
        
    
        /// <summary>
        /// Throws ArgumentNullException named for Udtmethod when the keyword is null, and otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword udtmethod)
        {
            string missingMember =
                                  udtmethod == null ? nameof (Udtmethod) :
                                  null;
            if (missingMember != null)
            	throw new ArgumentNullException(missingMember, "TdUdtmethodGrant must not contain null members.");
            return true;
        }
#pragma warning restore 0169, 0414
        
        /// <summary>
        /// Stores the child without checking it. The unused int parameter keeps this signature
        /// apart from the internal one-argument constructor, and the serializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0060, 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        protected TdUdtmethodGrant (TdKeyword udtmethod, int __filler) : base(0) {
            this.Udtmethod = udtmethod;
        }
#pragma warning restore IDE0060, 0169, 0414

        
        /// <summary>
        /// Validates like the plain constructor, but also keeps the source location, passed by ref
        /// to the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdtmethodGrant(TdKeyword udtmethod, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(udtmethod) ? udtmethod : null) {}
        
    
        /// <summary>
        /// Passes false in the base constructor's error-flag position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdtmethodGrant (ref LocationInfo locationInfo, TdKeyword udtmethod) : base (ref locationInfo, false) {
            this.Udtmethod = udtmethod;
        }
#pragma warning restore 0169, 0414

        
        /// <summary>
        /// These constructors never assign Udtmethod, so it stays null on the error nodes they
        /// create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdtmethodGrant (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {
        }    
        [ExcludeFromCodeCoverage]
        protected internal TdUdtmethodGrant (Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUdtmethodGrant (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdUdtmethodGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.UdtmethodGrant; } }
        
        /// <summary>
        /// Index 0 returns Udtmethod, and any other index throws ArgumentException, matching a
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill (Udtmethod);

                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type. It differs from the keys of the other grant nodes in
        /// these files.
        /// </summary>
        const long uniqueKey = 639276723623711667L;
    
        /// <summary>
        /// Creates the factory on first access and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdUdtmethodGrant, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory ()); }
        }
        /// <summary>
        /// The single child cannot be changed, so a copy always has this node's Udtmethod.
        /// TrackCopy links the copy to the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUdtmethodGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null){
            var res =  TdEmit.Instance.CreateUdtmethodGrant(Udtmethod);
            TrackCopy(res, trackerTokenSource);
            return res;        
        }

        /// <summary>
        /// Rebuilds the node from its child after the replacer context applies any substitution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            return TdEmit.Instance.CreateUdtmethodGrant(
				ctx.Apply(Udtmethod));        
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    	
	#pragma warning restore IDE1006

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdUdtmethodGrant, Builder> {
            protected override TdUdtmethodGrant CreateErrorNode (ref LocationInfo location) {
                return new TdUdtmethodGrant (ref location);
            }
            protected override TdUdtmethodGrant CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdUdtmethodGrant (text);
            }
            public override Builder CreateBuilder (TdUdtmethodGrant node) {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUdtmethodGrant> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child. CreateObject reads exactly one value back, so the two
            /// methods must stay paired.
            /// </summary>
            protected override void WriteChildren(TdUdtmethodGrant node, SerializerContext ctx) {
                ctx.Write(node.Udtmethod);
			}

            protected override TdUdtmethodGrant CreateObject(SerializerContext ctx) {
                // Goes through the unchecked filler constructor. The cast throws
                // InvalidCastException if the stream yields another node type.
                return new TdUdtmethodGrant ((TdKeyword)ctx.Read(), 0);
            }
        }

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUdtmethodGrant> {

            /// <summary>
            /// The base keeps the origin. This builder has no fields to seed from it.
            /// </summary>
            public Builder(TdUdtmethodGrant origin = null)
                : base(origin) {
            }

            public override int TypeId { get { return TdConstants.UdtmethodGrant; } }


            /// <summary>
            /// An origin is copied with the copy tracker token. Otherwise a new node is created
            /// from the comments alone, and an ArgumentNullException becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdUdtmethodGrant BuildImpl() {

                if (Origin != null) {
                   return Origin.Copy(CopyTrackerToken);
                }
	
                try {
                   return TdEmit.Instance.UdtmethodGrant(Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

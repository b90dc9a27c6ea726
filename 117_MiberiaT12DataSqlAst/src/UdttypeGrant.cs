/*
 * Defines an immutable syntax-tree node whose single child, a keyword, sits in slot 0. The node
 * comes with a factory, a MEF-exported serializer and a builder. The internal constructors throw
 * on a null child. The protected filler constructor, used by deserialization, and the error
 * constructors skip that check. Traversal goes through GetSlot and SlotCount, and rewriting goes
 * through Replace. The nested Builder exposes no child, so it only copies an origin node or
 * creates a new one from the builder's comments through TdEmit.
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
    public partial class TdUdttypeGrant
{
/// <summary>
/// The only child. Error nodes leave it null, while nodes made by the internal constructors always
/// have it.
/// </summary>
public readonly TdKeyword Udttype;
}}
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdUdttypeGrant
    : TdCompound, ISqlGrant, ISqlCompound // -- TdUdttypeGrant
    {
        public const string NodeName = "UdttypeGrant";
        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// The conditional always yields udttype, because MemberValidation either returns true or
        /// throws. It only lets the check run in the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdttypeGrant(TdKeyword udttype) : this (MemberValidation(udttype) ? udttype : null, 0) {}
        
    
        /// <summary>
        /// A null keyword raises ArgumentNullException naming Udttype; otherwise the method returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword udttype)
        {
            string missingMember =
                                  udttype == null ? nameof (Udttype) :
                                  null;
            if (missingMember != null)
            	throw new ArgumentNullException(missingMember, "TdUdttypeGrant must not contain null members.");
            return true;
        }
#pragma warning restore 0169, 0414
        
        /// <summary>
        /// Assigns the child without validation. The ignored int parameter separates this signature
        /// from the internal one-argument constructor so the serializer can call it.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0060, 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        protected TdUdttypeGrant (TdKeyword udttype, int __filler) : base(0) {
            this.Udttype = udttype;
        }
#pragma warning restore IDE0060, 0169, 0414

        
        /// <summary>
        /// Same null check as the plain constructor, with the source location passed on by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdttypeGrant(TdKeyword udttype, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(udttype) ? udttype : null) {}
        
    
        /// <summary>
        /// Passes false in the base constructor's error-flag position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdttypeGrant (ref LocationInfo locationInfo, TdKeyword udttype) : base (ref locationInfo, false) {
            this.Udttype = udttype;
        }
#pragma warning restore 0169, 0414

        
        /// <summary>
        /// None of these constructors sets Udttype, so it stays null on the error nodes they
        /// produce.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdttypeGrant (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {
        }    
        [ExcludeFromCodeCoverage]
        protected internal TdUdttypeGrant (Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUdttypeGrant (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdUdttypeGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.UdttypeGrant; } }
        
        /// <summary>
        /// Only index 0 is valid and returns Udttype. Anything else throws ArgumentException, in
        /// line with SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill (Udttype);

                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer key for this node type, distinct from the other grant nodes'
        /// keys in these files.
        /// </summary>
        const long uniqueKey = 639276723623712591L;
    
        /// <summary>
        /// Creates the factory lazily and keeps it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdUdttypeGrant, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory ()); }
        }
        /// <summary>
        /// The copy always carries the same Udttype, since the single child cannot be changed.
        /// TrackCopy records the copy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUdttypeGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null){
            var res =  TdEmit.Instance.CreateUdttypeGrant(Udttype);
            TrackCopy(res, trackerTokenSource);
            return res;        
        }

        /// <summary>
        /// Builds a replacement node from the child after the replacer context applies its
        /// substitution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            return TdEmit.Instance.CreateUdttypeGrant(
				ctx.Apply(Udttype));        
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    	
	#pragma warning restore IDE1006

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdUdttypeGrant, Builder> {
            protected override TdUdttypeGrant CreateErrorNode (ref LocationInfo location) {
                return new TdUdttypeGrant (ref location);
            }
            protected override TdUdttypeGrant CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdUdttypeGrant (text);
            }
            public override Builder CreateBuilder (TdUdttypeGrant node) {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUdttypeGrant> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes one child. CreateObject reads one value back, so the two methods must stay in
            /// step.
            /// </summary>
            protected override void WriteChildren(TdUdttypeGrant node, SerializerContext ctx) {
                ctx.Write(node.Udttype);
			}

            protected override TdUdttypeGrant CreateObject(SerializerContext ctx) {
                // Rebuilds through the unchecked filler constructor. The cast throws
                // InvalidCastException if the stream yields another node type.
                return new TdUdttypeGrant ((TdKeyword)ctx.Read(), 0);
            }
        }

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUdttypeGrant> {

            /// <summary>
            /// The origin is held by the base class. There is no field here to seed from it.
            /// </summary>
            public Builder(TdUdttypeGrant origin = null)
                : base(origin) {
            }

            public override int TypeId { get { return TdConstants.UdttypeGrant; } }


            /// <summary>
            /// With an origin, returns its copy tracked by the copy tracker token. Otherwise
            /// creates a node from the comments alone, and turns any ArgumentNullException into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdUdttypeGrant BuildImpl() {

                if (Origin != null) {
                   return Origin.Copy(CopyTrackerToken);
                }
	
                try {
                   return TdEmit.Instance.UdttypeGrant(Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

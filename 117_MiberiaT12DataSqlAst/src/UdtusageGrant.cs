/*
 * Defines an immutable syntax-tree node with one keyword child in slot 0, together with its
 * factory, serializer and builder. The internal constructors reject a null child before storing
 * it. The protected filler constructor used by the serializer and the error constructors do not
 * check. Generic tree code reads the child through GetSlot and SlotCount and rewrites it through
 * Replace. The nested Builder has nothing to set, so it either copies its origin node or creates a
 * new node from the builder's comments through TdEmit.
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
    public partial class TdUdtusageGrant
{
/// <summary>
/// The only child. It is non-null on nodes made by the internal constructors and null on error
/// nodes.
/// </summary>
public readonly TdKeyword Udtusage;
}}
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdUdtusageGrant
    : TdCompound, ISqlGrant, ISqlCompound // -- TdUdtusageGrant
    {
        public const string NodeName = "UdtusageGrant";
        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation returns true or throws, so the ternary always passes udtusage on. Its
        /// only role is to run the null check inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdtusageGrant(TdKeyword udtusage) : this (MemberValidation(udtusage) ? udtusage : null, 0) {}
        
    
        /// <summary>
        /// Throws ArgumentNullException named for Udtusage when the keyword is null, and otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword udtusage)
        {
            string missingMember =
                                  udtusage == null ? nameof (Udtusage) :
                                  null;
            if (missingMember != null)
            	throw new ArgumentNullException(missingMember, "TdUdtusageGrant must not contain null members.");
            return true;
        }
#pragma warning restore 0169, 0414
        
        /// <summary>
        /// Stores the child unchecked. The unused int parameter distinguishes this signature from
        /// the internal one-argument constructor, which the serializer depends on.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable IDE0060, 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        protected TdUdtusageGrant (TdKeyword udtusage, int __filler) : base(0) {
            this.Udtusage = udtusage;
        }
#pragma warning restore IDE0060, 0169, 0414

        
        /// <summary>
        /// Checks for null like the plain constructor, then forwards the source location by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 0169, 0414 // Enabler.SerializerShouldRun not enough for Resharper to understand that it is actually used.
        
        internal TdUdtusageGrant(TdKeyword udtusage, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(udtusage) ? udtusage : null) {}
        
    
        /// <summary>
        /// Passes false in the base constructor's error-flag position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdtusageGrant (ref LocationInfo locationInfo, TdKeyword udtusage) : base (ref locationInfo, false) {
            this.Udtusage = udtusage;
        }
#pragma warning restore 0169, 0414

        
        /// <summary>
        /// These constructors leave Udtusage unassigned, so it is null on the error nodes they
        /// make.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUdtusageGrant (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {
        }    
        [ExcludeFromCodeCoverage]
        protected internal TdUdtusageGrant (Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdUdtusageGrant (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TdUdtusageGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.UdtusageGrant; } }
        
        /// <summary>
        /// Index 0 yields Udtusage, and every other index throws ArgumentException, consistent with
        /// SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill (Udtusage);

                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type. It is distinct from the other grant nodes' keys in
        /// these files.
        /// </summary>
        const long uniqueKey = 639276723623713514L;
    
        /// <summary>
        /// The factory is created on first access and cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdUdtusageGrant, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory ()); }
        }
        /// <summary>
        /// Copies always keep this node's Udtusage, because the builder cannot change it. TrackCopy
        /// ties the copy to the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUdtusageGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null){
            var res =  TdEmit.Instance.CreateUdtusageGrant(Udtusage);
            TrackCopy(res, trackerTokenSource);
            return res;        
        }

        /// <summary>
        /// Returns a node rebuilt from the child after the replacer context applies any
        /// substitution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            return TdEmit.Instance.CreateUdtusageGrant(
				ctx.Apply(Udtusage));        
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    	
	#pragma warning restore IDE1006

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdUdtusageGrant, Builder> {
            protected override TdUdtusageGrant CreateErrorNode (ref LocationInfo location) {
                return new TdUdtusageGrant (ref location);
            }
            protected override TdUdtusageGrant CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdUdtusageGrant (text);
            }
            public override Builder CreateBuilder (TdUdtusageGrant node) {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUdtusageGrant> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child. CreateObject must read back exactly what is written here.
            /// </summary>
            protected override void WriteChildren(TdUdtusageGrant node, SerializerContext ctx) {
                ctx.Write(node.Udtusage);
			}

            protected override TdUdtusageGrant CreateObject(SerializerContext ctx) {
                // Uses the unchecked filler constructor. The cast throws InvalidCastException if
                // the stream yields another node type.
                return new TdUdtusageGrant ((TdKeyword)ctx.Read(), 0);
            }
        }

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUdtusageGrant> {

            /// <summary>
            /// The base keeps the origin. No field here needs seeding from it.
            /// </summary>
            public Builder(TdUdtusageGrant origin = null)
                : base(origin) {
            }

            public override int TypeId { get { return TdConstants.UdtusageGrant; } }


            /// <summary>
            /// An origin is copied with the copy tracker token. Otherwise a node is created from
            /// the comments alone, and an ArgumentNullException from that call becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdUdtusageGrant BuildImpl() {

                if (Origin != null) {
                   return Origin.Copy(CopyTrackerToken);
                }
	
                try {
                   return TdEmit.Instance.UdtusageGrant(Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

/*
 * Represents the trim option whose only content is a none keyword, with the same creation, slot
 * access, serialization, copying and building as the other trim options. The validating
 * constructors require the keyword, and the serializer writes and reads it as the single child.
 * Copy and the Builder offer no way to change the keyword: Copy always reuses it, and the Builder
 * holds no members of its own. Of the methods here, only Replace can substitute the child.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.Runtime.CompilerServices;

    public class TdsCommonTrimNone : TdsCommonTrimOption {
        
        /// <summary>Name of the node (<c>CommonTrimNone</c>).</summary>
        public new const string NodeName = "CommonTrimNone";
        
        /// <summary>
        /// Required child, slot 0, and the only value serialized.
        /// </summary>
        public readonly TdsKeyword None;
        
        /// <summary>
        /// The check runs inside the chaining call, before the field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsCommonTrimNone(TdsKeyword none) :
                this(MemberValidation(none)? none : null, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword none) {
            // Throws ArgumentNullException naming None when the keyword is null.
            var nullMember = none == null ? "None" : null;
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdsCommonTrimNone must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns without validation and is used by CreateObject during deserialization. The int
        /// parameter only separates this overload from the others.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimNone(TdsKeyword none, int __filler) : base(0) {
            this.None = none;
        }
        
        /// <summary>
        /// Validating constructor that also records the source location and marks the node as not
        /// an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsCommonTrimNone(TdsKeyword none, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(none)? none : null) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimNone(ref LocationInfo locationInfo, TdsKeyword none) : 
                base(ref locationInfo, false) {
            this.None = none;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimNone(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Builds an error node from raw text; None stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsCommonTrimNone(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsCommonTrimNone(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        /// <summary>
        /// Default constructor for cloning.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimNone(PlainAtom node) : 
                base(node) {
        }
        
        #region Node Implementation details

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.CommonTrimNone; } }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(this.None);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        #endregion

        /// <summary>
        /// Class <c>TdsCommonTrimNone</c> node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonTrimNone, Builder> {
            protected override TdsCommonTrimNone CreateErrorNode(ref LocationInfo location) => new TdsCommonTrimNone(ref location);
            protected override TdsCommonTrimNone CreateErrorNode(Sequence<PlainAtom> text) => new TdsCommonTrimNone(text);
            public override Builder CreateBuilder(TdsCommonTrimNone node) => new Builder(node);
        }

        // ReSharper disable once MemberHidesStaticFromOuterClass
        private static NodeFactory factory;
        /// <summary>
        /// Creates the factory on first access and keeps it for later calls.
        /// </summary>
        public new static Factory<TdsCommonTrimNone, Builder> Factory => factory ?? (factory = new  NodeFactory());
        
        /// <summary>Unique identifier of the <c>TdsCommonTrimNone</c> class.</summary>
        private const long uniqueKey = 639276723738867902L;

        /// <summary>
        /// Class <c>TdsCommonTrimNone</c> serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonTrimNone> {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the single child; CreateObject reads it back and casts it to TdsKeyword.
            /// </summary>
            protected override void WriteChildren(TdsCommonTrimNone node, SerializerContext ctx) {
                ctx.Write(node.None);
            }
             protected override TdsCommonTrimNone CreateObject(SerializerContext ctx) => new TdsCommonTrimNone((TdsKeyword)ctx.Read(), 0);
        }
        
        /// <summary>
        /// Gets a copy of the current instance of <c>TdsCommonTrimNone</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsCommonTrimNone Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // The copy always shares this node's keyword; only the optional token source varies.
            var newInstance = TdsEmit.Instance.CreateCommonTrimNone(None);
            TrackCopy(newInstance, trackerTokenSource);
            return newInstance;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Unlike Copy, this lets the replacer context substitute the keyword.
            return TdsEmit.Instance.CreateCommonTrimNone(
                ctx.Apply(None));
        }

        /// <summary>
        /// Class <c>TdsCommonTrimNone</c> builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonTrimNone> {
            #region Constructors
            /// <summary>
            /// Nothing is copied from the origin, because the builder keeps no member fields.
            /// </summary>
            public Builder(TdsCommonTrimNone origin = null) : base(origin) {
            }
            #endregion

            #region Properties
            public override int TypeId => TdsConstants.CommonTrimNone;

            #endregion

            /// <summary>
            /// With an origin, the result is a Copy of it, keyword included. Without one,
            /// TdsEmit.Instance.CommonTrimNone receives only the collected Comments, so this
            /// builder does not supply the keyword.
            /// </summary>
            protected override TdsCommonTrimNone BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                            CopyTrackerToken);
                }
                else {
                    try {
                        return TdsEmit.Instance.CommonTrimNone(
                              Comments                       );
                    } catch(System.ArgumentNullException ex) {
                        // Any ArgumentNullException raised during creation is rethrown as the
                        // builder's missing-member error.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

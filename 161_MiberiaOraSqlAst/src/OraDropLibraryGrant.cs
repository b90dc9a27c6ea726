/*
 * Represents a grant made of Drop, Any and Library keywords as a syntax tree node, wired into the
 * tree's factory, serializer, builder and replacement support. Drop and Any are SqlKeyword values
 * and Library is an OraKeyword. The internal constructors reject null keywords before storing
 * them, while the protected ones store them directly or create error nodes. The three keywords
 * appear as slots 0 to 2 and are serialized and replaced in that same order. Copies, built nodes
 * and replacements are all created through OraEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast {
    /// <summary>
    /// The readonly keyword fields are set once by a constructor; the error-node constructors never
    /// assign them, so they stay null.
    /// </summary>
    public class OraDropLibraryGrant : OraCompound, ISqlGrant {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Library;
        public const string NodeName = "DropLibraryGrant";
        /// <summary>
        /// MemberValidation throws or yields true, so drop always passes through the ternary to the
        /// filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropLibraryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword library) : this(MemberValidation(drop, any, library)
        ? drop : null, any, library, 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword library) {
            // Nulls are checked in the order Drop, Any, Library and the first one found is named;
            // for example, only library null gives ParamName "Library".
            string _missingMember = drop == (null) ? "Drop" : any == (null) ? "Any" : library == (null) ? "Library" : (null);
            if (_missingMember != (null))
                throw new ArgumentNullException(_missingMember, "OraDropLibraryGrant must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only distinguishes this overload from the validated internal one; it
        /// stores its keywords unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropLibraryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword library, int __filler)
         : base(0) {
            Drop = drop;
            Any = any;
            Library = library;
        }
        /// <summary>
        /// Validates like the location-free constructor, then forwards to the overload that takes
        /// locationInfo first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropLibraryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword library, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, library)
        ? drop : null, any, library) {
        }
        /// <summary>
        /// Passing false as isError marks this as a regular node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropLibraryGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword library)
         : base(ref locationInfo, false) {
            Drop = drop;
            Any = any;
            Library = library;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropLibraryGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Builds an error node from text for NodeFactory, leaving all keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropLibraryGrant(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Builds an error node at a location, with true passed as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropLibraryGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropLibraryGrant(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.DropLibraryGrant;
            }
        }
        /// <summary>
        /// Slot indexes 0, 1 and 2 give Drop, Any and Library, matching SlotCount; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Library);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        /// <summary>
        /// Provides the error nodes for a location or for text, and a Builder seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropLibraryGrant, Builder> {
            protected override OraDropLibraryGrant CreateErrorNode(ref LocationInfo location) {
                return new OraDropLibraryGrant(ref location);
            }
            protected override OraDropLibraryGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraDropLibraryGrant(text);
            }
            public override Builder CreateBuilder(OraDropLibraryGrant node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<OraDropLibraryGrant, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Creates the copy through OraEmit from the same keyword references, then TrackCopy
        /// relates it to this node with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropLibraryGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateDropLibraryGrant(Drop, Any, Library);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Serializer key for this node class; it differs from the keys of the sibling grant nodes.
        /// </summary>
        const long uniqueKey = 639276723779527700L;
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraDropLibraryGrant> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes in slot order; CreateObject must read back in the same order.
            /// </summary>
            protected override void WriteChildren(OraDropLibraryGrant node, SerializerContext ctx) {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Library);
            }
            /// <summary>
            /// Left-to-right argument evaluation maps the reads onto drop, any and library; the
            /// filler overload does no null checking.
            /// </summary>
            protected override OraDropLibraryGrant CreateObject(SerializerContext ctx) {
                return new OraDropLibraryGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropLibraryGrant> {
            public Builder(OraDropLibraryGrant origin = null)
                : base(origin) { }
            public override int TypeId {
                get {
                    return OraConstants.DropLibraryGrant;
                }
            }
            /// <summary>
            /// A set Origin yields a tracked copy; otherwise OraEmit builds the node from Comments,
            /// with an ArgumentNullException rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraDropLibraryGrant BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try {
                    return OraEmit.Instance.DropLibraryGrant(Comments);
                } catch (ArgumentNullException _ex_) {
                    throw GetMissingMemberException(_ex_);
                }
            }
        }
        /// <summary>
        /// Passes each keyword through the replacer in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateDropLibraryGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Library));
        }
    }
}

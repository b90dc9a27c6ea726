/*
 * Represents a grant of Drop, Any and Indextype keywords as a syntax tree node and connects it to
 * the shared factory, serialization, builder and replacement machinery. Drop and Any are
 * SqlKeyword values, while Indextype is an OraKeyword, and the serializer casts each read to the
 * matching type. The internal constructors validate all three keywords, and the protected ones
 * store them unchecked or make error nodes. Slots, serialization and replacement all follow the
 * order Drop, Any, Indextype, and new nodes come from OraEmit.Instance.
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
    /// Each keyword field is readonly and assigned once by a constructor; the error-node
    /// constructors leave all of them null.
    /// </summary>
    public class OraDropIndexTypeGrant : OraCompound, ISqlGrant {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Indextype;
        public const string NodeName = "DropIndexTypeGrant";
        /// <summary>
        /// Because MemberValidation returns true or throws, drop is always forwarded, and the
        /// filler overload receives three non-null keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropIndexTypeGrant(SqlKeyword drop, SqlKeyword any, OraKeyword indextype) : this(MemberValidation(drop, any, indextype)
        ? drop : null, any, indextype, 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword indextype) {
            // Checks Drop, then Any, then Indextype, and names only the first null one; for
            // example, all three null gives ParamName "Drop".
            string _missingMember = drop == (null) ? "Drop" : any == (null) ? "Any" : indextype == (null) ? "Indextype" : (null);
            if (_missingMember != (null))
                throw new ArgumentNullException(_missingMember, "OraDropIndexTypeGrant must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter exists only to differ from the internal validated signature; this
        /// overload stores its arguments without any null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropIndexTypeGrant(SqlKeyword drop, SqlKeyword any, OraKeyword indextype, int __filler) : base(0) {
            Drop = drop;
            Any = any;
            Indextype = indextype;
        }
        /// <summary>
        /// Performs the same validation as the location-free constructor, then forwards to the
        /// overload that takes locationInfo first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropIndexTypeGrant(SqlKeyword drop, SqlKeyword any, OraKeyword indextype, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, indextype)
        ? drop : null, any, indextype) {
        }
        /// <summary>
        /// Passing false as isError marks a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropIndexTypeGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword indextype)
         : base(ref locationInfo, false) {
            Drop = drop;
            Any = any;
            Indextype = indextype;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropIndexTypeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Builds an error node from raw text for NodeFactory, with all keywords left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropIndexTypeGrant(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Builds an error node at a location by passing true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropIndexTypeGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropIndexTypeGrant(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.DropIndexTypeGrant;
            }
        }
        /// <summary>
        /// Index 0 maps to Drop, 1 to Any and 2 to Indextype, consistent with SlotCount; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Indextype);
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
        /// Creates error nodes from a location or from text, and Builders seeded with an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropIndexTypeGrant, Builder> {
            protected override OraDropIndexTypeGrant CreateErrorNode(ref LocationInfo location) {
                return new OraDropIndexTypeGrant(ref location);
            }
            protected override OraDropIndexTypeGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraDropIndexTypeGrant(text);
            }
            public override Builder CreateBuilder(OraDropIndexTypeGrant node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Filled on the first access to Factory and returned on every later access.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<OraDropIndexTypeGrant, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Makes a new node from the same keyword references via OraEmit and records it against
        /// this node with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropIndexTypeGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateDropIndexTypeGrant(Drop, Any, Indextype);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Serializer key for this node class; it differs from the keys of the sibling grant
        /// classes.
        /// </summary>
        const long uniqueKey = 639276723779524954L;
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraDropIndexTypeGrant> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The write order Drop, Any, Indextype must stay in step with the reads in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OraDropIndexTypeGrant node, SerializerContext ctx) {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Indextype);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so each read lands in the field written in
            /// that position; the filler overload skips null checks.
            /// </summary>
            protected override OraDropIndexTypeGrant CreateObject(SerializerContext ctx) {
                return new OraDropIndexTypeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropIndexTypeGrant> {
            public Builder(OraDropIndexTypeGrant origin = null)
                : base(origin) { }
            public override int TypeId {
                get {
                    return OraConstants.DropIndexTypeGrant;
                }
            }
            /// <summary>
            /// Copies Origin when one is set; otherwise OraEmit builds the node from Comments, and
            /// an ArgumentNullException is rethrown via GetMissingMemberException.
            /// </summary>
            protected override OraDropIndexTypeGrant BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try {
                    return OraEmit.Instance.DropIndexTypeGrant(Comments);
                } catch (ArgumentNullException _ex_) {
                    throw GetMissingMemberException(_ex_);
                }
            }
        }
        /// <summary>
        /// Rebuilds the node from the replacer's result for each keyword, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateDropIndexTypeGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Indextype));
        }
    }
}

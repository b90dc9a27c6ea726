/*
 * Represents a grant built from the three keywords Drop, Any and Hierarchy as a syntax tree node,
 * and connects it to the tree's factory, serialization, builder and replacement machinery. The
 * internal constructors run MemberValidation before storing the keywords. The protected overloads
 * store keywords without checks or create error nodes from a location or from text. GetSlot and
 * SlotCount expose the keywords as indexed children in the same order the nested Serializer writes
 * and reads them. Copy, Builder.BuildImpl and Replace produce their nodes through OraEmit.Instance
 * rather than through constructors.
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
    /// The three keyword fields are readonly and set once in a constructor; the error-node
    /// constructors never assign them, so they stay null there.
    /// </summary>
    public class OraDropHierarchyGrant : OraCompound, ISqlGrant {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Hierarchy;
        public const string NodeName = "DropHierarchyGrant";
        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always forwards drop, and
        /// the call reaches the filler overload with all three keywords non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropHierarchyGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword hierarchy) : this(MemberValidation(drop, any, hierarchy)
        ? drop : null, any, hierarchy, 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword hierarchy) {
            // Checks run in the order Drop, Any, Hierarchy and only the first null is reported;
            // for example, drop set with any and hierarchy null gives ParamName "Any".
            string _missingMember = drop == (null) ? "Drop" : any == (null) ? "Any" : hierarchy == (null) ? "Hierarchy" : (null);
            if (_missingMember != (null))
                throw new ArgumentNullException(_missingMember, "OraDropHierarchyGrant must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only separates this unchecked overload from the internal
        /// three-argument one; it stores whatever keywords it receives, null included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropHierarchyGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword hierarchy, int __filler)
         : base(0) {
            Drop = drop;
            Any = any;
            Hierarchy = hierarchy;
        }
        /// <summary>
        /// Validates like the location-free constructor, then delegates to the overload that takes
        /// locationInfo as its first parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropHierarchyGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword hierarchy, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, hierarchy)
        ? drop : null, any, hierarchy) {
        }
        /// <summary>
        /// Passing false as isError marks this as a well-formed node, unlike the error-node
        /// constructors below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropHierarchyGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword hierarchy)
         : base(ref locationInfo, false) {
            Drop = drop;
            Any = any;
            Hierarchy = hierarchy;
        }
        [ExcludeFromCodeCoverage]
        protected OraDropHierarchyGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Builds an error node from raw text for NodeFactory; all three keywords remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropHierarchyGrant(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Builds an error node at a location by passing true as isError; NodeFactory uses it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropHierarchyGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected OraDropHierarchyGrant(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.DropHierarchyGrant;
            }
        }
        /// <summary>
        /// Index 0 is Drop, 1 is Any and 2 is Hierarchy, matching SlotCount's 3; any other index,
        /// such as 3 or -1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Hierarchy);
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
        /// Supplies the two kinds of error node, from a location or from text, and a Builder seeded
        /// with an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropHierarchyGrant, Builder> {
            protected override OraDropHierarchyGrant CreateErrorNode(ref LocationInfo location) {
                return new OraDropHierarchyGrant(ref location);
            }
            protected override OraDropHierarchyGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraDropHierarchyGrant(text);
            }
            public override Builder CreateBuilder(OraDropHierarchyGrant node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<OraDropHierarchyGrant, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Builds a new node from the same three keyword references through OraEmit, then TrackCopy
        /// links it to this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropHierarchyGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateDropHierarchyGrant(Drop, Any, Hierarchy);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Serializer key for this node class; it differs from the keys of the other grant nodes.
        /// </summary>
        const long uniqueKey = 639276723779522219L;
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraDropHierarchyGrant> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the keywords in slot order; CreateObject depends on reading them back in this
            /// same order.
            /// </summary>
            protected override void WriteChildren(OraDropHierarchyGrant node, SerializerContext ctx) {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Hierarchy);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three reads fill drop, any and
            /// hierarchy in write order; the filler overload runs no null check on them.
            /// </summary>
            protected override OraDropHierarchyGrant CreateObject(SerializerContext ctx) {
                return new OraDropHierarchyGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropHierarchyGrant> {
            public Builder(OraDropHierarchyGrant origin = null)
                : base(origin) { }
            public override int TypeId {
                get {
                    return OraConstants.DropHierarchyGrant;
                }
            }
            /// <summary>
            /// With an origin node the result is a tracked copy of it; otherwise OraEmit builds the
            /// node from the comments, and an ArgumentNullException is rethrown as the exception
            /// GetMissingMemberException builds from it.
            /// </summary>
            protected override OraDropHierarchyGrant BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try {
                    return OraEmit.Instance.DropHierarchyGrant(Comments);
                } catch (ArgumentNullException _ex_) {
                    throw GetMissingMemberException(_ex_);
                }
            }
        }
        /// <summary>
        /// Applies the replacer to each keyword in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateDropHierarchyGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Hierarchy));
        }
    }
}

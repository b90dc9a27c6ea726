/*
 * Defines the syntax-tree node for a four-keyword privilege: Create, Or, REPLACE, then View,
 * exposed as ISqlObjectPrivileges. The internal constructors reject a null in any of the four
 * members before assigning fields. GetSlot, Replace, Copy and the Serializer all walk the members
 * in that fixed order, so reordering one of them means reordering all of them. A lazily created
 * NodeFactory supplies error nodes and builders, and the Builder either copies an origin node or
 * emits a new one through RSEmit.
 */
namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    /// <summary>
    /// Every member is readonly, so edits go through Copy, Replace or a Builder, each of which
    /// produces a new node.
    /// </summary>
    public class RSCreateViewPrivilege : RSCompound, ISqlObjectPrivileges {
        public readonly SqlKeyword  Create;
        public readonly SqlKeyword  Or;
        public readonly SqlKeyword  REPLACE;
        public readonly SqlKeyword  View;
        public const string NodeName = "CreateViewPrivilege";
        /// <summary>
        /// Holds the NodeFactory that the Factory property creates on first use.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the keys of the other privilege nodes.
        /// </summary>
        private const long uniqueKey = 639276723832898412L;
        /// <summary>
        /// Validation runs in the constructor initializer, so a null member raises before the
        /// protected constructor assigns anything.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCreateViewPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword view) : this(MemberValidation(create, or, rEPLACE, view) ? create : null, or, rEPLACE, view, 0) {
        }
        /// <summary>
        /// Checks the members in declaration order and returns true only when all four are present,
        /// which lets it be used inside a ternary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword view) {
            // Example: with create and or set but rEPLACE and view both null, the chain stops at
            // "REPLACE", so the exception names only the first missing member.
            var name = create == null ? "Create" : or == null ? "Or" : rEPLACE == null ? "REPLACE" : view == null ? "View" : default;
            if (name != null) {
                throw new ArgumentNullException(name, "RSCreateViewPrivilege must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int exists only so this unvalidated overload does not clash with the
        /// internal four-keyword constructor; the Serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateViewPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword view, int __filler) : base(0) {
            this.Create = create;
            this.Or = or;
            this.REPLACE = rEPLACE;
            this.View = view;
        }
        /// <summary>
        /// Validating counterpart that also carries a source location into the base node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCreateViewPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, or, rEPLACE, view) ? create : null, or, rEPLACE, view) {
        }
        /// <summary>
        /// Calls the base with isError false, so the node counts as well formed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateViewPrivilege(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword view) : base(ref locationInfo, false) {
            this.Create = create;
            this.Or = or;
            this.REPLACE = rEPLACE;
            this.View = view;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateViewPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCreateViewPrivilege(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Creates an error node with isError true and all four keywords null; NodeFactory calls it
        /// for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCreateViewPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateViewPrivilege(PlainAtom node) : base(node) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return RSConstants.CreateViewPrivilege;
            }
        }
        /// <summary>
        /// Slots 0 to 3 hold Create, Or, REPLACE and View, matching SlotCount of 4; an index such
        /// as 4 or -1 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(this.Create);
            }
            if (index == 1) {
                return slot.Fill(this.Or);
            }
            if (index == 2) {
                return slot.Fill(this.REPLACE);
            }
            if (index == 3) {
                return slot.Fill(this.View);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        /// <summary>
        /// Hides the base Factory so callers get one typed to RSCreateViewPrivilege and its
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<RSCreateViewPrivilege, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Passes the same four child references to RSEmit and records the result with TrackCopy;
        /// the token source may be left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSCreateViewPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var t = RSEmit.Instance.CreateCreateViewPrivilege(this.Create, this.Or, this.REPLACE, this.View);
            TrackCopy(t, trackerTokenSource);
            return t;
        }
        /// <summary>
        /// Each child is passed through the context separately, in slot order, before a new node is
        /// emitted.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return RSEmit.Instance.CreateCreateViewPrivilege(ctx.Apply(Create), ctx.Apply(Or), ctx.Apply(REPLACE), ctx.Apply(View));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateViewPrivilege, Builder> {
            protected override RSCreateViewPrivilege CreateErrorNode(ref LocationInfo location) {
                return new RSCreateViewPrivilege(ref location);
            }
            protected override RSCreateViewPrivilege CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSCreateViewPrivilege(text);
            }
            public override Builder CreateBuilder(RSCreateViewPrivilege node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The MEF export registers this class as an ISerializerDelegate for discovery by
        /// composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateViewPrivilege> {
            public override long Key {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Write order is the contract CreateObject relies on when it reads the values back.
            /// </summary>
            protected override void WriteChildren(RSCreateViewPrivilege node, SerializerContext ctx) {
                ctx.Write(node.Create);
                ctx.Write(node.Or);
                ctx.Write(node.REPLACE);
                ctx.Write(node.View);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so the four reads land in Create, Or, REPLACE
            /// and View in the order they were written; the filler constructor skips
            /// MemberValidation.
            /// </summary>
            protected override RSCreateViewPrivilege CreateObject(SerializerContext ctx) {
                return new RSCreateViewPrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateViewPrivilege> {
            public Builder(RSCreateViewPrivilege origin = default) : base(origin) {
            }
            public override int TypeId {
                get {
                    return RSConstants.CreateViewPrivilege;
                }
            }
            /// <summary>
            /// Copies Origin when one is set; otherwise emits from Comments and turns an
            /// ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override RSCreateViewPrivilege BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return RSEmit.Instance.CreateViewPrivilege(Comments);
                }
                catch (System.ArgumentNullException exc) {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}

/*
 * Defines the syntax-tree node for a two-part privilege: a Drop keyword followed by a DataShare
 * keyword, exposed as ISqlObjectPrivileges. Unlike its sibling nodes, the second member is an
 * RSKeyword rather than a SqlKeyword. Internal constructors reject null members before storing
 * them. Slot access, replacement and serialization all use the order Drop then DataShare. A cached
 * NodeFactory provides error nodes and builders, and an exported Serializer round-trips the two
 * children.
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
    /// Drop and DataShare are readonly, so any change yields a new node through Copy, Replace or
    /// the Builder.
    /// </summary>
    public class RSDropDataSharePrivilege : RSCompound, ISqlObjectPrivileges {
        public readonly SqlKeyword  Drop;
        public readonly RSKeyword  DataShare;
        public const string NodeName = "DropDataSharePrivilege";
        /// <summary>
        /// NodeFactory instance that the Factory property creates lazily and then reuses.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by the Serializer; it is not shared with the other privilege nodes.
        /// </summary>
        private const long uniqueKey = 639276723832900252L;
        /// <summary>
        /// MemberValidation runs first inside the initializer, so a null argument throws before
        /// construction continues; on success the ternary passes drop through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSDropDataSharePrivilege(SqlKeyword drop, RSKeyword dataShare) : this(MemberValidation(drop, dataShare) ? drop : null, dataShare, 0) {
        }
        /// <summary>
        /// Returns true when both members are present, otherwise throws ArgumentNullException with
        /// the name of the first null member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, RSKeyword dataShare) {
            // If drop is null the name is "Drop" whatever dataShare holds; "DataShare" is reported
            // only when drop is present.
            var name = drop == null ? "Drop" : dataShare == null ? "DataShare" : default;
            if (name != null) {
                throw new ArgumentNullException(name, "RSDropDataSharePrivilege must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The extra int only separates this unvalidated overload from the internal two-argument
        /// one; deserialization goes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSDropDataSharePrivilege(SqlKeyword drop, RSKeyword dataShare, int __filler) : base(0) {
            this.Drop = drop;
            this.DataShare = dataShare;
        }
        /// <summary>
        /// Validates like the unlocated constructor and forwards the location to the protected
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSDropDataSharePrivilege(SqlKeyword drop, RSKeyword dataShare, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, dataShare) ? drop : null, dataShare) {
        }
        /// <summary>
        /// Builds a well-formed node, with isError false, at the supplied location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSDropDataSharePrivilege(ref LocationInfo locationInfo, SqlKeyword drop, RSKeyword dataShare) : base(ref locationInfo, false) {
            this.Drop = drop;
            this.DataShare = dataShare;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSDropDataSharePrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSDropDataSharePrivilege(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Creates an error node, with isError true, that has no Drop or DataShare; NodeFactory
        /// uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSDropDataSharePrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSDropDataSharePrivilege(PlainAtom node) : base(node) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return RSConstants.DropDataSharePrivilege;
            }
        }
        /// <summary>
        /// Index 0 returns Drop and index 1 returns DataShare, in line with SlotCount; every other
        /// index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(this.Drop);
            }
            if (index == 1) {
                return slot.Fill(this.DataShare);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        /// <summary>
        /// Replaces the inherited Factory with one typed to this node and its Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<RSDropDataSharePrivilege, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Emits a new node from the existing Drop and DataShare references and lets TrackCopy
        /// record it against the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSDropDataSharePrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var t = RSEmit.Instance.CreateDropDataSharePrivilege(this.Drop, this.DataShare);
            TrackCopy(t, trackerTokenSource);
            return t;
        }
        /// <summary>
        /// Applies the replacer to Drop and then to DataShare and builds a fresh node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return RSEmit.Instance.CreateDropDataSharePrivilege(ctx.Apply(Drop), ctx.Apply(DataShare));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSDropDataSharePrivilege, Builder> {
            protected override RSDropDataSharePrivilege CreateErrorNode(ref LocationInfo location) {
                return new RSDropDataSharePrivilege(ref location);
            }
            protected override RSDropDataSharePrivilege CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSDropDataSharePrivilege(text);
            }
            public override Builder CreateBuilder(RSDropDataSharePrivilege node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can find it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSDropDataSharePrivilege> {
            public override long Key {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(RSDropDataSharePrivilege node, SerializerContext ctx) {
                ctx.Write(node.Drop);
                ctx.Write(node.DataShare);
            }
            /// <summary>
            /// The second value is cast to RSKeyword, so a stream whose second child is not an
            /// RSKeyword fails with InvalidCastException; the filler constructor skips null
            /// validation.
            /// </summary>
            protected override RSDropDataSharePrivilege CreateObject(SerializerContext ctx) {
                return new RSDropDataSharePrivilege((SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSDropDataSharePrivilege> {
            public Builder(RSDropDataSharePrivilege origin = default) : base(origin) {
            }
            public override int TypeId {
                get {
                    return RSConstants.DropDataSharePrivilege;
                }
            }
            /// <summary>
            /// Returns a tracked copy of Origin when present; otherwise emits from Comments,
            /// converting a null-member ArgumentNullException with GetMissingMemberException.
            /// </summary>
            protected override RSDropDataSharePrivilege BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return RSEmit.Instance.DropDataSharePrivilege(Comments);
                }
                catch (System.ArgumentNullException exc) {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}

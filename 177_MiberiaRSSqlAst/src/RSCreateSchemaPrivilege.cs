/*
 * Defines the syntax-tree node for a privilege made of two keywords, Create then Schema, and
 * implements it under ISqlObjectPrivileges. Internal constructors check both members for null
 * before storing them. Child access, copying and replacement all follow the same slot order: index
 * 0 is Create and index 1 is Schema. A lazily created NodeFactory produces error nodes and
 * builders. A MEF-exported Serializer writes the two children in that order and reads them back in
 * the same order, so the two sides must change together.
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
    /// Both members are readonly and set only in constructors, so a changed node is produced by
    /// Copy, Replace or a Builder rather than by mutation.
    /// </summary>
    public class RSCreateSchemaPrivilege : RSCompound, ISqlObjectPrivileges {
        public readonly SqlKeyword  Create;
        public readonly SqlKeyword  Schema;
        public const string NodeName = "CreateSchemaPrivilege";
        /// <summary>
        /// Cached NodeFactory behind the Factory property, created on first access and reused for
        /// every later call.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Value the Serializer reports as its Key; it differs from the keys of the sibling
        /// privilege nodes.
        /// </summary>
        private const long uniqueKey = 639276723832896105L;
        /// <summary>
        /// Runs MemberValidation inside the chained call, so a null member throws before any field
        /// is assigned; the ternary always yields create because validation returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCreateSchemaPrivilege(SqlKeyword create, SqlKeyword schema) : this(MemberValidation(create, schema) ? create : null, schema, 0) {
        }
        /// <summary>
        /// Throws ArgumentNullException naming the first null member in declaration order and
        /// returns true otherwise, so it can sit inside a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword schema) {
            // With create present and schema null, the chain yields "Schema"; with both null it
            // stops at "Create", so only one name is ever reported.
            var name = create == null ? "Create" : schema == null ? "Schema" : default;
            if (name != null) {
                throw new ArgumentNullException(name, "RSCreateSchemaPrivilege must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter keeps this signature distinct from the internal two-keyword
        /// constructor; it stores its arguments without validation and is what deserialization
        /// uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateSchemaPrivilege(SqlKeyword create, SqlKeyword schema, int __filler) : base(0) {
            this.Create = create;
            this.Schema = schema;
        }
        /// <summary>
        /// Same null check as the unlocated constructor, but it also records source location
        /// through the protected overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCreateSchemaPrivilege(SqlKeyword create, SqlKeyword schema, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, schema) ? create : null, schema) {
        }
        /// <summary>
        /// Passes false as isError, marking a well-formed node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateSchemaPrivilege(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword schema) : base(ref locationInfo, false) {
            this.Create = create;
            this.Schema = schema;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateSchemaPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCreateSchemaPrivilege(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Passes true as isError and leaves both keywords null; NodeFactory uses it to build error
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCreateSchemaPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCreateSchemaPrivilege(PlainAtom node) : base(node) {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return RSConstants.CreateSchemaPrivilege;
            }
        }
        /// <summary>
        /// Maps index 0 to Create and 1 to Schema, which must match SlotCount; any other index,
        /// including 2 or a negative value, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(this.Create);
            }
            if (index == 1) {
                return slot.Fill(this.Schema);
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
        /// Hides the inherited Factory with one typed to this node and its Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<RSCreateSchemaPrivilege, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Rebuilds the node through RSEmit from the current child references, then lets TrackCopy
        /// relate the copy to this node through the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSCreateSchemaPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var t = RSEmit.Instance.CreateCreateSchemaPrivilege(this.Create, this.Schema);
            TrackCopy(t, trackerTokenSource);
            return t;
        }
        /// <summary>
        /// Applies the context to each child in slot order and emits a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return RSEmit.Instance.CreateCreateSchemaPrivilege(ctx.Apply(Create), ctx.Apply(Schema));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateSchemaPrivilege, Builder> {
            protected override RSCreateSchemaPrivilege CreateErrorNode(ref LocationInfo location) {
                return new RSCreateSchemaPrivilege(ref location);
            }
            protected override RSCreateSchemaPrivilege CreateErrorNode(Sequence<PlainAtom> text) {
                return new RSCreateSchemaPrivilege(text);
            }
            public override Builder CreateBuilder(RSCreateSchemaPrivilege node) {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Export lets MEF composition discover this serializer as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateSchemaPrivilege> {
            public override long Key {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(RSCreateSchemaPrivilege node, SerializerContext ctx) {
                ctx.Write(node.Create);
                ctx.Write(node.Schema);
            }
            /// <summary>
            /// The reads are evaluated left to right, so the first value read becomes Create,
            /// matching WriteChildren; the filler constructor bypasses MemberValidation.
            /// </summary>
            protected override RSCreateSchemaPrivilege CreateObject(SerializerContext ctx) {
                return new RSCreateSchemaPrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateSchemaPrivilege> {
            public Builder(RSCreateSchemaPrivilege origin = default) : base(origin) {
            }
            public override int TypeId {
                get {
                    return RSConstants.CreateSchemaPrivilege;
                }
            }
            /// <summary>
            /// With an Origin, returns a tracked copy of it; otherwise emits a node from Comments
            /// and rethrows a null-member failure through GetMissingMemberException.
            /// </summary>
            protected override RSCreateSchemaPrivilege BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return RSEmit.Instance.CreateSchemaPrivilege(Comments);
                }
                catch (System.ArgumentNullException exc) {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}

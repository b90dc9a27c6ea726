/*
 * Models a node with two children, an Oid keyword and a literal object identifier, together with
 * its factory, serializer and builder. The internal constructors null-check both children before
 * chaining to protected constructors that assign the fields, while the error constructors leave
 * both null. Children are exposed by index through GetSlot and written and read in that order by
 * the Serializer. Copy, Replace and the Builder each produce a new node through OraEmit.Instance,
 * so an existing node is never changed after construction.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast {
    public class OraCreateTypeOidClause : OraCompound {
        public readonly OraKeyword Oid;
        public readonly SqlLiteral ObjectIdentifier;
        
        public new const string NodeName = "CreateTypeOidClause";
        /// <summary>
        /// Filled by the Factory property on first use.
        /// </summary>
        private static OraCreateTypeOidClause.NodeFactory factory;

        /// <summary>
        /// MemberValidation runs first; because it throws or returns true, oid is always forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeOidClause(OraKeyword oid, SqlLiteral objectIdentifier) :
            this(MemberValidation(oid, objectIdentifier) ? oid : default,
                objectIdentifier,
                default) {
                }

        /// <summary>
        /// Throws ArgumentNullException naming Oid if the keyword is null; otherwise it names
        /// ObjectIdentifier if the literal is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword oid, SqlLiteral objectIdentifier) {
            var template = oid == null ? "Oid" : objectIdentifier == null ? "ObjectIdentifier" : null;
            if (template != null) {
                throw new ArgumentNullException(template, "OraCreateTypeOidClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the serializer. The int only distinguishes the signature,
        /// and 0 is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOidClause(OraKeyword oid, SqlLiteral objectIdentifier, int __filler) : base(0) {
            Oid = oid;
            ObjectIdentifier = objectIdentifier;
        }


        [ExcludeFromCodeCoverage]
        internal OraCreateTypeOidClause(OraKeyword oid, SqlLiteral objectIdentifier, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(oid, objectIdentifier) ? oid : default,
                objectIdentifier) {
                }

        /// <summary>
        /// Constructor that keeps the location; it passes false as the base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOidClause(ref LocationInfo locationInfo, OraKeyword oid, SqlLiteral objectIdentifier) :
            base(ref locationInfo, false) {
            Oid = oid;
            ObjectIdentifier = objectIdentifier;
        }


        /// <summary>
        /// The error and raw-text constructors assign neither field, so both stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOidClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeOidClause(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeOidClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected OraCreateTypeOidClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateTypeOidClause;

        /// <summary>
        /// Index 0 is Oid and index 1 is ObjectIdentifier. SlotCount (2) and the serializer follow
        /// the same order, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return slot.Fill(Oid); }
            if (index == 1) { return slot.Fill(ObjectIdentifier); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraCreateTypeOidClause, OraCreateTypeOidClause.Builder> Factory => factory ?? (factory = new OraCreateTypeOidClause.NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateTypeOidClause, OraCreateTypeOidClause.Builder> {
            protected override OraCreateTypeOidClause CreateErrorNode(ref LocationInfo location) { return new OraCreateTypeOidClause(ref location); }
            protected override OraCreateTypeOidClause CreateErrorNode(Sequence<PlainAtom> text) { return new OraCreateTypeOidClause(text); }
            public override OraCreateTypeOidClause.Builder CreateBuilder(OraCreateTypeOidClause node) { return new OraCreateTypeOidClause.Builder(node); }
        }

        /// <summary>
        /// A non-null identifier replaces the current one, while null keeps it; Oid is always
        /// reused. TrackCopy links the new node to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateTypeOidClause Copy(SqlLiteral objectIdentifier = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var newNode = OraEmit.Instance.CreateCreateTypeOidClause(Oid, objectIdentifier is object ? objectIdentifier : ObjectIdentifier);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Rebuilds the node from each child as mapped by the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateCreateTypeOidClause(ctx.Apply(Oid), ctx.Apply(ObjectIdentifier));
        }

        /// <summary>
        /// Found through its MEF export. The write order in WriteChildren must match the reads in
        /// CreateObject, which uses the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeOidClause> {
			public override long Key => uniqueKey;

            protected override void WriteChildren(OraCreateTypeOidClause node, SerializerContext ctx) {
                ctx.Write(node.Oid);
                ctx.Write(node.ObjectIdentifier);
            }

            protected override OraCreateTypeOidClause CreateObject(SerializerContext ctx) {
                return new OraCreateTypeOidClause((OraKeyword)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    default);
            }

        }

        /// <summary>
        /// Serializer key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779020257L;

        /// <summary>
        /// Builder that exposes only the identifier; the Oid keyword cannot be set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateTypeOidClause> {
            /// <summary>
            /// When given an origin node, the builder starts with that node's identifier.
            /// </summary>
            public Builder(OraCreateTypeOidClause origin = null) : base(origin) { if (origin != null) { objectIdentifier = origin.ObjectIdentifier; } }
            public override int TypeId => OraConstants.CreateTypeOidClause;

            SqlLiteral objectIdentifier;
            /// <summary>
            /// Null is refused only when there is no origin. With an origin, null means keep the
            /// origin's value: setting it to null and building calls Copy(null), which reuses
            /// origin.ObjectIdentifier.
            /// </summary>
            public SqlLiteral ObjectIdentifier {
                get => objectIdentifier;
                set { if (Origin is null && value is null) { throw new ArgumentNullException("value", "ObjectIdentifier value can't be null."); } objectIdentifier = value; SetModified(); }
            }

            /// <summary>
            /// Without an origin, any ArgumentNullException from the emit call is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraCreateTypeOidClause BuildImpl() {
                if (Origin != null) { return Origin.Copy(objectIdentifier, CopyTrackerToken); }
                try { return OraEmit.Instance.CreateTypeOidClause(objectIdentifier, Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}

/*
 * Defines a syntax-tree node with two keyword children, a SqlKeyword stored as No and a Db2Keyword
 * stored as NAMESPACE. The internal constructors run MemberValidation first and then chain to
 * protected constructors that only assign the fields. The other protected constructors build error
 * nodes, which the private NodeFactory creates. GetSlot exposes the two children by index for
 * generic traversal. Copy and Replace build new instances through Db2Emit. The exported Serializer
 * writes the children in slot order and reads them back through the unvalidated filler
 * constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast {
    public class Db2XmlSchemaNoNamespace : Db2XmlSchemaElement {
        public readonly SqlKeyword No;
        public readonly Db2Keyword NAMESPACE;
        public const string NodeName = "XmlSchemaNoNamespace";

        /// <summary>
        /// The check sits inside the constructor initializer, so it runs before chaining.
        /// MemberValidation either throws ArgumentNullException or returns true, which means the
        /// InvalidOperationException branch cannot be taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlSchemaNoNamespace(
            SqlKeyword no,
            Db2Keyword nAMESPACE) : this(MemberValidation( no, nAMESPACE) ? no : throw new System.InvalidOperationException(),
            nAMESPACE, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword no, Db2Keyword nAMESPACE) {
            // Only the first null member is reported, and No is checked before NAMESPACE, so if
            // both are null the parameter name is "No".
            string paramName = null == no ? "No" : (null == nAMESPACE ? "NAMESPACE" : null);

            if (null != paramName) {
                throw new ArgumentNullException(paramName, "Db2XmlSchemaNoNamespace must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. It assigns the
        /// fields without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaNoNamespace(
            SqlKeyword no,
            Db2Keyword nAMESPACE,
            int __filler) : base(0) {
            
            this.No = no;
            this.NAMESPACE = nAMESPACE;
        }

        /// <summary>
        /// Same validation as the two-argument constructor, but this chain keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlSchemaNoNamespace(
            SqlKeyword no,
            Db2Keyword nAMESPACE,
            ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation( no, nAMESPACE) ? no : throw new System.InvalidOperationException(),
            nAMESPACE) {
        }

        /// <summary>
        /// Passes isError false to the base, marking this as a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaNoNamespace(ref LocationInfo locationInfo,
            SqlKeyword no,
            Db2Keyword nAMESPACE) : base(ref locationInfo, false) {

            this.No = no;
            this.NAMESPACE = nAMESPACE;
        }
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaNoNamespace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2XmlSchemaNoNamespace(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node (isError true) with no children; NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2XmlSchemaNoNamespace(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaNoNamespace(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.XmlSchemaNoNamespace; } }

        /// <summary>
        /// Index 0 is No and index 1 is NAMESPACE, matching SlotCount and the serializer's write
        /// order; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(No);
            } else if (index == 1) {
                return slot.Fill(NAMESPACE);
            } else {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2XmlSchemaNoNamespace, Builder> Factory {
            get {
                // The factory is created on first access and cached in the static field declared
                // further down.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public Db2XmlSchemaNoNamespace Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            // The new node shares the same child references; TrackCopy then records the copy
            // against this node.
            Db2XmlSchemaNoNamespace result = Db2Emit.Instance.CreateXmlSchemaNoNamespace(No, NAMESPACE);

            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child goes through the replacer context before a new node is emitted, so this
            // node itself is left unchanged.
            return Db2Emit.Instance.CreateXmlSchemaNoNamespace(ctx.Apply(No),ctx.Apply(NAMESPACE));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2XmlSchemaNoNamespace, Builder> {

            protected override Db2XmlSchemaNoNamespace CreateErrorNode(ref LocationInfo location) {
                return new Db2XmlSchemaNoNamespace(ref location);
            }

            protected override Db2XmlSchemaNoNamespace CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2XmlSchemaNoNamespace(text);
            }

            public override Db2XmlSchemaNoNamespace.Builder CreateBuilder(Db2XmlSchemaNoNamespace node) {
                return new Db2XmlSchemaNoNamespace.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2XmlSchemaNoNamespace> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(Db2XmlSchemaNoNamespace node, SerializerContext ctx) {
                // The write order here must match the read order in CreateObject, or the casts
                // there will fail.
                ctx.Write(node.No);
            ctx.Write(node.NAMESPACE);
            }

            protected override Db2XmlSchemaNoNamespace CreateObject(SerializerContext ctx) {
                var member0 = (SqlKeyword)ctx.Read();
                var member1 = (Db2Keyword)ctx.Read();
                // Uses the filler constructor, so deserialized children are not null-checked.
                return new Db2XmlSchemaNoNamespace(member0, member1, 0);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]

        public class Builder : CompoundBuilder<Db2XmlSchemaNoNamespace> {
            public Builder(Db2XmlSchemaNoNamespace origin = null) : base(origin) {
            }
            public override int TypeId { get { return Db2Constants.XmlSchemaNoNamespace; } }
            protected override Db2XmlSchemaNoNamespace BuildImpl() {
                // With an origin, building returns a tracked copy of it rather than a fresh node.
                if (null != Origin) {
                    return Origin.Copy(CopyTrackerToken);
                }

                try {
                    return Db2Emit.Instance.XmlSchemaNoNamespace(Comments);
                }
                catch (ArgumentNullException ex) {
                    // Any ArgumentNullException from node creation is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        private const long uniqueKey = 639276723740579552;
    }
}

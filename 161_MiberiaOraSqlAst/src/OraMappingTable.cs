/*
 * Defines a syntax tree node made of two keyword children, Mapping and Table, reached through two
 * ordered slots. Internal constructors reject a null keyword, checking Mapping first and then
 * Table, while protected constructors skip the check for deserialization and error nodes. The
 * MEF-exported Serializer writes the two keywords in slot order and reads them back in that order.
 * Copy and the Builder take no member values and create a new node through OraEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
    #pragma warning disable 1591

    #region OraMappingTable

    public class OraMappingTable : OraCompound {
        public const string NodeName = "MappingTable";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723778758122L;

        /// <summary>Gets the node containing the [Mapping] flag.</summary>
        public readonly OraKeyword Mapping;

        /// <summary>Gets the node containing the [Table] flag.</summary>
        public readonly SqlKeyword Table;

        [ExcludeFromCodeCoverage]
        internal OraMappingTable(OraKeyword mapping, SqlKeyword table) 
            : this(MemberValidation(mapping, table) ? mapping : null, table, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword mapping, SqlKeyword table) {
            // Mapping is checked first, so when both are null the exception names Mapping.
            var __nullMember = mapping is null ? "Mapping" : table is null ? "Table" : null;
            if(__nullMember != null) throw new ArgumentNullException(__nullMember, $"{nameof(OraMappingTable)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the Serializer; the int only sets its signature apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMappingTable(OraKeyword mapping, SqlKeyword table, int __filler) 
            : base(0) {
            this.Mapping = mapping;
            this.Table = table;
        }

        [ExcludeFromCodeCoverage]
        internal OraMappingTable(OraKeyword mapping, SqlKeyword table, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(mapping, table) ? mapping : null, table) {}

        [ExcludeFromCodeCoverage]
        protected OraMappingTable(ref LocationInfo locationInfo, OraKeyword mapping, SqlKeyword table) 
            : base(ref locationInfo, false) {
            this.Mapping = mapping;
            this.Table = table;
        }

        /// <summary>
        /// Error constructors leave both keyword fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMappingTable(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal OraMappingTable(Sequence<PlainAtom> text)
            : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal OraMappingTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected OraMappingTable(PlainAtom node)
            : base(node) {}

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.MappingTable; } }

        /// <summary>
        /// Slot 0 is Mapping and slot 1 is Table; any other index throws, which matches SlotCount
        /// of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if(index == 0) {
                return slot.Fill(this.Mapping);
            }
            if(index == 1) {
                return slot.Fill(this.Table);
            } else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {get { return 2; } }
        #endregion Overrides

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraMappingTable>  {
            public override long Key {get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the read order in CreateObject: Mapping, then Table.
            /// </summary>
            protected override void WriteChildren(OraMappingTable node, SerializerContext ctx) {
                ctx.Write(node.Mapping);
                ctx.Write(node.Table);
            }

            protected override OraMappingTable CreateObject(SerializerContext ctx) {
                // Each value read is cast to its keyword type, so data holding a different node
                // type at either position throws InvalidCastException.
                return new OraMappingTable((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraMappingTable, OraMappingTable.Builder> Factory => factory
            ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no member arguments, so a copy always has the same Mapping and Table keyword nodes
        /// as this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraMappingTable Copy(
            ICopyTrackerTokenSource trackerTokenSource = null) {
            var __node__ = OraEmit.Instance.CreateMappingTable(Mapping, Table);
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Both keywords go through the replacer context before a new node is built from the
            // results.
            return OraEmit.Instance.CreateMappingTable(ctx.Apply(this.Mapping), ctx.Apply(this.Table));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraMappingTable, OraMappingTable.Builder> {
            protected override OraMappingTable CreateErrorNode(ref LocationInfo location) {
                return new OraMappingTable(ref location);
            }

            protected override OraMappingTable CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraMappingTable(text);
            }

            public override OraMappingTable.Builder CreateBuilder(OraMappingTable node){
                return new OraMappingTable.Builder(node);
            }
        }
        
        /// <summary>
        /// Holds no member fields; only an origin or comments affect what it builds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMappingTable> {
            public Builder(OraMappingTable origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.MappingTable; } }

            /// <summary>
            /// With an origin it copies that node with the builder's tracking token; without one it
            /// creates a node through OraEmit and turns an ArgumentNullException into the
            /// missing-member exception.
            /// </summary>
            protected override OraMappingTable BuildImpl() {
                if(!(Origin is null)) {
                    return Origin.Copy(
                    CopyTrackerToken);
                } else {
                    try {
                        return OraEmit.Instance.MappingTable(
                        Comments);
                    } 
                    catch(ArgumentNullException exn) {
                        throw GetMissingMemberException(exn);
                    }
                }
            }
        }
    }

    #endregion OraMappingTable

    #pragma warning restore 1591
}

/*
 * Describes an SQL array type whose display name embeds its element type. A nested serializer
 * writes the name, the type code, the element type and the key in a fixed order. Deserialize reads
 * them back in the same order so the type can be rebuilt.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable
{
    public class SqlArraySymbolType : SqlCollectionCustomSymbolType
    {
        public SqlArraySymbolType(SqlSymbolType contentType)
        {
            // A null content type gives the plain name "ARRAY". An element type named INTEGER
            // gives "ARRAY<INTEGER>".
            Name = contentType != null? $"ARRAY<{contentType.Name}>" : "ARRAY";
            Value = SqlType.Array;
            ContentType = contentType;
        }

        /// <summary>
        /// Only the serializer's CreateObject uses this constructor. Every field stays unset until
        /// Deserialize fills it.
        /// </summary>
        private SqlArraySymbolType()
        {
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SqlArraySymbolTypeSerializer : SerializerDelegate<SqlArraySymbolType>
        {
            public override long Key => 638333032704862710;

            protected override SqlArraySymbolType CreateObject(SerializerContext ctx)
            {
                return new SqlArraySymbolType();
            }

            protected override void Serialize(SqlArraySymbolType node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.WritePacked((uint)node.Value);
                ctx.Write(node.ContentType);
                ctx.Write(node.Key);
            }


            /// <summary>
            /// Reads the fields in exactly the order Serialize writes them. Changing one order
            /// without the other misreads existing streams.
            /// </summary>
            protected override void Deserialize(SqlArraySymbolType node, SerializerContext ctx)
            {
                node.Name = (string)ctx.Read();
                node.Value = (SqlType)ctx.ReadPacked();
                node.ContentType = (SqlSymbolType)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
            }
        }
    }
}

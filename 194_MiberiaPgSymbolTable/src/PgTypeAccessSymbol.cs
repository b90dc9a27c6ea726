/*
 * Access symbol for a percent-type reference. It records the full name (for example "t.col%TYPE"),
 * its key, the name of the referenced element, and a SqlType value. A nested serializer writes
 * these four fields, with the SqlType stored in packed form.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.SymbolTable
{
    public class PgTypeAccessSymbol : IPgAccessSymbol
    { 
        public PgTypeAccessSymbol(ISymbolKey key, string name, string referenceName)
        {
            this.Name = name;
            this.Key = key;
            this.ReferenceElement = referenceName;
            // Every constructed instance gets Rowtype, whatever suffix appears in its name. Only
            // deserialization can give Value another SqlType.
            this.Value = SqlType.Rowtype;
        }
        private PgTypeAccessSymbol() { }
        public string Name { get; private set; }

        public ISymbolKey Key { get; private set; }

        /// <summary>
        /// Holds only the element name without the suffix, e.g. "t.col".
        /// </summary>
        public string ReferenceElement { get; private set; }

        public SqlType Value { get; private set; }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class PgTypeAccessSymbolSerializer : SerializerDelegate<PgTypeAccessSymbol>
        {
            public override long Key
            {
                // Fixed number that identifies this serializer. It must not change once data has
                // been written.
                get { return 831919612275112997; }
            }

            protected override PgTypeAccessSymbol CreateObject(SerializerContext ctx)
            {
                return new PgTypeAccessSymbol();
            }

            protected override void Deserialize(PgTypeAccessSymbol node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.ReferenceElement = (string)ctx.Read();
                // Read with ReadPacked to match WritePacked in Serialize, then cast back to
                // SqlType.
                node.Value = (SqlType)ctx.ReadPacked();

            }

            protected override void Serialize(PgTypeAccessSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.ReferenceElement);
                // The enum is cast to uint for packed writing, so Deserialize must read it with
                // ReadPacked.
                ctx.WritePacked((uint)node.Value);
            }
        }
    }
}

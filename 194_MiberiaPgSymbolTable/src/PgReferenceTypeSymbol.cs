/*
 * Symbol for a local variable whose type comes from another element, as with a percent-type
 * declaration. It keeps the variable's name and key and the access symbol that names the source
 * element. A nested serializer writes and reads these three fields in a fixed order.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    public class PgReferenceTypeSymbol : IPgReferenceTypeSymbol
    {
        /// <summary>
        /// accessKind is stored as given, so it may be null.
        /// </summary>
        public PgReferenceTypeSymbol(ISymbolKey key, string name, IPgAccessSymbol accessKind)
        {
            this.Name = name;
            this.AccessKind = accessKind;
            this.Key = key;
        }
        /// <summary>
        /// Used only by CreateObject in the serializer, before Deserialize fills in the properties.
        /// </summary>
        private PgReferenceTypeSymbol() { }
        public string Name { get; private set; }

        public ISymbolKey Key { get; private set; }

        public IPgAccessSymbol AccessKind { get; private set; }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class PgReferenceTypeSymbolSerializer : SerializerDelegate<PgReferenceTypeSymbol>
        {
            public override long Key
            {
                // Fixed number that identifies this serializer. It must not change once data has
                // been written.
                get { return 143457194173042189; }
            }

            protected override PgReferenceTypeSymbol CreateObject(SerializerContext ctx)
            {
                return new PgReferenceTypeSymbol();
            }

            protected override void Deserialize(PgReferenceTypeSymbol node, SerializerContext ctx)
            {
                // Fields are read in the order Serialize writes them: Name, Key, AccessKind.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.AccessKind = (IPgAccessSymbol)ctx.Read();
            }

            protected override void Serialize(PgReferenceTypeSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.AccessKind);
            }
        }
    }
}

/*
 * Holds the symbol for an alias: its key, its own name and the referenced name as a string, such
 * as a variable name or "$2". A nested serializer writes and reads these three fields.
 */
using Zenletia.Common.Serialization;
using Miberia.Common.SymbolTable.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.SymbolTable
{
    public class PgAliasForSymbol : IPgAliasForSymbol
    {
        public PgAliasForSymbol(ISymbolKey key, string variableName, string referenceSymbol)
        {
            this.Key = key;
            this.Name = variableName;
            this.ReferenceSymbolName= referenceSymbol;
        }
        /// <summary>
        /// Used only by the serializer's CreateObject; the fields are then filled by Deserialize.
        /// </summary>
        private PgAliasForSymbol() { }
        public ISymbolKey Key { get; private set; }

        public string ReferenceSymbolName { get; private set; }

        public string Name { get; private set; }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class PgTypeAccessSymbolSerializer : SerializerDelegate<PgAliasForSymbol>
        {
            /// <summary>
            /// Fixed number that identifies this serializer. It must stay unchanged so that data
            /// written earlier can still be read.
            /// </summary>
            public override long Key
            {
                get { return 831919612275612997; }
            }

            protected override PgAliasForSymbol CreateObject(SerializerContext ctx)
            {
                return new PgAliasForSymbol();
            }

            protected override void Deserialize(PgAliasForSymbol node, SerializerContext ctx)
            {
                // Reads the fields in the order Serialize writes them: Name, Key, then
                // ReferenceSymbolName. Reordering either side misassigns the values.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.ReferenceSymbolName = (string)ctx.Read();

            }

            protected override void Serialize(PgAliasForSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.ReferenceSymbolName);
            }
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a record field definition into the global symbol table
    /// </summary>
    public class OraFieldDefinitionSymbol : IOraFieldDefinitionSymbol
    {

        /// <summary>
        /// Internal, so field symbols are created only inside this assembly; arguments are stored
        /// without checks.
        /// </summary>
        internal OraFieldDefinitionSymbol(ISymbolKey key, string name, SqlSymbolType type)
        {
            this.Key = key;
            this.Name = name;
            this.Type = type;
        }

        /// <summary>
        /// For the serializer only; the properties are filled by Deserialize.
        /// </summary>
        private OraFieldDefinitionSymbol()
        {
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public ISymbolKey Key { get; private set; }

        /// <summary>
        /// Gets the field name.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public SqlSymbolType Type { get; private set; }

        /// <summary>
        /// Get-only auto property with no initializer: it is always null and is not serialized.
        /// </summary>
        public string SymbolTypeName { get; }

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlFieldDefinitionSymbol}"/> delegate for field definitions
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraFieldDefinitionSymbolSerializer
            : SerializerDelegate<OraFieldDefinitionSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // Discriminator for this delegate; it must stay unique and stable for stored data
                // to load.
                get { return 963589263298476867l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraFieldDefinitionSymbol CreateObject(SerializerContext ctx)
            {
                // Empty instance; every stored property is set by Deserialize.
                return new OraFieldDefinitionSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraFieldDefinitionSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraFieldDefinitionSymbol node, SerializerContext ctx)
            {
                // Reads name, key, type in the order Serialize writes them, after the base part.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.Type = (SqlSymbolType)ctx.Read();
            }


            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraFieldDefinitionSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraFieldDefinitionSymbol node, SerializerContext ctx)
            {
                // Stored layout; keep it in step with Deserialize.
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.Type);
            }
        }

    }
}

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a custom nested table into the global symbol table
    /// </summary>
    public class OraPlNestedTableCustomTypeSymbol : SqlCollectionCustomSymbolType
    {
        /// <summary>
        /// Constructs a new empty symbol
        /// </summary>
        public OraPlNestedTableCustomTypeSymbol()
        {
        }
        
        /// <summary>
        /// Constructs a new instance of the <see cref="OraPlNestedTableCustomTypeSymbol" /> class.
        /// This symbol stores information about custom nested tables arrays that are created
        /// on pl sql.
        /// </summary>
        /// <param name="collectionName">The name of the collection created.</param>
        /// <param name="tableType">Content type of the nested collection</param>
        public OraPlNestedTableCustomTypeSymbol(ISymbolKey key, string collectionName,
            AnsiSql.SymbolTable.SqlSymbolType tableType)
            : base(tableType)
        {
            // Name and key are assigned after the base constructor has run.
            this.Name = collectionName;
            this.Key = key;
            this.ContentType = tableType;
        }
        

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlCustomSymbolArrayType}"/> delegate for nested tables
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraPlNesteTableTypeDefinitionSerializer
            : SerializerDelegate<OraPlNestedTableCustomTypeSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // Discriminator for this delegate; keep it unique and unchanged once data has been
                // stored.
                get { return 637788978497131295l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraPlNestedTableCustomTypeSymbol CreateObject(SerializerContext ctx)
            {
                // Empty instance for deserialization.
                return new OraPlNestedTableCustomTypeSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraPlNestedTableCustomTypeSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraPlNestedTableCustomTypeSymbol node, SerializerContext ctx)
            {
                // Reads name, key, content type; a nested table has no index type or size.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.ContentType = (AnsiSql.SymbolTable.SqlSymbolType)ctx.Read();
            }

            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraPlNestedTableCustomTypeSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraPlNestedTableCustomTypeSymbol node, SerializerContext ctx)
            {
                // Stored layout; keep it in step with Deserialize.
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.ContentType);
            }
        }
    }
}

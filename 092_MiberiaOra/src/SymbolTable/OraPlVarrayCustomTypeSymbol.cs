using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a custom varrays collection into the global symbol table
    /// </summary>
    public class OraPlVarrayCustomTypeSymbol : SqlCollectionCustomSymbolType
    {
        /// <summary>
        /// Constructs a new empty symbol
        /// </summary>
        public OraPlVarrayCustomTypeSymbol()
        {
        }
        
        /// <summary>
        /// Constructs a new instance of the <see cref="OraPlVarrayCustomTypeSymbol" /> class.
        /// This symbol stores information about custom varray that is created
        /// on pl sql.
        /// </summary>
        /// <param name="collectionName">The name of the collection created.</param>
        /// <param name="contentType">Content type of the elements into the collection</param>
        /// <param name="size">The number of elements that this varray can contain.</param>
        internal OraPlVarrayCustomTypeSymbol(ISymbolKey key, string collectionName,
            SqlSymbolType contentType, int size)
            : base(contentType)
        {
            // Name, key and size are set after the base constructor, which receives only the
            // content type.
            this.Name = collectionName;
            this.Key = key;
            this.Size = size;
        }

        /// <summary>
        /// Gets the number of elements that the <see cref="SqlCollectionCustomSymbolType"/> can contain.
        /// </summary>
        /// <value>The varray size (count).</value>
        public int Size { get; private set; }

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlCustomSymbolArrayType}"/> delegate for varrays
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraPlVarrayTypeDefinitionSerializer
            : SerializerDelegate<OraPlVarrayCustomTypeSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // Discriminator for this delegate; keep it unique and unchanged.
                get { return 637788978602338039l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraPlVarrayCustomTypeSymbol CreateObject(SerializerContext ctx)
            {
                // Empty instance for deserialization.
                return new OraPlVarrayCustomTypeSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraPlVarrayCustomTypeSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraPlVarrayCustomTypeSymbol node, SerializerContext ctx)
            {
                // Read order is name, key, content type, size; the size comes back unboxed as an
                // int, so it must be written as an int.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.ContentType = (SqlSymbolType)ctx.Read();
                node.Size = (int)ctx.Read();
            }

            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraPlVarrayCustomTypeSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraPlVarrayCustomTypeSymbol node, SerializerContext ctx)
            {
                // Stored layout; keep it in step with Deserialize.
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.ContentType);
                ctx.Write(node.Size);
            }
        }
    }
}

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a custom associative array into the global symbol table
    /// </summary>
    public class OraPlAssocArrayCustomTypeSymbol : SqlCollectionCustomSymbolType
    {
        /// <summary>
        /// Constructs a new empty symbol
        /// </summary>
        public OraPlAssocArrayCustomTypeSymbol()
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="OraPlAssocArrayCustomTypeSymbol"/> class.
        /// This symbol stores information about custom associative array that is created
        /// on pl sql.
        /// </summary>
        /// <param name="collectionName">The name of the collection created.</param>
        /// <param name="indexType">Type of the index.</param>
        /// <param name="contentType">Content type of the elements into the collection</param>
        internal OraPlAssocArrayCustomTypeSymbol(ISymbolKey key, string collectionName,
            SqlSymbolType indexType, SqlSymbolType contentType)
            : base(contentType)
        {
            // Name and Key are set after the base constructor runs, so the base constructor cannot
            // rely on them.
            this.Name = collectionName;
            this.Key = key;
            this.IndexType = indexType;
        }

        /// <summary>
        /// Gets the index type.
        /// </summary>
        /// <value>The index type.</value>
        public SqlSymbolType IndexType { get; private set; }

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlCustomSymbolArrayType}"/> delegate for assoc arrays
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraPlAssocArrayTypeDefinitionSerializer
            : SerializerDelegate<OraPlAssocArrayCustomTypeSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // Unique, stable discriminator for this delegate, distinct from the nested table
                // and varray delegates.
                get { return 637788978325278019l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraPlAssocArrayCustomTypeSymbol CreateObject(SerializerContext ctx)
            {
                // Public empty constructor; Deserialize fills every field afterwards.
                return new OraPlAssocArrayCustomTypeSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraPlAssocArrayCustomTypeSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraPlAssocArrayCustomTypeSymbol node, SerializerContext ctx)
            {
                // Order name, key, index type, content type must match Serialize; swapping the two
                // types would load the index type as the content type.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.IndexType = (SqlSymbolType)ctx.Read();
                node.ContentType = (SqlSymbolType)ctx.Read();
            }

            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraPlAssocArrayCustomTypeSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraPlAssocArrayCustomTypeSymbol node, SerializerContext ctx)
            {
                // Stored layout; keep it in step with Deserialize.
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.IndexType);
                ctx.Write(node.ContentType);
            }
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a constant identifier into the global symbol table
    /// </summary>
    public class OraConstantSymbol : IOraConstantSymbol
    {

        /// <summary>
        /// Constructs a new instance of <see cref="OraConstantSymbol"/>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        public OraConstantSymbol(ISymbolKey key, string name, SqlSymbolType type)
        {
            // The constructor does no validation; null name, key or type are stored as given.
            this.Name = name;
            this.Type = type;
            this.Key = key;
        }

        /// <summary>
        /// Kept for the serializer, which fills every property after creating the instance.
        /// </summary>
        private OraConstantSymbol()
        {
        }

        /// <summary>
        /// Gets the constant data type.
        /// </summary>
        public SqlSymbolType Type { get; private set; }

        /// <summary>
        /// Gets the constant name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public ISymbolKey Key { get; private set; }

        /// <summary>
        /// Fixed label shared by every instance; it is not serialized because it never varies.
        /// </summary>
        public string SymbolTypeName => "CONSTANT";

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlConstantSymbol}"/> delegate for constants
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraConstantSymbolSerializer
            : SerializerDelegate<OraConstantSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key => 637563209851925115l;


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraConstantSymbol CreateObject(SerializerContext ctx)
            {
                // Empty instance; Deserialize sets name, key and type afterwards.
                return new OraConstantSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraConstantSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraConstantSymbol node, SerializerContext ctx)
            {
                // Field order name, key, type must match Serialize; the type is read back through
                // a cast, so it must be written as the same boxed kind.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.Type = (SqlSymbolType)ctx.Read();
            }


            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraConstantSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraConstantSymbol node, SerializerContext ctx)
            {
                // Order here defines the stored layout; keep it in step with Deserialize.
                ctx.Write(node.Name);
                ctx.Write(node.Key);
                ctx.Write(node.Type);
            }
        }
    }
}

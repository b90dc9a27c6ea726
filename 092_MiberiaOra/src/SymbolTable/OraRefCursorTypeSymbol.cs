using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a custom ref cursor defined by the user.
    /// </summary>
    public class OraRefCursorTypeSymbol : SqlCustomSymbolType, IOraRefCursorTypeSymbol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OraRefCursorTypeSymbol"/> class.
        /// </summary>
        public OraRefCursorTypeSymbol()
        {
        }

        /// <summary>
        /// Only the name is set; Value keeps its default unless assigned elsewhere.
        /// </summary>
        public OraRefCursorTypeSymbol(string name)
        {
            base.Name = name;
        }

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlCustomSymbolType}"/> delegate for ref cursors
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraRefCursorTypeSymbolSerializer
            : SerializerDelegate<OraRefCursorTypeSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // Discriminator for this delegate; keep it unique and unchanged.
                get { return 638109413416725920l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraRefCursorTypeSymbol CreateObject(SerializerContext ctx)
            {
                // Empty instance for deserialization.
                return new OraRefCursorTypeSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraRefCursorTypeSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraRefCursorTypeSymbol node, SerializerContext ctx)
            {
                // Reads the name, then Value, which was written as an int.
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                node.Value = (SqlType)ctx.Read();
            }

            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraRefCursorTypeSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraRefCursorTypeSymbol node, SerializerContext ctx)
            {
                // Layout is name, then Value as an int; keep it in step with Deserialize.
                ctx.Write(node.Name);
                ctx.Write((int)node.Value);
            }
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a built-in function or procedure that is shadowed by user defined function
    /// or procedure.
    /// </summary>
    public class OraBuiltInShadowSymbol : ISymbol
    {
        /// <summary>
        /// Prefixing the built-in's key gives the shadow a key of its own, so it never matches the
        /// built-in's key or a user key without this prefix.
        /// </summary>
        private const string KeyPrefix = "<shadowed built-in> ";


        /// <summary>
        /// Initializes a shadow for a built-in with the specified key.
        /// </summary>
        /// <param name="builtIn">The built-in function or procedure symbol that is shadowed.</param>
        public OraBuiltInShadowSymbol(IDdlSymbol builtIn)
        {
            // Only the key is kept, not the built-in symbol itself, so the shadow holds no
            // reference to it.
            this.Key = KeyOf(builtIn);
        }

        /// <summary>
        /// Initializes an empty symbol
        /// </summary>
        private OraBuiltInShadowSymbol()
        {
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public ISymbolKey Key { get; private set; }

        /// <summary>
        /// Lets callers compute a shadow's key from the built-in without creating the shadow, for
        /// example to look it up. Example: a built-in with key "upper" gives "&lt;shadowed
        /// built-in&gt; upper".
        /// </summary>
        public static ISymbolKey KeyOf(IDdlSymbol builtIn)
        {
            return new SymbolKey(KeyPrefix + builtIn.Key.Key);
        }

        /// <summary>
        /// Serialization delegate for <see cref="OraBuiltInShadowSymbol"/> instances.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraBuiltInShadowSymbolSerializer 
            : SerializerDelegate<OraBuiltInShadowSymbol>
        {
            /// <summary>
            /// Gets the unique discriminator to indetify serialization delegates.
            /// </summary>
            public override long Key
            {
                // Stable discriminator for this delegate; changing it breaks loading of stored
                // shadow symbols.
                get { return 639999127463105718l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraBuiltInShadowSymbol CreateObject(SerializerContext ctx)
            {
                // Creates the empty instance through the private constructor; Deserialize supplies
                // the key.
                return new OraBuiltInShadowSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraBuiltInShadowSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraBuiltInShadowSymbol node, SerializerContext ctx)
            {
                // The base part is read first, then the key, mirroring Serialize, which writes
                // only the key.
                base.Deserialize(node, ctx);
                node.Key = (ISymbolKey)ctx.Read();
            }

            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraBuiltInShadowSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraBuiltInShadowSymbol node, SerializerContext ctx)
            {
                // The key is the whole state of this symbol, so it is the only value stored.
                ctx.Write(node.Key);
            }
        }
    }
}

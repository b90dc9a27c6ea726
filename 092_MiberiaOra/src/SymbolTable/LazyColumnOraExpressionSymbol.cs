using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a dynamic oracle expression symbol that should
    /// be lazy resolved.
    /// </summary>
    class LazyColumnOraExpressionSymbol : LazyColumnExpressionSymbol
    {
        /// <summary>
        /// Constructs a new lazy dynamic symbol
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="nodeReference"></param>
        /// <param name="parent"></param>
        internal LazyColumnOraExpressionSymbol(ISymbolKey key, string name,
            ICompound nodeReference, IScope parent)
            : base(key, name, nodeReference, parent)
        {
        }

        /// <summary>
        /// Serialization only constructor
        /// </summary>
        private LazyColumnOraExpressionSymbol()
        {
        }

        /// <summary>
        /// Returning the Oracle solver here makes the shared lazy column logic resolve types with
        /// Oracle rules instead of the ANSI ones.
        /// </summary>
        protected override AnsiTypeSolver TypeSolver => OraTypeSolver.Instance;

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{LazyColumnOraExpressionSymbol}"/> delegate for lazy column expression symbols
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class LazyColumnOraExpressionSymbolSerializer
            : SerializerDelegate<LazyColumnOraExpressionSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // This discriminator is what a stream records to find this delegate again, so it
                // must stay unique among exported delegates and must not change once symbols have
                // been saved.
                get { return 636136871078251949l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override LazyColumnOraExpressionSymbol CreateObject(SerializerContext ctx)
            {
                // Uses the private parameterless constructor; every field is then set by
                // Deserialize, so nothing here may depend on constructor logic.
                return new LazyColumnOraExpressionSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="LazyColumnOraExpressionSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(LazyColumnOraExpressionSymbol node, SerializerContext ctx)
            {
                // The base delegate reads its part of the stream before this class reads its own
                // fields.
                base.Deserialize(node, ctx);
                // The read order (key, name, node reference, parent) must match the write order in
                // Serialize exactly; the stream carries no field names.
                node.Key = (ISymbolKey)ctx.Read();
                node.Name = (string)ctx.Read();
                node.NodeReference = (ICompound)ctx.Read();
                node.Parent = (IScope)ctx.Read();
            }




            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="LazyColumnOraExpressionSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(LazyColumnOraExpressionSymbol node, SerializerContext ctx)
            {
                // Keep this order in step with Deserialize; reordering, adding or removing a write
                // makes previously saved data unreadable.
                ctx.Write(node.Key);
                ctx.Write(node.Name);
                ctx.Write(node.NodeReference);
                ctx.Write(node.Parent);
            }
        }
    }
}

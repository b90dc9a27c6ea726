/*
 * Provides a lazy column expression symbol whose type inference runs through TdTypeSolver.Instance
 * instead of the base class's solver. It also defines a nested serializer delegate, exported
 * through System.ComponentModel.Composition as an ISerializerDelegate. That serializer stores the
 * key, name, node reference and parent scope, and reads them back in the same order.
 */
namespace Miberia.T12Data.SymbolTable;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;

public class LazyColumnTdExpressionSymbol
    : LazyColumnExpressionSymbol
{
    public LazyColumnTdExpressionSymbol(
        ISymbolKey key,
        string name,
        ICompound nodeReference,
        IScope parent)
        : base(key, name, nodeReference, parent)
    {
    }

    /// <summary>
    /// Used by the serializer's CreateObject; Key, Name, NodeReference and Parent stay unset until
    /// Deserialize assigns them.
    /// </summary>
    public LazyColumnTdExpressionSymbol()
    {
    }

    /// <summary>
    /// Every type question the base class answers through TypeSolver is routed to the shared
    /// TdTypeSolver instance.
    /// </summary>
    protected override AnsiTypeSolver TypeSolver
        => TdTypeSolver.Instance;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class LazyColumnTdExpressionSymbolSerializer
        : SerializerDelegate<LazyColumnTdExpressionSymbol>
    {
        /// <summary>
        /// Constant key reported by this delegate; each delegate in these files returns a different
        /// value.
        /// </summary>
        public override long Key => 636102371940251949;

        protected override LazyColumnTdExpressionSymbol CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(LazyColumnTdExpressionSymbol node, SerializerContext ctx)
        {
            // The base step runs first, then the four fields are read in exactly the order
            // Serialize writes them.
            base.Deserialize(node, ctx);
            node.Key = ctx.Read<ISymbolKey>();
            node.Name = ctx.Read<string>();
            node.NodeReference = ctx.Read<ICompound>();
            node.Parent = ctx.Read<IScope>();
        }

        protected override void Serialize(LazyColumnTdExpressionSymbol node, SerializerContext ctx)
        {
            // Write order is key, name, node reference, parent; Deserialize depends on this
            // sequence.
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.NodeReference);
            ctx.Write(node.Parent);
        }
    }
}

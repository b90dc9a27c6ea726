/*
 * Lazy column expression symbol that swaps in the Snowflake type solver for the ANSI one. It comes
 * with a MEF-exported serializer that writes its key, name, node reference and parent scope in
 * that order. The private parameterless constructor serves the serializer's CreateObject, which
 * makes an empty instance that Deserialize then fills.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.SnowFlake.SymbolTable;

internal class LazyColumnSfExpressionSymbol : LazyColumnExpressionSymbol
{
    internal LazyColumnSfExpressionSymbol(ISymbolKey key, string name, ICompound nodeReference, IScope parent) : base(key, name, nodeReference, parent)
    {
    }

    private LazyColumnSfExpressionSymbol()
    {

    }

    protected override AnsiTypeSolver TypeSolver => SfTypeSolver.Instance;


    #region Serializer

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class LazyColumnSfExpressionSymbolSerializer : SerializerDelegate<LazyColumnSfExpressionSymbol>
    {
        public override long Key => 637564964235304831;

        protected override LazyColumnSfExpressionSymbol CreateObject(SerializerContext ctx)
        {
            return new LazyColumnSfExpressionSymbol();
        }

        protected override void Deserialize(LazyColumnSfExpressionSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);

            // Reads must follow the write order in Serialize. The as casts turn a value of the
            // wrong type into null rather than throwing.
            node.Key = ctx.Read() as ISymbolKey;
            node.Name = ctx.Read() as string;
            node.NodeReference = ctx.Read() as ICompound;
            node.Parent = ctx.Read() as IScope;
        }

        protected override void Serialize(LazyColumnSfExpressionSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.NodeReference);
            ctx.Write(node.Parent);
        }
    }

    #endregion Serializer
}

/*
 * Base for loaders that add plain symbols. Each visited node that is neither an error nor already
 * marked as a symbol for the current item gets its data from CreateSymbolData. It is then added
 * through the symbol table loader, with CreateSymbol as the builder.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;

namespace Miberia.AnsiSql.Loader;

public abstract class SymbolLoaderDelegate<TNode, TContext> : SearchAstDelegate<TNode, TContext>
    where TNode : class, ISqlCompound
    where TContext : SqlSymbolLoaderContext
{
    protected sealed override void Visit(TNode node, TContext ctx)
    {
        if (node.IsSymbol(ctx.ItemInstance) || node.IsError)
            return;

        var symbolData = CreateSymbolData(node, ctx);
        ctx.SymbolTableLoader.AddSymbol(node, ctx, symbolData, CreateSymbol);
        // Marking after adding means a later visit for the same item instance skips the node
        // instead of adding it twice.
        node.MarkAsSymbol(ctx.ItemInstance);
    }

    protected abstract IEnumerable<Miberia.AnsiSql.SymbolTable.SymbolData> CreateSymbolData(TNode node, TContext ctx);

    protected abstract Miberia.Common.SymbolTable.Interfaces.ISymbol CreateSymbol(TNode node, TContext ctx, ref SymbolData data);
}

/*
 * Builds a symbol-table scope for a join index creation node during full semantic analysis. The
 * loader is exported as an extensible AST delegate with priority 1. It yields the node's
 * JoinIndexName as the symbol name, then creates a JoinIndexSymbol for the scope data that the
 * base loader prepares.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.T12Data.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdCreateJoinIndexLoader : TopLevelScopeLoader<TdCreateJoinIndex, TdSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(TdCreateJoinIndex node, TdSymbolLoaderContext ctx)
    {
        yield return node.JoinIndexName;
    }

    protected override IScopeSymbol CreateScope(TdCreateJoinIndex node, TdSymbolLoaderContext ctx,
        ref ScopeData data)
    {
        // Name, schema and database come from the context's current top-level values rather than
        // from the node; only the key comes from the scope data.
        return new JoinIndexSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema,
            ctx.CurrentTopLevelDatabase);
    }
}

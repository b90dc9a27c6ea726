/*
 * Creates the top-level scope for a macro creation node during full semantic analysis, at priority
 * 1. The symbol name comes from the node's MacroName, and the scope is a MacroSymbol.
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
public class TdMacroLoader : TopLevelScopeLoader<TdCreateMacro, TdSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(TdCreateMacro node, TdSymbolLoaderContext ctx)
    {
        yield return node.MacroName;
    }

    protected override IScopeSymbol CreateScope(TdCreateMacro node, TdSymbolLoaderContext ctx, ref ScopeData data)
    {
        // Only the context's current top-level name and schema are passed; no database is given,
        // and isBuiltIn keeps its default of false.
        return new MacroSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema);
    }
}

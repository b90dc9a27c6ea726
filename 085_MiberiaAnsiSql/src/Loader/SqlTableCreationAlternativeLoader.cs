/*
 * Copies the columns of a source table into the current scope for table-creation alternatives
 * during full semantic analysis. CreateSymbolData resolves the source table and emits one
 * SymbolData per column, each carrying that column symbol. CreateSymbol then returns the carried
 * symbol.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.Tools;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlTableCreationAlternativeLoader : SymbolLoaderDelegate<ISqlTableCreationAlternative, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
    
    protected override IEnumerable<SymbolData> CreateSymbolData(ISqlTableCreationAlternative node, SqlSymbolLoaderContext ctx)
    {
        var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(node.GetSourceTable(), false);
        // An unresolved source table yields no columns. Cast requires every symbol in the table to
        // be a column symbol.
        return table == null ? Array.Empty<SymbolData>()
            : table.Symbols.Cast<IColumnSymbol>().Select(x => new SymbolData(x.Name) { SymbolCopy = x});
    }
    
    protected override ISymbol CreateSymbol(ISqlTableCreationAlternative node, SqlSymbolLoaderContext ctx,
        ref SymbolData data)
    {
        // The source table's column symbol object itself is returned, not a new one built from it.
        return data.SymbolCopy!;
    }
}

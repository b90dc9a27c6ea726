/*
 * Creates a scope for a FOR statement's loop variable during full semantic analysis. The scope
 * data takes its name from the statement's name list, and the scope itself is a
 * TdForLoopVariableSymbol carrying the key and name prepared by the base loader.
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
public class TdForStatementLoader : BaseScopeLoader<SqlForStatement, TdSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlForStatement node, TdSymbolLoaderContext ctx)
    {
        // Only the first name in NameList is used, in simple format; any further names get no
        // scope here.
        yield return new ScopeData(node.NameList.Names.First.GetName(NameFormat.Simple));
    }

    protected override IScopeSymbol CreateScope(
        SqlForStatement node,
        TdSymbolLoaderContext ctx,
        ref ScopeData data)
    {
        return new TdForLoopVariableSymbol(data.Key, data.Name);
    }
}

/*
 * Adds a CREATE TABLE ... AS statement to the symbol table during full semantic analysis, but only
 * when the statement copies another table or view. The loader runs at priority 2, and the
 * context's factory builds the table scope.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdCreateTableAsLoader : CreateTableAsLoader<SqlCreateTable, TdSymbolLoaderContext>
{
    public override int Priority => 2;

    protected override bool ShouldAddTopLevelObject(SqlCreateTable node, TdSymbolLoaderContext ctx)
    {
        // Only a TdAsTableOrViewReference contents source qualifies; any other source value
        // returns false, and no top-level object is added.
        return node.TableContentsSource.Value is TdAsTableOrViewReference;
    }

    protected override IScopeSymbol CreateScope(SqlCreateTable node, TdSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The factory receives the whole node and context, so columns and other details are
        // derived there, not in this loader.
        return ctx.Factory.CreateTable(data.Key, node, ctx);
    }
}

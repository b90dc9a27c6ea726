/*
 * Registers a top-level scope loader for CREATE EXTERNAL TABLE nodes in the partial semantic
 * analysis pass. It names the scope with the node's table name, then has the context's factory
 * build the scope symbol from the key in the scope data and from the node.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
namespace Miberia.AnsiSql.Loader;


[Export(NamedDelegateClassification.PartialSemanticAnalysis, typeof(IExtensibleAstDelegate))]
public class SqlCreateExternalTableLoader : TopLevelScopeLoader<SqlCreateExternalTable, SqlSymbolLoaderContext>
{
    public override int Priority => 2;
    
    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateExternalTable node, SqlSymbolLoaderContext ctx)
    {
        yield return node.TableName;
  }

    protected override IScopeSymbol CreateScope(SqlCreateExternalTable node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        return ctx.Factory.CreateExternalTable(data.Key, node, ctx);
    }
}

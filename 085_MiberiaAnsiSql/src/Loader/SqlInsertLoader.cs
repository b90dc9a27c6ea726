/*
 * Gives each INSERT statement an anonymous scope during full semantic analysis; apart from the
 * priority, all behaviour comes from AnonymousScopeLoader.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlInsertLoader : AnonymousScopeLoader<SqlInsertStatement, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
}

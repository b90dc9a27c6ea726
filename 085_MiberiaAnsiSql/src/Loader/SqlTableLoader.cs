/*
 * Registers the FROM-table loader for table-or-query factors in full semantic analysis at priority
 * 0, inheriting all of its behaviour.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlTableLoader : FromTableLoader<SqlTableOrQueryFactor, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
}

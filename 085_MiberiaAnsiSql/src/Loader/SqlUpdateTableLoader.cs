/*
 * Registers the FROM-table loading logic unchanged for UPDATE target names in the full semantic
 * analysis pass, with priority 0.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.Loader;

[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
public class SqlUpdateTableLoader : FromTableLoader<SqlUpdateTargetName, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
}

/*
 * Applies the FromTableLoader base to INSERT target table names during full semantic analysis,
 * adding only a priority of 0.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlInsertionTargetLoader : FromTableLoader<SqlInsertionTargetName, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
}

/*
 * Scope loader for BigQuery with no behaviour of its own: it passes the repository, the root scope
 * and the key factory to the ANSI loader and adds the IBQScopeLoader interface.
 * BQSymbolLoaderContext's typed SymbolTableLoader property needs that interface to return a
 * non-null loader.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.BQ.SymbolTable;

public class BQScopeLoader : AnsiScopeLoader, IBQScopeLoader
{
    public BQScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory)
        : base(repository, scope, keyFactory)
    {
    }
}

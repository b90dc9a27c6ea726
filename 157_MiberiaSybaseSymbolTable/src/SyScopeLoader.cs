/*
 * Scope loader that adds no behavior to the T-SQL base; its constructor forwards each argument
 * unchanged and passes null for the base's sixth parameter.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Sybase.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.BuiltInSymbols;

namespace Miberia.Sybase.SymbolTable;

public class SyScopeLoader : TSqlScopeLoader, ISyScopeLoader
{
    public SyScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory, string defaultSchema, string tempDatabase) : base(repository, scope, keyFactory, defaultSchema, tempDatabase, null)
    {
    }
}

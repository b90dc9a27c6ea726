/*
 * Pg scope loader under the IRSScopeLoader interface that adds no behaviour. Scope, repository,
 * key factory and default schema pass straight to the base.
 */
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.SymbolTable.Interfaces;
using Miberia.RS.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.RS.SymbolTable;

public class RSScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory, string defaultSchema)
    : PgScopeLoader(repository, scope, keyFactory, defaultSchema), IRSScopeLoader
{
}
